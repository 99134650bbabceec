/*
 * Adds in-place sorting to TCollection with a caller-supplied comparison. Sort wraps a recursive
 * quicksort in BeginUpdate/EndUpdate. The quicksort reorders items by assigning their Index
 * property and never swaps array slots directly.
 */
using System;
using Borland.Vcl.Classes;
using Borland.Delphi.System;
namespace raltaLia {
public class TsiSortCollection
  : TCollection
{
  /// <summary>
  /// Recurses on the left part and loops on the right part (L = I) to cut recursion depth. Compare
  /// must return 0 for an item against itself, because the pivot's own position is what stops the
  /// inner scans.
  /// </summary>
  protected internal virtual void QuickSort(int L, int R, TsiItemSortCompare Compare)
  {
    int I;
    do {
      I = L;
      int J = R;
      // The pivot is held as an item rather than an index, so it stays valid while swaps move it.
      TCollectionItem X = this[(L + R) >> 1];
      do {
        while (Compare(this[I], X) < 0) { I++; }
        while ( Compare(this[J], X) > 0) { J--; }
        if (I <= J)
        {
          TCollectionItem Y = this[I];
          TCollectionItem Z = this[J];
          // Two Index assignments act as a swap. For [a,b,c,d] with I=0 and J=3, a.Index=3 gives
          // [b,c,d,a], then d.Index=0 gives [d,b,c,a].
          Y.Index = J;
          Z.Index = I;
          I++;
          J--;
        }
      } while (!( I > J));
      if (L < J)
        QuickSort(L, J, Compare);
      L = I;
    } while (!( I >= R));
  }

  protected internal void Sort(TsiItemSortCompare Compare)
  {
    // Skips an empty collection, where R would be -1 and the middle index (0 + -1) >> 1 would also
    // be -1.
    if (Count > 0)
    {
      // The finally block makes EndUpdate run even when Compare throws.
      BeginUpdate();
      try {
        QuickSort(0, Count - 1, Compare);
      }
      finally {
        EndUpdate();
      }
    }
  }

  public TsiSortCollection(TCollectionItem.CollectionItemClass ItemClass)
    : base(ItemClass)
  {
  }
  [CLSCompliant(false)]
  [System.Runtime.InteropServices.ComVisible(false)]
  public class MetaTsiSortCollection
    : TCollection.CollectionClass
  {
    public static MetaTsiSortCollection Instance;
    public MetaTsiSortCollection() { FInstanceTypeHandle = typeof(TsiSortCollection).TypeHandle; FClassParent = TCollection.CollectionClass.Instance;  }
    static MetaTsiSortCollection()
    {
      Instance = new TsiSortCollection.MetaTsiSortCollection();
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TsiSortCollection).TypeHandle);
    }
    public override Object CreateInstance(TCollectionItem.CollectionItemClass ItemClass)
    {
      return new TsiSortCollection(ItemClass);
    }
  }
  static TsiSortCollection()
  {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
  }
}
}
