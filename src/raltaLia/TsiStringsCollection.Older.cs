/*
 * Holds translation rows, each with an ID and a list of values indexed by language (language 1 at
 * index 0), and finds a row's translation by binary search. SortID picks the key: 0 orders rows by
 * ID without regard to case, N by the value of language N compared case-sensitively. Sort orders
 * the rows by that key, and each binary-search lookup relies on the rows being sorted by the key
 * it searches on. GetIDIndex scans linearly and needs no order, and StringsCollectionClass creates
 * collections through CreateInstance.
 */
namespace raltaLia
{
    using Borland.Delphi;
    using Borland.Delphi.System;
    using Borland.Vcl;
    using Borland.Vcl.Classes;
    using Borland.Vcl.SysUtils;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public partial class TsiStringsCollection : TsiSortCollection
    {

        /// <summary>
        /// The cast yields null for an item of another type.
        /// </summary>
        internal TsiStringsCollectionItem GetItems(int Index)
        {
            return base[Index] as TsiStringsCollectionItem;
        }

        internal void SetItems(int Index, [In] TsiStringsCollectionItem Value)
        {
            base[Index] = Value;
        }

        /// <summary>
        /// Returns the component passed to the constructor as the collection's owner.
        /// </summary>
        protected internal override MarshalByRefObject GetOwner()
        {
            return this.FOwner;
        }

        protected internal int SortByID(TCollectionItem Item1, TCollectionItem Item2)
        {
            return Borland.Vcl.SysUtils.Unit.AnsiCompareText((Item1 as TsiStringsCollectionItem).FID, (Item2 as TsiStringsCollectionItem).FID);
        }

        /// <summary>
        /// With SortID 0 all rows compare equal; otherwise a row with fewer than SortID values is
        /// compared as a null string, for example a row of two values under SortID 3.
        /// </summary>
        protected internal int SortByLang(TCollectionItem Item1, TCollectionItem Item2)
        {
            string AS_1 = default(string);
            string AS_2 = default(string);

            if (this.SortID == 0)
            {
                return 0;
            }

            if ((Item1 as TsiStringsCollectionItem).Values.Count >= this.SortID)
            {
                AS_1 = (Item1 as TsiStringsCollectionItem).Values[this.SortID - 1];
            }
            if ((Item2 as TsiStringsCollectionItem).Values.Count >= this.SortID)
            {
                AS_2 = (Item2 as TsiStringsCollectionItem).Values[this.SortID - 1];
            }
            return Borland.Vcl.SysUtils.Unit.AnsiCompareStr(AS_1, AS_2);
        }

        /// <summary>
        /// The SortID column of row Index, or null when that row has fewer values; the language
        /// searches compare through it.
        /// </summary>
        private string SortValue(int Index)
        {
            TsiStringsCollectionItem Item = this[Index];
            return (Item.Values.Count >= this.SortID) ? Item.Values[this.SortID - 1] : null;
        }

        /// <summary>
        /// SortID starts at 0, so a new collection sorts by ID.
        /// </summary>
        public TsiStringsCollection([TAliasType(typeof(TsiStringsCollectionClass))] TsiStringsCollectionItem.StringsCollectionItemFactory ItemClass, Component AOwner) : base(ItemClass)
        {
            this.FOwner = AOwner;
            this.SortID = 0;
        }

        public TsiStringsCollectionItem Add()
        {
            return base.Add() as TsiStringsCollectionItem;
        }

        /// <summary>
        /// An empty translation becomes a test string built from the row's first-language value,
        /// but only when the owner is a TsiCustomLang whose dispatcher has test mode active and the
        /// requested language is 2 or higher; any other text comes back unchanged.
        /// </summary>
        private static string CheckTestMode([In] ref LanguageResult Context, [In] TsiStringsCollection Self, [In] string S, int AIndex)
        {
            TsiCustomLang Lang;
            string Text = S;
            if (Borland.Delphi.System.Unit.CompareStr(S, "") == 0)
            {
                Lang = Self.FOwner as TsiCustomLang;
                if ((Lang != null) && (Lang.FLangDispatcher != null) && (Lang.FLangDispatcher.TestModeInfo.Active && (Borland.Delphi.System.Unit.CompareStr(Text, "") == 0)) && (Context.RetLang > 1))
                {
                    Text = Lang.CreateTestFromString(Self[AIndex].Values[0]);
                }
            }
            return Text;
        }

        /// <summary>
        /// Case-insensitive binary search for ID over rows sorted by ID, returning the value of
        /// language RetLang (1-based), or an empty string on a miss. Low moves to Mid, not past it,
        /// so once Low equals Mid the row at Mid+1 is checked last. Example with IDs A, B, C, D,
        /// searching D: Mid 1 sets Low 1, Mid 2 sets Low 2, Mid is 2 again and row 3 matches.
        /// </summary>
        public string GetTranslationByID([In] string ID, [In] int RetLang)
        {
            int Mid, Low, High;
            string Result = "";
            Low = 0;
            High = base.Count - 1;
            if (base.Count != 0)
            {
                do
                {
                    Mid = (High + Low) / 2;
                    int Cmp = Borland.Vcl.SysUtils.Unit.AnsiCompareText(this[Mid].ID, ID);
                    if (Cmp == -1)
                    {
                        if (Low != Mid)
                        {
                            Low = Mid;
                            continue;
                        }
                        if (((Mid + 1) < base.Count) && (Borland.Vcl.SysUtils.Unit.AnsiCompareText(this[Mid + 1].ID, ID) == 0))
                        {
                            Result = this[Mid + 1].Values[RetLang - 1];
                        }
                        break;
                    }
                    if (Cmp == 0)
                    {
                        Result = this[Mid].Values[RetLang - 1];
                        break;
                    }
                    // A search below every row ends when High reaches Low, leaving the empty
                    // result; for IDs A, B and ID 0, Mid 0 sets High 0 and the loop stops.
                    if (Cmp == 1)
                    {
                        High = Mid;
                    }
                }
                while (Low < High);
            }
            return Result;
        }

        /// <summary>
        /// The same search over the SortID column, case-sensitive, so the rows must be sorted under
        /// that SortID. A miss returns LangValue itself, and a hit passes through CheckTestMode, so
        /// an empty translation may become a test string.
        /// </summary>
        public string GetTranslationByLang([In] string LangValue, [In] int RetLang)
        {
            LanguageResult Context;
            Context.RetLang = RetLang;
            int Mid, Low, High;
            string Result = LangValue;
            Low = 0;
            High = base.Count - 1;
            if (base.Count != 0)
            {
                do
                {
                    Mid = (High + Low) / 2;
                    int Cmp = Borland.Vcl.SysUtils.Unit.AnsiCompareStr(this.SortValue(Mid), LangValue);
                    if (Cmp == -1)
                    {
                        if (Low != Mid)
                        {
                            Low = Mid;
                            continue;
                        }
                        if (((Mid + 1) < base.Count) && (Borland.Vcl.SysUtils.Unit.AnsiCompareStr(this.SortValue(Mid + 1), LangValue) == 0))
                        {
                            Result = this[Mid + 1].Values[Context.RetLang - 1];
                            Result = CheckTestMode(ref Context, this, Result, Mid + 1);
                        }
                        break;
                    }
                    if (Cmp == 0)
                    {
                        Result = this[Mid].Values[Context.RetLang - 1];
                        Result = CheckTestMode(ref Context, this, Result, Mid);
                        break;
                    }
                    if (Cmp == 1)
                    {
                        High = Mid;
                    }
                }
                while (Low < High);
            }
            return Result;
        }

        /// <summary>
        /// Like GetTranslationByLang, but a miss gives an empty string instead of LangValue, and an
        /// empty translation stays empty with no test-mode text.
        /// </summary>
        public string GetTranslationByLang2([In] string LangValue, [In] int RetLang)
        {
            int Mid, Low, High;
            string Result = "";
            Low = 0;
            High = base.Count - 1;
            if (base.Count != 0)
            {
                do
                {
                    Mid = (High + Low) / 2;
                    int Cmp = Borland.Vcl.SysUtils.Unit.AnsiCompareStr(this.SortValue(Mid), LangValue);
                    if (Cmp == -1)
                    {
                        if (Low != Mid)
                        {
                            Low = Mid;
                            continue;
                        }
                        if (((Mid + 1) < base.Count) && (Borland.Vcl.SysUtils.Unit.AnsiCompareStr(this.SortValue(Mid + 1), LangValue) == 0))
                        {
                            Result = this[Mid + 1].Values[RetLang - 1];
                        }
                        break;
                    }
                    if (Cmp == 0)
                    {
                        Result = this[Mid].Values[RetLang - 1];
                        break;
                    }
                    if (Cmp == 1)
                    {
                        High = Mid;
                    }
                }
                while (Low < High);
            }
            return Result;
        }

        /// <summary>
        /// Case-insensitive linear scan giving the index of the first row with TextID, or -1 when
        /// none matches or the collection is empty. Last is raised by one so it serves as the
        /// loop's exclusive stop.
        /// </summary>
        public int GetIDIndex([In] string TextID)
        {
            int I, Last;
            int Result = -1;
            int First = 0;
            Last = base.Count - 1;
            I = First;
            if (Last >= I)
            {
                Last++;
                do
                {
                    if (Borland.Vcl.SysUtils.Unit.AnsiCompareText(TextID, this[I].ID) == 0)
                    {
                        Result = I;
                        break;
                    }
                    I++;
                }
                while (I != Last);
            }
            return Result;
        }

        /// <summary>
        /// The comparer follows SortID, so after changing SortID call this again before the lookup
        /// that searches on the new key.
        /// </summary>
        public void Sort()
        {
            if (this.SortID == 0)
            {
                this.Sort(new TsiItemSortCompare(this.SortByID));
            }
            else
            {
                this.Sort(new TsiItemSortCompare(this.SortByLang));
            }
        }

        /// <summary>
        /// IndexerName names the indexer property Items in metadata; Browsable(false) hides it from
        /// the property grid.
        /// </summary>
        [BrowsableAttribute(false), IndexerName("Items")]
        public TsiStringsCollectionItem this[int Index]
        {
            get
            {
                return this.GetItems(Index);
            }
            set
            {
                this.SetItems(Index, value);
            }
        }

        [CLSCompliant(false), ComVisible(false)]
        public partial class StringsCollectionClass : TsiSortCollection.SortCollectionClass
        {
            /// <summary>
            /// FClassParent links this class reference to the sort collection's, matching the class
            /// hierarchy.
            /// </summary>
            public StringsCollectionClass()
            {
                base.FInstanceTypeHandle = typeof(TsiStringsCollection).TypeHandle;
                base.FClassParent = TsiSortCollection.SortCollectionClass.Instance;
            }

            /// <summary>
            /// Sets Instance once when this type loads and runs the collection's static constructor
            /// with it.
            /// </summary>
            static StringsCollectionClass()
            {
                Instance = new StringsCollectionClass();
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TsiStringsCollection).TypeHandle);
            }

            public override object CreateInstance([TAliasType(typeof(TsiStringsCollectionClass))] TsiStringsCollectionItem.StringsCollectionItemFactory ItemClass, Component AOwner)
            {
                return new TsiStringsCollection(ItemClass, AOwner);
            }
        }

        /// <summary>
        /// Runs raltaLia.Unit's static constructor before the collection is first used.
        /// </summary>
        static TsiStringsCollection()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Unit).TypeHandle);
        }
    }
}
