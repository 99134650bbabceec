/*
 * A typed collection of TsiExtendedItem built on TCollection that records a separate owner
 * component. Reads through the indexer use an "as" cast, so a slot holding some other item type
 * reads as null. Find is a linear scan that returns the first item whose Identifier compares equal
 * under siCompareText.
 */
using System;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Delphi.System;
namespace raltaLia {
public partial class TsiExtendedItems
  : TCollection
{
  internal TsiExtendedItem GetItems(int Index)
  {
    return base[Index] as TsiExtendedItem;
  }

  internal void SetItems(int Index, TsiExtendedItem Value)
  {
    base[Index] = Value;
  }

  protected internal override MarshalByRefObject GetOwner()
  {
    // The stored component, not anything from the base class, is reported as the owner.
    return FOwner;
  }

  public TsiExtendedItems(TsiExtendedItem.ExtendedItemFactory ItemClass, System.ComponentModel.Component AOwner)
    : base(ItemClass)
  {
    FOwner = AOwner;
  }

  public TsiExtendedItem Add()
  {
    return base.Add( ) as TsiExtendedItem;
  }

  public TsiExtendedItem Find(string Identifier)
  {
    TsiExtendedItem Result = null;
    int First = 0;
    int Last = Count - 1;
    int I = First;
    if (Last >= I)
    {
      Last++;
      do {
        // Stops at the first match, so among duplicate identifiers only the lowest-indexed one is
        // ever returned.
        if (Unit.siCompareText(Identifier, this[I].Identifier) == 0)
        {
          Result = this[I];
          break;
        }
        I++;
      } while (!( I == Last));
    }
    return Result;
  }

  [IndexerName("Items")]
  [System.ComponentModel.Browsable(false)]
  public new TsiExtendedItem this[int Index]
  {
    get
    {
      return GetItems(Index);
    }
    set
    {
      SetItems(Index, value);
    }
  }
  [CLSCompliant(false)]
  [System.Runtime.InteropServices.ComVisible(false)]
  public class MetaTsiExtendedItems
    : TCollection.CollectionClass
  {
    public static MetaTsiExtendedItems Instance;
    public MetaTsiExtendedItems() { FInstanceTypeHandle = typeof(TsiExtendedItems).TypeHandle; FClassParent = TCollection.CollectionClass.Instance;  }
    static MetaTsiExtendedItems()
    {
      Instance = new TsiExtendedItems.MetaTsiExtendedItems();
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TsiExtendedItems).TypeHandle);
    }
    /// <summary>
    /// Unlike the base factory, this one takes an owner and passes it on.
    /// </summary>
    public override Object CreateInstance(TsiExtendedItem.ExtendedItemFactory ItemClass, System.ComponentModel.Component AOwner)
    {
      return new TsiExtendedItems(ItemClass, AOwner);
    }
  }
  static TsiExtendedItems()
  {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
  }
}
}
