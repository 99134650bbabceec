/*
 * Translates the owning form or data module at run time and keeps the per-language string lists
 * that drive this. In each list entry, the text before the delimiter character names a component
 * or the owner's class, and the delimited parts after it are indexed by language number.
 * ChangeLanguage reads the active language's text from those lists and writes it into the owner
 * itself, and through ChangeStringsProps into its components. The constructor creates the lists
 * empty, takes a snapshot of the current locale settings and allows only one instance per owner.
 * DelOldNames prunes entries whose component or collection item no longer exists, and
 * GetPropListByType maps a list kind to its published property through GetPropListByName.
 */
namespace raltaLia {
    public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable, Borland.Vcl.Classes.IComponentHooks, Borland.Vcl.Classes.ILanguageNotifier {
        /// <summary>
        /// Passed as the type-kind filter together with the type name "TFont" when checking for a
        /// class-typed Font property.
        /// </summary>
        private const int ClassTypeKinds = 128;
        /// <summary>
        /// Bit tested in ComponentState to tell design time from run time.
        /// </summary>
        private const int DesigningComponentState = 16;
        /// <summary>
        /// Buttons passed to MessageDlg, and the result value that counts as answering Yes.
        /// </summary>
        private const int YesNoDialogButtons = 3;
        private const int DialogResultYes = 6;

        /// <summary>
        /// Applies the active language FActLang in a fixed order: extended translations (if first),
        /// the owner's own Caption and Hint, then the string lists chosen by FPropForChange, the
        /// owner's Font, the remaining lists, extended translations (if last), and finally the
        /// OnChangeLanguage event. The owner's entries are always index 0 of a list, and the other
        /// entries are left to ChangeStringsProps.
        /// </summary>
        public virtual void ChangeLanguage() {
            System.ComponentModel.Component owner = Borland.Vcl.Classes.TComponentHelper.get_Owner((System.ComponentModel.Component)this);
            // Nothing is translated while loading, when there is no owner to translate, or while
            // changing is blocked. In these cases OnChangeLanguage is not fired either.
            if (!FSIBLoading && (object)owner != null && !BlockLanguageChanging)
            {
                TestModeState frame = new TestModeState();
                // Test mode comes only from an attached dispatcher. Without one, the placeholder
                // strings below are never produced.
                frame.TestMode = (object)FLangDispatcher != null && FLangDispatcher.TestModeInfo.Active;
                UpdateCurrentCharset();
                // Extended translations run here or at the end, depending on
                // FTranslateExtendedFirst, but only on a full pass (FPropForChange == -1).
                if (FTranslateExtendedFirst && FPropForChange == -1) ChangeLangForExtended();
                string ownerClassName = Borland.Delphi.System.TObjectHelper.ClassName(Borland.Delphi.System.Unit.as_TObject((object)owner));
                // FLangDelim is a character code, so the default value 1 gives the delimiter
                // Chr(1).
                string langDelimiter = Borland.Delphi.System.Unit.Chr((char)FLangDelim);
                Borland.Vcl.TypInfo.TTypeKinds stringKinds = (Borland.Vcl.TypInfo.TTypeKinds)(int)(uint)Unit.tkStrings;
                Borland.Vcl.Graphics.TFont font;
                string text, translation;
                try {
                    // The owner's caption is handled here only when the owner is translated, is
                    // not listed in FSmartProps as "Class.Caption", and really has a string
                    // Caption property.
                    if (FCaptions.Count > 0 && TranslateOwner && FSmartProps.IndexOf(string.Concat(ownerClassName, ".Caption")) < 0 && ObjectHasProperty(owner, "Caption", "", stringKinds))
                    {
                        text = FCaptions.get_Strings(0);
                        // The key is the text before the first delimiter. If there is no
                        // delimiter, Pos returns 0, Copy gets length -1 and yields an empty key,
                        // so the entry does not match the class name.
                        if (Unit.siCompareText(Borland.Delphi.System.Unit.Copy(text, 1, Borland.Delphi.System.Unit.Pos(langDelimiter, text) - 1), ownerClassName) == 0)
                        {
                            translation = IntExtractTranslation(text, FLangDelim, FActLang);
                            // In test mode, a language above 1 that has no translation gets a
                            // generated placeholder instead. Language 1 is never replaced this
                            // way.
                            if (frame.TestMode && Borland.Delphi.System.Unit.CompareStr(translation, "") == 0 && FActLang > 1) translation = CreateStrForTestMode(text, FLangDelim);
                            // With ttGetDefault an empty translation falls back to the default
                            // text of the same entry, as stored (SetObjectStrProperty decodes it).
                            // With ttNoChange the current caption is kept, because an empty result
                            // is never assigned.
                            if (Borland.Delphi.System.Unit.CompareStr(translation, "") == 0 && FTranslateType == TTranslateType.ttGetDefault) translation = MemIni.Unit.ExtractTranslation(text, FLangDelim, 1);
                            if (Borland.Delphi.System.Unit.CompareStr(translation, "") != 0) SetObjectStrProperty(owner, "Caption", translation);
                        }
                    }
                    // Same steps as for Caption, applied to the first entry of FHints and the
                    // owner's Hint property.
                    if (FHints.Count > 0 && TranslateOwner && FSmartProps.IndexOf(string.Concat(ownerClassName, ".Hint")) < 0 && ObjectHasProperty(owner, "Hint", "", stringKinds))
                    {
                        text = FHints.get_Strings(0);
                        if (Unit.siCompareText(Borland.Delphi.System.Unit.Copy(text, 1, Borland.Delphi.System.Unit.Pos(langDelimiter, text) - 1), ownerClassName) == 0)
                        {
                            translation = IntExtractTranslation(text, FLangDelim, FActLang);
                            if (frame.TestMode && Borland.Delphi.System.Unit.CompareStr(translation, "") == 0 && FActLang > 1) translation = CreateStrForTestMode(text, FLangDelim);
                            if (Borland.Delphi.System.Unit.CompareStr(translation, "") == 0 && FTranslateType == TTranslateType.ttGetDefault) translation = MemIni.Unit.ExtractTranslation(text, FLangDelim, 1);
                            if (Borland.Delphi.System.Unit.CompareStr(translation, "") != 0) SetObjectStrProperty(owner, "Hint", translation);
                        }
                    }
                }
                catch (System.Exception error) {
                    // Any exception raised while setting the owner's Caption or Hint is stored and
                    // then cleared. Translation then goes on with the component lists.
                    Borland.Delphi.System.Unit.E = error;
                    Borland.Delphi.System.Unit.E = null;
                }

                // FPropForChange selects one list by number (0 captions, 1 hints, 2 display
                // labels, 3 or 10 fonts, 4 multilines, 7 others, 8 locales, 9 collections). The
                // value -1 processes all of them.
                if (FPropForChange == -1 || FPropForChange == 0) ChangeStringsProps(ref frame, this, FCaptions, TStringsType.stCaptions);
                if (FPropForChange == -1 || FPropForChange == 1) ChangeStringsProps(ref frame, this, FHints, TStringsType.stHints);
                if (FPropForChange == -1 || FPropForChange == 2) ChangeStringsProps(ref frame, this, FDisplayLabels, TStringsType.stDisplayLabels);
                // Component fonts are skipped when FDontHandleFonts is set, which the constructor
                // does for owners without a TFont Font property.
                if (FPropForChange == -1 || FPropForChange == 3 || FPropForChange == 10) if (!FDontHandleFonts) ChangeStringsProps(ref frame, this, FFonts, TStringsType.stFonts);
                // The owner's own font is applied whenever FFonts has entries, whatever the value
                // of FPropForChange.
                if (FFonts.Count > 0 && TranslateOwner && FSmartProps.IndexOf(string.Concat(ownerClassName, ".Font")) < 0 && ObjectHasProperty(owner, "Font", "TFont", (Borland.Vcl.TypInfo.TTypeKinds)ClassTypeKinds))
                {
                    text = FFonts.get_Strings(0);
                    if (Unit.siCompareText(Borland.Delphi.System.Unit.Copy(text, 1, Borland.Delphi.System.Unit.Pos(langDelimiter, text) - 1), ownerClassName) == 0)
                    {
                        // Font names use the plain extraction, so test mode adds no placeholder
                        // for them.
                        translation = MemIni.Unit.ExtractTranslation(text, FLangDelim, FActLang);
                        // With ttGetDefault, an empty font name falls back to the default text of
                        // the owner's FFonts entry.
                        if (Borland.Delphi.System.Unit.CompareStr(translation, "") == 0 && FTranslateType == TTranslateType.ttGetDefault) translation = GetTextFromByIndex(FFonts, 0, true);
                        if (Borland.Delphi.System.Unit.CompareStr(translation, "") != 0)
                        {
                            font = Unit.siGetObjectProp(owner, Borland.Vcl.TypInfo.Unit.GetPropInfo((object)owner, "Font", default(Borland.Vcl.TypInfo.TTypeKinds))) as Borland.Vcl.Graphics.TFont;
                            font.Name = translation;
                        }
                        // The charset name for the owner's class in the active language is looked
                        // up separately. It is applied even when no font name was set above.
                        text = GetStringValue(FCharSets, ownerClassName, FActLang);
                        // CHARSETSTR and CHARSETVALS are parallel tables with 19 entries each. The
                        // first exact, case-sensitive name match selects the charset value at the
                        // same index, and a name with no match leaves the charset unchanged.
                        for (int charsetIndex = 0; charsetIndex < 19; charsetIndex++)
                        {
                            if (Borland.Delphi.System.Unit.CompareStr(Unit.CHARSETSTR[charsetIndex], text) == 0)
                            {
                                font = Unit.siGetObjectProp(owner, Borland.Vcl.TypInfo.Unit.GetPropInfo((object)owner, "Font", default(Borland.Vcl.TypInfo.TTypeKinds))) as Borland.Vcl.Graphics.TFont;
                                font.Charset = (Borland.Vcl.Graphics.TFontCharset)Unit.CHARSETVALS[charsetIndex];
                                break;
                            }
                        }
                    }
                }
                if (FPropForChange == -1 || FPropForChange == 4) ChangeStringsProps(ref frame, this, FMultiLines, TStringsType.stMultiLines);
                if (FPropForChange == -1 || FPropForChange == 7) ChangeStringsProps(ref frame, this, FOthers, TStringsType.stOtherStrings);
                // Locale strings are changed only when FSysChange is set, even on a full pass.
                if (FPropForChange == -1 || FPropForChange == 8) if (FSysChange) ChangeStringsProps(ref frame, this, FSystem, TStringsType.stLocales);
                if (FPropForChange == -1 || FPropForChange == 9) ChangeStringsProps(ref frame, this, FCollections, TStringsType.stCollections);
                if (!FTranslateExtendedFirst && FPropForChange == -1) ChangeLangForExtended();
                // The event fires after every pass that got past the guard, including passes
                // limited to a single list.
                if ((object)FOnChangeLanguage != null) FOnChangeLanguage.Invoke(this);
            }
        }

        /// <summary>
        /// Sets defaults for one language, creates every list empty and records the current
        /// SysUtils locale values in MyLocales. An owner that already holds a TsiCustomLang makes
        /// it throw.
        /// </summary>
        public TsiCustomLang(System.ComponentModel.Component AOwner) {
            MyLocales = new string[15];
            FSIBLoading = false;
            FDontFireChanging = false;
            if ((object)AOwner != null)
            {
                // The scan runs before TComponentHelper.Create registers this instance with
                // AOwner, so only an existing instance can trigger the exception.
                int componentCount = Borland.Vcl.Classes.TComponentHelper.get_ComponentCount(AOwner);
                for (int i = 0; i < componentCount; i++)
                {
                    if ((object)Borland.Vcl.Classes.TComponentHelper.get_Components(AOwner, i) is TsiCustomLang) throw new System.Exception("Only one TsiCustomLang component per Form/DataModule allowed!");
                }
            }
            Borland.Vcl.Classes.TComponentHelper.Create((System.ComponentModel.Component)this, AOwner);
            FLangDispatcher = null;
            FActLang = 1;
            FNumLang = 1;
            // -1 makes ChangeLanguage process every list.
            FPropForChange = -1;
            FSysChange = false;
            FDontChange = false;
            // Delimiter code 1 is turned into the separator character with Chr in ChangeLanguage
            // and DelOldNames.
            FLangDelim = 1;
            FVersion = "6.4";
            FTranslateType = TTranslateType.ttNoChange;
            FCaptions = new Borland.Vcl.Classes.TStringList();
            FHints = new Borland.Vcl.Classes.TStringList();
            FDisplayLabels = new Borland.Vcl.Classes.TStringList();
            FStrings = new Borland.Vcl.Classes.TStringList();
            FFonts = new Borland.Vcl.Classes.TStringList();
            FMultiLines = new Borland.Vcl.Classes.TStringList();
            FOthers = new Borland.Vcl.Classes.TStringList();
            FDlgsCaptions = new Borland.Vcl.Classes.TStringList();
            FSystem = new Borland.Vcl.Classes.TStringList();
            FCharSets = new Borland.Vcl.Classes.TStringList();
            FCollections = new Borland.Vcl.Classes.TStringList();
            FDoNotList = new Borland.Vcl.Classes.TStringList();
            FLangNames = new Borland.Vcl.Classes.TStringList();
            // A new component starts with one language, named "Language N1", which is also the
            // current language.
            FLangNames.Add("Language N1");
            FLanguage = FLangNames.get_Strings(0);
            FillDialogs();
            // Slots 0 to 10 hold the current locale values. Slots 11 to 14 hold the short and long
            // month names and day names, each joined with commas.
            MyLocales[0] = Borland.Vcl.SysUtils.Unit.CurrencyString;
            MyLocales[1] = Borland.Vcl.SysUtils.Unit.ThousandSeparator;
            MyLocales[2] = Borland.Vcl.SysUtils.Unit.DecimalSeparator;
            MyLocales[3] = Borland.Vcl.SysUtils.Unit.DateSeparator;
            MyLocales[4] = Borland.Vcl.SysUtils.Unit.ShortDateFormat;
            MyLocales[5] = Borland.Vcl.SysUtils.Unit.LongDateFormat;
            MyLocales[6] = Borland.Vcl.SysUtils.Unit.TimeSeparator;
            MyLocales[7] = Borland.Vcl.SysUtils.Unit.TimeAMString;
            MyLocales[8] = Borland.Vcl.SysUtils.Unit.TimePMString;
            MyLocales[9] = Borland.Vcl.SysUtils.Unit.ShortTimeFormat;
            MyLocales[10] = Borland.Vcl.SysUtils.Unit.LongTimeFormat;
            MyLocales[11] = "";
            for (int month = 1; month <= 12; month++)
                MyLocales[11] = string.Concat(MyLocales[11], Borland.Vcl.SysUtils.Unit.ShortMonthNames[month - 1], ",");
            // Delete removes the last character, which is the trailing comma. For example,
            // "Jan,Feb,…,Dec," becomes "Jan,Feb,…,Dec".
            Borland.Delphi.System.Unit.Delete(ref MyLocales[11], MyLocales[11]?.Length ?? 0, 1);
            MyLocales[12] = "";
            for (int month = 1; month <= 12; month++)
                MyLocales[12] = string.Concat(MyLocales[12], Borland.Vcl.SysUtils.Unit.LongMonthNames[month - 1], ",");
            Borland.Delphi.System.Unit.Delete(ref MyLocales[12], MyLocales[12]?.Length ?? 0, 1);
            MyLocales[13] = "";
            for (int day = 1; day <= 7; day++)
                MyLocales[13] = string.Concat(MyLocales[13], Borland.Vcl.SysUtils.Unit.ShortDayNames[day - 1], ",");
            Borland.Delphi.System.Unit.Delete(ref MyLocales[13], MyLocales[13]?.Length ?? 0, 1);
            MyLocales[14] = "";
            for (int day = 1; day <= 7; day++)
                MyLocales[14] = string.Concat(MyLocales[14], Borland.Vcl.SysUtils.Unit.LongDayNames[day - 1], ",");
            Borland.Delphi.System.Unit.Delete(ref MyLocales[14], MyLocales[14]?.Length ?? 0, 1);
            FOptions = default(TsiLangOptions);
            FNeedAllDlgs = false;
            FChangingCursor = Borland.Vcl.Controls.Unit.crNone;
            FExProps = new Borland.Vcl.Classes.TStringList();
            FRaiseExc = false;
            FOverrideActionsValues = false;
            FStringsTypes = new Borland.Vcl.Classes.TStringList();
            // FStringsTypes starts with the first two AdditionalNames entries, converted from
            // their Data bytes to strings.
            for (int i = 1; i <= 2; i++)
                FStringsTypes.Add(Borland.Delphi.System.Unit.StringOf(Unit.AdditionalNames[i - 1].Data));
            FSmartProps = new Borland.Vcl.Classes.TStringList();
            FOnInher = false;
            FFixedLanguages = new Borland.Vcl.Classes.TStringList();
            FStringsColl = new TsiStringsCollection(TsiStringsCollectionItem.StringsCollectionItemFactory.Instance, this);
            FLangStringsColl = new TsiStringsCollection(TsiStringsCollectionItem.StringsCollectionItemFactory.Instance, this);
            FExtendedTranslations = new TsiExtendedItems(TsiExtendedItem.ExtendedItemFactory.Instance, this);
            FResourceLanguageIndex = 1;
            IgnoreRemoval = false;
            // With no owner, fonts are handled. With an owner, they are handled only if the owner
            // has a TFont Font property.
            if ((object)AOwner == null) FDontHandleFonts = false; else FDontHandleFonts = !ObjectHasProperty(AOwner, "Font", "TFont", (Borland.Vcl.TypInfo.TTypeKinds)ClassTypeKinds);
            FTranslateExtendedFirst = false;
            DoNotEmptyStream = false;
            FUseInheritedData = false;
            FUseDefaultLanguage = false;
            FDefaultLanguage = 1;
            FAutoSkipEmpties = true;
            // Assigning Text splits the value at each CRLF, so FExProps gets one property name per
            // line.
            FExProps.Text = "Category\r\nSecondaryShortCuts\r\nHelpKeyword\r\nInitialDir\r\nHelpKeyword\r\nActivePage\r\nImeName\r\nDefaultExt\r\nFileName\r\nFieldName\r\nPickList\r\nDisplayFormat\r\nEditMask\r\nKeyList\r\nLookupDisplayFields\r\nDropDownSpecRow\r\nTableName\r\nDatabaseName\r\nIndexName\r\nMasterFields";
            // Stays DEFAULT_CHARSET until UpdateCurrentCharset sets it, which ChangeLanguage calls
            // first.
            CurrentCharset = (Borland.Vcl.Graphics.TFontCharset)Borland.Vcl.Windows.Unit.DEFAULT_CHARSET;
            FStoreAsUTF8 = false;
            UsedInCPP = Unit.siLang_Def_UsedInCpp;
            BlockLanguageChanging = false;
            // Only at run time, and only when no global atom with this name exists, a Yes/No
            // warning dialog is shown. Answering Yes opens a web page through the shell.
            if (((int)Borland.Vcl.Classes.TComponentHelper.get_ComponentState((System.ComponentModel.Component)this) & DesigningComponentState) == 0 && Borland.Vcl.Windows.Unit.GlobalFindAtom("@SICHECK") == 0 && Borland.Vcl.Dialogs.Unit.MessageDlg("Shareware version of TsiLang Components Suite displays\rnag screen while running.\rDo you want to order the full version now?", Borland.Vcl.Dialogs.TMsgDlgType.mtWarning, (Borland.Vcl.Dialogs.TMsgDlgButtons)YesNoDialogButtons, 0) == DialogResultYes) Borland.Vcl.ShellAPI.Unit.ShellExecute(Borland.Vcl.Windows.Unit.GetDesktopWindow(), "open", "http://www.vendor.example/order.html", "", "", Borland.Vcl.Windows.Unit.SW_SHOWNORMAL);
        }

        /// <summary>
        /// Disposed_ makes repeated calls do nothing. The dispatcher reference is removed before
        /// the lists are freed, and base.Dispose runs before the flag is set.
        /// </summary>
        public virtual void Dispose() {
            if (!Disposed_)
            {
                if ((object)FLangDispatcher != null) FLangDispatcher.RemovePossibleReference(this);
                FLangNames.Free();
                FCaptions.Free();
                FHints.Free();
                FDisplayLabels.Free();
                FStrings.Free();
                FFonts.Free();
                FMultiLines.Free();
                FDlgsCaptions.Free();
                FOthers.Free();
                FSystem.Free();
                FCharSets.Free();
                FCollections.Free();
                FDoNotList.Free();
                FExProps.Free();
                // FTmpStrings is created only on demand by DelOldNames, so it may still be null
                // here.
                if ((object)FTmpStrings != null) FTmpStrings.Free();
                FStringsTypes.Free();
                FSmartProps.Free();
                FFixedLanguages.Free();
                FStringsColl.Free();
                FLangStringsColl.Free();
                FExtendedTranslations.Free();
                base.Dispose();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Removes entries from AStrings whose component, or whose collection item, no longer
        /// exists on the owner. Entries for missing components and out-of-range collection items
        /// are moved into FTmpStrings. Entries skipped as empty, or captions and hints that match
        /// their action, are dropped outright.
        /// </summary>
        public void DelOldNames(Borland.Vcl.Classes.TStrings AStrings, TStringsType Propty) {
            // Lists up to stMultiLines and from stOtherStrings on, except stLocales, are pruned.
            // Any other kind is left untouched.
            if (Propty <= TStringsType.stMultiLines || Propty >= TStringsType.stOtherStrings && Propty != TStringsType.stLocales)
            {
                if ((object)FTmpStrings == null) FTmpStrings = new Borland.Vcl.Classes.TStringList();
                System.ComponentModel.Component owner = Borland.Vcl.Classes.TComponentHelper.get_Owner((System.ComponentModel.Component)this);
                string langDelimiter = Borland.Delphi.System.Unit.Chr((char)FLangDelim);
                string name;
                // Collection keys look like "Comp.Prop[i]…" or "Comp.Properties.Prop[i]…". Their
                // items are checked against the live collection's Count.
                if (Propty == TStringsType.stCollections)
                {
                    for (int index = 0; index <= AStrings.Count - 1; index++)
                    {
                        // Example: the key "Grid1.Columns[3].Title" gives the component name
                        // "Grid1".
                        name = Borland.Delphi.System.Unit.Copy(AStrings.get_Strings(index), 1, Borland.Delphi.System.Unit.Pos(langDelimiter, AStrings.get_Strings(index)) - 1);
                        string componentName = Borland.Delphi.System.Unit.Copy(name, 1, Borland.Delphi.System.Unit.Pos(".", name) - 1);
                        if ((object)Borland.Vcl.Classes.TComponentHelper.FindComponent(owner, componentName) == null)
                        {
                            FTmpStrings.Add(AStrings.get_Strings(index));
                            AStrings.Delete(index);
                            // Decrementing compensates for the deletion, so the entry that shifted
                            // into this slot is checked next.
                            index--;
                        }
                        else
                        {
                            name = Borland.Delphi.System.Unit.Copy(name, Borland.Delphi.System.Unit.Pos(".", name) + 1, int.MaxValue);
                            bool viaProperties = false;
                            // For "Grid1.Columns[3].Title", the name becomes "Columns[3]". With a
                            // "Properties." prefix, that segment is removed first, and the lookup
                            // is then made on the component's Properties object.
                            if (Borland.Delphi.System.Unit.Pos("Properties.", name) != 1) name = Borland.Delphi.System.Unit.Copy(name, 1, Borland.Delphi.System.Unit.Pos(".", name) - 1); else
                            {
                                viaProperties = true;
                                Borland.Delphi.System.Unit.Delete(ref name, 1, Borland.Delphi.System.Unit.Pos(".", name));
                                name = Borland.Delphi.System.Unit.Copy(name, 1, Borland.Delphi.System.Unit.Pos(".", name) - 1);
                            }
                            // For "Columns[3]", Pos("[") is 8 and the length is 10, so Copy(name,
                            // 9, 1) gives "3". An index that is not numeric makes StrToInt raise.
                            int itemIndex = Borland.Vcl.SysUtils.Unit.StrToInt(Borland.Delphi.System.Unit.Copy(name, Borland.Delphi.System.Unit.Pos("[", name) + 1, (name?.Length ?? 0) - Borland.Delphi.System.Unit.Pos("[", name) - 1));
                            name = Borland.Delphi.System.Unit.Copy(name, 1, Borland.Delphi.System.Unit.Pos("[", name) - 1);
                            object instance = Borland.Vcl.Classes.TComponentHelper.FindComponent(owner, componentName);
                            if (viaProperties) instance = Unit.siGetObjectProp(instance, Borland.Vcl.TypInfo.Unit.GetPropInfo(Borland.Delphi.System.TObjectHelper.ClassInfo(Borland.Delphi.System.TObjectHelper.ClassType(instance)), "Properties"));
                            TsiPropInfoList props = new TsiPropInfoList(instance, (Borland.Vcl.TypInfo.TTypeKinds)PropertyTypeKinds);
                            try {
                                int propCount = props.Count;
                                for (int propIndex = 0; propIndex < propCount; propIndex++)
                                {
                                    // Only the first property with exactly this name whose value
                                    // is a TCollection is checked. An entry with no such property
                                    // is kept.
                                    if (Borland.Delphi.System.Unit.CompareStr(props[propIndex].Name, name) == 0 && Unit.siGetObjectProp(instance, props[propIndex]) is Borland.Vcl.Classes.TCollection)
                                    {
                                        // Item indexes are zero-based, so 3 is out of range for a
                                        // collection of 3 items, and the entry is moved out.
                                        if (itemIndex >= (Unit.siGetObjectProp(instance, props[propIndex]) as Borland.Vcl.Classes.TCollection).Count)
                                        {
                                            FTmpStrings.Add(AStrings.get_Strings(index));
                                            AStrings.Delete(index);
                                            index--;
                                        }
                                        break;
                                    }
                                }
                            }
                            finally {
                                props.Free();
                            }
                        }
                    }
                    // Delphi's Trim strips leading and trailing characters up to the space
                    // character, which includes the Chr(1) delimiter. An entry is deleted when
                    // trimming shortens it by at least FNumLang + 1 characters. For example, with
                    // FNumLang 2, a 9-character line is deleted if it trims to 6 characters or
                    // fewer.
                    if (FAutoSkipEmpties)
                    {
                        // Walking backwards keeps the indexes of unvisited entries valid while
                        // lines are deleted.
                        for (int index = AStrings.Count - 1; index >= 0; index--)
                        {
                            string trimmed = Borland.Vcl.SysUtils.Unit.Trim(AStrings.get_Strings(index));
                            string line = AStrings.get_Strings(index);
                            if ((trimmed?.Length ?? 0) <= (line?.Length ?? 0) - FNumLang - 1) AStrings.Delete(index);
                        }
                    }
                }
                else
                {
                    bool captionsOrHints = Propty == TStringsType.stCaptions || Propty == TStringsType.stHints;
                    int index;
                    // For captions, hints, fonts and charsets, index 0 is the owner's own entry
                    // and is skipped. If the owner lacks the matching property, the scan starts at
                    // 0 instead.
                    if (captionsOrHints || Propty == TStringsType.stFonts || Propty == TStringsType.stCharSets) index = 1; else index = 0;
                    if (index == 1)
                    {
                        Borland.Vcl.TypInfo.TTypeKinds stringKinds = (Borland.Vcl.TypInfo.TTypeKinds)(int)(uint)Unit.tkStrings;
                        switch (Propty) {
                            case TStringsType.stCaptions:
                                if (!ObjectHasProperty(owner, "Caption", "", stringKinds)) index--;
                                break;
                            case TStringsType.stHints:
                                if (!ObjectHasProperty(owner, "Hint", "", stringKinds)) index--;
                                break;
                            case TStringsType.stFonts:
                            case TStringsType.stCharSets:
                                if (!ObjectHasProperty(owner, "Font", "TFont", (Borland.Vcl.TypInfo.TTypeKinds)ClassTypeKinds)) index--;
                                break;
                        }
                    }
                    string ownerClassName = Borland.Delphi.System.TObjectHelper.ClassName(Borland.Delphi.System.Unit.as_TObject((object)owner));
                    // When the owner's caption or hint matches its action, the owner's entry at
                    // index 0 is deleted, and the scan restarts at 0.
                    if (captionsOrHints && index == 1 && IsSameAsAction(owner, Propty) && AStrings.Count > 0 && Borland.Delphi.System.Unit.Pos(string.Concat(ownerClassName, langDelimiter), AStrings.get_Strings(0)) > 0)
                    {
                        AStrings.Delete(0);
                        index--;
                    }
                    // For these kinds, only the part of the key before the first "." names the
                    // component. Keys for the owner's class name are kept even though
                    // FindComponent does not find them.
                    bool namesWithProperty = Propty == TStringsType.stMultiLines || Propty == TStringsType.stOtherStrings || Propty == TStringsType.stCollections || Propty == TStringsType.stListView_TreeView_Items;
                    while (index <= AStrings.Count - 1) {
                        name = Borland.Delphi.System.Unit.Copy(AStrings.get_Strings(index), 1, Borland.Delphi.System.Unit.Pos(langDelimiter, AStrings.get_Strings(index)) - 1);
                        if (namesWithProperty)
                        {
                            name = Borland.Delphi.System.Unit.Copy(name, 1, Borland.Delphi.System.Unit.Pos(".", name) - 1);
                            if (Borland.Delphi.System.Unit.CompareStr(ownerClassName, name) != 0 && (object)Borland.Vcl.Classes.TComponentHelper.FindComponent(owner, name) == null)
                            {
                                FTmpStrings.Add(AStrings.get_Strings(index));
                                AStrings.Delete(index);
                                // No increment after a deletion, because the next entry has moved
                                // into this index.
                                continue;
                            }
                        }
                        else if ((object)Borland.Vcl.Classes.TComponentHelper.FindComponent(owner, name) == null)
                        {
                            FTmpStrings.Add(AStrings.get_Strings(index));
                            AStrings.Delete(index);
                            continue;
                        }
                        System.ComponentModel.Component component = Borland.Vcl.Classes.TComponentHelper.FindComponent(owner, name);
                        // Captions and hints of components that match their action are dropped,
                        // not moved to FTmpStrings, and the index stays put.
                        if (captionsOrHints && IsSameAsAction(component, Propty)) AStrings.Delete(index); else index++;
                    }
                    if (FAutoSkipEmpties)
                    {
                        for (index = AStrings.Count - 1; index >= 0; index--)
                        {
                            string trimmed = SpecialTrim(AStrings.get_Strings(index));
                            string line = AStrings.get_Strings(index);
                            if ((trimmed?.Length ?? 0) <= (line?.Length ?? 0) - FNumLang - 1) AStrings.Delete(index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The enum name minus its first two characters is the property name. For example,
        /// stCaptions gives "Captions".
        /// </summary>
        public virtual Borland.Vcl.Classes.TStrings GetPropListByType(TStringsType PropType) {
            string propName = Borland.Delphi.System.Unit.Copy(Borland.Vcl.TypInfo.Unit.GetEnumName(typeof(TStringsType), (int)PropType), 3, int.MaxValue);
            return GetPropListByName(propName);
        }

        /// <summary>
        /// Looks up a published property of this component by name. The result is null when no
        /// property has that name or its value is not a TStrings, and the property list is freed in
        /// all cases.
        /// </summary>
        public Borland.Vcl.Classes.TStrings GetPropListByName(string AName) {
            TsiPropInfoList propList = new TsiPropInfoList(this, (Borland.Vcl.TypInfo.TTypeKinds)PropertyTypeKinds);
            System.Reflection.MemberInfo propInfo;
            Borland.Vcl.Classes.TStrings result;
            try {
                result = null;
                propInfo = propList.Find(AName);
                if ((object)propInfo != null) result = Unit.siGetObjectProp(this, propInfo) as Borland.Vcl.Classes.TStrings;
            }
            finally {
                propList.Free();
            }
            return result;
        }
    }
}
