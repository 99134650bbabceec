/*
 * Property setters and helpers of a multi-language component. Most setters copy the new value into
 * a field or string list and then, depending on the csLoading and csDesigning flags of
 * ComponentState, rebuild the property list, normalize the stored strings or reapply the current
 * language through ChangeLanguage. While the component is loading, the side effects are put off or
 * skipped. Stored lines keep one text per language, separated by the FLangDelim character, so
 * changing the language count or the delimiter rewrites them. The remaining helpers read and write
 * string, font and other properties of arbitrary objects through TsiPropInfoList, converting text
 * by FStoreAsUTF8 and the current charset.
 */
namespace raltaLia {
    public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable, Borland.Vcl.Classes.IComponentHooks, Borland.Vcl.Classes.ILanguageNotifier {
        /// <summary>
        /// Set of type kinds passed to every TsiPropInfoList built here, so property lookups only
        /// see properties of these kinds.
        /// </summary>
        private const Borland.Vcl.TypInfo.TTypeKinds PropertyTypeKinds = (Borland.Vcl.TypInfo.TTypeKinds)261886;

        /// <summary>
        /// Links the component to a dispatcher, and the order matters. A different old dispatcher
        /// first drops its reference, and the new one is asked for free notification. While
        /// loading, the language count, default language and default-language flag are copied from
        /// the dispatcher, and no reference is added. Otherwise the component registers with the
        /// dispatcher through AddReference, but only when it has an owner and FSIBLoading is off.
        /// Passing null clears the link after detaching.
        /// </summary>
        internal void SetLangDispatcher([System.Runtime.InteropServices.In] TsiLangDispatcher Value) {
            if (!object.Equals(this.FLangDispatcher, Value) && this.FLangDispatcher != null) this.FLangDispatcher.RemovePossibleReference(this);
            this.FLangDispatcher = Value;
            Value?.FreeNotification(this);
            if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) != 0) {
                if (this.FLangDispatcher != null) {
                    this.FNumLang = this.FLangDispatcher.NumOfLanguages;
                    this.FDefaultLanguage = this.FLangDispatcher.DefaultLanguage;
                    this.FUseDefaultLanguage = this.FLangDispatcher.UseDefaultLanguage;
                }
            } else if (this.FLangDispatcher != null && Borland.Vcl.Classes.TComponentHelper.get_Owner(this) != null && !this.FSIBLoading) this.FLangDispatcher.AddReference(this);
        }
        /// <summary>
        /// Switches the active language (1-based) and reapplies texts. A value equal to FActLang
        /// does nothing. A value outside 1..FNumLang is ignored while loading and otherwise raises
        /// ELanguageError. For example, with 3 languages and Value 0, the message reads "0 - is not
        /// a valid property value! Value must be within [1..3]!", prefixed by the owner's class
        /// name when there is an owner.
        /// </summary>
        internal void SetActLang(int Value) {
            // -1 marks "no cursor saved", so the finally block only restores a cursor that was
            // actually replaced below.
            Borland.Vcl.Controls.TCursor savedCursor = unchecked((Borland.Vcl.Controls.TCursor)(-1));
            if (Value != this.FActLang) if (Value > 0 && Value <= this.FNumLang) {
                // At run time, when no global atom with this name exists, a Yes/No dialog is
                // shown; a Yes reply (mrYes, 6) opens a web page through ShellExecute.
                if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csDesigning) == 0 && Borland.Vcl.Windows.Unit.GlobalFindAtom("@SICHECK") == 0 && Borland.Vcl.Dialogs.Unit.MessageDlg("Shareware version of TsiLang Components Suite displays\rnag screen while running.\rDo you want to order the full version now?", (Borland.Vcl.Dialogs.TMsgDlgType)0, (Borland.Vcl.Dialogs.TMsgDlgButtons)3, 0) == 6) Borland.Vcl.ShellAPI.Unit.ShellExecute(Borland.Vcl.Windows.Unit.GetDesktopWindow(), "open", "http://www.shop.example/order.html", "", "", 1);
                // -1 is passed to ChangeLanguage instead of the list codes 0..10 that the
                // single-list setters use.
                this.FPropForChange = -1;
                // The busy cursor is shown only at run time, only when a changing cursor is
                // configured, and only when the screen still has the default cursor, so a cursor
                // set by someone else is not overwritten.
                if ((int)this.FChangingCursor != -1 && Borland.Vcl.Forms.Unit.Screen.Cursor == Borland.Vcl.Controls.TCursor.crDefault && (Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csDesigning) == 0) {
                    savedCursor = Borland.Vcl.Forms.Unit.Screen.Cursor;
                    Borland.Vcl.Forms.Unit.Screen.Cursor = this.FChangingCursor;
                }
                try {
                    // At design time the property list is rebuilt first. This happens only when a
                    // dispatcher is linked or the component is not loading.
                    if (this.FLangDispatcher != null || (Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csDesigning) != 0) this.BuildList();
                    if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) {
                        bool allowChange = true;
                        // The OnLanguageChanging handler can veto the switch by clearing
                        // allowChange. Returning here leaves FActLang unchanged, and the finally
                        // block still restores the cursor. FDontFireChanging suppresses the event.
                        if (!this.FDontFireChanging && this.FOnLanguageChanging != null) {
                            this.FOnLanguageChanging(this, Value, ref allowChange);
                            if (!allowChange) return;
                        }
                    }
                    this.FActLang = Value;
                    // FLanguage follows the new index when enough names exist. For example, Value
                    // 2 takes FLangNames[1].
                    if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0 && this.FLangNames.Count >= this.FActLang) this.FLanguage = this.FLangNames.get_Strings(this.FActLang - 1);
                    if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) this.ChangeLanguage();
                } finally {
                    if ((int)this.FChangingCursor != -1 && (int)savedCursor != -1 && (Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csDesigning) == 0) Borland.Vcl.Forms.Unit.Screen.Cursor = savedCursor;
                }
            } else if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) {
                if (Borland.Vcl.Classes.TComponentHelper.get_Owner(this) != null) throw raltaLia.ELanguageError.CreateFmt(raltaLia.ELanguageError.LanguageErrorFactory.languageErrorSingleton, "%s: %d - is not a valid property value!\rValue must be within [1..%d]!", new object[3] {Borland.Delphi.System.TObjectHelper.ClassName(Borland.Delphi.System.Unit.as_TObject(Borland.Vcl.Classes.TComponentHelper.get_Owner(this))), Value, this.NumOfLanguages});
                throw raltaLia.ELanguageError.CreateFmt(raltaLia.ELanguageError.LanguageErrorFactory.languageErrorSingleton, "%d - is not a valid property value!\rValue must be within [1..%d]!", new object[2] {Value, this.NumOfLanguages});
            }
        }
        /// <summary>
        /// Changes the number of languages. Zero or a negative value raises ELanguageError, and an
        /// equal value does nothing. When the count shrinks, every stored line in each string list
        /// type is cut down first. Then FLangNames is padded or trimmed to match, and the strings
        /// are normalized.
        /// </summary>
        internal void SetNumLang(int Value) {
            if (Value != this.FNumLang) if (Value > 0) {
                if (Value < this.FNumLang) {
                    // Visits every list type by its ordinal; a type with no list returns null and
                    // is skipped.
                    for (int typeIndex = 0; typeIndex < StringsTypeCount; typeIndex++) {
                        Borland.Vcl.Classes.TStrings list = this.GetPropListByType((raltaLia.TStringsType)typeIndex);
                        if (list != null) {
                            for (int index = 0; index < list.Count; index++) {
                                // Each stored line holds one text per language, separated by the
                                // language delimiter. Cutting just before the field at position
                                // Value + 2, empty fields counted, keeps the first Value + 1 fields:
                                // the leading field plus one text per remaining language. For
                                // example, with 3 languages reduced to 2, "Name|A||C" becomes
                                // "Name|A||"; a line with no field past them stays as it is.
                                int position = raltaLia.Unit.FieldPosition(Value + 2, list.get_Strings(index), Borland.Delphi.System.Unit.Chr((char)this.FLangDelim));
                                if (position > 0) list.set_Strings(index, Borland.Delphi.System.Unit.Copy(list.get_Strings(index), 1, position - 1));
                            }
                        }
                    }
                }
                this.FNumLang = Value;
                // At design time, outside loading, the strings are normalized right after the
                // count changes, before the language names are adjusted.
                if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csDesigning) != 0 && (Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) this.NormalizeStrings();
                // Missing names get placeholders numbered by position. For example, going from 2
                // to 4 languages appends "Language N3" and "Language N4".
                if (this.FNumLang > this.FLangNames.Count) while (this.FNumLang > this.FLangNames.Count) this.FLangNames.Add(string.Concat("Language N", Borland.Vcl.SysUtils.Unit.IntToStr(this.FLangNames.Count + 1)));
                // Extra names are removed from the end, so the names of the first FNumLang
                // languages survive.
                if (this.FNumLang < this.FLangNames.Count) while (this.FNumLang < this.FLangNames.Count) this.FLangNames.Delete(this.FLangNames.Count - 1);
                // At run time, outside loading, the strings are normalized and the string
                // collections are updated to the new count.
                if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csDesigning) == 0 && (Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) {
                    this.NormalizeStrings();
                    this.UpdateStrCollections();
                }
            } else throw new raltaLia.ELanguageError(string.Concat(Borland.Vcl.SysUtils.Unit.IntToStr(Value), " - is not a valid property value !\r", "Value must be more than ZERO !"));
        }
        /// <summary>
        /// Replaces the captions list and reapplies the language with list code 0. The sibling
        /// setters below follow the same pattern with their own codes: 1 hints, 2 labels, 3 fonts,
        /// 4 multi-lines, 6 strings, 7 others, 8 system, 9 collections, 10 charsets. A value equal
        /// to the held list is ignored.
        /// </summary>
        internal void SetCaptions(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FCaptions)) {
                this.FCaptions.Assign(Value);
                this.FPropForChange = 0;
                this.ChangeLanguage();
            }
        }
        internal void SetHints(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FHints)) {
                this.FHints.Assign(Value);
                this.FPropForChange = 1;
                this.ChangeLanguage();
            }
        }
        internal void SetLabels(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FDisplayLabels)) {
                this.FDisplayLabels.Assign(Value);
                this.FPropForChange = 2;
                this.ChangeLanguage();
            }
        }
        internal void SetStrings(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FStrings)) {
                this.FStrings.Assign(Value);
                this.FPropForChange = 6;
                this.ChangeLanguage();
            }
        }
        internal void SetFonts(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FFonts)) {
                this.FFonts.Assign(Value);
                this.FPropForChange = 3;
                this.ChangeLanguage();
            }
        }
        internal void SetMultiLines(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FMultiLines)) {
                this.FMultiLines.Assign(Value);
                this.FPropForChange = 4;
                this.ChangeLanguage();
            }
        }
        /// <summary>
        /// Unlike its siblings, this setter only copies the dialog captions; it neither sets
        /// FPropForChange nor calls ChangeLanguage.
        /// </summary>
        internal void SetDlgsCaptions(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FDlgsCaptions)) this.FDlgsCaptions.Assign(Value);
        }
        internal void SetOthers(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FOthers)) {
                this.FOthers.Assign(Value);
                this.FPropForChange = 7;
                this.ChangeLanguage();
            }
        }
        internal void SetSystem(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FSystem)) {
                this.FSystem.Assign(Value);
                this.FPropForChange = 8;
                this.ChangeLanguage();
            }
        }
        internal void SetCharSets(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FCharSets)) {
                this.FCharSets.Assign(Value);
                this.FPropForChange = 10;
                this.ChangeLanguage();
            }
        }
        internal void SetCollections(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FCollections)) {
                this.FCollections.Assign(Value);
                this.FPropForChange = 9;
                this.ChangeLanguage();
            }
        }
        /// <summary>
        /// Changes the separator between per-language texts. Outside loading, ChangeLangDelim
        /// receives both the old and the new delimiter to rewrite the stored texts, so it must run
        /// before FLangDelim is overwritten. While loading, only the field changes, because the
        /// loaded texts already use the streamed delimiter.
        /// </summary>
        internal void SetLangDelim(byte Value) {
            if ((int)this.FLangDelim != (int)Value) {
                if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) this.ChangeLangDelim(this.FLangDelim, Value);
                this.FLangDelim = Value;
            }
        }
        /// <summary>
        /// Replaces the list of owner class names whose texts are not translated (see
        /// GetTranslateOwner); outside loading, the derived data is rebuilt from it.
        /// </summary>
        internal void SetDoNotList(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FDoNotList)) {
                this.FDoNotList.Assign(Value);
                if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) this.ReBuildDoNotList();
            }
        }
        /// <summary>
        /// The incoming value is ignored; the stored version string is fixed.
        /// </summary>
        internal void SetVersion([System.Runtime.InteropServices.In] string Value) {
            this.FVersion = "6.4";
        }
        /// <summary>
        /// Replaces the language names. FLanguage is refreshed from the active index when that
        /// index is still within the list. FNumLang is set straight from the name count, so the
        /// trimming and normalization done by SetNumLang do not happen here.
        /// </summary>
        internal void SetLangNames([System.Runtime.InteropServices.In] Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(this.FLangNames, Value)) {
                this.FLangNames.Assign(Value);
                if (this.FActLang <= this.FLangNames.Count) this.FLanguage = this.FLangNames.get_Strings(this.FActLang - 1);
                this.FNumLang = this.FLangNames.Count;
            }
        }
        /// <summary>
        /// Selects a language by name. The strings are compared with null treated as empty. An
        /// unknown name raises ELanguageError at run time, but while loading it is appended to
        /// FLangNames so the streamed value is kept. Outside loading and FSIBLoading,
        /// ActiveLanguage is set to the 1-based index of the name. For example, with names
        /// [English, German], "German" gives 2.
        /// </summary>
        internal void SetLanguage([System.Runtime.InteropServices.In] string Value) {
            if ((this.FLanguage ?? "") != (Value ?? "")) {
                if (this.FLangNames.IndexOf(Value) < 0) {
                    if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) throw new raltaLia.ELanguageError("Language name shall be included in LangNames property!");
                    this.FLangNames.Add(Value);
                }
                this.FLanguage = Value;
                if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0 && !this.FSIBLoading && this.FLangNames.IndexOf(this.FLanguage) > -1) this.ActiveLanguage = this.FLangNames.IndexOf(this.FLanguage) + 1;
            }
        }
        /// <summary>
        /// Stores the option set. At design time, turning on loUseExtCommonStrings empties the
        /// local dialog captions and system lists.
        /// </summary>
        internal void SetOptions([System.Runtime.InteropServices.In] raltaLia.TsiLangOptions Value) {
            if (this.FOptions != Value) {
                this.FOptions = Value;
                if ((this.FOptions & raltaLia.TsiLangOptions.loUseExtCommonStrings) != 0 && (Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csDesigning) != 0) {
                    this.FDlgsCaptions.Clear();
                    this.FSystem.Clear();
                }
            }
        }
        /// <summary>
        /// Outside loading, a change to this flag refills the dialog list through FillNewDialogs.
        /// </summary>
        internal void SetNeedAllDlgs([System.Runtime.InteropServices.In] bool Value) {
            if (Value != this.FNeedAllDlgs) {
                this.FNeedAllDlgs = Value;
                if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) this.FillNewDialogs();
            }
        }
        /// <summary>
        /// Replaces the excluded-properties list. Outside loading, the exclusions are applied first
        /// and the property list is rebuilt after them.
        /// </summary>
        internal void SetExProps(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FExProps)) {
                this.FExProps.Assign(Value);
                if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) {
                    this.ExcludeProperties();
                    this.BuildList();
                }
            }
        }
        /// <summary>
        /// True when the owner's class name is not listed in FDoNotList.
        /// </summary>
        internal bool GetTranslateOwner() {
            return this.FDoNotList.IndexOf(Borland.Delphi.System.TObjectHelper.ClassName(Borland.Delphi.System.Unit.as_TObject(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)))) < 0;
        }
        /// <summary>
        /// Outside loading, a new string types list triggers a rebuild of the property list;
        /// SetSmartProps below does the same for its list.
        /// </summary>
        internal void SetStringsTypes(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FStringsTypes)) {
                this.FStringsTypes.Assign(Value);
                if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) this.BuildList();
            }
        }
        internal void SetSmartProps(Borland.Vcl.Classes.TStrings Value) {
            if (!object.Equals(Value, this.FSmartProps)) {
                this.FSmartProps.Assign(Value);
                if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) this.BuildList();
            }
        }
        internal void SetFixedLanguages(Borland.Vcl.Classes.TStrings Value) {
            this.FFixedLanguages.Assign(Value);
        }
        internal void SetHandleResourceStrings([System.Runtime.InteropServices.In] bool Value) {
            this.FHandleResourceStrings = Value;
        }
        /// <summary>
        /// Sets the 1-based language used for resource strings. The range 1..FNumLang is checked
        /// only outside loading, because the language count may not be streamed yet. At run time,
        /// the language strings collection is re-sorted by the new index.
        /// </summary>
        internal void SetResourceLanguageIndex([System.Runtime.InteropServices.In] ushort Value) {
            if (this.FResourceLanguageIndex != Value) {
                if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) if ((int)Value < 1 || (int)Value > this.FNumLang) throw raltaLia.ELanguageError.CreateFmt(raltaLia.ELanguageError.LanguageErrorFactory.languageErrorSingleton, "%d - is not a valid property value!\rValue must be within [1..%d]!", new object[2] {Value, this.NumOfLanguages});
                this.FResourceLanguageIndex = Value;
                if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csDesigning) == 0 && (Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) == 0) {
                    this.FLangStringsColl.SortID = Value;
                    this.FLangStringsColl.Sort();
                }
            }
        }
        internal void SetExtendedTranslations([System.Runtime.InteropServices.In] raltaLia.TsiExtendedItems Value) {
            this.FExtendedTranslations = Value;
        }
        /// <summary>
        /// Replaces every occurrence of the old delimiter character in each extended item's Values
        /// with the new one. For example, "A|B|" with old '|' and new '~' becomes "A~B~". A null
        /// Values has length 0 and is written back unchanged.
        /// </summary>
        internal void ChangeDelimOnExtended(byte OldDelim, byte NewDelim) {
            for (int itemIndex = 0; itemIndex < this.FExtendedTranslations.Count; itemIndex++) {
                string values = this.FExtendedTranslations[itemIndex].Values;
                int length = values?.Length ?? 0;
                for (int position = 1; position <= length; position++) {
                    // The loop index is 1-based while the string index is 0-based, hence position
                    // - 1.
                    if ((int)values[position - 1] == (int)OldDelim) Borland.Delphi.System.Unit.SetStringChar(ref values, position - 1, (char)NewDelim);
                }
                this.FExtendedTranslations[itemIndex].Values = values;
            }
        }
        /// <summary>
        /// Reports whether AObject has a property PropName whose type kind is in PropTypes and,
        /// when PropTypeName is given, whose type name matches it through siCompareText. A null
        /// object or a missing property gives false. The property list is freed in the finally
        /// block even on the early return.
        /// </summary>
        internal bool ObjectHasProperty([System.Runtime.InteropServices.In] object AObject, [System.Runtime.InteropServices.In] string PropName, [System.Runtime.InteropServices.In] string PropTypeName, [System.Runtime.InteropServices.In] Borland.Vcl.TypInfo.TTypeKinds PropTypes) {
            bool result = false;
            if (AObject != null) {
                raltaLia.TsiPropInfoList propList = new raltaLia.TsiPropInfoList(AObject, PropertyTypeKinds);
                try {
                    System.Reflection.MemberInfo propInfo = propList.Find(PropName);
                    if (propInfo == null) return result;
                    Borland.Vcl.TypInfo.TTypeKind kind = Borland.Vcl.TypInfo.TTypeInfoHelper.Kind(Borland.Vcl.TypInfo.TPropInfoHelper.PropType(propInfo));
                    int matches;
                    // Kinds are tested as bits of the set. For example, kind ordinal 5 matches
                    // only when bit 5 (value 32) is set; ordinals of 32 or more never match.
                    if (((int)(byte)kind < 32 ? (int)PropTypes & 1 << (int)(byte)kind : 0) == 0 || !string.IsNullOrEmpty(PropTypeName) && raltaLia.Unit.siCompareText(((System.Reflection.MemberInfo)Borland.Vcl.TypInfo.TPropInfoHelper.PropType(propInfo)).Name, PropTypeName) != 0) matches = 0; else matches = 1;
                    result = matches != 0;
                } finally {
                    propList.Free();
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the named string property of AObject through siGetStrprop, or "" when the object
        /// is null or has no such property.
        /// </summary>
        internal string GetObjectStrProperty([System.Runtime.InteropServices.In] object AObject, [System.Runtime.InteropServices.In] string PropName) {
            string result = "";
            if (AObject != null) {
                raltaLia.TsiPropInfoList propList = new raltaLia.TsiPropInfoList(AObject, PropertyTypeKinds);
                try {
                    System.Reflection.MemberInfo propInfo = propList.Find(PropName);
                    if (propInfo == null) return result;
                    result = this.siGetStrprop(AObject, propInfo);
                } finally {
                    propList.Free();
                }
            }
            return result;
        }
        /// <summary>
        /// Reads the Name of AObject's Font property. The result is "" when the object is null, has
        /// no Font property or that property is not a TFont.
        /// </summary>
        internal string GetObjectFontName([System.Runtime.InteropServices.In] object AObject) {
            string result = "";
            if (AObject != null) {
                raltaLia.TsiPropInfoList propList = new raltaLia.TsiPropInfoList(AObject, PropertyTypeKinds);
                try {
                    System.Reflection.MemberInfo propInfo = propList.Find("Font");
                    if (propInfo == null) return result;
                    Borland.Vcl.Graphics.TFont font = raltaLia.Unit.siGetObjectProp(AObject, propInfo) as Borland.Vcl.Graphics.TFont;
                    if (font != null) result = font.Name;
                } finally {
                    propList.Free();
                }
            }
            return result;
        }
        /// <summary>
        /// Same lookup as GetObjectFontName, returning the font's Charset, or 0 when there is none.
        /// </summary>
        internal byte GetObjectFontCharset([System.Runtime.InteropServices.In] object AObject) {
            byte result = 0;
            if (AObject != null) {
                raltaLia.TsiPropInfoList propList = new raltaLia.TsiPropInfoList(AObject, PropertyTypeKinds);
                try {
                    System.Reflection.MemberInfo propInfo = propList.Find("Font");
                    if (propInfo == null) return result;
                    Borland.Vcl.Graphics.TFont font = raltaLia.Unit.siGetObjectProp(AObject, propInfo) as Borland.Vcl.Graphics.TFont;
                    if (font != null) result = (byte)font.Charset;
                } finally {
                    propList.Free();
                }
            }
            return result;
        }
        /// <summary>
        /// Writes a string property by name through siSetStrProp, so the interceptor and the
        /// encoding conversion apply; a missing property is silently skipped.
        /// </summary>
        internal void SetObjectStrProperty([System.Runtime.InteropServices.In] object AObject, [System.Runtime.InteropServices.In] string PropName, [System.Runtime.InteropServices.In] string PropValue) {
            if (AObject != null) {
                raltaLia.TsiPropInfoList propList = new raltaLia.TsiPropInfoList(AObject, PropertyTypeKinds);
                try {
                    System.Reflection.MemberInfo propInfo = propList.Find(PropName);
                    if (propInfo == null) return;
                    this.siSetStrProp(AObject, propInfo, PropValue);
                } finally {
                    propList.Free();
                }
            }
        }
        /// <summary>
        /// Turning locale changing on with an empty system list seeds it with 15 lines, one for
        /// each of LocalesNames[0..14] paired with MyLocales at the same index. Each line takes the
        /// form name, delimiter, value, delimiter.
        /// </summary>
        internal void SetChangeLocales([System.Runtime.InteropServices.In] bool Value) {
            if (this.FSysChange != Value) {
                this.FSysChange = Value;
                if (this.FSysChange && this.FSystem.Count == 0) {
                    for (int index = 1; index < 16; index++) {
                        this.FSystem.Add(string.Concat(raltaLia.Unit.LocalesNames[index - 1], Borland.Delphi.System.Unit.Chr((char)this.FLangDelim), this.MyLocales[index - 1], Borland.Delphi.System.Unit.Chr((char)this.FLangDelim)));
                    }
                }
            }
        }
        /// <summary>
        /// Each of these four predicates is true only when its list or collection has at least one
        /// entry.
        /// </summary>
        internal bool DoStoreDNT() {
            return this.FDoNotList.Count > 0;
        }
        internal bool DoStoreExcluded() {
            return this.FExProps.Count > 0;
        }
        internal bool DoStoreExtended() {
            return this.FExtendedTranslations.Count > 0;
        }
        internal bool DoStoreSmart() {
            return this.FSmartProps.Count > 0;
        }
        /// <summary>
        /// Builds test text from S according to the dispatcher's test-mode kind; any other kind
        /// returns S unchanged. The mode is read from FLangDispatcher, so a dispatcher must be
        /// linked.
        /// </summary>
        internal string CreateTestFromString([System.Runtime.InteropServices.In] string S) {
            string result = S;
            switch (this.FLangDispatcher.FTestModeInfo.FKind) {
            case raltaLia.TTestModeKind.tmkFlipCase:
                result = raltaLia.Unit.siFlipCase(S);
                break;
            // Upper-cases S, then pads it with the padding character, measured in Tahoma 8 on the
            // screen DC, until its width reaches the width of S plus expandPercent percent. The
            // percentage part is truncated by integer division.
            case raltaLia.TTestModeKind.tmkExpandWidth:
                result = Borland.Vcl.SysUtils.Unit.AnsiUpperCase(S);
                int expandPercent = 0;
                if (this.FLangDispatcher != null) expandPercent = this.FLangDispatcher.FTestModeInfo.FExpandWidthPercent;
                Borland.Vcl.Graphics.TCanvas canvas = new Borland.Vcl.Graphics.TCanvas();
                var screenDC = Borland.Vcl.Windows.Unit.GetDC(0u);
                try {
                    canvas.Handle = screenDC;
                    canvas.Font.Name = "Tahoma";
                    canvas.Font.Size = 8;
                    // Insertion starts before the last character (1-based) and moves back two
                    // places each time, wrapping to Length - 1 at 1 or below. For example, with
                    // padding char P, "OK" becomes "OPK", then the position wraps to 2 and "OPPK"
                    // follows.
                    int insertPosition = result?.Length ?? 0;
                    while (canvas.TextWidth(result) < canvas.TextWidth(S) + canvas.TextWidth(S) * expandPercent / 100) {
                        Borland.Delphi.System.Unit.Insert(Borland.Delphi.System.Unit.Chr(this.FLangDispatcher.FTestModeInfo.FPaddingChar), ref result, insertPosition);
                        insertPosition -= 2;
                        if (insertPosition <= 1) insertPosition = (result?.Length ?? 0) - 1;
                    }
                } finally {
                    // The canvas is freed and the screen DC released even when measuring fails.
                    canvas.Free();
                    Borland.Vcl.Windows.Unit.ReleaseDC(0u, screenDC);
                }
                break;
            case raltaLia.TTestModeKind.tmkExpandChars:
                result = raltaLia.Unit.siExpandStringByChars(S, this.FLangDispatcher.FTestModeInfo.FExpandCharsPercent, this.FLangDispatcher.FTestModeInfo.FPaddingChar);
                break;
            }
            return result;
        }
        /// <summary>
        /// Writes a string to a property. siInterceptStringChange, when assigned, may rewrite the
        /// value first. Wide-string properties receive text decoded from UTF-8 when FStoreAsUTF8 is
        /// on, or else converted from ANSI with the code page of CurrentCharset. Every other kind
        /// gets the value as it stands.
        /// </summary>
        internal void siSetStrProp([System.Runtime.InteropServices.In] object AObject, [System.Runtime.InteropServices.In] System.Reflection.MemberInfo PInfo, [System.Runtime.InteropServices.In] string PropValue) {
            if (AObject != null) {
                string value = PropValue;
                if (raltaLia.Unit.siInterceptStringChange != null) raltaLia.Unit.siInterceptStringChange(AObject, PInfo, ref value);
                Borland.Vcl.TypInfo.TTypeKind kind = Borland.Vcl.TypInfo.TTypeInfoHelper.Kind(Borland.Vcl.TypInfo.TPropInfoHelper.PropType(PInfo));
                if (kind == Borland.Vcl.TypInfo.TTypeKind.tkWString) {
                    if (this.FStoreAsUTF8) {
                        Borland.Delphi.System.AnsiString utf8Value;
                        utf8Value.Data = Borland.Delphi.System.Unit.as_AnsiString(value);
                        Borland.Vcl.TypInfo.Unit.SetWideStrProp(AObject, PInfo, raltaLia.Unit.siUTF8Decode(utf8Value));
                    } else {
                        Borland.Delphi.System.AnsiString ansiValue;
                        ansiValue.Data = Borland.Delphi.System.Unit.as_AnsiString(value);
                        Borland.Vcl.TypInfo.Unit.SetWideStrProp(AObject, PInfo, raltaLia.Unit.AnsiStringToWideStringCP(ansiValue, this.CurrentCharset));
                    }
                } else Borland.Vcl.TypInfo.Unit.SetStrProp(AObject, PInfo, value);
            }
        }
        /// <summary>
        /// Reads a string property, or returns "" when the object is null.
        /// </summary>
        internal string siGetStrprop([System.Runtime.InteropServices.In] object AObject, [System.Runtime.InteropServices.In] System.Reflection.MemberInfo PInfo) {
            string result = "";
            if (AObject != null) {
                result = Borland.Vcl.TypInfo.Unit.GetStrProp(AObject, PInfo);
            }
            return result;
        }
        internal void IntSetStringProp([System.Runtime.InteropServices.In] object Obj, [System.Runtime.InteropServices.In] string PropName, [System.Runtime.InteropServices.In] string PropValue) {
            // The property is found from the object's class info, not through TsiPropInfoList.
            // When it is missing, nothing is written, but the flag is still toggled and restored.
            System.Reflection.MemberInfo propInfo = Borland.Vcl.TypInfo.Unit.GetPropInfo(Borland.Delphi.System.TObjectHelper.ClassInfo(Borland.Delphi.System.Unit.as_TObject(Obj)), PropName);
            // The dialogs' texts come decoded (GetTextFrom decodes a text stored as UTF-8, the
            // message is the caller's), so the UTF-8 flag is cleared while one is set, as
            // InputQuery clears it to read the edit's text back.
            bool storeAsUTF8 = this.FStoreAsUTF8;
            this.FStoreAsUTF8 = false;
            try {
                if (propInfo != null) this.siSetStrProp(Obj, propInfo, PropValue);
            } finally {
                // Restored in the finally block, so a failing setter does not leave UTF-8 handling
                // off.
                this.FStoreAsUTF8 = storeAsUTF8;
            }
        }
        /// <summary>
        /// Values outside 1..FNumLang are silently ignored and the old default is kept.
        /// </summary>
        internal void SetDefaultLanguage([System.Runtime.InteropServices.In] int Value) {
            if (Value >= 1 && Value <= this.FNumLang) this.FDefaultLanguage = Value;
        }
        internal void SetUseDefaultLanguage([System.Runtime.InteropServices.In] bool Value) {
            this.FUseDefaultLanguage = Value;
        }
        /// <summary>
        /// Outside loading, the property list is rebuilt only when skipping empties is turned on;
        /// turning it off leaves the list as it is.
        /// </summary>
        internal void SetAutoSkipEmpties([System.Runtime.InteropServices.In] bool Value) {
            if (this.FAutoSkipEmpties != Value) {
                this.FAutoSkipEmpties = Value;
                if (!((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) != 0) & Value) this.BuildList();
            }
        }
        /// <summary>
        /// While loading, only the flag is set, since the streamed texts are already in the
        /// streamed encoding. Otherwise every stored text is converted by UTF8EncodeDecode before
        /// the flag changes, and an equal value does nothing.
        /// </summary>
        internal void SetStoreAsUTF8([System.Runtime.InteropServices.In] bool Value) {
            if ((Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Borland.Vcl.Classes.TComponentState.csLoading) != 0) this.FStoreAsUTF8 = Value; else if (Value != this.FStoreAsUTF8) {
                this.UTF8EncodeDecode(Value);
                this.FStoreAsUTF8 = Value;
            }
        }
        internal string GetDlgButtonCaption([System.Runtime.InteropServices.In] Borland.Vcl.Dialogs.TMsgDlgBtn B) {
            // The button's name is looked up with underscores turned into spaces, then translated
            // from the dialog captions; GetTextFrom has already decoded a text stored as UTF-8.
            string caption = raltaLia.Unit.DelphiButtonNames[(int)B];
            caption = raltaLia.Unit.ReplaceStr(caption, "_", " ", true);
            return this.GetTextFrom(this.FDlgsCaptions, caption, true);
        }
        /// <summary>
        /// Strips delimiter characters from both ends only. For example, with '|', "||A|B||"
        /// becomes "A|B". Null or empty input is returned as it is.
        /// </summary>
        internal string SpecialTrim([System.Runtime.InteropServices.In] string S) {
            string result = S;
            while (!string.IsNullOrEmpty(result) && (int)result[0] == (int)this.FLangDelim) Borland.Delphi.System.Unit.Delete(ref result, 1, 1);
            while (!string.IsNullOrEmpty(result) && (int)result[result.Length - 1] == (int)this.FLangDelim) Borland.Delphi.System.Unit.Delete(ref result, result.Length, 1);
            return result;
        }
        internal void SetOnLanguageChanging([System.Runtime.InteropServices.In] raltaLia.TLanguageChangingEvent Value) {
            this.FOnLanguageChanging = Value;
        }
        /// <summary>
        /// Resizes CS_Array to one byte per language, keeping the old prefix; a negative count
        /// gives an empty array. Then entry i - 1 is filled with the charset of language i. For
        /// example, 3 languages give 3 bytes, filled from languages 1 to 3.
        /// </summary>
        protected internal void InitCharsets() {
            byte[] oldArray = this.CS_Array;
            int count = this.FNumLang;
            int newLength = count;
            if (count < 0) {
                newLength = 0;
            }
            byte[] newArray = new byte[newLength];
            if (count > 0 && oldArray != null) {
                int copyCount;
                if ((copyCount = oldArray.Length) > count) copyCount = count;
                if (copyCount > 0) System.Array.Copy((System.Array)oldArray, (System.Array)newArray, copyCount);
            }
            this.CS_Array = newArray;
            for (int languageIndex = 1; languageIndex <= this.FNumLang; languageIndex++) {
                this.CS_Array[languageIndex - 1] = (byte)this.GetCharsetForLanguage(languageIndex);
            }
        }
    }
}
