/*
 * Moves the component's per-type translation lists between its in-memory string lists and
 * INI-formatted text held in a stream or file. Loading parses the text into a memory INI, or
 * reuses the shared global one that LoadAllFromStream sets up. It reads the language names and
 * options, then rebuilds each entry as a key followed by per-language values joined by the
 * FLangDelim character. Saving does the reverse: it swaps FLangDelim for the caller's delimiter
 * and line breaks for control characters. The "All" methods walk TStringsType from stCaptions up
 * to, but not including, stWebDispatcherItems, then handle the "Extended" section, with
 * FDontChange holding back per-type cleanup and language switching until the batch ends.
 */
namespace raltaLia {
    using Borland.Delphi.System;
    using Borland.Vcl;
    
    
    public partial class TsiCustomLang : System.ComponentModel.Component {
        
        /// <summary>
        /// Returns how many distinct keys the section for PropType holds. It returns -1 when the
        /// type has no list or when any step throws, because the catch below swallows the exception
        /// and leaves Result unchanged.
        /// </summary>
        public virtual int LoadFromStream(TStringsType PropType, Borland.Vcl.Classes.TStream AStream, bool CanRewrite) {
            int Result = -1;
            Borland.Vcl.Classes.TStringList S;
            string OLN;
            string IniN;
            string delim;
            int i;
            bool byClassName;
            MemIni.TsiMemIniFile iniFile;
            string tmp;
            Borland.Vcl.Classes.TStrings tl;
            Borland.Vcl.Classes.TStrings tp;
            
            // The section name is looked up by the enum's ordinal value.
            IniN = Unit.IniNames[(int)PropType];
            tp = GetPropListByType(PropType);
            if (tp != null) {
                tl = tp;
                // Without CanRewrite, loaded entries are added to the existing ones instead of
                // replacing them.
                if (CanRewrite) 
                    tl.Clear();
                S = new Borland.Vcl.Classes.TStringList();
                Borland.Vcl.Classes.TStrings F = new Borland.Vcl.Classes.TStringList();
                // When LoadAllFromStream has already parsed the stream into the global INI, that
                // object is reused and not read again, and the finally block leaves it alone.
                // Otherwise a private INI is built here and freed at the end.
                if (MemIni.Unit.siGlobalMemIniFile == null) 
                    iniFile = new MemIni.TsiMemIniFile("");
                else 
                    iniFile = MemIni.Unit.siGlobalMemIniFile;
                try {
                    try {
                        if (MemIni.Unit.siGlobalMemIniFile == null) {
                            // The stream is rewound first because the string list reads from the
                            // current position.
                            AStream.Position = 0;
                            F.LoadFromStream(AStream);
                            iniFile.SetStrings(F);
                            F.Clear();
                        }
                        // In the file, languages inside a value are separated by this delimiter;
                        // "~!@#" is used when the file does not set one.
                        delim = iniFile.ReadString("OPTIONS", "DELIMITER", "~!@#");
                        i = 1;
                        // FLangNames is replaced only when the file has a names section. Otherwise
                        // the old names stay, and FNumLang is taken from them.
                        if (iniFile.SectionExists("Language names - for internal use only!")) 
                            FLangNames.Clear();
                        // Reads Language_1, Language_2 and so on until the first missing or empty
                        // key, so a gap ends the list. For example, keys 1, 2 and 4 yield only two
                        // names.
                        do {
                            tmp = iniFile.ReadString("Language names - for internal use only!", ("Language_" + Borland.Vcl.SysUtils.Unit.IntToStr(i)), "");
                            if (!string.IsNullOrEmpty(tmp)) 
                                FLangNames.Add(tmp);
                            i++;
                        }
                        while (!string.IsNullOrEmpty(tmp));
                        FNumLang = FLangNames.Count;
                        FStoreAsUTF8 = iniFile.ReadBool("OPTIONS", "IsUTF8File", false);
                        FFixedLanguages.Clear();
                        // The flag Language_FixedN marks FLangNames[N-1] as a fixed language.
                        for (i = 1; i <= FNumLang; i++) {
                            if (iniFile.ReadBool("OPTIONS", ("Language_Fixed" + Borland.Vcl.SysUtils.Unit.IntToStr(i)), false)) 
                                FFixedLanguages.Add(FLangNames[(i - 1)]);
                        }
                        // Keys are sorted and compared without case, and duplicates are dropped.
                        // Keys that differ only in case therefore collapse into one, and entries
                        // are processed in alphabetical order.
                        S.Duplicates = Borland.Vcl.Classes.TDuplicates.dupIgnore;
                        S.CaseSensitive = false;
                        S.Sorted = true;
                        iniFile.ReadSection(IniN, F);
                        for (i = 0; i < F.Count; i++) {
                            S.Add(F[i]);
                        }
                        for (i = 0; i < S.Count; i++) {
                            // Appending FLangDelim makes a key without a dot still end in the
                            // delimiter. The FDoNotList check below strips that last character
                            // again.
                            OLN = (S[i] + System.Convert.ToChar(FLangDelim));
                            // For these two types the file stores "[" and "]" as "-" and "+",
                            // which SaveToStream writes. Here they are turned back, so any "-" or
                            // "+" in such a key becomes a bracket.
                            if (((PropType == TStringsType.stCollections) || (PropType == TStringsType.stListView_TreeView_Items))) {
                                OLN = Unit.ReplaceStr(OLN, "-", "[", false);
                                OLN = Unit.ReplaceStr(OLN, "+", "]", false);
                            }
                            // Only keys that begin, ignoring case, with the owner's name or class
                            // name followed by a dot are used. All others are skipped but still
                            // counted in Result.
                            if (((Borland.Delphi.System.Unit.Pos((Borland.Vcl.SysUtils.Unit.UpperCase(OwnerName()) + "."), Borland.Vcl.SysUtils.Unit.UpperCase(OLN)) == 1) 
                                        || (Borland.Delphi.System.Unit.Pos((Borland.Vcl.SysUtils.Unit.UpperCase(OwnerClassName()) + "."), Borland.Vcl.SysUtils.Unit.UpperCase(OLN)) == 1))) {
                                // The prefix check is case-sensitive, and the prefix is cut at
                                // that name's length plus the dot. For example, with owner class
                                // "TForm1", the key "TForm1.Button1.Caption" becomes
                                // "Button1.Caption" plus the delimiter, cut from position 8.
                                byClassName = (Borland.Delphi.System.Unit.Pos((OwnerName() + "."), OLN) != 1);
                                if (byClassName) 
                                    OLN = CopyStr(OLN, (OwnerClassName().Length + 2), int.MaxValue);
                                else 
                                    OLN = CopyStr(OLN, (OwnerName().Length + 2), int.MaxValue);
                                // The component name is the text before the first dot, or the
                                // whole key minus its trailing delimiter when there is no dot.
                                // Components listed in FDoNotList are skipped.
                                if ((Borland.Delphi.System.Unit.Pos(".", OLN) == 0)) {
                                    if ((FDoNotList.IndexOf(CopyStr(OLN, 1, (OLN.Length - 1))) > -1)) 
                                        continue;
                                }
                                else {
                                    if ((FDoNotList.IndexOf(CopyStr(OLN, 1, (Borland.Delphi.System.Unit.Pos(".", OLN) - 1))) > -1)) 
                                        continue;
                                }
                                // "ÿ" serves as a default that tells a missing key apart from an
                                // empty value, and a missing key adds nothing.
                                tmp = iniFile.ReadString(IniN, S[i], "ÿ");
                                if (tmp != "ÿ") {
                                    // A value with no delimiter fills two columns. The text is
                                    // added here and again on the line after the replace, so
                                    // "Button1.Caption|" with the value "OK" becomes
                                    // "Button1.Caption|OK|OK|".
                                    if ((Borland.Delphi.System.Unit.Pos(delim, tmp) == 0)) 
                                        OLN = (OLN + tmp + System.Convert.ToChar(FLangDelim));
                                    tmp = Unit.ReplaceStr(tmp, delim, System.Convert.ToChar(FLangDelim).ToString(), true);
                                    OLN = (OLN + tmp);
                                    OLN = Unit.ReplaceStr(OLN, "\u0019", "\r", true);
                                    OLN = Unit.ReplaceStr(OLN, "\u001a", "\n", true);
                                    if (!string.IsNullOrEmpty(OLN)) 
                                        if ((OLN[(OLN.Length - 1)] != System.Convert.ToChar(FLangDelim))) 
                                            OLN = (OLN + System.Convert.ToChar(FLangDelim));
                                    // An entry whose remaining name starts with the owner's own
                                    // name plus the delimiter is put at the front of the list.
                                    // Other entries are appended.
                                    if (byClassName) {
                                        if ((Borland.Delphi.System.Unit.Pos((Borland.Vcl.SysUtils.Unit.UpperCase(OwnerClassName()) + System.Convert.ToChar(FLangDelim)), Borland.Vcl.SysUtils.Unit.UpperCase(OLN)) != 1)) 
                                            tl.Add(OLN);
                                        else 
                                            tl.Insert(0, OLN);
                                    }
                                    else {
                                        if ((Borland.Delphi.System.Unit.Pos((Borland.Vcl.SysUtils.Unit.UpperCase(OwnerName()) + System.Convert.ToChar(FLangDelim)), Borland.Vcl.SysUtils.Unit.UpperCase(OLN)) != 1)) 
                                            tl.Add(OLN);
                                        else 
                                            tl.Insert(0, OLN);
                                    }
                                }
                            }
                        }
                        // Outside batch mode, each load tidies the list itself, refreshes the
                        // string collections for stStrings and applies the current language. Batch
                        // callers do this once at the end.
                        if (!(FDontChange)) {
                            tp = GetPropListByType(PropType);
                            if (tp != null) 
                                DelOldNames(tp, PropType);
                            if ((PropType == TStringsType.stStrings)) 
                                UpdateStrCollections();
                            ChangeLanguage();
                        }
                        // S.Count also counts keys that were skipped for another owner or for
                        // FDoNotList.
                        Result = S.Count;
                    }
                    catch (System.Exception) {
                    }
                }
                finally {
                    // This repeats the earlier check so that only a locally created INI is freed.
                    if (MemIni.Unit.siGlobalMemIniFile == null) 
                        iniFile.Free();
                    F.Free();
                    S.Free();
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Replaces the PropType section inside whatever INI text AStream holds from its current
        /// position, then writes the whole text back. It returns the number of entries in the list,
        /// or -1 when the type has no list.
        /// </summary>
        public virtual int SaveToStream(TStringsType PropType, Borland.Vcl.Classes.TStream AStream, [System.Runtime.InteropServices.In()] string Delimiter) {
            int Result = -1;
            int i;
            string TmpLang;
            string TmpValue;
            string IniN;
            int j;
            Borland.Vcl.Classes.TStrings sl;
            Borland.Vcl.Classes.TStrings sct;
            Borland.Vcl.Classes.TStrings SL;
            MemIni.TsiMemIniFile INI;
            
            IniN = Unit.IniNames[(int)PropType];
            sct = GetPropListByType(PropType);
            if (sct != null) {
                sl = sct;
                SL = new Borland.Vcl.Classes.TStringList();
                INI = new MemIni.TsiMemIniFile("");
                try {
                    // Text is read from the current position. SaveAllToStream sets it to 0 so the
                    // sections written earlier survive, and a freshly opened file stream also
                    // starts at 0.
                    SL.LoadFromStream(AStream);
                    INI.SetStrings(SL);
                    SL.Clear();
                    // The delimiter and UTF-8 flag written here are what LoadFromStream reads
                    // back.
                    INI.WriteString("OPTIONS", "DELIMITER", Delimiter);
                    INI.WriteBool("OPTIONS", "IsUTF8File", StoreAsUTF8);
                    INI.EraseSection("Language names - for internal use only!");
                    // Writes FNumLang names, and a missing or empty name becomes "Language N" plus
                    // its index. For example, an unnamed third language is written as "Language
                    // N3".
                    for (i = 1; i <= FNumLang; i++) {
                        if ((FLangNames.Count >= i)) {
                            TmpLang = FLangNames[(i - 1)];
                        }
                        else {
                            TmpLang = "";
                        }
                        if (string.IsNullOrEmpty(TmpLang)) {
                            TmpLang = ("Language N" + Borland.Vcl.SysUtils.Unit.IntToStr(i));
                        }
                        INI.WriteString("Language names - for internal use only!", ("Language_" + Borland.Vcl.SysUtils.Unit.IntToStr(i)), TmpLang);
                    }
                    INI.EraseSection("Language names - for intenal use only!");
                    for (i = 0; i < sl.Count; i++) {
                        TmpValue = sl[i];
                        // The key is the text before the first FLangDelim.
                        TmpLang = CopyStr(TmpValue, 1, (Borland.Delphi.System.Unit.Pos(System.Convert.ToChar(FLangDelim).ToString(), TmpValue) - 1));
                        if (((PropType == TStringsType.stCollections) 
                                    || (PropType == TStringsType.stListView_TreeView_Items))) {
                            // This is the reverse of the load mapping: brackets are written as "-"
                            // and "+".
                            for (j = 1; j <= TmpLang.Length; j++) {
                                if ((TmpLang[(j - 1)] == '[')) 
                                    SetCharAt(ref TmpLang, (j - 1), '-');
                                if ((TmpLang[(j - 1)] == ']')) 
                                    SetCharAt(ref TmpLang, (j - 1), '+');
                            }
                        }
                        // The languages after the key are rejoined with the caller's Delimiter, so
                        // a trailing FLangDelim becomes a trailing Delimiter.
                        TmpValue = CopyStr(TmpValue, (Borland.Delphi.System.Unit.Pos(System.Convert.ToChar(FLangDelim).ToString(), TmpValue) + 1), int.MaxValue);
                        TmpValue = Unit.ReplaceStr(TmpValue, System.Convert.ToChar(FLangDelim).ToString(), Delimiter, true);
                        for (j = 1; j <= (TmpValue?.Length ?? 0); j++) {
                            if ((TmpValue[(j - 1)] == '\r')) 
                                SetCharAt(ref TmpValue, (j - 1), '\u0019');
                            else if ((TmpValue[(j - 1)] == '\n')) 
                                SetCharAt(ref TmpValue, (j - 1), '\u001a');
                        }
                        // Keys are always written with the owner's class name as prefix, even if
                        // they were loaded under the owner's name.
                        INI.WriteString(IniN, (OwnerClassName() + "." + TmpLang), TmpValue);
                    }
                    INI.GetStrings(SL);
                    // The lines that follow the section header are scanned. Lines starting with
                    // the owner's name and a dot are removed, so older name-prefixed keys do not
                    // stay beside the class-prefixed ones.
                    i = (SL.IndexOf(("[" + IniN + "]")) + 1);
                    for (; (i < (SL.Count - 1)); i++) {
                        if ((Borland.Delphi.System.Unit.Pos((OwnerName() + "."), SL[i]) == 1)) {
                            SL.Delete(i);
                            // Stepping back keeps the next line from being skipped after the
                            // deletion shifts the list.
                            i--;
                        }
                        else if (!string.IsNullOrEmpty(SL[i]) && (SL[i][0] == '[')) {
                            // A line starting with "[" is the next section header, so the scan
                            // stops there.
                            break;
                        }
                    }
                    // Unless DoNotEmptyStream is set, the stream is truncated and rewritten from
                    // the start. Otherwise the text is written from wherever the position stands
                    // after reading.
                    if (!(DoNotEmptyStream)) {
                        AStream.Size = 0;
                        AStream.Position = 0;
                    }
                    SL.SaveToStream(AStream);
                    Result = sl.Count;
                }
                finally {
                    SL.Free();
                    INI.Free();
                }
            }
            return Result;
        }

        /// <summary>
        /// The stream is parsed once into the shared global INI, and every per-type LoadFromStream
        /// reads from it. If a global INI already exists, it is used as is and the stream is not
        /// read here.
        /// </summary>
        public virtual void LoadAllFromStream(Borland.Vcl.Classes.TStream AStream, bool CanRewrite, [System.Runtime.InteropServices.In()]   [System.Runtime.InteropServices.DefaultParameterValue(false)] bool DontChangeLang) {
            // This flag makes each per-type load skip its own cleanup and language change. The
            // same work then runs once below.
            FDontChange = true;
            TStringsType enumTemp;
            Borland.Vcl.Classes.TStrings F;
            bool iniWasClear = false;
            if (MemIni.Unit.siGlobalMemIniFile == null) {
                iniWasClear = true;
                MemIni.Unit.siGlobalMemIniFile = new MemIni.TsiMemIniFile("");
                AStream.Position = 0;
                MemIni.Unit.siGlobalMemIniFile.LoadFromStream(AStream);
            }
            try {
                enumTemp = TStringsType.stCaptions;
                do {
                    // Old names are deleted only for types that found at least one key.
                    if ((LoadFromStream(enumTemp, AStream, CanRewrite) > 0)) {
                        F = GetPropListByType(enumTemp);
                        if (F != null) 
                            DelOldNames(F, enumTemp);
                    }
                    // Steps through the enum by ordinal value. stWebDispatcherItems ends the loop
                    // and is itself not loaded.
                    enumTemp = (TStringsType) ((byte) enumTemp + 1);
                }
                while ((enumTemp != TStringsType.stWebDispatcherItems));
                LoadExtendedFromStream(AStream, CanRewrite);
            }
            finally {
                // Only a global INI created by this call is freed and cleared, so one supplied by
                // the caller stays in place.
                if (iniWasClear) {
                    MemIni.Unit.siGlobalMemIniFile.Free();
                    MemIni.Unit.siGlobalMemIniFile = null;
                }
            }
            UpdateStrCollections();
            // The string collections are refreshed either way; DontChangeLang skips only the
            // language switch.
            if (!(DontChangeLang)) 
                ChangeLanguage();
            FDontChange = false;
        }
        
        public virtual void SaveAllToStream(Borland.Vcl.Classes.TStream AStream, [System.Runtime.InteropServices.In()] string Delimiter) {
            TStringsType enumTemp;
            // All types accumulate in one memory stream, because each SaveToStream reads back the
            // text the previous ones wrote, from the start it is put back to. The result is
            // appended to AStream at its current position.
            Borland.Vcl.Classes.TMemoryStream TempStream = new Borland.Vcl.Classes.TMemoryStream();
            try {
                enumTemp = TStringsType.stCaptions;
                do {
                    // The position is reset so that the next SaveToStream reads all the text
                    // accumulated so far.
                    TempStream.Position = 0;
                    SaveToStream(enumTemp, TempStream, Delimiter);
                    enumTemp = (TStringsType) ((byte) enumTemp + 1);
                }
                while ((enumTemp != TStringsType.stWebDispatcherItems));
                // SaveExtendedToStream rewinds and rewrites the memory stream itself.
                SaveExtendedToStream(TempStream, Delimiter);
                TempStream.Position = 0;
                AStream.CopyFrom(((Borland.Vcl.Classes.TStream) (TempStream)), TempStream.Size);
            }
            finally {
                TempStream.Free();
            }
        }

        /// <summary>
        /// Reads keys in the "Extended" section that start with the owner's class name and a dot
        /// into FExtendedTranslations, leaving out the companion "_TypeKind" keys. An existing item
        /// is found by identifier and updated, and a missing one is created.
        /// </summary>
        public void LoadExtendedFromStream([System.Runtime.InteropServices.In()] Borland.Vcl.Classes.TStream AStream, [System.Runtime.InteropServices.In()] bool CanRewrite) {
            // Clearing happens before the INI is even opened.
            if (CanRewrite) 
                FExtendedTranslations.Clear();
            Borland.Vcl.Classes.TStringList Identifiers = new Borland.Vcl.Classes.TStringList();
            int i;
            TsiExtendedItem current;
            bool isnew;
            int CLen;
            string Delim;
            string CName;
            string OldN;
            MemIni.TsiMemIniFile iniFile;
            
            if (MemIni.Unit.siGlobalMemIniFile == null) 
                iniFile = new MemIni.TsiMemIniFile("");
            else 
                iniFile = MemIni.Unit.siGlobalMemIniFile;
            try {
                if (MemIni.Unit.siGlobalMemIniFile == null) {
                    AStream.Position = 0;
                    Identifiers.LoadFromStream(AStream);
                    iniFile.SetStrings(Identifiers);
                    Identifiers.Clear();
                }
                // This section reads its delimiter from "Options"/"Delimiter", with the same
                // default as the per-type loader.
                Delim = iniFile.ReadString("Options", "Delimiter", "~!@#");
                iniFile.ReadSection("Extended", Identifiers);
                CName = OwnerClassName();
                CLen = CName.Length;
                for (i = 0; i < Identifiers.Count; i++) {
                    if ((Borland.Delphi.System.Unit.Pos((CName + "."), Identifiers[i]) == 1)) {
                        // A key is skipped when "_TypeKind", which is 9 characters long, first
                        // occurs exactly at its end. For example, "TForm1.Edit1.Text_TypeKind" has
                        // 26 characters and the match sits at 18 = 26-9+1.
                        if ((Borland.Delphi.System.Unit.Pos("_TypeKind", Identifiers[i]) != ((Identifiers[i]?.Length ?? 0) - 9 + 1))) {
                            // The identifier is what follows "ClassName.".
                            OldN = CopyStr(Identifiers[i], (CLen + 2), int.MaxValue);
                            isnew = false;
                            current = FExtendedTranslations.Find(OldN);
                            if (current == null) {
                                current = FExtendedTranslations.Add();
                                current.Identifier = OldN;
                                isnew = true;
                            }
                            // Values are overwritten on every load, with the file delimiter turned
                            // into FLangDelim.
                            current.Values = Unit.ReplaceStr(iniFile.ReadString("Extended", Identifiers[i], ""), Delim, System.Convert.ToChar(FLangDelim).ToString(), true);
                            // Only new items get a property type, derived from the identifier
                            // path. Existing items keep theirs, and the _TypeKind keys in the file
                            // are not read here.
                            if (isnew) 
                                current.PropertyType = GetPropTypeByPath(current.Identifier);
                        }
                    }
                }
            }
            finally {
                if (MemIni.Unit.siGlobalMemIniFile == null) 
                    iniFile.Free();
                Identifiers.Free();
            }
        }
        
        /// <summary>
        /// Reads the whole text from position 0, updates the options and language names, and writes
        /// every extended item. It then truncates the stream and writes the result from its start.
        /// </summary>
        public void SaveExtendedToStream([System.Runtime.InteropServices.In()] Borland.Vcl.Classes.TStream AStream, [System.Runtime.InteropServices.In()] string Delimiter) {
            int i;
            MemIni.TsiMemIniFile iniFile;
            string TmpLang;
            
            Borland.Vcl.Classes.TStrings Identifiers = new Borland.Vcl.Classes.TStringList();
            iniFile = new MemIni.TsiMemIniFile("");
            try {
                AStream.Position = 0;
                Identifiers.LoadFromStream(AStream);
                iniFile.SetStrings(Identifiers);
                Identifiers.Clear();
                iniFile.WriteString("Options", "Delimiter", Delimiter);
                // This is the same language-name rewrite as in SaveToStream, with the same
                // "Language N" fallback.
                iniFile.EraseSection("Language names - for internal use only!");
                for (i = 1; i <= FNumLang; i++) {
                    if ((FLangNames.Count >= i)) {
                        TmpLang = FLangNames[(i - 1)];
                    }
                    else {
                        TmpLang = "";
                    }
                    if (string.IsNullOrEmpty(TmpLang)) {
                        TmpLang = ("Language N" + Borland.Vcl.SysUtils.Unit.IntToStr(i));
                    }
                    iniFile.WriteString("Language names - for internal use only!", ("Language_" + Borland.Vcl.SysUtils.Unit.IntToStr(i)), TmpLang);
                }
                for (i = 0; i < FExtendedTranslations.Count; i++) {
                    TmpLang = FExtendedTranslations[i].Values;
                    TmpLang = Unit.ReplaceStr(TmpLang, System.Convert.ToChar(FLangDelim).ToString(), Delimiter, true);
                    iniFile.WriteString("Extended", (OwnerClassName() + "." + FExtendedTranslations[i].Identifier), TmpLang);
                    // A companion key ending in "_TypeKind" stores the item's TTypeKind as an enum
                    // name. LoadExtendedFromStream skips these keys.
                    iniFile.WriteString("Extended", (OwnerClassName() + "." + FExtendedTranslations[i].Identifier + "_TypeKind"), Borland.Vcl.TypInfo.Unit.GetEnumName(typeof(Borland.Vcl.TypInfo.TTypeKind), (int) FExtendedTranslations[i].PropertyType));
                }
                iniFile.GetStrings(Identifiers);
                AStream.Size = 0;
                Identifiers.SaveToStream(AStream);
            }
            finally {
                iniFile.Free();
                Identifiers.Free();
            }
        }

        /// <summary>
        /// The current list is kept in Added, and the stream is then loaded with CanRewrite so the
        /// list holds only the file's entries. Saved entries whose item id is missing from the
        /// loaded list are added back, so file entries win and old ones fill the gaps. The method
        /// returns false if there is no list or an exception occurs.
        /// </summary>
        public virtual bool MergeFromStream([System.Runtime.InteropServices.In()] TStringsType PropType, [System.Runtime.InteropServices.In()] Borland.Vcl.Classes.TStream AStream) {
            Borland.Vcl.Classes.TStringList Added;
            int i;
            Borland.Vcl.Classes.TStrings F;
            bool Result = false;
            Added = new Borland.Vcl.Classes.TStringList();
            try {
                if ((GetPropListByType(PropType) == null)) 
                    return Result;
                Added.Assign(GetPropListByType(PropType));
                bool OldDC = FDontChange;
                try {
                    // Forcing the flag on makes LoadFromStream skip its cleanup. The caller's
                    // value is restored right after, and the cleanup below runs only when the
                    // caller is not batching.
                    FDontChange = true;
                    LoadFromStream(PropType, AStream, true);
                    FDontChange = OldDC;
                    for (i = 0; i < Added.Count; i++) {
                        F = GetPropListByType(PropType);
                        // The list is fetched again on each pass because the entries added here
                        // change it.
                        if ((ItemIdExists(this, ExtractItemId(this, Added[i]), F) == false)) 
                            GetPropListByType(PropType).Add(Added[i]);
                    }
                }
                catch (System.Exception) {
                    // On failure the list is restored to its state before the merge.
                    GetPropListByType(PropType).Assign(Added);
                    FDontChange = OldDC;
                    return Result;
                }
                if (!(FDontChange)) {
                    F = GetPropListByType(PropType);
                    if (F != null) 
                        DelOldNames(F, PropType);
                    if ((PropType == TStringsType.stStrings)) 
                        UpdateStrCollections();
                    ChangeLanguage();
                }
            }
            finally {
                Added.Free();
            }
            Result = true;
            return Result;
        }
        
        public virtual bool MergeAllFromStream(Borland.Vcl.Classes.TStream AStream) {
            bool Result = true;
            // The result of the merge is ignored; true is returned and the language is switched
            // even after a failed merge.
            MergeAllFromStreamDNC(AStream);
            ChangeLanguage();
            return Result;
        }
        
        /// <summary>
        /// Stops at the first type that cannot merge and returns false. In that case FDontChange
        /// is cleared and UpdateStrCollections does not run.
        /// </summary>
        public virtual bool MergeAllFromStreamDNC(Borland.Vcl.Classes.TStream AStream) {
            TStringsType _enum;
            Borland.Vcl.Classes.TStrings F;
            bool Result = true;
            // With the flag held on, each MergeFromStream restores it to true and skips its own
            // cleanup, so old names are deleted here for each type instead.
            FDontChange = true;
            _enum = TStringsType.stCaptions;
            do {
                if ((MergeFromStream(_enum, AStream) == false)) {
                    Result = false;
                    FDontChange = false;
                    return Result;
                }
                F = GetPropListByType(_enum);
                if (F != null) 
                    DelOldNames(F, _enum);
                _enum = (TStringsType) ((byte) _enum + 1);
            }
            while ((_enum != TStringsType.stWebDispatcherItems));
            UpdateStrCollections();
            FDontChange = false;
            return Result;
        }

        /// <summary>
        /// Returns -1 without opening anything when the file does not exist.
        /// </summary>
        public virtual int LoadFromFile(TStringsType PropType, [System.Runtime.InteropServices.In()] string AFileName, bool CanRewrite) {
            int Result = -1;
            Borland.Vcl.Classes.TFileStream FS;
            if (Borland.Vcl.SysUtils.Unit.FileExists(AFileName)) {
                FS = new Borland.Vcl.Classes.TFileStream(AFileName, 64);
                try {
                    Result = LoadFromStream(PropType, FS, CanRewrite);
                }
                finally {
                    FS.Free();
                }
            }
            return Result;
        }
        
        public virtual int SaveToFile(TStringsType PropType, [System.Runtime.InteropServices.In()] string AFileName, [System.Runtime.InteropServices.In()] string Delimiter) {
            Borland.Vcl.Classes.TFileStream FS;
            // An existing file is opened at position 0, so SaveToStream reads its current text and
            // merges the section into it instead of discarding the other sections.
            if (Borland.Vcl.SysUtils.Unit.FileExists(AFileName)) 
                FS = new Borland.Vcl.Classes.TFileStream(AFileName, 2);
            else 
                FS = new Borland.Vcl.Classes.TFileStream(AFileName, 65535);
            try {
                return SaveToStream(PropType, FS, Delimiter);
            }
            finally {
                FS.Free();
            }
        }
        
        public virtual void LoadAllFromFile([System.Runtime.InteropServices.In()] string AFileName, bool CanRewrite) {
            Borland.Vcl.Classes.TFileStream FS;
            // A missing file is ignored; otherwise everything is loaded and the language is
            // switched.
            if (Borland.Vcl.SysUtils.Unit.FileExists(AFileName)) {
                FS = new Borland.Vcl.Classes.TFileStream(AFileName, 64);
                try {
                    LoadAllFromStream(FS, CanRewrite, false);
                }
                finally {
                    FS.Free();
                }
            }
        }
        
        /// <summary>
        /// Every type reopens the file and rewrites it, so the sections build up in the file one
        /// after another. The extended section is written last.
        /// </summary>
        public virtual void SaveAllToFile([System.Runtime.InteropServices.In()] string AFileName, [System.Runtime.InteropServices.In()] string Delimiter) {
            TStringsType _enum;
            _enum = TStringsType.stCaptions;
            do {
                SaveToFile(_enum, AFileName, Delimiter);
                _enum = (TStringsType) ((byte) _enum + 1);
            }
            while ((_enum != TStringsType.stWebDispatcherItems));
            SaveExtendedToFile(AFileName, Delimiter);
        }

        /// <summary>
        /// Wrappers that load or save only the stStrings section of a file.
        /// </summary>
        public virtual int LoadStringsFromFile([System.Runtime.InteropServices.In()] string AFileName, bool CanRewrite) => LoadFromFile(TStringsType.stStrings, AFileName, CanRewrite);
        
        public virtual int SaveStringsToFile([System.Runtime.InteropServices.In()] string AFileName, [System.Runtime.InteropServices.In()] string Delimiter) => SaveToFile(TStringsType.stStrings, AFileName, Delimiter);

        // Name of the owning component, empty when it has none.
        private string OwnerName() {
            return Borland.Vcl.Classes.TComponentHelper.get_Name(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) ?? "";
        }

        // Class name of the owning component.
        private string OwnerClassName() {
            // The owner's .NET runtime type name is used as the class name.
            return Borland.Vcl.Classes.TComponentHelper.get_Owner(this).GetType().Name;
        }

        // Replaces the character at a 0-based position.
        private static void SetCharAt(ref string S, int Index, char C) {
            char[] chars = S.ToCharArray();
            chars[Index] = C;
            S = new string(chars);
        }
    }
}
