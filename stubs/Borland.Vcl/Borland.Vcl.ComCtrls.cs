// Stand-in for VCL.NET's Borland.Vcl.ComCtrls unit, written from this project's callers: a tree
// view's nodes and a list view's items, each holding its text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;

namespace Borland.Vcl.ComCtrls
{
	public static partial class Unit
	{
	}

	public class TTreeNode : MarshalByRefObject
	{
		public string Text { get; set; } = "";
	}

	/// <summary>A tree's nodes in display order.</summary>
	public class TTreeNodes : MarshalByRefObject
	{
		readonly List<TTreeNode> FItems = new List<TTreeNode>();

		public int Count => FItems.Count;

		public TTreeNode this[int Index]
		{
			get
			{
				if (Index < 0 || Index >= FItems.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
				return FItems[Index];
			}
		}

		/// <summary>Adds a node with the text after the last node (Sibling is not looked at: the tree is flat).</summary>
		public TTreeNode Add(TTreeNode Sibling, string S)
		{
			TTreeNode N = new TTreeNode { Text = S ?? "" };
			FItems.Add(N);
			return N;
		}
	}

	public class TTreeView : TWinControl
	{
		public TTreeView(Component AOwner) : base(AOwner)
		{
		}

		public TTreeNodes Items { get; } = new TTreeNodes();
	}

	public class TListItem : MarshalByRefObject
	{
		public string Caption { get; set; } = "";

		internal TListItems FOwner;
		bool FSelected;

		/// <summary>The texts of the columns after the first.</summary>
		public TStrings SubItems { get; } = new TStringList();

		/// <summary>Selecting an item fires the list view's OnChange (ctState); without MultiSelect the other items are unselected first.</summary>
		public bool Selected
		{
			get => FSelected;
			set
			{
				if (FSelected == value) return;
				TListView View = FOwner?.FOwner;
				if (value && View != null && !View.MultiSelect)
					for (int I = 0; I < FOwner.Count; I++)
						if (FOwner[I] != this) FOwner[I].Selected = false;
				FSelected = value;
				View?.Change(this, TItemChange.ctState);
			}
		}
	}

	public class TListItems : MarshalByRefObject
	{
		readonly List<TListItem> FItems = new List<TListItem>();

		public int Count => FItems.Count;

		public TListItem this[int Index]
		{
			get
			{
				if (Index < 0 || Index >= FItems.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
				return FItems[Index];
			}
		}

		public TListItem Add()
		{
			TListItem I = new TListItem();
			I.FOwner = this;
			FItems.Add(I);
			return I;
		}

		internal TListView FOwner;

		public void Delete(int Index)
		{
			TListItem I = this[Index];
			FItems.RemoveAt(Index);
			I.FOwner = null;
		}

		public void Clear()
		{
			while (FItems.Count > 0) Delete(FItems.Count - 1);
		}

		/// <summary>Nothing is repainted here, so updates need no bracketing.</summary>
		public void BeginUpdate()
		{
		}

		public void EndUpdate()
		{
		}
	}

	public class TListView : TWinControl
	{
		public TListView(Component AOwner) : base(AOwner)
		{
			Items.FOwner = this;
			Columns = new TListColumns();
		}

		public TListItems Items { get; } = new TListItems();

		public TListColumns Columns { get; }

		public TViewStyle ViewStyle { get; set; }

		public bool RowSelect { get; set; }

		public bool MultiSelect { get; set; }

		public bool ReadOnly { get; set; }

		/// <summary>The first selected item, or nil.</summary>
		public TListItem Selected
		{
			get
			{
				for (int I = 0; I < Items.Count; I++)
					if (Items[I].Selected) return Items[I];
				return null;
			}
		}

		public int SelCount
		{
			get
			{
				int N = 0;
				for (int I = 0; I < Items.Count; I++)
					if (Items[I].Selected) N++;
				return N;
			}
		}

		public TLVChangeEvent OnChange { get; set; }

		internal void Change(TListItem Item, TItemChange Change) => OnChange?.Invoke(this, Item, Change);
	}

	public enum TViewStyle { vsIcon, vsSmallIcon, vsList, vsReport }

	public enum TItemChange { ctText, ctImage, ctState }

	public delegate void TLVChangeEvent(object Sender, TListItem Item, TItemChange Change);

	/// <summary>A list view's column: its header text and width.</summary>
	public class TListColumn : TCollectionItem
	{
		public TListColumn(TCollection Collection) : base(Collection)
		{
		}

		public string Caption { get; set; } = "";

		public int Width { get; set; } = 50;

		public class ListColumnClass : CollectionItemClass
		{
			public static readonly ListColumnClass Instance = new ListColumnClass();

			public ListColumnClass()
			{
				FInstanceTypeHandle = typeof(TListColumn).TypeHandle;
			}
		}
	}

	public class TListColumns : TCollection
	{
		public TListColumns() : base(TListColumn.ListColumnClass.Instance)
		{
		}
	}

	/// <summary>A progress bar: its range and position (Position is kept within Min..Max).</summary>
	public class TProgressBar : TWinControl
	{
		int FMin, FMax = 100, FPosition;

		public TProgressBar(Component AOwner) : base(AOwner)
		{
		}

		public int Min { get => FMin; set { FMin = value; Position = FPosition; } }

		public int Max { get => FMax; set { FMax = value; Position = FPosition; } }

		public int Position { get => FPosition; set => FPosition = Math.Max(FMin, Math.Min(FMax, value)); }
	}
}
