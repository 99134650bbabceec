/*
 * Helpers for a component that keeps translations as rows made of a key and language columns,
 * split by the character in FLangDelim. UpdateComponentLanguages walks the owner's components. For
 * each TStrings value under a class property named Properties, it adds a row to FMultiLines or
 * refreshes the row that is already there. The key helpers take the text before the first
 * delimiter and search lists case-insensitively by it. Other helpers pad rows to the language
 * count, resolve a property path into the object it names, and decide whether streaming must write
 * lists that differ from an ancestor. A nested ClassFactory builds instances for a given owner.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Borland.Vcl.Forms;
using System.Reflection;
using Borland.Vcl.TypInfo;
using Borland.Vcl.Classes;
using System.Runtime.CompilerServices;
using Borland.Vcl.Menus;
using SysUtils = Borland.Vcl.SysUtils.Unit;


namespace raltaLia
{
    public partial class TsiCustomLang : Component, IDisposable, IComponentHooks, ILanguageNotifier
    {
        /// <summary>
        /// Mask tested against ComponentState; existing rows are overwritten with the live value
        /// only while this bit is set.
        /// </summary>
        private const int ComponentStateDesigning = 16;

        /// <summary>
        /// Pascal-style 1-based copy with clamping: CopyText("abc", 2, 10) clamps Count to 2 and
        /// gives "bc". A null string, Count &lt;= 0 or a start past the end gives "". So callers
        /// passing AnsiPos(...) - 1 for a missing character get "".
        /// </summary>
        private static string CopyText(string S, int Index, int Count)
        {
            if (S == null)
                return "";
            if (Index < 1)
                Index = 1;
            if (Count <= 0 || Index > S.Length)
                return "";
            if (Count > S.Length - Index + 1)
                Count = S.Length - Index + 1;
            return S.Substring(Index - 1, Count);
        }

        /// <summary>
        /// Ordinal comparison in which null counts as "", so null and "" are equal.
        /// </summary>
        private static bool SameString(string A, string B)
        {
            return string.CompareOrdinal(A ?? "", B ?? "") == 0;
        }

        /// <summary>
        /// Builds a 256-bit set holding only the low byte of C, for example C = 10 sets bit 2 of
        /// byte 1.
        /// </summary>
        private static byte[] CharToSet(int C)
        {
            byte[] Result = new byte[32];
            Result[(C & 0xFF) >> 3] |= (byte)(1 << (C & 7));
            return Result;
        }

        private static void UpdateComponentLanguages(TsiCustomLang Self)
        {
            int i;
            int PropIndex;
            int I;
            int LastComp;
            int J;
            int K;
            Component Comp;
            TsiPropInfoList PList;
            TsiPropInfoList PropertiesList;
            MemberInfo PropertiesInfo;
            MarshalByRefObject PropertiesObj;
            object SubList;
            string str;
            string SName;
            string Path;

            // The owner's component count is read once, before the loop starts.
            for (I = 0, LastComp = TComponentHelper.get_ComponentCount(TComponentHelper.get_Owner(Self)) - 1; I <= LastComp; I++)
            {
                Comp = TComponentHelper.get_Components(TComponentHelper.get_Owner(Self), I);
                // Skips other language components, dispatchers and any component whose name is in
                // FDoNotList.
                if (!(Comp is TsiCustomLang) && !(Comp is TsiLangDispatcher) && Self.FDoNotList.IndexOf(TComponentHelper.get_Name(Comp)) < 0)
                {
                    // Only class-typed properties are listed, since the Properties holder and its
                    // string lists are objects.
                    PList = new TsiPropInfoList(Comp, (TTypeKinds)(1 << (int)TTypeKind.tkClass));
                    try
                    {
                        PropertiesInfo = PList.Find("Properties");
                        // The continue still runs the finally below, so PList is freed before the
                        // next component.
                        if (PropertiesInfo == null || Self.FExProps.IndexOf("Properties") > -1)
                            continue;
                        PropertiesObj = Unit.siGetObjectProp(Comp, PropertiesInfo) as MarshalByRefObject;
                        if (PropertiesObj == null)
                            continue;
                        PropertiesList = new TsiPropInfoList(PropertiesObj, (TTypeKinds)(1 << (int)TTypeKind.tkClass));
                        try
                        {
                            for (PropIndex = 0, i = PropertiesList.Count - 1; PropIndex <= i; PropIndex++)
                            {
                                SubList = Unit.siGetObjectProp(PropertiesObj, PropertiesList[PropIndex]);
                                // Only TStrings sub-properties become rows; other objects are
                                // ignored.
                                if (!(SubList is TStrings))
                                    continue;

                                // An excluded sub-property gets its row removed through
                                // RemoveSmartExcl and is not added again.
                                if (Self.FExProps.IndexOf("Properties." + PropertiesList[PropIndex].Name) > -1)
                                {
                                    Self.RemoveSmartExcl(Self.FMultiLines, TComponentHelper.get_Name(Comp), "Properties." + PropertiesList[PropIndex].Name, TStringsType.stMultiLines);
                                    continue;
                                }

                                // Sub-properties listed in FSmartProps under their full component
                                // path are left untouched.
                                if (Self.FSmartProps.IndexOf(TComponentHelper.get_Name(Comp) + ".Properties." + PropertiesList[PropIndex].Name) > -1)
                                    continue;

                                // CommaText flattens the whole list into one line, so it fits in a
                                // single language column.
                                str = (SubList as TStrings).CommaText;
                                Path = TComponentHelper.get_Name(Comp) + "." + PropertiesInfo.Name + "." + PropertiesList[PropIndex].Name;
                                // J stays -1 unless a row for Path is found, and that decides
                                // between updating and adding below.
                                J = -1;
                                for (K = 0; K <= Self.FMultiLines.Count - 1; K++)
                                {
                                    // AnsiPos returning 1 means the row begins with Path and the
                                    // delimiter, so a longer path that shares this prefix does not
                                    // match.
                                    if (SysUtils.AnsiPos(Path + (char)Self.FLangDelim, Self.FMultiLines[K]) == 1)
                                    {
                                        J = K;
                                        // Overwrites only at design time when the stored text from
                                        // GetTextFromByIndex differs from the live value. An empty
                                        // stored cell is filled only when FActLang is 1.
                                        if (((int)TComponentHelper.get_ComponentState(Self) & ComponentStateDesigning) != 0
                                            && !SameString(Self.GetTextFromByIndex(Self.FMultiLines, J, false), str)
                                            && !(SameString(Self.GetTextFromByIndex(Self.FMultiLines, J, false), "") && Self.FActLang != 1))
                                        {
                                            Self.ReplaceStringValue(Self.FMultiLines, str, Path, Self.FActLang);
                                        }
                                        // Stops at the first matching row, so duplicate rows for
                                        // one Path are not checked.
                                        break;
                                    }
                                }

                                if (J <= -1)
                                {
                                    // With no row yet, RetComp is asked for a row to reuse for
                                    // this value.
                                    SName = RetComp(Self, str);
                                    if (!SameString(SName, ""))
                                    {
                                        // Keeps what follows the first delimiter of the RetComp result
                                        // and puts this row's own Path in front of it.
                                        SName = Path + (char)Self.FLangDelim + CopyText(SName, SysUtils.AnsiPos(((char)Self.FLangDelim).ToString(), SName) + 1, int.MaxValue);
                                        Self.FMultiLines.Add(SName);
                                    }
                                    else
                                    {
                                        // A fresh row is Path, delimiter, value and then FNumLang
                                        // delimiters. With ";" as delimiter and FNumLang 2, Path
                                        // "Edit1.Properties.Items" and value "a,b" give
                                        // "Edit1.Properties.Items;a,b;;".
                                        for (K = 1; K <= Self.FNumLang; K++)
                                        {
                                            str += (char)Self.FLangDelim;
                                        }
                                        str = Path + (char)Self.FLangDelim + str;
                                        Self.FMultiLines.Add(str);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Runs on every exit from the inner loop, including the continue
                            // statements.
                            PropertiesList.Free();
                        }
                    }
                    finally
                    {
                        PList.Free();
                    }
                }
            }
        }

        static private string ExtractKey(TsiCustomLang Self, string AString)
        {
            string Result;

            // A row without the delimiter gives "", because AnsiPos returns 0 and the count
            // becomes -1.
            Result = CopyText(AString, 1, SysUtils.AnsiPos(((char)Self.FLangDelim).ToString(), AString) - 1);
            return Result;
        }

        /// <summary>
        /// Linear search comparing ID with each row's key, ignoring case; an empty list gives
        /// false.
        /// </summary>
        static private bool ContainsKey(TsiCustomLang Self, string ID, TStrings AStrings)
        {
            int Index;
            int I;
            bool Result;

            Result = false;
            for (I = 0, Index = AStrings.Count - 1; I <= Index; I++)
            {
                if (SysUtils.AnsiCompareText(ID, ExtractKey(Self, AStrings[I])) == 0)
                {
                    Result = true;
                    break;
                }
            }
            return Result;
        }

        static private void PadLanguageColumns(TsiCustomLang Self, TStrings AList)
        {
            int Row;
            int i;
            int I;
            int Count;
            string S;

            for (Row = 0, i = AList.Count - 1; Row <= i; Row++)
            {
                S = AList[Row];
                // Counts how many delimiters the row already holds.
                Count = Unit.CharCount(S, CharToSet((int)Self.FLangDelim));
                // Appends until the row holds FNumLang + 1 delimiters. With FNumLang 2 and one
                // delimiter, two more are added. Rows that already have more are left as they are.
                for (I = Count; I <= Self.FNumLang; I++)
                {
                    S += (char)Self.FLangDelim;
                }
                AList[Row] = S;
            }
        }

        /// <summary>
        /// Path is either "Prop[n]..." or "Prop....". The name before "[" is tried first, then the
        /// name before ".". The member found is handed back through Found.
        /// </summary>
        static private object ResolvePropertyPath(ref MemberHolder Found, string Path, object Obj)
        {
            object Result;
            int OpenPos;

            Result = null;
            // Lists properties of every listed kind, so paths may end at simple values as well as
            // objects.
            var PList = new TsiPropInfoList(Obj, (TTypeKinds)((1 << (int)TTypeKind.tkInteger) | (1 << (int)TTypeKind.tkChar) | (1 << (int)TTypeKind.tkEnumeration) | (1 << (int)TTypeKind.tkFloat) | (1 << (int)TTypeKind.tkString) | (1 << (int)TTypeKind.tkSet) | (1 << (int)TTypeKind.tkClass) | (1 << (int)TTypeKind.tkWChar) | (1 << (int)TTypeKind.tkLString) | (1 << (int)TTypeKind.tkWString) | (1 << (int)TTypeKind.tkVariant) | (1 << (int)TTypeKind.tkArray) | (1 << (int)TTypeKind.tkRecord) | (1 << (int)TTypeKind.tkInterface) | (1 << (int)TTypeKind.tkInt64) | (1 << (int)TTypeKind.tkDynArray)));
            try
            {
                // For "Items[2].Caption" the name tried is "Items". For a path without "[" the
                // count is -1, so the name is "" and the text before "." is tried next.
                Found.Member = PList.Find(CopyText(Path, 1, SysUtils.AnsiPos("[", Path) - 1));
                if (Found.Member == null)
                    Found.Member = PList.Find(CopyText(Path, 1, SysUtils.AnsiPos(".", Path) - 1));

                if (Found.Member != null)
                {
                    Result = Unit.siGetObjectProp(Obj, Found.Member);
                    // For "Items[2].Caption" OpenPos is 6 and ClosePos is 8, so "2" is parsed and
                    // item 2 is returned. A non-numeric index makes StrToInt raise.
                    if (Result is TCollection)
                    {
                        OpenPos = SysUtils.AnsiPos("[", Path);
                        int ClosePos = SysUtils.AnsiPos("]", Path);
                        int ItemIndex = SysUtils.StrToInt(CopyText(Path, OpenPos + 1, ClosePos - OpenPos - 1));
                        Result = (Result as TCollection).get_Items(ItemIndex);
                    }
                }
            }
            finally
            {
                // Freed even when Find, the getter or StrToInt raises.
                PList.Free();
            }
            return Result;
        }

        private static bool HasChangesFromAncestor(TsiCustomLang Self, ref FilerContext Context)
        {
            TStringsType PropType;
            TStrings AncestorList;
            TStrings S;
            // With no ancestor there is nothing to compare against, so the lists are always
            // reported as changed.
            if (Context.Filer.Ancestor == null)
                return true;

            bool Result = false;
            // Inherited data means nothing is reported as changed here.
            if (Self.UseInheritedData)
                return Result;

            // The break test comes after the comparison, so stMenus is compared before the loop
            // ends.
            for (PropType = TStringsType.stCaptions; ; PropType++)
            {
                {
                    S = Self.GetPropListByType(PropType);
                    AncestorList = (Context.Filer.Ancestor as TsiCustomLang).GetPropListByType(PropType);
                    // Case-sensitive text comparison; a list missing on either side is skipped.
                    // The first difference ends the search with true.
                    if (S != null && AncestorList != null && SysUtils.AnsiCompareStr(S.Text, AncestorList.Text) != 0)
                    {
                        Result = true;
                        break;
                    }
                }
                {
                    if (PropType == TStringsType.stMenus) break;
                }
            }
            return Result;
        }

        static private string ExtractKeyText(TsiCustomLang Self, string AString)
        {
            string Result;

            // Same rule as ExtractKey: the text before the first delimiter, or "" when there is
            // none.
            Result = CopyText(AString, 1, SysUtils.AnsiPos(((char)Self.FLangDelim).ToString(), AString) - 1);

            return Result;
        }
        /// <summary>
        /// Same search as ContainsKey, built on ExtractKeyText.
        /// </summary>
        static private bool ContainsKeyText(TsiCustomLang Self, string ID, TStrings AStrings)
        {
            int Index;
            int I;
            bool Result = false;
            for (I = 0, Index = AStrings.Count - 1; I <= Index; I++)
            {
                if (SysUtils.AnsiCompareText(ID, ExtractKeyText(Self, AStrings[I])) == 0)
                {
                    Result = true;
                    break;
                }
            }
            return Result;
        }

        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public partial class ClassFactory : Borland.Delphi.System.ClassReference
        {
            public ClassFactory()
            {
                // Makes TsiCustomLang the type this factory produces.
                FInstanceTypeHandle = typeof(TsiCustomLang).TypeHandle;
            }

            /// <summary>
            /// Sets up the shared DefaultParent factory and forces TsiCustomLang's static
            /// initialisation to run first.
            /// </summary>
            static ClassFactory()
            {
                DefaultParent = new ClassFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TsiCustomLang).TypeHandle);
            }

            public virtual object CreateComponent(
              Component AOwner)
            {
                // The new component is created with AOwner as its owner.
                return new TsiCustomLang(AOwner);
            }

            protected virtual internal void UpdateRegistry(bool Register, [In] string ClassID,
              [In] string ProgID)
            {
                // Registration is handed to TComponentHelper with this factory and the given IDs.
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }
    }
}
