/*
 * Helpers for a language component that filter, look up and compare its per-type property string
 * lists. Entries are split on the component's language delimiter (FLangDelim), sometimes together
 * with "." and "[", and the leading piece serves as an id for existence checks. FindObjectByPath
 * resolves a path's first segment to a property and hands the found member back through the
 * caller's frame. HasDataToStore decides whether the lists differ from a filer's ancestor, and
 * IndexOfStoredText records in its frame whether a stored text was found only in the second list.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Classes;

namespace raltaLia
{
    public partial class TsiCustomLang : Component, IDisposable
    {
        /// <summary>
        /// Walks the list for StrType from the end, so deleting entry i never shifts an entry that
        /// is still to be visited.
        /// </summary>
        private static void RemoveUnhandledProperties([In] TsiCustomLang Self, TStringsType StrType)
        {
            TStrings PropList = Self.GetPropListByType(StrType);
            if (PropList != null)
            {
                // Collection entries are split on ".", "[" and the delimiter, and get a second
                // check on word 4 below.
                bool v = StrType == TStringsType.stCollections;
                for (var i = PropList.Count - 1; i >= 0; i--)
                {
                    string s = PropList.get_Strings(i);
                    string s1;
                    if (v)
                    {
                        s1 = Unit.ExtractWord(1, s, ".[" + ((char)Self.FLangDelim).ToString());
                        s = Unit.ExtractWord(2, s, ".[" + ((char)Self.FLangDelim).ToString());
                    }
                    else
                    {
                        // For these types the entry holds only an object name before the
                        // delimiter, so the property name is taken from the fixed PropNames table
                        // indexed by the type.
                        if (((int)StrType < (int)TStringsType.stGlyphs) || (StrType == TStringsType.stFonts) || (StrType == TStringsType.stCharSets))
                           {
                            s1 = Unit.ExtractWord(1, s, "" + ((char)Self.FLangDelim).ToString());
                            s = Unit.PropNames[(byte)StrType];
                           }
                        else
                           {
                            s1 = Unit.ExtractWord(1, s, "." + ((char)Self.FLangDelim).ToString());
                            s = Unit.ExtractWord(2, s, "." + ((char)Self.FLangDelim).ToString());
                           }
                    }
                    if (Self.NotHandledProperty(s1, s))
                        PropList.Delete(i);
                    else if (v)
                       {
                        // Word 4 is re-read from the list, since s was overwritten above; the
                        // entry is deleted if either the word-2 name or this one is not handled.
                        s = Unit.ExtractWord(4, PropList.get_Strings(i), ".[" + ((char)Self.FLangDelim).ToString());
                        if (Self.NotHandledProperty(s1, s))
                            PropList.Delete(i);
                       }
                }
            }
        }

        /// <summary>
        /// Returns the text before the first delimiter. Pos is 1-based and gives 0 when absent, so
        /// with the delimiter at position 3 this returns the first two characters, and with no
        /// delimiter it returns an empty string.
        /// </summary>
        private static string ExtractLangId([In] TsiCustomLang Self, String AString)
        {
            string Result = "";
            Result = AString.Substring(0, Math.Max(Borland.Delphi.System.Unit.Pos(((char)Self.FLangDelim).ToString(), AString) - 1, 0));
            return Result;
        }

        /// <summary>
        /// Scans every entry and stops at the first one whose leading id matches under
        /// siCompareText; an empty list yields false.
        /// </summary>
        private static bool LangIdExists([In] TsiCustomLang Self, String ID, TStrings AStrings)
        {
            bool Result = false;
            for (var I = 0; I <= AStrings.Count - 1; I++)
            {
                if (Unit.siCompareText(ID, ExtractLangId(Self, AStrings.get_Strings(I))) == 0)
                {
                    Result = true;
                    break;
                }
            }
            return Result;
        }

        /// <summary>
        /// Frame.Member is passed by ref so the caller sees the property found here, or null.
        /// </summary>
        private static object FindObjectByPath([In] ref MemberHolder Frame, [In] string Path, [In] object Obj)
        {
            object Result = null;
            TsiPropInfoList L = new TsiPropInfoList(Obj, (Borland.Vcl.TypInfo.TTypeKinds)261886);
            try
            {
                // Tries the name before "[" first, then the name before "."; if the separator is
                // missing, Pos gives 0 and the name looked up is empty.
                Frame.Member = L.Find(Path.Substring(0, Math.Max(Borland.Delphi.System.Unit.Pos("[", Path) - 1, 0)));
                if (Frame.Member == null)
                    Frame.Member = L.Find(Path.Substring(0, Math.Max(Borland.Delphi.System.Unit.Pos(".", Path) - 1, 0)));

                if (Frame.Member == null)
                {
                    // This early return still runs the finally block, so L is freed.
                    return Result;
                }
                else
                {
                    Result = Unit.siGetObjectProp(Obj, Frame.Member);
                    if (Result is TCollection)
                    {
                        int PStart = Borland.Delphi.System.Unit.Pos("[", Path);
                        int PFinish = Borland.Delphi.System.Unit.Pos("]", Path);
                        // Pos is 1-based, so starting at PStart as a 0-based index skips the "["
                        // itself: for "Items[3]" PStart is 6 and PFinish is 8, giving Substring(6,
                        // 1) = "3". StrToInt raises on non-numeric text.
                        int PNum = Borland.Vcl.SysUtils.Unit.StrToInt(Path.Substring(PStart, PFinish - PStart - 1));
                        Result = (Result as TCollection).get_Items(PNum);
                    }
                }
            }
            finally
            {
                L.Free();
            }

            return Result;
        }

        private static bool HasDataToStore([In] TsiCustomLang Self, [In] ref FilerContext Frame)
        {
            bool Result = false;
            
            // Without an ancestor there is nothing to compare against, so data is always stored;
            // with one and UseInheritedData set, nothing is stored.
            if (Frame.Filer.Ancestor != null)
            {
                Result = false;
                if (!Self.UseInheritedData)
                   {
                    TStringsType Index = TStringsType.stCaptions;
                    // Checks types from stCaptions up to but not including stCharSets, returning
                    // true at the first list whose text differs from the ancestor's; a list
                    // missing on either side is skipped.
                    do
                       {
                        TStrings S = Self.GetPropListByType(Index),
                        D = (Frame.Filer.Ancestor as TsiCustomLang).GetPropListByType(Index);
                        if ((S != null) && (D != null) && (Unit.siCompareStr(S.Text, D.Text) != 0))
                           {
                            Result = true;
                            break;
                           }
                        ++Index;
                       }
                    while (Index != TStringsType.stCharSets);
                   }
            }
            else
            {
                Result = true;
            }
            return Result;
        }

        private static int IndexOfStoredText([In] ref TReadPropsFrame Frame, [In] string SText)
        {
            // Looks up the current entry Lst[I] in STList first; only on a miss does it try
            // STList_U, and a hit there sets UnicodeDFM. Returns -1 if neither list has it.
            int Result = Frame.STList.IndexOf(Frame.Lst.get_Strings(Frame.I));
            if (Result < 0)
            {
                Result = Frame.STList_U.IndexOf(Frame.Lst.get_Strings(Frame.I));
                if (Result > -1)
                    Frame.UnicodeDFM = true;
            }
            return Result;
        }

        /// <summary>
        /// Same split as ExtractLangId: the text before the first delimiter, or an empty string
        /// when there is none.
        /// </summary>
        private static string ExtractItemId([In] TsiCustomLang Self, String AString)
        {
            string Result = "";
            Result = AString.Substring(0, Math.Max(Borland.Delphi.System.Unit.Pos(((char)Self.FLangDelim).ToString(), AString) - 1, 0));
            return Result;
        }

        /// <summary>
        /// Stops at the first entry whose leading id matches under siCompareText; an empty list
        /// yields false.
        /// </summary>
        private static bool ItemIdExists([In] TsiCustomLang Self, String ID, TStrings AStrings)
        {
            bool Result = false;
            for (var I = 0; I <= AStrings.Count - 1; I++)
            {
                if (Unit.siCompareText(ID, ExtractItemId(Self, AStrings.get_Strings(I))) == 0)
                {
                    Result = true;
                    break;
                }
            }
            return Result;
        }

    }
}
