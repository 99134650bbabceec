/*
 * Wraps TCollection as a collection of TsiExtendedItem that records a separate owner component and
 * reports it from GetOwner. The indexer reads through an "as" cast, so an item of another type
 * reads as null. Find returns the first item whose Identifier matches under AnsiCompareText, which
 * ignores case. The nested metaclass can build the collection from a class reference but has no
 * owner to pass.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;

namespace raltaLia
{
	public partial class TsiExtendedItems : TCollection
	{
		internal TsiExtendedItem GetItems(int Index)
		{
			TsiExtendedItem Result;
			// The "as" cast yields null instead of throwing when the stored item is not a
			// TsiExtendedItem.
			Result = base.get_Items(Index) as TsiExtendedItem;
			return Result;
		}

		internal void SetItems(int Index, [In] TsiExtendedItem Value)
		{
			base.set_Items(Index, Value);
		}

		protected internal override MarshalByRefObject GetOwner()
		{
			return FOwner;
		}

		/// <summary>
		/// The factory is cast to the base item-class type for TCollection, and the owner is kept
		/// only in FOwner.
		/// </summary>
		public TsiExtendedItems([TAliasType(typeof(TsiExtendedItemClass))] TsiExtendedItem.ExtendedItemFactory ItemClass, Component AOwner) : 
				base((TCollectionItem.CollectionItemClass)ItemClass)
		{
			FOwner = AOwner;
		}

		public TsiExtendedItem Add()
		{
			TsiExtendedItem Result;
			Result = base.Add() as TsiExtendedItem;
			return Result;
		}

		public TsiExtendedItem Find([In] string Identifier)
		{
			TsiExtendedItem Result = null;
			int i;
			// With Count 0, stop_ is -1 and the loop never runs, so the result is null.
			int stop_ = base.Count - 1;
			for (i = 0; i <= stop_; i++)
			{
				// A result of 0 counts as a match, and the break keeps the lowest-indexed match
				// when identifiers repeat.
				if (Borland.Vcl.SysUtils.Unit.AnsiCompareText(Identifier, this[i].Identifier) == 0)
				{
					Result = this[i];
					break;
				}
			}

			return Result;
		}

		[IndexerName("Items")]
		[Browsable(false)]
		public TsiExtendedItem this[int Index]
		{
			get
			{
				return GetItems(Index);
			}
			[param: In]
			set
			{
				SetItems(Index, value);
			}
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public partial class TsiExtendedItemsClass : TCollection.CollectionClass
		{
			public TsiExtendedItemsClass()
			{
				FInstanceTypeHandle = typeof(TsiExtendedItems).TypeHandle;
				FClassParent = TCollection.CollectionClass.Instance;
			}

			static TsiExtendedItemsClass()
			{
				// Creates the shared Instance, then forces the collection's static constructor,
				// which also runs Unit's.
				Instance = new TsiExtendedItemsClass();
				RuntimeHelpers.RunClassConstructor(typeof(TsiExtendedItems).TypeHandle);
			}

			/// <summary>
			/// Factory used to create the collection from its class reference. The item class is
			/// passed through unchanged; the base signature carries no owner, so it is nil.
			/// </summary>
			public override object CreateInstance([TAliasType(typeof(TsiExtendedItemClass))] TCollectionItem.CollectionItemClass ItemClass)
			{
				return new TsiExtendedItems((TsiExtendedItem.ExtendedItemFactory)ItemClass, null);
			}

		}

		static TsiExtendedItems()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

	}

}
