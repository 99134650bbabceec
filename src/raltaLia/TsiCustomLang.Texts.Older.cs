/*
 * Keeps multi-language string tables in which each TStrings line holds an ID followed by one field
 * per language, all separated by the single character FLangDelim. Field 0 is the ID and language 1
 * is the fallback used when GetDefault is set. The readers (GetStringValue, GetTextFrom,
 * GetTextFromByIndex) pick one field out of such a line, and ReplaceStringValue rewrites one field
 * in place. When the loUseExt options are set, lookups on FDlgsCaptions, FSystem or FStrings go to
 * the first component registered with FLangDispatcher whose matching list is non-empty.
 * LoadFromStream turns INI-formatted text into these lines and, unless FDontChange is set,
 * re-applies the active language. CopyStr supplies the 1-based, clamped substring that all of this
 * parsing relies on.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.SysUtils;
using SysUtilsUnit = Borland.Vcl.SysUtils.Unit;
using DelphiUnit = Borland.Delphi.System.Unit;
using MemIniUnit = MemIni.Unit;

namespace raltaLia
{
    public partial class TsiCustomLang 
    {
        /// <summary>
        /// Sets the ALang-th translation of the first line whose ID matches AName, ignoring case,
        /// and returns without adding a line when no ID matches.
        /// </summary>
        public virtual void ReplaceStringValue([In] TStrings AStrings, string Value, string AName, int ALang)
        {
            int i;
            byte n;
            byte k;
            int j;
            string s, s1;
            int jj;
            int kk;
            string delim = ((char)FLangDelim).ToString();
            // At run time FStrings is also mirrored in FStringsColl and FLangStringsColl, so the
            // first matching entry in each is patched too; otherwise GetTextFrom would keep
            // returning the old value from the collection.
            if (Equals(AStrings, FStrings) && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
            {
                for (i = 0, jj = FStringsColl.Count - 1; i <= jj; i++)
                {
                    if (SysUtilsUnit.CompareText(AName, FStringsColl[i].ID) == 0)
                    {
                        // Values is 0-based while ALang is 1-based, so language 1 goes to
                        // Values[0].
                        FStringsColl[i].Values[ALang - 1] = Value;
                        break;
                    }
                }
                for (i = 0, kk = FLangStringsColl.Count - 1; i <= kk; i++)
                {
                    if (SysUtilsUnit.CompareText(AName, FLangStringsColl[i].ID) == 0)
                    {
                        FLangStringsColl[i].Values[ALang - 1] = Value;
                        break;
                    }
                }
            }
            int ii;
            int ll;
            for (i = 0, ii = AStrings.Count - 1; i <= ii; i++)
            {
                // The ID is the text before the first delimiter on the line.
                j = SysUtilsUnit.AnsiPos(delim, AStrings[i]);
                s = CopyStr(AStrings[i], 1, j - 1);
                if (SysUtilsUnit.CompareText(s, AName) == 0)
                {
                    // k counts the delimiters seen so far and n tracks the state: 0 copies
                    // characters that come before the target field, 1 drops the old target text,
                    // and 2 copies the rest after Value has been inserted.
                    n = 0;
                    k = 0;
                    s1 = "";
                    string line = AStrings[i];
                    for (j = 1, ll = line == null ? 0 : line.Length; j <= ll; j++)
                    {
                        if (AStrings[i][j - 1] == FLangDelim)
                            k++;
                        if (k == ALang)
                            n = 1;
                        // At the delimiter that closes the target field, the delimiter and Value
                        // are appended, and k is pushed past ALang+1 so the insert happens only
                        // once. Example: "ID~a~b~c~" with ALang 2 and Value "X" gives "ID~a~X~c~".
                        if (k == ALang + 1)
                        {
                            s1 = String.Concat(s1, delim, Value);
                            n = 2;
                            k++;
                        }
                        if (n == 0 || n == 2)
                            s1 += AStrings[i][j - 1];
                    }
                    // n is still 1 when the line ends inside the target field, so Value becomes
                    // the last field and gets no trailing delimiter ("ID~a~b" turns into
                    // "ID~a~X"). When the line has fewer than ALang delimiters, n stays 0 and the
                    // line is written back unchanged.
                    if (n == 1)
                    {
                        AStrings[i] = String.Concat(s1, delim, Value);
                        break;
                    }
                    else
                    {
                        AStrings[i] = s1;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns field ALang of the first line whose field 0 matches AName, ignoring case, or ""
        /// when no line matches.
        /// </summary>
        public string GetStringValue([In] TStrings AStrings, string AName, int ALang)
        {
            int i;
            string s;
            string Result = "";
            int ii;
            for (i = 0, ii = AStrings.Count - 1; i <= ii; i++)
            {
                // If a line can't be read, it is treated as empty so the scan keeps going.
                try
                {
                    s = AStrings[i];
                }
                catch (EListError)
                {
                    s = "";
                }
                if (SysUtilsUnit.CompareText(MemIniUnit.ExtractTranslation(s, FLangDelim, 0), AName) == 0)
                {
                    Result = MemIniUnit.ExtractTranslation(s, FLangDelim, ALang);
                    break;
                }
            }
            return Result;
        }
        /// <summary>
        /// Looks up TextID in AStrings and returns the translation for FActLang. With GetDefault
        /// set, an empty result falls back to language 1. With FRaiseExc set, a missing ID raises
        /// ELanguageError.
        /// </summary>
        public string GetTextFrom([In] TStrings AStrings, [In] string TextID, bool GetDefault)
        {
            int i;
            int kk;
            int jj;
            int ii;
            string Result = "";
            string delim = ((char)FLangDelim).ToString();
            // With shared common strings, lookups on the dialog caption list use the first
            // dispatcher component whose list is non-empty. If the dispatcher is null the result
            // is ""; if every list is empty, the code falls through to a lookup on AStrings
            // itself.
            if ((fOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && Equals(AStrings, FDlgsCaptions))
            {
                if (FLangDispatcher == null)
                    return Result;
                for (i = 0, kk = FLangDispatcher.FSIComponents.Count - 1; i <= kk; i++)
                {
                    if ((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FDlgsCaptions.Count > 0)
                    {
                        Result = this.GetTextFrom((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FDlgsCaptions, TextID, GetDefault);
                        return Result;
                    }
                }
            }
            if ((fOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && Equals(AStrings, FSystem))
            {
                if (FLangDispatcher == null)
                    return Result;
                for (i = 0, jj = FLangDispatcher.FSIComponents.Count - 1; i <= jj; i++)
                {
                    if ((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FSystem.Count > 0)
                    {
                        Result = this.GetTextFrom((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FSystem, TextID, GetDefault);
                        return Result;
                    }
                }
            }
            if ((fOptions & TsiLangOptions.loUseExtUDStrings) != 0 && Equals(AStrings, FStrings))
            {
                if (FLangDispatcher == null)
                    return Result;
                for (i = 0, ii = FLangDispatcher.FSIComponents.Count - 1; i <= ii; i++)
                {
                    if ((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FStrings.Count > 0)
                    {
                        Result = this.GetTextFrom((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FStrings, TextID, GetDefault);
                        return Result;
                    }
                }
            }
            // At run time FStrings is read through FStringsColl by ID, not by scanning the text.
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && Equals(AStrings, FStrings))
            {
                if (FRaiseExc && FStringsColl.GetIDIndex(TextID) == -1)
                    throw ELanguageError.CreateFmt(ELanguageError.LanguageErrorFactory.languageErrorSingleton, DelphiUnit.LoadResString(typeof(Unit), "raltaLia:SStringNotFound"), new object[] { TextID });
                Result = FStringsColl.GetTranslationByID(TextID, FActLang);
                // In test mode a missing non-default translation is built from the language-1
                // text, so it shows up on screen instead of appearing blank.
                if (FLangDispatcher != null && FLangDispatcher.TestModeInfo.Active && String.IsNullOrEmpty(Result) && FActLang > 1)
                    Result = CreateTestFromString(FStringsColl.GetTranslationByID(TextID, 1));
                if (String.IsNullOrEmpty(Result) & GetDefault)
                    Result = FStringsColl.GetTranslationByID(TextID, 1);
            }
            else
            {
                string Str;
                int Pos, ik;
                string text = AStrings.Text;
                int idLength = TextID == null ? 0 : TextID.Length;
                // Text that starts with the ID matches at position 1. Otherwise the code searches,
                // ignoring case, for CRLF followed by ID and delimiter. The line-start and
                // trailing-delimiter anchors keep "AB" from matching "XAB~" or "ABC~".
                if (SysUtilsUnit.AnsiCompareText(CopyStr(text, 1, idLength + 1), String.Concat(TextID, delim)) != 0)
                    ik = MemIniUnit.SearchBM(String.Concat("\r\n", SysUtilsUnit.AnsiUpperCase(String.Concat(TextID, delim))),
                        SysUtilsUnit.AnsiUpperCase(text));
                else
                    ik = 1;
                Pos = ik;
                if (Pos > 0)
                {
                    // Str holds everything from the match to the end of the text, and
                    // ExtractTranslation reads the wanted field from its first line.
                    Str = CopyStr(text, Pos, int.MaxValue);
                    string hx = MemIniUnit.ExtractTranslation(Str, FLangDelim, FActLang);
                    if (FLangDispatcher != null && FLangDispatcher.TestModeInfo.Active && String.IsNullOrEmpty(hx) && FActLang > 1)
                        hx = this.CreateStrForTestMode(Str, FLangDelim);
                    if (String.IsNullOrEmpty(hx) & GetDefault)
                        hx = MemIniUnit.ExtractTranslation(Str, FLangDelim, 1);
                    Result = hx;
                }
                else if (FRaiseExc)
                {
                    throw ELanguageError.CreateFmt(ELanguageError.LanguageErrorFactory.languageErrorSingleton, DelphiUnit.LoadResString(typeof(Unit), "raltaLia:SStringNotFound"), new object[] { TextID });
                }
            }
            return Result;
        }
        /// <summary>
        /// Same as GetTextFrom, but the line is chosen by its 0-based index. The shared-list
        /// redirect covers only FSystem and FDlgsCaptions.
        /// </summary>
        public string GetTextFromByIndex([In] TStrings AStrings, int ID, bool GetDefault)
        {
            int i;
            int hh;
            int jj;
            string Result = "";
            if ((fOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && Equals(AStrings, FSystem))
            {
                if (FLangDispatcher == null)
                    return Result;
                for (i = 0, hh = FLangDispatcher.FSIComponents.Count - 1; i <= hh; i++)
                {
                    if ((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FSystem.Count > 0)
                    {
                        Result = GetTextFromByIndex(
                            (FLangDispatcher.FSIComponents[i] as TsiCustomLang).FSystem, ID, GetDefault);
                        return Result;
                    }
                }
            }
            if ((fOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && Equals(AStrings, FDlgsCaptions))
            {
                if (FLangDispatcher == null)
                    return Result;
                for (i = 0, jj = FLangDispatcher.FSIComponents.Count - 1; i <= jj; i++)
                {
                    if ((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FDlgsCaptions.Count > 0)
                    {
                        Result = GetTextFromByIndex((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FDlgsCaptions, ID, GetDefault);
                        return Result;
                    }
                }
            }
            // An index outside 0..Count-1 returns "" and raises no exception, even when FRaiseExc
            // is set.
            if (ID < 0 || ID > AStrings.Count - 1)
                Result = "";
            else
            {
                string hx = MemIniUnit.ExtractTranslation(AStrings[ID], FLangDelim, FActLang);
                if (String.IsNullOrEmpty(hx) & GetDefault)
                    hx = MemIniUnit.ExtractTranslation(AStrings[ID], FLangDelim, 1);
                Result = hx;
            }
            return Result;
        }
        
        /// <summary>
        /// Rewrites the delimiter in every list from stCaptions through stListView_TreeView_Items
        /// and skips types that have no list. The extended data is then changed as well, so all
        /// stored text uses NewDelim.
        /// </summary>
        public void ChangeLangDelim(byte OldDelim, byte NewDelim)
        {
            TStringsType i;
            TStrings list;
            for (i = TStringsType.stCaptions; i <= TStringsType.stListView_TreeView_Items; i++)
            {
                list = GetPropListByType(i);
                if (list != null)
                    ChangeDelimOnStrs(OldDelim, NewDelim, list);
            }
            ChangeDelimOnExtended(OldDelim, NewDelim);
        }

        /// <summary>
        /// For each name in FDoNotList, sends opRemove notifications to every property list so the
        /// entries for that component are dropped. A name that matches no component but equals the
        /// owner's class name drops the owner's own entries.
        /// </summary>
        public void ReBuildDoNotList()
        {
            int i;
            System.ComponentModel.Component C;
            int jj;
            System.ComponentModel.Component owner = TComponentHelper.get_Owner(this);
            for (i = 0, jj = FDoNotList.Count - 1; i <= jj; i++)
            {
                // Component names are resolved on the owner, so only components owned by the same
                // form or module are found.
                C = TComponentHelper.FindComponent(owner, FDoNotList[i]);
                if (C != null)
                {
                    MakeNotification(FCaptions, C, TOperation.opRemove, TStringsType.stCaptions);
                    MakeNotification(FHints, C, TOperation.opRemove, TStringsType.stHints);
                    MakeNotification(FDisplayLabels, C, TOperation.opRemove, TStringsType.stDisplayLabels);
                    MakeNotification(FFonts, C, TOperation.opRemove, TStringsType.stFonts);
                    MakeNotification(FMultiLines, C, TOperation.opRemove, TStringsType.stMultiLines);
                    MakeNotification(FOthers, C, TOperation.opRemove, TStringsType.stOtherStrings);
                    MakeNotification(FCharSets, C, TOperation.opRemove, TStringsType.stFonts);
                    MakeNotification(FCollections, C, TOperation.opRemove, TStringsType.stCollections);
                }
                else if (FDoNotList[i] == TObjectHelper.ClassName(DelphiUnit.as_TObject(owner)))
                {
                    MakeNotification(FCaptions, owner, TOperation.opRemove, TStringsType.stCaptions);
                    MakeNotification(FHints, owner, TOperation.opRemove, TStringsType.stHints);
                    MakeNotification(FDisplayLabels, owner, TOperation.opRemove, TStringsType.stDisplayLabels);
                    MakeNotification(FFonts, owner, TOperation.opRemove, TStringsType.stFonts);
                    MakeNotification(FMultiLines, owner, TOperation.opRemove, TStringsType.stMultiLines);
                    MakeNotification(FOthers, owner, TOperation.opRemove, TStringsType.stOtherStrings);
                    MakeNotification(FCharSets, owner, TOperation.opRemove, TStringsType.stFonts);
                    MakeNotification(FCollections, owner, TOperation.opRemove, TStringsType.stCollections);
                }
            }
        }
        /// <summary>
        /// Empties the lists for the property names in FExProps. Excluding "Font" also clears
        /// FCharSets, because charset entries belong to the font data.
        /// </summary>
        public void ExcludeProperties()
        {
            TStringsType SType;
            StringsFlags flags;
            if (this.FExProps.IndexOf("Caption") >= 0)
                this.FCaptions.Clear();
            if (FExProps.IndexOf("Hint") >= 0)
                this.FHints.Clear();
            if (FExProps.IndexOf("DisplayLabel") >= 0)
                this.FDisplayLabels.Clear();
            if (FExProps.IndexOf("Font") >= 0)
            {
                this.FFonts.Clear();
                this.FCharSets.Clear();
            }
            if (FExProps.IndexOf("Charset") >= 0)
                this.FCharSets.Clear();
            // Multi-line, other-string and collection lists hold mixed properties, so they are
            // filtered entry by entry instead of being cleared.
            flags = StringsFlags.stMultiLines | StringsFlags.stOtherStrings | StringsFlags.stCollections;
            for (SType = TStringsType.stCaptions; SType <= TStringsType.stListView_TreeView_Items; SType++)
            {
                // The mask test picks each SType whose bit 1 << ordinal is set in flags.
                if (((int)flags & (1 << (int)SType)) != 0)
                {
                    RemoveExcludedProps(this, GetPropListByType(SType), SType == TStringsType.stCollections);
                }
            }
        }
        /// <summary>
        /// Loads one property type from INI text in AStream into its list. It returns the number of
        /// keys collected, or -1 when the type has no list or any exception occurs; exceptions are
        /// swallowed.
        /// </summary>
        public virtual int LoadFromStream(TStringsType PropType, TStream AStream, bool CanRewrite)
        {
            int Result = -1;
            int i;
            int jj;
            MemIni.TMemIniFile ini;
            TStringList DoNotDeleteList;
            string s;
            string line;
            string fileDelim;
            string delim = ((char)FLangDelim).ToString();
            string sectname = Unit.IniNames[(int)PropType];
            TStrings LDispList;
            TStrings ll;
            TStrings propList = GetPropListByType(PropType);
            if (propList != null)
            {
                LDispList = propList;
                // Without CanRewrite, the loaded lines are appended to the existing ones.
                if (CanRewrite)
                    LDispList.Clear();
                DoNotDeleteList = new TStringList();
                TStrings sl = new TStringList();
                ini = new MemIni.TMemIniFile("");
                try
                {
                    // The stream is always read from its start, whatever its position on entry.
                    AStream.Position = 0;
                    sl.LoadFromStream(AStream);
                    ini.SetStrings(sl);
                    sl.Clear();
                    // The file uses its own field delimiter, which is later replaced with
                    // FLangDelim.
                    fileDelim = ini.ReadString("OPTIONS", "DELIMITER", "~!@#");
                    i = 1;
                    // Language names are read as Language_1, Language_2 and so on until the first
                    // empty value. FLangNames is cleared only when the section exists, so a file
                    // without it keeps the current names, and FNumLang follows the resulting
                    // count.
                    if (ini.SectionExists("Language names - for internal use only!"))
                        FLangNames.Clear();
                    do
                    {
                        line = ini.ReadString("Language names - for internal use only!", String.Concat("Language_", SysUtilsUnit.IntToStr(i)), "");
                        if (!String.IsNullOrEmpty(line))
                            FLangNames.Add(line);
                        i++;
                    }
                    while (!String.IsNullOrEmpty(line));
                    FNumLang = FLangNames.Count;
                    FFixedLanguages.Clear();
                    // Fixed-language flags are numbered like the language names and map to
                    // FLangNames[i - 1].
                    for (i = 1, jj = FNumLang; i <= jj; i++)
                    {
                        if (ini.ReadBool("OPTIONS", String.Concat("Language_Fixed", SysUtilsUnit.IntToStr(i)), false))
                        {
                            FFixedLanguages.Add(FLangNames[i - 1]);
                        }
                    }
                    DoNotDeleteList.Duplicates = TDuplicates.dupIgnore;
                    ini.ReadSection(sectname, sl);
                    s = SysUtilsUnit.AnsiUpperCase(DoNotDeleteList.Text);
                    for (i = 0, jj = sl.Count - 1; i <= jj; i++)
                    {
                        if (MemIniUnit.SearchBM(String.Concat(SysUtilsUnit.AnsiUpperCase(sl[i]), "\r\n"), s) == 0)
                        {
                            DoNotDeleteList.Add(sl[i]);
                        }
                    }
                    for (i = 0, jj = DoNotDeleteList.Count - 1; i <= jj; i++)
                    {
                        s = String.Concat(DoNotDeleteList[i], delim);
                        // Collection and item keys store brackets as "-" and "+", so these are
                        // turned back into "[" and "]".
                        if (PropType == TStringsType.stCollections || PropType == TStringsType.stListView_TreeView_Items)
                        {
                            s = Unit.ReplaceStr(s, "-", "[", false);
                            s = Unit.ReplaceStr(s, "+", "]", false);
                        }
                        System.ComponentModel.Component owner = TComponentHelper.get_Owner(this);
                        string ownerName = TComponentHelper.get_Name(owner);
                        string ownerClassName = TObjectHelper.ClassName(DelphiUnit.as_TObject(owner));
                        // Only keys prefixed, ignoring case, with the owner's name or class name
                        // and a dot are loaded; the others are skipped.
                        if (SysUtilsUnit.AnsiPos(String.Concat(SysUtilsUnit.UpperCase(ownerName), "."), SysUtilsUnit.UpperCase(s)) == 1 ||
                            SysUtilsUnit.AnsiPos(String.Concat(SysUtilsUnit.UpperCase(ownerClassName), "."), SysUtilsUnit.UpperCase(s)) == 1)
                        {
                            bool ifd;
                            // ifd is true when the prefix is not the owner's exact-case name and
                            // is therefore taken as the class name. The prefix and its dot are cut
                            // off, so "Form1.Button1.Caption" becomes "Button1.Caption" plus the
                            // delimiter.
                            ifd = !(SysUtilsUnit.AnsiPos(String.Concat(ownerName, "."), s) == 1);
                            if (ifd)
                                s = CopyStr(s, (ownerClassName == null ? 0 : ownerClassName.Length) + 2, int.MaxValue);
                            else
                                s = CopyStr(s, (ownerName == null ? 0 : ownerName.Length) + 2, int.MaxValue);
                            // The component name is the text before the first dot, or the whole ID
                            // when there is no dot. Components listed in FDoNotList are skipped.
                            if (SysUtilsUnit.AnsiPos(".", s) == 0)
                            {
                                if (FDoNotList.IndexOf(CopyStr(s, 1, s.Length - 1)) > -1)
                                    continue;
                            }
                            else
                            {
                                if (FDoNotList.IndexOf(CopyStr(s, 1, SysUtilsUnit.AnsiPos(".", s) - 1)) > -1)
                                    continue;
                            }
                            // The default value marks a missing key, so a key with an empty value
                            // still gets loaded.
                            line = ini.ReadString(sectname, DoNotDeleteList[i], "ÿ");
                            if (line != "ÿ")
                            {
                                // A value with no file delimiter holds one translation, and it is
                                // written twice: "Hello" gives "ID~Hello~Hello~".
                                if (SysUtilsUnit.AnsiPos(fileDelim, line) == 0)
                                    s = String.Concat(s, line, delim);
                                line = Unit.ReplaceStr(line, fileDelim, delim, true);
                                s += line;
                                // Control characters 0x19 and 0x1A stand for CR and LF inside
                                // single-line INI values and are turned back into them here.
                                s = Unit.ReplaceStr(s, "\u0019", "\r", true);
                                s = Unit.ReplaceStr(s, "\u001A", "\n", true);
                                // Every line must end with the delimiter so that field splitting
                                // stays consistent.
                                if (!String.IsNullOrEmpty(s))
                                    if (s[s.Length - 1] != FLangDelim)
                                        s += delim;
                                // A line whose ID, after the prefix is cut, equals the owner's
                                // name or class name is inserted at the top; the others are
                                // appended.
                                if (ifd)
                                {
                                    if (SysUtilsUnit.AnsiPos(String.Concat(SysUtilsUnit.AnsiUpperCase(ownerClassName), delim), SysUtilsUnit.AnsiUpperCase(s)) != 1)
                                        LDispList.Add(s);
                                    else
                                        LDispList.Insert(0, s);
                                }
                                else
                                {
                                    if (SysUtilsUnit.AnsiPos(String.Concat(SysUtilsUnit.AnsiUpperCase(ownerName), delim), SysUtilsUnit.AnsiUpperCase(s)) != 1)
                                        LDispList.Add(s);
                                    else
                                        LDispList.Insert(0, s);
                                }
                            }
                        }
                    }
                    // Stale names are removed and the language is re-applied only when FDontChange
                    // is off; stStrings also rebuilds the string collections that GetTextFrom
                    // reads.
                    if (!FDontChange)
                    {
                        ll = GetPropListByType(PropType);
                        if (ll != null)
                            DelOldNames(ll, PropType);
                        if (PropType == TStringsType.stStrings)
                            UpdateStrCollections();
                        ChangeLanguage();
                    }
                    Result = DoNotDeleteList.Count;
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    // The temporary INI file and both lists are freed even when loading fails.
                    ini.Free();
                    sl.Free();
                    DoNotDeleteList.Free();
                }
            }
            return Result;
        }

        /// <summary>
        /// Works like a 1-based Delphi Copy. A null S, Count of zero or less, or Index past the end
        /// gives "". An Index below 1 is treated as 1. Count is cut back to the characters that
        /// remain, so CopyStr("abc", 2, int.MaxValue) returns "bc".
        /// </summary>
        private static string CopyStr(string S, int Index, int Count)
        {
            int len = S == null ? 0 : S.Length;
            if (Index < 1)
                Index = 1;
            if (Count <= 0 || Index > len)
                return "";
            if (Count > len - Index + 1)
                Count = len - Index + 1;
            return S.Substring(Index - 1, Count);
        }
    }
}
