/*
 * Reorders a collection's items in place by a caller-supplied comparison, using a quicksort that
 * moves items by assigning their Index. Sort wraps the quicksort in one BeginUpdate/EndUpdate
 * bracket. The nested SortCollectionClass lets the collection be created through its class
 * reference with an item class.
 */
namespace raltaLia
{
    using Borland.Delphi;
    using Borland.Delphi.System;
    using Borland.Vcl.Classes;
    using System;
    using System.Runtime.InteropServices;

    public partial class TsiSortCollection : TCollection
    {
        public TsiSortCollection([TAliasType(typeof(TCollectionItemClass))] TCollectionItem.CollectionItemClass ItemClass) : base(ItemClass)
        {
        }

        protected internal virtual void QuickSort(int L, int R, TsiItemSortCompare Compare)
        {
            int I;
            do
            {
                I = L;
                int J = R;
                TCollectionItem Pivot = this[(L + R) >> 1];
                do
                {
                    while (Compare(this[I], Pivot) < 0)
                    {
                        I++;
                    }
                    while (Compare(this[J], Pivot) > 0)
                    {
                        J--;
                    }
                    if (I <= J)
                    {
                        // Both items are read before either Index changes. Setting ItemI.Index
                        // moves that item to J and shifts the items in between, so this[J] would
                        // no longer be ItemJ.
                        TCollectionItem ItemI = this[I];
                        TCollectionItem ItemJ = this[J];
                        ItemI.Index = J;
                        ItemJ.Index = I;
                        I++;
                        J--;
                    }
                }
                while (I <= J);
                if (L < J)
                {
                    this.QuickSort(L, J, Compare);
                }
                L = I;
            }
            while (I < R);
        }

        /// <summary>
        /// An empty collection is skipped because QuickSort(0, -1) would take its pivot from
        /// this[-1]. EndUpdate sits in finally so the bracket stays balanced if Compare throws.
        /// </summary>
        protected internal void Sort(TsiItemSortCompare Compare)
        {
            if (base.Count > 0)
            {
                base.BeginUpdate();
                try
                {
                    this.QuickSort(0, base.Count - 1, Compare);
                }
                finally
                {
                    base.EndUpdate();
                }
            }
        }

        [CLSCompliant(false), ComVisible(false)]
        public partial class SortCollectionClass : TCollection.CollectionClass
        {
            /// <summary>
            /// Setting the parent to TCollection's class reference makes class-parent queries on
            /// this reference go there.
            /// </summary>
            public SortCollectionClass()
            {
                FInstanceTypeHandle = typeof(TsiSortCollection).TypeHandle;
                FClassParent = TCollection.CollectionClass.Instance;
            }

            static SortCollectionClass()
            {
                Instance = new SortCollectionClass();
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TsiSortCollection).TypeHandle);
            }

            public override object CreateInstance([TAliasType(typeof(TCollectionItemClass))] TCollectionItem.CollectionItemClass ItemClass)
            {
                return new TsiSortCollection(ItemClass);
            }
        }

        /// <summary>
        /// Makes raltaLia.Unit's static constructor run before this type is used.
        /// </summary>
        static TsiSortCollection()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Unit).TypeHandle);
        }
    }
}
