/*
 * Reads and writes the component's translation lists as INI-style text, one list type at a time or
 * every type up to StringsTypeCount, plus an "Extended" section of identifier, values and
 * type-kind items, and loads binary translation files through TSIBFileManager. Text saving merges
 * into what the target stream or file already holds: the old text is parsed into a TMemIniFile,
 * the language-names section and the type's own keys are rewritten, and the result is written
 * back. Merging takes a snapshot of a list, reloads it, then re-adds snapshot entries whose keys
 * the reload left out. FDontChange is shared state: while it is true, the DelOldNames,
 * UpdateStrCollections and ChangeLanguage steps in these methods are skipped, so the bulk methods
 * can run them once at the end.
 */
using System;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.SysUtils;
using Borland.Vcl.TypInfo;
using MemIni;

namespace raltaLia
{
    public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable, Borland.Vcl.Classes.IComponentHooks, Borland.Vcl.Classes.ILanguageNotifier
    {
        /// <summary>
        /// Loop bound for the bulk methods: they step the TStringsType ordinal upward from
        /// stCaptions and stop once it reaches 12, so no ordinal at or past 12 is ever visited.
        /// </summary>
        private const byte StringsTypeCount = 12;

        /// <summary>
        /// 1-based substring in the style of Pascal Copy. An Index below 1 is treated as 1, a
        /// non-positive Count or an Index past the end gives an empty string, and Count is clipped
        /// to what remains. Example: CopyStr("abcdef", 3, 10) clips Count to 4 and returns "cdef";
        /// a null S counts as length 0 and returns "" without throwing.
        /// </summary>
        private static string CopyStr(string S, int Index, int Count)
        {
            int Len = ((S != null) ? S.Length : 0);
            if ((Index < 1))
            {
                Index = 1;
            }
            if (((Count <= 0) || (Index > Len)))
            {
                return "";
            }
            if ((Count > (Len - Index + 1)))
            {
                Count = (Len - Index + 1);
            }
            // Index - 1 converts the 1-based position to the 0-based offset that Substring
            // expects.
            return S.Substring((Index - 1), Count);
        }

        /// <summary>
        /// 1-based in-place delete. An out-of-range Index or a non-positive Count leaves S
        /// unchanged, and Count is clipped to the tail. Example: deleting from "abcdef" at Index 2
        /// with Count 65535 clips Count to 5 and leaves "a"; callers pass 65535 to mean "through
        /// the end".
        /// </summary>
        private static void DeleteStr(ref string S, int Index, int Count)
        {
            int Len = ((S != null) ? S.Length : 0);
            if (((Index < 1) || (Index > Len) || (Count <= 0)))
            {
                return;
            }
            if ((Count > (Len - Index + 1)))
            {
                Count = (Len - Index + 1);
            }
            S = S.Remove((Index - 1), Count);
        }

        /// <summary>
        /// Replaces the character at the 0-based Pos by rebuilding the string, since .NET strings
        /// are immutable. The length does not change, so callers can keep looping over the old
        /// length; a Pos outside the string makes the array index throw.
        /// </summary>
        private static void SetStrChar(ref string S, int Pos, char C)
        {
            char[] Chars = S.ToCharArray();
            Chars[Pos] = C;
            S = new string(Chars);
        }

        /// <summary>
        /// Merges the list for PropType into the INI text held in AStream and returns the number of
        /// list entries written, or -1 when the type has no list. Each entry is split at its first
        /// FLangDelim character into a key and its per-language values. The key is prefixed with
        /// the owner's class name and written under the section that IniNames gives for the type,
        /// with the internal delimiter swapped for Delimiter.
        /// </summary>
        public virtual int SaveToStream(TStringsType PropType, Borland.Vcl.Classes.TStream AStream, [System.Runtime.InteropServices.In] string Delimiter)
        {
            int result = 0;
            int i = 0;
            int J = 0;
            string NewStr = "";
            string Str = "";
            Borland.Vcl.Classes.TStrings lList = null;
            Borland.Vcl.Classes.TStrings PL = null;
            string IS = "";
            result = -1;
            // IniNames is indexed by the enum's ordinal, so it needs one section name for each
            // TStringsType value passed in.
            IS = raltaLia.Unit.IniNames[((byte)(PropType))];
            PL = (Borland.Vcl.Classes.TStrings)(this.GetPropListByType(PropType));
            if ((PL != null))
            {
                lList = PL;
                Borland.Vcl.Classes.TStrings List = null;
                MemIni.TMemIniFile TmpFile = null;
                List = new Borland.Vcl.Classes.TStringList();
                TmpFile = new MemIni.TMemIniFile("");
                {
                    try
                    {
                        // When DoNotEmptyStream is false, the whole stream is read from its start
                        // and is later truncated and rewritten. When it is true, reading starts at
                        // the current position and the merged text is written after what was read.
                        if (!(DoNotEmptyStream))
                        {
                            AStream.Position = 0;
                        }
                        List.LoadFromStream(AStream);
                        // Parsing the existing text into the INI object is what lets sections
                        // already in the stream survive the rewrite.
                        TmpFile.SetStrings(List);
                        List.Clear();
                        TmpFile.WriteString("OPTIONS", "DELIMITER", Delimiter);
                        // The language-names section is erased and rebuilt so that it holds
                        // exactly FNumLang entries, dropping any stale names the stream carried.
                        TmpFile.EraseSection("Language names - for internal use only!");
                        J = FNumLang;
                        for (i = 1; (i <= J); i++)
                        {
                            // FLangNames may hold fewer names than FNumLang. A missing or empty
                            // name gets a generated one; for example, the third language is
                            // written as "Language N3" under the key Language_3.
                            if ((FLangNames.Count >= i))
                            {
                                NewStr = FLangNames.get_Strings((i - 1));
                            }
                            else
                            {
                                NewStr = "";
                            }
                            if (string.IsNullOrEmpty(NewStr))
                            {
                                NewStr = ("Language N" + Borland.Vcl.SysUtils.Unit.IntToStr(i));
                            }
                            TmpFile.WriteString("Language names - for internal use only!", ("Language_" + Borland.Vcl.SysUtils.Unit.IntToStr(i)), NewStr);
                        }
                        // This heading is spelled "intenal", so it does not match the section
                        // rebuilt above; the call removes only a section spelled exactly that way.
                        TmpFile.EraseSection("Language names - for intenal use only!");
                        J = (lList.Count - 1);
                        for (i = 0; (i <= J); i++)
                        {
                            Str = lList.get_Strings(i);
                            // The key is the text before the first FLangDelim character. Example,
                            // with that character shown as <d>: "Button1.Caption<d>OK<d>Ja" gives
                            // NewStr "Button1.Caption". An entry with no <d> gives AnsiPos 0 and
                            // Count -1, so NewStr is empty.
                            NewStr = CopyStr(Str, 1, (Borland.Vcl.SysUtils.Unit.AnsiPos(System.Convert.ToChar(((System.Int16)(FLangDelim))).ToString(), Str) - 1));
                            // For collection and list-view/tree-view keys, '[' is mapped to '-'
                            // and ']' to '+'. LoadLanguageByProp maps these back, so a key that
                            // held a literal '-' or '+' is read back as a bracket.
                            if (((PropType == TStringsType.stCollections) || (PropType == TStringsType.stListView_TreeView_Items)))
                            {
                                int Len = ((NewStr != null) ? NewStr.Length : 0);
                                for (int K = 1; (K <= Len); K++)
                                {
                                    if ((NewStr[(K - 1)] == '['))
                                    {
                                        SetStrChar(ref NewStr, (K - 1), '-');
                                    }
                                    if ((NewStr[(K - 1)] == ']'))
                                    {
                                        SetStrChar(ref NewStr, (K - 1), '+');
                                    }
                                }
                            }
                            // Drops the key and its delimiter. With no delimiter, AnsiPos is 0,
                            // DeleteStr does nothing and the whole entry becomes the value.
                            // Continuing the example, Str becomes "OK<d>Ja" here, and after the
                            // replace below with Delimiter "~!@#" it is "OK~!@#Ja".
                            DeleteStr(ref Str, 1, Borland.Vcl.SysUtils.Unit.AnsiPos(System.Convert.ToChar(((System.Int16)(FLangDelim))).ToString(), Str));
                            Str = raltaLia.Unit.ReplaceStr(Str, System.Convert.ToChar(((System.Int16)(FLangDelim))).ToString(), Delimiter, true);
                            int StrLen = ((Str != null) ? Str.Length : 0);
                            // Carriage returns and line feeds are swapped for the control
                            // characters 0x19 and 0x1A, so a multi-line value stays on one INI
                            // line.
                            for (int K = 1; (K <= StrLen); K++)
                            {
                                if ((Str[(K - 1)] == '\r'))
                                {
                                    SetStrChar(ref Str, (K - 1), '\x0019');
                                }
                                else if ((Str[(K - 1)] == '\n'))
                                {
                                    SetStrChar(ref Str, (K - 1), '\x001a');
                                }
                            }
                            // Keys use the owner's runtime class name. For an owner of class
                            // TForm1, the example entry is written as
                            // TForm1.Button1.Caption=OK~!@#Ja.
                            TmpFile.WriteString(IS, (Borland.Vcl.Classes.TComponentHelper.get_Owner(this).GetType().Name + "." + NewStr), Str);
                        }
                        // The INI object is flattened back into lines so that the type's section
                        // can be scanned line by line before saving.
                        TmpFile.GetStrings(List);
                        J = List.IndexOf(("[" + IS + "]")) + 1;
                        for (; (J < (List.Count - 1)); J++)
                        {
                            if ((Borland.Vcl.SysUtils.Unit.AnsiPos((Borland.Vcl.Classes.TComponentHelper.get_Name(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + "."), List.get_Strings(J)) == 1))
                            {
                                List.Delete(J);
                                // Stepping J back after a Delete keeps the line that shifted into
                                // position J from being skipped.
                                J--;
                            }
                            else if ((!string.IsNullOrEmpty(List.get_Strings(J)) && (List.get_Strings(J)[0] == '[')))
                            {
                                break;
                            }
                        }
                        // The stream is truncated and rewound only in the same mode in which it
                        // was read from the start, so that mode overwrites the old text instead of
                        // appending to it.
                        if (!(DoNotEmptyStream))
                        {
                            AStream.Size = 0;
                            AStream.Position = 0;
                        }
                        List.SaveToStream(AStream);
                        // The count includes entries whose key came out empty.
                        result = lList.Count;
                    }
                    finally
                    {
                        List.Free();
                        TmpFile.Free();
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Loads every list type from the same stream with FDontChange set, and trims each loaded
        /// list with DelOldNames. The Extended section is loaded last, which rewinds the stream on
        /// its own. UpdateStrCollections and ChangeLanguage then run once, and FDontChange is
        /// cleared after them.
        /// </summary>
        public virtual void LoadAllFromStream(Borland.Vcl.Classes.TStream AStream, bool CanRewrite)
        {
            TStringsType i = TStringsType.stCaptions;
            Borland.Vcl.Classes.TStrings Lst = null;
            FDontChange = true;
            do
            {
                this.LoadFromStream(i, AStream, CanRewrite);
                Lst = (Borland.Vcl.Classes.TStrings)(this.GetPropListByType(i));
                if ((Lst != null))
                {
                    this.DelOldNames(Lst, i);
                }
                i = ((TStringsType)(((byte)(i)) + 1));
            } while (((byte)(i)) != StringsTypeCount);
            this.LoadExtendedFromStream(AStream, CanRewrite);
            this.UpdateStrCollections();
            this.ChangeLanguage();
            FDontChange = false;
        }
        
        /// <summary>
        /// Builds the whole output in a temporary memory stream. Each SaveToStream call parses what
        /// the earlier calls wrote, adds its own section and rewrites the buffer, so the sections
        /// accumulate. The Extended section is merged last, and the buffer is copied into AStream
        /// at AStream's current position; AStream's existing text is not read or merged.
        /// </summary>
        public virtual void SaveAllToStream(Borland.Vcl.Classes.TStream AStream, [System.Runtime.InteropServices.In] string Delimiter)
        {
            TStringsType i = TStringsType.stCaptions;
            Borland.Vcl.Classes.TMemoryStream Str = null;
            Str = new Borland.Vcl.Classes.TMemoryStream();
            {
                try
                {
                    do
                    {
                        this.SaveToStream(i, Str, Delimiter);
                        i = ((TStringsType)(((byte)(i)) + 1));
                    } while (((byte)(i)) != StringsTypeCount);
                    this.SaveExtendedToStream(Str, Delimiter);
                    // Rewinding is required because CopyFrom reads from the source's current
                    // position, which is at the end after writing.
                    Str.Position = 0;
                    AStream.CopyFrom(Str, Str.Size);
                }
                finally
                {
                    Str.Free();
                }
            }
        }
        
        /// <summary>
        /// Fills FExtendedTranslations from the stream's "Extended" section. Only keys prefixed
        /// with the owner's class name are taken. Each identifier gets its values, with the file
        /// delimiter turned back into the FLangDelim character, and a PropertyType parsed from the
        /// matching "_TypeKind" key.
        /// </summary>
        public void LoadExtendedFromStream([System.Runtime.InteropServices.In] Borland.Vcl.Classes.TStream AStream, [System.Runtime.InteropServices.In] bool CanRewrite)
        {
            int i = 0;
            int J = 0;
            int L = 0;
            Borland.Vcl.Classes.TStrings lList = null;
            MemIni.TMemIniFile TmpFile = null;
            string Delim = "";
            string Str = "";
            string Str2 = "";
            string TypeName = "";
            raltaLia.TsiExtendedItem aItem = null;
            // With CanRewrite, existing extended items are discarded first. Without it, items
            // found by identifier are overwritten and new identifiers are appended, so unmatched
            // items stay.
            if (CanRewrite)
            {
                FExtendedTranslations.Clear();
            }
            lList = new Borland.Vcl.Classes.TStringList();
            TmpFile = new MemIni.TMemIniFile("");
            {
                try
                {
                    // The stream is always read from position 0 here, whatever DoNotEmptyStream
                    // says.
                    AStream.Position = 0;
                    lList.LoadFromStream(AStream);
                    TmpFile.SetStrings(lList);
                    lList.Clear();
                    // A stream without an Options/Delimiter entry is assumed to use "~!@#".
                    Delim = TmpFile.ReadString("Options", "Delimiter", "~!@#");
                    TmpFile.ReadSection("Extended", lList);
                    Str2 = Borland.Vcl.Classes.TComponentHelper.get_Owner(this).GetType().Name;
                    L = ((Str2 != null) ? Str2.Length : 0);
                    J = (lList.Count - 1);
                    for (i = 0; (i <= J); i++)
                    {
                        if ((Borland.Vcl.SysUtils.Unit.AnsiPos((Str2 + "."), lList.get_Strings(i)) == 1))
                        {
                            // Skips the companion type-kind keys: a key counts as one when
                            // "_TypeKind", which is 9 characters long, is found in its last 9
                            // characters.
                            if (!((Borland.Vcl.SysUtils.Unit.AnsiPos("_TypeKind", lList.get_Strings(i)) == ((lList.get_Strings(i) != null) ? lList.get_Strings(i).Length : 0) - 9 + 1)))
                            {
                                // Position L + 2 skips the class name and the dot. Example: with
                                // class name "TForm1" (L = 6), the key "TForm1.Edit1.Hint" gives
                                // "Edit1.Hint" from position 8; 2147483647 means the rest of the
                                // string.
                                Str = CopyStr(lList.get_Strings(i), (L + 2), 2147483647);
                                aItem = FExtendedTranslations.Find(Str);
                                if ((aItem == null))
                                {
                                    aItem = FExtendedTranslations.Add();
                                    aItem.Identifier = Str;
                                }
                                aItem.Values = raltaLia.Unit.ReplaceStr(TmpFile.ReadString("Extended", lList.get_Strings(i), ""), Delim, System.Convert.ToChar(((System.Int16)(FLangDelim))).ToString(), true);
                                // A missing companion key reads as "tkUnknown".
                                TypeName = TmpFile.ReadString("Extended", (lList.get_Strings(i) + "_TypeKind"), "tkUnknown");
                                // If a delimiter was appended to the type name, everything from
                                // the first delimiter onward is cut, so only the enum name is
                                // parsed.
                                if ((Borland.Vcl.SysUtils.Unit.AnsiPos(Delim, TypeName) != 0))
                                {
                                    DeleteStr(ref TypeName, Borland.Vcl.SysUtils.Unit.AnsiPos(Delim, TypeName), 65535);
                                }
                                aItem.PropertyType = ((Borland.Vcl.TypInfo.TTypeKind)(((byte)(Borland.Vcl.TypInfo.Unit.GetEnumValue(typeof(Borland.Vcl.TypInfo.TTypeKind), TypeName)))));
                            }
                        }
                    }
                }
                finally
                {
                    TmpFile.Free();
                    lList.Free();
                }
            }
        }
        
        /// <summary>
        /// Rewrites AStream's INI text with the Options delimiter, a rebuilt language-names section
        /// and two Extended keys per item. One key holds the values with the internal delimiter
        /// swapped for Delimiter; the "&lt;key&gt;_TypeKind" key holds the enum name of
        /// PropertyType. The Extended section is not erased first, so older keys for identifiers no
        /// longer in FExtendedTranslations stay in the output.
        /// </summary>
        public void SaveExtendedToStream([System.Runtime.InteropServices.In] Borland.Vcl.Classes.TStream AStream, [System.Runtime.InteropServices.In] string Delimiter)
        {
            int i = 0;
            int J = 0;
            string Str = "";
            MemIni.TMemIniFile TmpFile = null;
            Borland.Vcl.Classes.TStrings lList = null;
            lList = new Borland.Vcl.Classes.TStringList();
            TmpFile = new MemIni.TMemIniFile("");
            {
                try
                {
                    // This method always reads from position 0, unlike SaveToStream, so in
                    // SaveAllToStream it sees every section the earlier passes wrote.
                    AStream.Position = 0;
                    lList.LoadFromStream(AStream);
                    TmpFile.SetStrings(lList);
                    lList.Clear();
                    TmpFile.WriteString("Options", "Delimiter", Delimiter);
                    TmpFile.EraseSection("Language names - for internal use only!");
                    J = FNumLang;
                    for (i = 1; (i <= J); i++)
                    {
                        if ((FLangNames.Count >= i))
                        {
                            Str = FLangNames.get_Strings((i - 1));
                        }
                        else
                        {
                            Str = "";
                        }
                        if (string.IsNullOrEmpty(Str))
                        {
                            Str = ("Language N" + Borland.Vcl.SysUtils.Unit.IntToStr(i));
                        }
                        TmpFile.WriteString("Language names - for internal use only!", ("Language_" + Borland.Vcl.SysUtils.Unit.IntToStr(i)), Str);
                    }
                    J = (this.FExtendedTranslations.Count - 1);
                    for (i = 0; (i <= J); i++)
                    {
                        Str = raltaLia.Unit.ReplaceStr(this.FExtendedTranslations[i].Values, System.Convert.ToChar(((System.Int16)(FLangDelim))).ToString(), Delimiter, true);
                        TmpFile.WriteString("Extended", Borland.Vcl.Classes.TComponentHelper.get_Owner(this).GetType().Name + "." + this.FExtendedTranslations[i].Identifier, Str);
                        TmpFile.WriteString("Extended", Borland.Vcl.Classes.TComponentHelper.get_Owner(this).GetType().Name + "." + this.FExtendedTranslations[i].Identifier + "_TypeKind", (Borland.Vcl.TypInfo.Unit.GetEnumName(typeof(Borland.Vcl.TypInfo.TTypeKind), ((byte)(this.FExtendedTranslations[i].PropertyType)))));
                    }
                    TmpFile.GetStrings(lList);
                    // Size is cut to 0 before writing, so shorter output leaves no old bytes
                    // behind.
                    AStream.Size = 0;
                    lList.SaveToStream(AStream);
                }
                finally
                {
                    TmpFile.Free();
                    lList.Free();
                }
            }
        }
        
        /// <summary>
        /// Merges stream content into one list type. It returns false when the type has no list or
        /// when loading or merging throws, and true otherwise. A snapshot of the current list is
        /// taken, the list is reloaded from the stream, and snapshot entries whose key text is not
        /// found in the reloaded list are appended, so existing translations survive when the
        /// stream lacks them.
        /// </summary>
        public virtual bool MergeFromStream([System.Runtime.InteropServices.In] TStringsType PropType, [System.Runtime.InteropServices.In] Borland.Vcl.Classes.TStream AStream)
        {
            bool result = false;
            Borland.Vcl.Classes.TStringList TempStrings = null;
            int i = 0;
            int J = 0;
            Borland.Vcl.Classes.TStrings lList = null;
            TempStrings = new Borland.Vcl.Classes.TStringList();
            {
                try
                {
                    if ((this.GetPropListByType(PropType) == null))
                    {
                        return result;
                    }
                    // The snapshot is a copy of the list's strings, taken before the load changes
                    // them.
                    TempStrings.Assign(this.GetPropListByType(PropType));
                    bool oldValue = false;
                    try
                    {
                        // FDontChange is forced on during the load so it does no refresh of its
                        // own, then restored, so a caller that already set it keeps it set.
                        oldValue = FDontChange;
                        FDontChange = true;
                        this.LoadFromStream(PropType, AStream, true);
                        FDontChange = oldValue;
                        J = (TempStrings.Count - 1);
                        for (i = 0; (i <= J); i++)
                        {
                            lList = (Borland.Vcl.Classes.TStrings)(this.GetPropListByType(PropType));
                            // An old entry is re-added only when the check reports its extracted
                            // key text absent from the current list. Keys the load brought in keep
                            // the loaded version.
                            if ((!(ContainsKeyText(this, ExtractKeyText(this, TempStrings.get_Strings(i)), lList))))
                            {
                                this.GetPropListByType(PropType).Add(TempStrings.get_Strings(i));
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        // On failure the snapshot is assigned back, which undoes a partial load,
                        // and FDontChange is restored before false is returned.
                        this.GetPropListByType(PropType).Assign(TempStrings);
                        FDontChange = oldValue;
                        return result;
                    }
                    // The refresh runs only when no outer bulk operation has FDontChange set. The
                    // string collections are rebuilt only for the stStrings type.
                    if ((!(FDontChange)))
                    {
                        lList = (Borland.Vcl.Classes.TStrings)(this.GetPropListByType(PropType));
                        if ((lList != null))
                        {
                            this.DelOldNames(lList, PropType);
                        }
                        if ((PropType == TStringsType.stStrings))
                        {
                            this.UpdateStrCollections();
                        }
                        this.ChangeLanguage();
                    }
                }
                finally
                {
                    TempStrings.Free();
                }
            }
            result = true;
            return result;
        }
        
        /// <summary>
        /// Always returns true; the inner call's result is not consulted, and ChangeLanguage runs
        /// even when a merge stopped early.
        /// </summary>
        public virtual bool MergeAllFromStream(Borland.Vcl.Classes.TStream AStream)
        {
            bool result = false;
            result = true;
            this.MergeAllFromStreamDNC(AStream);
            this.ChangeLanguage();
            return result;
        }
        
        /// <summary>
        /// Merges every list type from the same stream with FDontChange held on, trims each list
        /// with DelOldNames, and rebuilds the string collections once at the end. ChangeLanguage is
        /// not called here, and the Extended section is not merged.
        /// </summary>
        public virtual bool MergeAllFromStreamDNC(Borland.Vcl.Classes.TStream AStream)
        {
            bool result = false;
            TStringsType i = TStringsType.stCaptions;
            Borland.Vcl.Classes.TStrings Lst = null;
            result = true;
            FDontChange = true;
            do
            {
                // A failure stops the run at that type. Earlier types stay merged, later types are
                // untouched, and FDontChange is cleared before false is returned.
                if ((!(this.MergeFromStream(i, AStream))))
                {
                    result = false;
                    FDontChange = false;
                    return result;
                }
                Lst = (Borland.Vcl.Classes.TStrings)(this.GetPropListByType(i));
                if ((Lst != null))
                {
                    this.DelOldNames(Lst, i);
                }
                i = ((TStringsType)(((byte)(i)) + 1));
            } while (((byte)(i)) != StringsTypeCount);
            this.UpdateStrCollections();
            FDontChange = false;
            return result;
        }
        
        /// <summary>
        /// Returns -1 when the file does not exist, and otherwise LoadFromStream's result. The
        /// stream is freed even if loading throws.
        /// </summary>
        public virtual int LoadFromFile(TStringsType PropType, [System.Runtime.InteropServices.In] string AFileName, bool CanRewrite)
        {
            int result = 0;
            Borland.Vcl.Classes.TFileStream AStream = null;
            result = -1;
            if ((Borland.Vcl.SysUtils.Unit.FileExists(AFileName)))
            {
                AStream = new Borland.Vcl.Classes.TFileStream(AFileName, 0x0040);
                {
                    try
                    {
                        result = this.LoadFromStream(PropType, AStream, CanRewrite);
                    }
                    finally
                    {
                        AStream.Free();
                    }
                    return result;
                }
            }
            return result;
        }
        
        /// <summary>
        /// An existing file is opened with a different mode from a missing one. SaveToStream reads
        /// the file's current text before writing, so sections already in the file are kept.
        /// </summary>
        public virtual int SaveToFile(TStringsType PropType, [System.Runtime.InteropServices.In] string AFileName, [System.Runtime.InteropServices.In] string Delimiter)
        {
            Borland.Vcl.Classes.TFileStream AStream = null;
            if ((Borland.Vcl.SysUtils.Unit.FileExists(AFileName)))
            {
                AStream = new Borland.Vcl.Classes.TFileStream(AFileName, ((ushort)(0x0002)));
            }
            else
            {
                AStream = new Borland.Vcl.Classes.TFileStream(AFileName, ((ushort)(0xffff)));
            }
            {
                try
                {
                    return this.SaveToStream(PropType, AStream, Delimiter);
                }
                finally
                {
                    AStream.Free();
                }
            }
        }
        
        /// <summary>
        /// Does nothing when the file does not exist; no error is reported.
        /// </summary>
        public virtual void LoadAllFromFile([System.Runtime.InteropServices.In] string AFileName, bool CanRewrite)
        {
            Borland.Vcl.Classes.TFileStream AStream = null;
            if ((Borland.Vcl.SysUtils.Unit.FileExists(AFileName)))
            {
                AStream = new Borland.Vcl.Classes.TFileStream(AFileName, 0x0040);
                {
                    try
                    {
                        this.LoadAllFromStream(AStream, CanRewrite);
                    }
                    finally
                    {
                        AStream.Free();
                    }
                }
            }
        }
        
        /// <summary>
        /// Each type reopens the file, so every pass parses what the previous passes wrote and adds
        /// its own section. The Extended section is written last.
        /// </summary>
        public virtual void SaveAllToFile([System.Runtime.InteropServices.In] string AFileName, [System.Runtime.InteropServices.In] string Delimiter)
        {
            TStringsType i = TStringsType.stCaptions;
            do
            {
                this.SaveToFile(i, AFileName, Delimiter);
                i = ((TStringsType)(((byte)(i)) + 1));
            } while (((byte)(i)) != StringsTypeCount);
            this.SaveExtendedToFile(AFileName, Delimiter);
        }
        
        /// <summary>
        /// Shortcut for the stStrings list type.
        /// </summary>
        public virtual int LoadStringsFromFile([System.Runtime.InteropServices.In] string AFileName, bool CanRewrite)
        {
            return this.LoadFromFile(TStringsType.stStrings, AFileName, CanRewrite);
        }
        
        /// <summary>
        /// Shortcut for saving the stStrings list type.
        /// </summary>
        public virtual int SaveStringsToFile([System.Runtime.InteropServices.In] string AFileName, [System.Runtime.InteropServices.In] string Delimiter)
        {
            return this.SaveToFile(TStringsType.stStrings, AFileName, Delimiter);
        }
        
        /// <summary>
        /// File form of MergeFromStream. It returns false when the file is missing, the type has no
        /// list, or the load and merge throw. It detects a binary file first and loads it through
        /// LoadPropFromBinaryFile instead of as INI text.
        /// </summary>
        public virtual bool MergeFromFile([System.Runtime.InteropServices.In] TStringsType PropType, [System.Runtime.InteropServices.In] string AFileName)
        {
            bool result = false;
            Borland.Vcl.Classes.TStringList TempStrings = null;
            Borland.Vcl.Classes.TStrings lList = null;
            int i = 0;
            int J = 0;
            bool Old = false;
            bool IsBinary = false;
            result = false;
            if ((Borland.Vcl.SysUtils.Unit.FileExists(AFileName)))
            {
                IsBinary = raltaLia.Unit.siIsBinaryFile(AFileName);
                TempStrings = new Borland.Vcl.Classes.TStringList();
                {
                    try
                    {
                        if ((this.GetPropListByType(PropType) == null))
                        {
                            return result;
                        }
                        // lList is fetched once, before the load, and the merge loop and the
                        // restore on failure both work on that reference.
                        lList = (Borland.Vcl.Classes.TStrings)(this.GetPropListByType(PropType));
                        TempStrings.Assign(lList);
                        try
                        {
                            Old = FDontChange;
                            FDontChange = true;
                            if ((!IsBinary))
                            {
                                this.LoadFromFile(PropType, AFileName, true);
                            }
                            else
                            {
                                this.LoadPropFromBinaryFile(PropType, AFileName);
                            }
                            FDontChange = Old;
                            J = (TempStrings.Count - 1);
                            for (i = 0; (i <= J); i++)
                            {
                                // The check here uses ExtractKey and ContainsKey, not the KeyText
                                // pair used in MergeFromStream.
                                if ((!(ContainsKey(this, ExtractKey(this, TempStrings.get_Strings(i)), lList))))
                                {
                                    lList.Add(TempStrings.get_Strings(i));
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                            // The snapshot is put back on failure; unlike MergeFromStream,
                            // FDontChange is not restored in this path.
                            lList.Assign(TempStrings);
                            return result;
                        }
                        if ((!(FDontChange)))
                        {
                            lList = (Borland.Vcl.Classes.TStrings)(this.GetPropListByType(PropType));
                            if ((lList != null))
                            {
                                this.DelOldNames(lList, PropType);
                            }
                            if ((PropType == TStringsType.stStrings))
                            {
                                this.UpdateStrCollections();
                            }
                            this.ChangeLanguage();
                        }
                    }
                    finally
                    {
                        TempStrings.Free();
                    }
                }
                // Reached only when the file exists and no early return happened.
                result = true;
            }
            return result;
        }
        
        /// <summary>
        /// Always returns true, whatever the inner call reports, then applies the current language
        /// once.
        /// </summary>
        public virtual bool MergeAllFromFile([System.Runtime.InteropServices.In] string AFileName)
        {
            bool result = false;
            result = true;
            this.MergeAllFromFileDNC(AFileName);
            this.ChangeLanguage();
            return result;
        }
        
        /// <summary>
        /// File form of the bulk load: every list type, then the Extended section, then one
        /// UpdateStrCollections. ChangeLanguage is not called here.
        /// </summary>
        public virtual void LoadAllFromFileDNC([System.Runtime.InteropServices.In] string AFileName, bool CanRewrite)
        {
            TStringsType i = TStringsType.stCaptions;
            Borland.Vcl.Classes.TStrings Lst = null;
            FDontChange = true;
            do
            {
                this.LoadFromFile(i, AFileName, CanRewrite);
                Lst = (Borland.Vcl.Classes.TStrings)(this.GetPropListByType(i));
                if ((Lst != null))
                {
                    this.DelOldNames(Lst, i);
                }
                i = ((TStringsType)(((byte)(i)) + 1));
            } while (((byte)(i)) != StringsTypeCount);
            this.LoadExtendedFromFile(AFileName, CanRewrite);
            this.UpdateStrCollections();
            FDontChange = false;
        }
        
        /// <summary>
        /// File form of MergeAllFromStreamDNC: it stops at the first type that fails to merge,
        /// clears FDontChange and returns false, leaving earlier types merged.
        /// </summary>
        public virtual bool MergeAllFromFileDNC([System.Runtime.InteropServices.In] string AFileName)
        {
            bool result = false;
            TStringsType i = TStringsType.stCaptions;
            Borland.Vcl.Classes.TStrings Lst = null;
            result = true;
            FDontChange = true;
            do
            {
                if ((!(this.MergeFromFile(i, AFileName))))
                {
                    result = false;
                    FDontChange = false;
                    return result;
                }
                Lst = (Borland.Vcl.Classes.TStrings)(this.GetPropListByType(i));
                if ((Lst != null))
                {
                    this.DelOldNames(Lst, i);
                }
                i = ((TStringsType)(((byte)(i)) + 1));
            } while (((byte)(i)) != StringsTypeCount);
            this.UpdateStrCollections();
            FDontChange = false;
            return result;
        }
        
        /// <summary>
        /// Loads one list type from a binary file through a temporary TSIBFileManager, keyed by the
        /// owner's class name. Only stStrings triggers UpdateStrCollections here, and
        /// ChangeLanguage is not called.
        /// </summary>
        public void LoadPropFromBinaryFile(TStringsType PropType, [System.Runtime.InteropServices.In] string FileName)
        {
            raltaLia.TSIBFileManager aFileManager = null;
            aFileManager = new raltaLia.TSIBFileManager();
            {
                try
                {
                    aFileManager.LoadPropFromFile(PropType, FileName, this, Borland.Vcl.Classes.TComponentHelper.get_Owner(this).GetType().Name);
                    if ((PropType == TStringsType.stStrings))
                    {
                        this.UpdateStrCollections();
                    }
                }
                finally
                {
                    aFileManager.Free();
                }
            }
        }
        
        public void LoadAllFromBinaryFile([System.Runtime.InteropServices.In] string FileName)
        {
            raltaLia.TSIBFileManager aFileManager = null;
            // Without an owner there is no class name to key the data by, so nothing is loaded.
            if (System.Object.ReferenceEquals((Borland.Vcl.Classes.TComponentHelper.get_Owner(this)), null) == false)
            {
                // The dispatcher's own TSIBFileManager is reused only when its FileName matches
                // this file name, compared case-insensitively. Any other file gets a temporary
                // manager that is freed afterwards.
                if (((System.Object.ReferenceEquals((FLangDispatcher), null) == false) && (System.Object.ReferenceEquals((FLangDispatcher.FSIBManager), null) == false) && (Borland.Vcl.SysUtils.Unit.AnsiCompareText(FLangDispatcher.FileName, FileName) == 0)))
                {
                    FLangDispatcher.FSIBManager.LoadFromFile(this, Borland.Vcl.Classes.TComponentHelper.get_Owner(this).GetType().Name, FileName);
                }
                else
                {
                    aFileManager = new raltaLia.TSIBFileManager();
                    try
                    {
                        aFileManager.LoadFromFile(this, Borland.Vcl.Classes.TComponentHelper.get_Owner(this).GetType().Name, FileName);
                    }
                    finally
                    {
                        aFileManager.Free();
                    }
                }
                // After a full binary load, the string collections are rebuilt and the current
                // language is applied, whichever manager was used.
                this.UpdateStrCollections();
                this.ChangeLanguage();
            }
        }

        /// <summary>
        /// Stream form of LoadAllFromBinaryFile. It always uses a temporary manager and does
        /// nothing when there is no owner.
        /// </summary>
        public void LoadAllFromBinaryStream(Borland.Vcl.Classes.TStream AStream)
        {
            raltaLia.TSIBFileManager aFileManager = null;
            if (System.Object.ReferenceEquals((Borland.Vcl.Classes.TComponentHelper.get_Owner(this)), null) == false)
            {
                aFileManager = new raltaLia.TSIBFileManager();
                {
                    try
                    {
                        aFileManager.LoadFromStream(this, Borland.Vcl.Classes.TComponentHelper.get_Owner(this).GetType().Name, AStream);
                    }
                    finally
                    {
                        aFileManager.Free();
                    }
                }
                this.UpdateStrCollections();
                this.ChangeLanguage();
            }
        }
        
        /// <summary>
        /// Reads a single language column for one list type from an INI file and stores it at that
        /// language's 1-based position in the component. The language is appended to FLangNames
        /// when it is new. Nothing happens when the file is missing or LangName is empty.
        /// </summary>
        public virtual void LoadLanguageByProp(TStringsType PropType, [System.Runtime.InteropServices.In] string AFileName, [System.Runtime.InteropServices.In] string LangName)
        {
            int i = 0;
            int j = 0;
            int K = 0;
            int L = 0;
            bool IsOwnProp = false;
            bool Loaded = false;
            string IS = "";
            string Delim = "";
            string Str1 = "";
            string Str2 = "";
            Borland.Vcl.Classes.TStringList List = null;
            MemIni.TMemIniFile TmpFile = null;
            Borland.Vcl.Classes.TStrings List1 = null;
            Borland.Vcl.Classes.TStrings PropList = null;
            if (((Borland.Vcl.SysUtils.Unit.FileExists(AFileName)) && (!string.IsNullOrEmpty(LangName))))
            {
                IS = raltaLia.Unit.IniNames[((byte)(PropType))];
                PropList = (Borland.Vcl.Classes.TStrings)(this.GetPropListByType(PropType));
                if ((PropList != null))
                {
                    List1 = PropList;
                    List = new Borland.Vcl.Classes.TStringList();
                    Borland.Vcl.Classes.TStrings ListOfClassNames = null;
                    ListOfClassNames = new Borland.Vcl.Classes.TStringList();
                    TmpFile = new MemIni.TMemIniFile(AFileName);
                    {
                        try
                        {
                            try
                            {
                                Delim = TmpFile.ReadString("OPTIONS", "DELIMITER", "~!@#");
                                i = 0;
                                Loaded = false;
                                // Finds LangName's 1-based position i in the file's language-names
                                // section, stopping at the first empty entry. Example:
                                // Language_1=English and Language_2=German with LangName "German"
                                // end with i = 2.
                                do
                                {
                                    i = (i + 1);
                                    Str2 = TmpFile.ReadString("Language names - for internal use only!", ("Language_" + Borland.Vcl.SysUtils.Unit.IntToStr(i)), "");
                                    if ((Str2 == LangName))
                                    {
                                        Loaded = true;
                                    }
                                } while ((!(Loaded) && !string.IsNullOrEmpty(Str2)));
                                // An unknown language either throws, when FRaiseExc is set, or
                                // just returns; the finally block still frees the lists and the
                                // INI object.
                                if ((!(Loaded)))
                                {
                                    if ((FRaiseExc))
                                    {
                                        throw new System.Exception(LangName + " not found in " + AFileName);
                                    }
                                    return;
                                }
                                // j is the component's 1-based index for the language. A new name
                                // increments FNumLang, is appended, and takes j = FNumLang; an
                                // existing name at 0-based position 3 gives j = 4.
                                j = FLangNames.IndexOf(LangName);
                                if ((j == -1))
                                {
                                    FNumLang++;
                                    FLangNames.Add(LangName);
                                    j = FNumLang;
                                }
                                else
                                {
                                    j = (j + 1);
                                }
                                // Keys and values are read in two passes, and index n in one is
                                // paired with index n in the other, so both reads must return the
                                // section in the same order.
                                TmpFile.ReadSection(IS, ListOfClassNames);
                                TmpFile.ReadSectionValues(IS, List);
                                K = (ListOfClassNames.Count - 1);
                                for (int n = 0; (n <= K); n++)
                                {
                                    Str1 = ListOfClassNames.get_Strings(n);
                                    if ((Borland.Vcl.SysUtils.Unit.AnsiPos(Borland.Vcl.Classes.TComponentHelper.get_Owner(this).GetType().Name + ".", Str1) == 1))
                                    {
                                        // Reverses the bracket mapping that SaveToStream applies
                                        // to collection and list-view/tree-view keys.
                                        if (((PropType == TStringsType.stCollections) || (PropType == TStringsType.stListView_TreeView_Items)))
                                        {
                                            Str1 = raltaLia.Unit.ReplaceStr(Str1, "-", "[", false);
                                            Str1 = raltaLia.Unit.ReplaceStr(Str1, "+", "]", false);
                                        }
                                        Str2 = List.get_Strings(n);
                                        // Strips i - 1 leading fields, each up to and including a
                                        // delimiter, then cuts at the next delimiter. Example:
                                        // "OK~!@#Ja~!@#Oui" with i = 2 becomes "Ja~!@#Oui" and
                                        // then "Ja".
                                        for (int m = 0; (m <= (i - 2)); m++)
                                        {
                                            L = Borland.Vcl.SysUtils.Unit.AnsiPos(Delim, Str2);
                                            if ((L > 0))
                                            {
                                                DeleteStr(ref Str2, 1, L + ((Delim != null) ? Delim.Length : 0) - 1);
                                            }
                                        }
                                        L = Borland.Vcl.SysUtils.Unit.AnsiPos(Delim, Str2);
                                        if ((L > 0))
                                        {
                                            DeleteStr(ref Str2, L, 65535);
                                        }
                                        // Removes the owner class name and the dot, leaving the
                                        // key as the list stores it.
                                        DeleteStr(ref Str1, 1, (Borland.Vcl.Classes.TComponentHelper.get_Owner(this).GetType().Name + ".").Length);
                                        IsOwnProp = false;
                                        int Last = (List1.Count - 1);
                                        // A list entry belongs to this key when it starts with the
                                        // key followed by the FLangDelim character.
                                        for (int m = 0; (m <= Last); m++)
                                        {
                                            if ((Borland.Vcl.SysUtils.Unit.AnsiPos(Str1 + System.Convert.ToChar(((System.Int16)(FLangDelim))).ToString(), List1.get_Strings(m)) == 1))
                                            {
                                                IsOwnProp = true;
                                                break;
                                            }
                                        }
                                        // An existing entry gets only column j replaced. A new key
                                        // is added with a value string built around that one
                                        // translation at position j.
                                        if ((IsOwnProp))
                                        {
                                            this.ReplaceStringValue(List1, Str2, Str1, j);
                                        }
                                        else
                                        {
                                            List1.Add(Str1 + System.Convert.ToChar(((System.Int16)(FLangDelim))).ToString() + this.BuildStringByOne(Str2, j));
                                        }
                                    }
                                }
                                // The refresh is skipped while an outer operation holds
                                // FDontChange; the string collections are rebuilt only for
                                // stStrings.
                                if ((!(FDontChange)))
                                {
                                    PropList = (Borland.Vcl.Classes.TStrings)(this.GetPropListByType(PropType));
                                    if ((PropList != null))
                                    {
                                        this.DelOldNames(PropList, PropType);
                                    }
                                    if ((PropType == TStringsType.stStrings))
                                    {
                                        this.UpdateStrCollections();
                                    }
                                    this.ChangeLanguage();
                                }
                            }
                            catch (System.Exception)
                            {
                                // Any error, including the not-found exception above, is rethrown
                                // only when FRaiseExc is set. Otherwise the call ends quietly,
                                // keeping whatever entries were already updated.
                                if ((FRaiseExc))
                                {
                                    throw;
                                }
                            }
                        }
                        finally
                        {
                            TmpFile.Free();
                            ListOfClassNames.Free();
                            List.Free();
                        }
                    }
                }
            }
        }
    }
}
