/*
 * Reads and writes translated texts held in string lists whose lines carry an ID followed by one
 * column per language, separated by the FLangDelim character. Lookups by ID or by line index
 * return the column of the active language, can fall back to language 1, and convert stored UTF-8
 * text back when FStoreAsUTF8 is set. ReplaceStringValue rewrites one column, and for FStrings at
 * run time also the matching collection items. When the external options are set, requests for the
 * shared lists are redirected through FLangDispatcher to another component's list. Further methods
 * change the delimiter in every list and drop rows for components listed as excluded, using the
 * 1-based CopyString and the ANSI byte helpers at the end.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace raltaLia
{
    public partial class TsiCustomLang : System.ComponentModel.Component
    {
        /// <summary>
        /// Exclusive end value for the loops that step a TStringsType up from stCaptions by its
        /// byte value. ChangeLangDelim and ExcludeProperties both stop when that byte reaches 12,
        /// so no type at or above it is visited.
        /// </summary>
        private const byte StringsTypeBound = 12;

        /// <summary>
        /// Writes Value into column ALang of the first line of AStrings whose ID matches AName and
        /// keeps the other columns. Nothing changes if no line matches. With FStoreAsUTF8 set, the
        /// value is stored after conversion with the charset of language ALang.
        /// </summary>
        public virtual void ReplaceStringValue([In] Borland.Vcl.Classes.TStrings AStrings, string Value, string AName, int ALang)
        {
            int index, lastIndex;
            int charPos, lineLength, delimPos;
            byte delimCount, state;
            string itemName, newLine, line;

            // Collection items are updated only when AStrings is this component's FStrings and the
            // component is not in design state. The item's Values index is ALang - 1 because
            // language 1 sits at index 0.
            if (object.Equals(AStrings, FStrings) && (Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csDesigning) == 0)
            {
                lastIndex = FStringsColl.Count - 1;
                for (index = 0; index <= lastIndex; index++)
                {
                    // Only the first item with a matching ID is changed, since the break ends the
                    // scan there.
                    if (Unit.siCompareText(AName, FStringsColl[index].ID) == 0)
                    {
                        if (!FStoreAsUTF8)
                            FStringsColl[index].Values[ALang - 1] = Value;
                        else
                            FStringsColl[index].Values[ALang - 1] = Unit.siAnsiToUTF8(ToAnsiString(Value), (byte) GetCharsetForLanguage(ALang));
                        break;
                    }
                }

                lastIndex = FLangStringsColl.Count - 1;
                for (index = 0; index <= lastIndex; index++)
                {
                    if (Unit.siCompareText(AName, FLangStringsColl[index].ID) == 0)
                    {
                        if (!FStoreAsUTF8)
                            FLangStringsColl[index].Values[ALang - 1] = Value;
                        else
                            FLangStringsColl[index].Values[ALang - 1] = Unit.siAnsiToUTF8(ToAnsiString(Value), (byte) GetCharsetForLanguage(ALang));
                        break;
                    }
                }
            }

            // The list itself is rewritten in every case, including FStrings at design time.
            lastIndex = AStrings.Count - 1;
            for (index = 0; index <= lastIndex; index++)
            {
                // The ID is everything before the first delimiter. A line without one gives Pos 0,
                // so CopyString receives a count of -1 and returns "", which matches only an empty
                // AName.
                delimPos = Borland.Delphi.System.Unit.Pos(LangDelimText(), AStrings[index]);
                itemName = CopyString(AStrings[index], 1, delimPos - 1);
                if (Unit.siCompareText(itemName, AName) == 0)
                {
                    // State 0 copies characters before the ALang-th delimiter, state 1 skips the
                    // old text of column ALang, and state 2 copies the rest after the new value
                    // has been inserted.
                    state = 0;
                    delimCount = 0;
                    newLine = "";
                    line = AStrings[index];
                    // A row with fewer than ALang delimiters (a language added after it was
                    // stored) gets empty fields up to column ALang first.
                    while ((line ?? "").Split((char) FLangDelim).Length <= ALang)
                        line += LangDelimText();
                    // After padding, the line has at least ALang delimiters. For example, with |
                    // as delimiter and ALang 3, "Title|Old" becomes "Title|Old||".
                    lineLength = line == null ? 0 : line.Length;
                    // Trace with | as delimiter, ALang 1 and "Title|Old|Alt". "Title" is copied.
                    // The first | sets state 1 and is dropped along with "Old". The second |
                    // appends "|" plus Value, sets state 2 and is then copied itself, giving
                    // "Title|New|Alt".
                    for (charPos = 1; charPos <= lineLength; charPos++)
                    {
                        if (line[charPos - 1] == FLangDelim)
                            delimCount++;
                        if (delimCount == ALang)
                            state = 1;
                        if (delimCount == ALang + 1)
                        {
                            if (!FStoreAsUTF8)
                                newLine = newLine + LangDelimText() + Value;
                            else
                                newLine = newLine + LangDelimText() + Unit.siAnsiToUTF8(ToAnsiString(Value), (byte) GetCharsetForLanguage(ALang));
                            state = 2;
                            // Pushing the count past ALang + 1 keeps later delimiters from
                            // inserting the value a second time.
                            delimCount++;
                        }
                        if (state == 0 || state == 2)
                            newLine += line[charPos - 1].ToString();
                    }

                    // State 1 means the target column was the last one on the line, so the loop
                    // never appended the value and it is added here.
                    if (state == 1)
                    {
                        // For example, ALang 2 on "Title|Old|Alt" ends in state 1 with newLine
                        // "Title|Old", so the line becomes "Title|Old|New".
                        if (!FStoreAsUTF8)
                            AStrings[index] = newLine + LangDelimText() + Value;
                        else
                            AStrings[index] = newLine + LangDelimText() + Unit.siAnsiToUTF8(ToAnsiString(Value), (byte) GetCharsetForLanguage(ALang));
                    }
                    else
                        AStrings[index] = newLine;
                    // Only the first matching line is rewritten.
                    break;
                }
            }
        }


        /// <summary>
        /// Returns column ALang of the first line whose column 0 matches AName, or "" when no line
        /// matches. There is no fallback to language 1 and no redirection to other components.
        /// Stored UTF-8 is converted with the charset of language ALang, except in FCharSets and
        /// FFonts, whose values come back as stored.
        /// </summary>
        public string GetStringValue([In] Borland.Vcl.Classes.TStrings AStrings, string AName, int ALang)
        {
            int index, lastIndex;
            string line;
            string result = "";

            lastIndex = AStrings.Count - 1;
            for (index = 0; index <= lastIndex; index++)
            {
                try
                {
                    line = AStrings[index];
                }
                catch (Borland.Vcl.Classes.EListError)
                {
                    // A line that fails with EListError is treated as empty, so it cannot match
                    // and the scan goes on.
                    line = "";
                }

                string itemName = MemIni.Unit.ExtractTranslation(line, FLangDelim, 0);
                if (Unit.siCompareText(itemName, AName) == 0)
                {
                    result = MemIni.Unit.ExtractTranslation(line, FLangDelim, ALang);
                    if (FStoreAsUTF8 && !object.Equals(AStrings, FCharSets) && !object.Equals(AStrings, FFonts))
                        result = FromAnsiBytes(Unit.siUTF8ToAnsi(result, (byte) GetCharsetForLanguage(ALang)).Data);
                    break;
                }
            }
            return result;
        }


        /// <summary>
        /// Looks up TextID in AStrings and returns its text in FActLang. GetDefault makes an empty
        /// result fall back to language 1. A missing ID gives "", or raises ELanguageError with the
        /// resource message when FRaiseExc is set. Redirected lists are still read with this
        /// component's active language, delimiter and flags.
        /// </summary>
        public string GetTextFrom([In] Borland.Vcl.Classes.TStrings AStrings, [In] string TextID, bool GetDefault)
        {
            int index, lastIndex, position;
            string result = "";
            TsiCustomLang lang;

            if ((FOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && object.Equals(AStrings, FDlgsCaptions))
            {
                // With the option set but no dispatcher, no local lookup happens and "" is
                // returned.
                if (FLangDispatcher == null)
                    return result;
                lastIndex = FLangDispatcher.FSIComponents.Count - 1;
                for (index = 0; index <= lastIndex; index++)
                {
                    lang = FLangDispatcher.FSIComponents[index] as TsiCustomLang;
                    // The first dispatcher component with a non-empty list supplies it. If that
                    // list is this component's own, the break falls through to the local lookup.
                    // Otherwise the recursive call passes the other list, which no longer equals
                    // FDlgsCaptions and so goes straight to the text search below.
                    if (lang.FDlgsCaptions.Count > 0)
                    {
                        if (object.Equals(lang.FDlgsCaptions, AStrings))
                            break;
                        return GetTextFrom(lang.FDlgsCaptions, TextID, GetDefault);
                    }
                }
            }

            if ((FOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && object.Equals(AStrings, FSystem))
            {
                if (FLangDispatcher == null)
                    return result;
                lastIndex = FLangDispatcher.FSIComponents.Count - 1;
                for (index = 0; index <= lastIndex; index++)
                {
                    lang = FLangDispatcher.FSIComponents[index] as TsiCustomLang;
                    if (lang.FSystem.Count > 0)
                    {
                        if (object.Equals(lang.FSystem, AStrings))
                            break;
                        return GetTextFrom(lang.FSystem, TextID, GetDefault);
                    }
                }
            }

            // Same redirection for FStrings under loUseExtUDStrings. Another component's list
            // differs from FStrings, so it is searched as text rather than through FStringsColl.
            if ((FOptions & TsiLangOptions.loUseExtUDStrings) != 0 && object.Equals(AStrings, FStrings))
            {
                if (FLangDispatcher == null)
                    return result;
                lastIndex = FLangDispatcher.FSIComponents.Count - 1;
                for (index = 0; index <= lastIndex; index++)
                {
                    lang = FLangDispatcher.FSIComponents[index] as TsiCustomLang;
                    if (lang.FStrings.Count > 0)
                    {
                        if (object.Equals(lang.FStrings, AStrings))
                            break;
                        return GetTextFrom(lang.FStrings, TextID, GetDefault);
                    }
                }
            }

            string rest, text;
            // At run time this component's own FStrings is read from FStringsColl, not from the
            // list text.
            if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csDesigning) == 0 && object.Equals(AStrings, FStrings))
            {
                // With FRaiseExc set, an ID missing from FStringsColl raises before any lookup,
                // even when GetDefault is set.
                if (FRaiseExc && FStringsColl.GetIDIndex(TextID) == -1)
                    throw new ELanguageError(Borland.Vcl.SysUtils.Unit.Format(StringNotFoundMessage(), new object[] { TextID }));
                result = FStringsColl.GetTranslationByID(TextID, FActLang);
                // In test mode, an empty translation for a language other than 1 is built by
                // CreateTestFromString from the language-1 text.
                if (FLangDispatcher != null && FLangDispatcher.TestModeInfo.Active && string.IsNullOrEmpty(result) && FActLang > 1)
                    result = CreateTestFromString(FStringsColl.GetTranslationByID(TextID, 1));
                // Language 1 is the fallback column when GetDefault is set and the result is still
                // empty.
                if (string.IsNullOrEmpty(result) & GetDefault)
                    result = FStringsColl.GetTranslationByID(TextID, 1);
            }
            else
            {
                // The whole list is searched as one text. The search below expects its lines to be
                // joined by "\r\n".
                text = AStrings.Text;
                int idLength = TextID == null ? 0 : TextID.Length;
                // The first line has no line break before it, so it is checked directly: its first
                // idLength + 1 characters must equal TextID plus the delimiter. Other lines are
                // found by searching the upper-cased text for a line break, the upper-cased ID and
                // the delimiter. For example, ID "OK" cannot match a line "BOOK|..." because the
                // break must come right before the ID.
                if (Unit.siCompareText(CopyString(text, 1, idLength + 1), TextID + LangDelimText()) != 0)
                    position = MemIni.Unit.SearchBM("\r\n" + Borland.Vcl.SysUtils.Unit.AnsiUpperCase(TextID + LangDelimText()), Borland.Vcl.SysUtils.Unit.AnsiUpperCase(text));
                else
                    position = 1;
                // SearchBM gives a position of at least 1 on a match. The copy from there starts
                // at the line break, which comes before the ID, so ExtractTranslation still sees
                // the ID as column 0. The copy ends at the next line break, so the last column
                // stops at the end of its line.
                if (position > 0)
                {
                    rest = CopyString(text, position, int.MaxValue);
                    // The search starts at index 1 so that, when rest begins with the line break
                    // found by SearchBM, that leading break is not taken as the end of the line.
                    int lineEnd = rest.IndexOf("\r\n", 1, System.StringComparison.Ordinal);
                    if (lineEnd > 0)
                        rest = rest.Substring(0, lineEnd);
                    text = MemIni.Unit.ExtractTranslation(rest, FLangDelim, FActLang);
                    // As above, test mode fills an empty translation for a language other than 1,
                    // here through CreateStrForTestMode on the whole matched line.
                    if (FLangDispatcher != null && FLangDispatcher.TestModeInfo.Active && string.IsNullOrEmpty(text) && FActLang > 1)
                        text = CreateStrForTestMode(rest, FLangDelim);
                    if (string.IsNullOrEmpty(text) & GetDefault)
                        text = MemIni.Unit.ExtractTranslation(rest, FLangDelim, 1);
                    result = text;
                    // Stored UTF-8 is converted back with CurrentCharset, not with a per-language
                    // charset as in GetStringValue.
                    if (FStoreAsUTF8 && !string.IsNullOrEmpty(result))
                        result = FromAnsiBytes(Unit.siUTF8ToAnsi(result, (byte) CurrentCharset).Data);
                }
                else if (FRaiseExc)
                    throw new ELanguageError(Borland.Vcl.SysUtils.Unit.Format(StringNotFoundMessage(), new object[] { TextID }));
            }
            return result;
        }


        /// <summary>
        /// Runs the same lookup as GetTextFrom, takes the result's bytes through ToAnsiString, and
        /// turns them into a wide string using the code page of CurrentCharset.
        /// </summary>
        public string GetTextFromW([In] Borland.Vcl.Classes.TStrings AStrings, [In] string TextID, bool GetDefault)
        {
            Borland.Delphi.System.AnsiString text;
            text = ToAnsiString(GetTextFrom(AStrings, TextID, GetDefault));
            return Unit.AnsiStringToWideStringCP(text, CurrentCharset);
        }


        /// <summary>
        /// Returns the translation on line ID of AStrings, where ID is a 0-based line index rather
        /// than a text ID. Fallback to language 1 with GetDefault and UTF-8 conversion with
        /// CurrentCharset follow GetTextFrom. There is no test mode here and no exception for a
        /// missing line.
        /// </summary>
        public string GetTextFromByIndex([In] Borland.Vcl.Classes.TStrings AStrings, int ID, bool GetDefault)
        {
            int index, lastIndex;
            string result = "";
            TsiCustomLang lang;

            if ((FOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && object.Equals(AStrings, FSystem))
            {
                if (FLangDispatcher == null)
                    return result;
                lastIndex = FLangDispatcher.FSIComponents.Count - 1;
                for (index = 0; index <= lastIndex; index++)
                {
                    lang = FLangDispatcher.FSIComponents[index] as TsiCustomLang;
                    // Here the first component with a non-empty list is used without comparing
                    // that list with AStrings.
                    if (lang.FSystem.Count > 0)
                        return GetTextFromByIndex(lang.FSystem, ID, GetDefault);
                }
            }

            if ((FOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && object.Equals(AStrings, FDlgsCaptions))
            {
                if (FLangDispatcher == null)
                    return result;
                lastIndex = FLangDispatcher.FSIComponents.Count - 1;
                for (index = 0; index <= lastIndex; index++)
                {
                    lang = FLangDispatcher.FSIComponents[index] as TsiCustomLang;
                    if (lang.FDlgsCaptions.Count > 0)
                        return GetTextFromByIndex(lang.FDlgsCaptions, ID, GetDefault);
                }
            }

            // A negative or too large index yields "" whatever GetDefault says.
            if (ID < 0 || ID > AStrings.Count - 1)
                result = "";
            else
            {
                string translation;

                translation = MemIni.Unit.ExtractTranslation(AStrings[ID], FLangDelim, FActLang);
                if (string.IsNullOrEmpty(translation) & GetDefault)
                    translation = MemIni.Unit.ExtractTranslation(AStrings[ID], FLangDelim, 1);
                result = translation;
                if (FStoreAsUTF8 && !string.IsNullOrEmpty(result))
                    result = FromAnsiBytes(Unit.siUTF8ToAnsi(result, (byte) CurrentCharset).Data);
            }
            return result;
        }


        /// <summary>
        /// Replaces the delimiter OldDelim with NewDelim in the list of each strings type from
        /// stCaptions up to the bound. Types for which GetPropListByType returns null are skipped.
        /// The extended data is then handled through ChangeDelimOnExtended.
        /// </summary>
        public void ChangeLangDelim(byte OldDelim, byte NewDelim)
        {
            TStringsType stringsType;

            stringsType = TStringsType.stCaptions;
            do
            {
                Borland.Vcl.Classes.TStrings list;
                list = GetPropListByType(stringsType);
                if (list != null)
                    ChangeDelimOnStrs(OldDelim, NewDelim, list);
                // Steps the enum by its byte value. The do-while handles stCaptions before the
                // bound is first tested.
                stringsType = (TStringsType) ((byte) stringsType + 1);
            }
            while ((byte) stringsType != StringsTypeBound);
            ChangeDelimOnExtended(OldDelim, NewDelim);
        }


        /// <summary>
        /// Drops the rows of each FDoNotList entry from all string lists through
        /// RemoveFromStringLists. An entry is tried first as the name of a component of the owner,
        /// then as the owner's own class name, then as "!" plus a class name. For example,
        /// "!TButton" yields className "TButton", because the copy starts at the second character.
        /// </summary>
        public void ReBuildDoNotList()
        {
            System.ComponentModel.Component component;
            System.ComponentModel.Component owner;
            int index, lastIndex;

            owner = Borland.Vcl.Classes.TComponentHelper.get_Owner(this);
            lastIndex = FDoNotList.Count - 1;
            for (index = 0; index <= lastIndex; index++)
            {
                // A name match wins, so an entry naming an existing component is never read as the
                // owner's class or as a "!T" pattern.
                component = Borland.Vcl.Classes.TComponentHelper.FindComponent(owner, FDoNotList[index]);
                if (component != null)
                    RemoveFromStringLists(component);
                else if (FDoNotList[index] == owner.GetType().Name)
                    RemoveFromStringLists(owner);
                else if (Borland.Delphi.System.Unit.Pos("!T", FDoNotList[index]) == 1)
                {
                    string className;
                    int componentIndex, lastComponent;
                    className = CopyString(FDoNotList[index], 2, int.MaxValue);
                    lastComponent = Borland.Vcl.Classes.TComponentHelper.get_ComponentCount(owner) - 1;
                    // Every owned component of that type is removed, not only the first.
                    for (componentIndex = 0; componentIndex <= lastComponent; componentIndex++)
                    {
                        if (Borland.Vcl.Classes.TComponentHelper.get_Components(owner, componentIndex).GetType().Name == className)
                        {
                            component = Borland.Vcl.Classes.TComponentHelper.get_Components(owner, componentIndex);
                            RemoveFromStringLists(component);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Clears the lists of excluded properties and runs RemoveUnhandledProperties for every type
        /// still included.
        /// </summary>
        public void ExcludeProperties()
        {
            TStringsType stringsType;

            // included collects one bit per type that is still wanted. A type whose property name
            // is in FExProps has its list cleared instead.
            StringsFlags included;
            included = 0;
            if (FExProps.IndexOf("Caption") >= 0)
                FCaptions.Clear();
            else
                included |= StringsFlags.stCaptions;
            if (FExProps.IndexOf("Hint") >= 0)
                FHints.Clear();
            else
                included |= StringsFlags.stHints;
            if (FExProps.IndexOf("DisplayLabel") >= 0)
                FDisplayLabels.Clear();
            else
                included |= StringsFlags.stDisplayLabels;
            // Excluding Font clears the charset list too. stCharSets is still passed to
            // RemoveUnhandledProperties unless Charset is also excluded.
            if (FExProps.IndexOf("Font") >= 0)
            {
                FFonts.Clear();
                FCharSets.Clear();
            }
            else
                included |= StringsFlags.stFonts;
            if (FExProps.IndexOf("Charset") >= 0)
                FCharSets.Clear();
            else
                included |= StringsFlags.stCharSets;
            // Multi-line, other and collection strings cannot be excluded here.
            included |= StringsFlags.stMultiLines | StringsFlags.stOtherStrings | StringsFlags.stCollections;
            stringsType = TStringsType.stCaptions;
            do
            {
                // The test takes bit 1 shifted by the type's ordinal, so each StringsFlags member
                // must sit at the bit of the TStringsType with the same name.
                if (((int) included & (1 << (byte) stringsType)) != 0)
                    RemoveUnhandledProperties(this, stringsType);
                stringsType = (TStringsType) ((byte) stringsType + 1);
            }
            while ((byte) stringsType != StringsTypeBound);
        }


        /// <summary>
        /// Passes AComponent with opRemove to MakeNotification for each of the eight lists, as
        /// ReBuildDoNotList needs for every excluded component.
        /// </summary>
        private void RemoveFromStringLists(System.ComponentModel.Component AComponent)
        {
            MakeNotification(FCaptions, AComponent, Borland.Vcl.Classes.TOperation.opRemove, TStringsType.stCaptions);
            MakeNotification(FHints, AComponent, Borland.Vcl.Classes.TOperation.opRemove, TStringsType.stHints);
            MakeNotification(FDisplayLabels, AComponent, Borland.Vcl.Classes.TOperation.opRemove, TStringsType.stDisplayLabels);
            MakeNotification(FFonts, AComponent, Borland.Vcl.Classes.TOperation.opRemove, TStringsType.stFonts);
            MakeNotification(FMultiLines, AComponent, Borland.Vcl.Classes.TOperation.opRemove, TStringsType.stMultiLines);
            MakeNotification(FOthers, AComponent, Borland.Vcl.Classes.TOperation.opRemove, TStringsType.stOtherStrings);
            // FCharSets is passed with the stFonts type, the same type as FFonts.
            MakeNotification(FCharSets, AComponent, Borland.Vcl.Classes.TOperation.opRemove, TStringsType.stFonts);
            MakeNotification(FCollections, AComponent, Borland.Vcl.Classes.TOperation.opRemove, TStringsType.stCollections);
        }


        /// <summary>
        /// The delimiter is kept as a byte and turned into a one-character string, so its char code
        /// lies between 0 and 255.
        /// </summary>
        private string LangDelimText()
        {
            return ((char) FLangDelim).ToString();
        }


        /// <summary>
        /// The message is a Format pattern; both callers pass TextID as its single argument.
        /// </summary>
        private static string StringNotFoundMessage()
        {
            return Borland.Delphi.System.Unit.LoadResString(typeof(Unit), "raltaLia:SStringNotFound");
        }


        /// <summary>
        /// Delphi-style 1-based copy that clamps instead of throwing. An Index below 1 is taken as
        /// 1. A null S, an Index past the end, or a Count of 0 or less gives "". For example,
        /// CopyString("abc", 2, int.MaxValue) gives "bc".
        /// </summary>
        private static string CopyString(string S, int Index, int Count)
        {
            if (S == null)
                return "";
            if (Index < 1)
                Index = 1;
            if (Index > S.Length || Count <= 0)
                return "";
            // Clamping by subtraction keeps an int.MaxValue count from overflowing, as Index +
            // Count would.
            if (Count > S.Length - Index + 1)
                Count = S.Length - Index + 1;
            return S.Substring(Index - 1, Count);
        }


        /// <summary>
        /// Converts with the system ANSI code page, as string and AnsiString convert; characters
        /// outside that page cannot come back unchanged.
        /// </summary>
        private static Borland.Delphi.System.AnsiString ToAnsiString(string S)
        {
            Borland.Delphi.System.AnsiString result = new Borland.Delphi.System.AnsiString();
            // null is converted as "", so Data is always set.
            result.Data = Borland.Delphi.System.Unit.BytesOf(S == null ? "" : S);
            return result;
        }


        /// <summary>
        /// Counterpart of ToAnsiString; a null byte array gives "".
        /// </summary>
        private static string FromAnsiBytes(byte[] Data)
        {
            if (Data == null)
                return "";
            return Borland.Delphi.System.Unit.StringOf(Data);
        }
    }
}
