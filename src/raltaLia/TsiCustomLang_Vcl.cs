/*
 * Property setters and reflection helpers for a component that keeps per-language text lists and
 * applies the active language to its owner's controls. Most list setters copy the incoming strings
 * into an owned list, record which list changed in FPropForChange and call ChangeLanguage. Other
 * setters rebuild derived data with BuildList, NormalizeStrings or ReBuildDoNotList instead.
 * Almost every setter checks ComponentState first, because values streamed in while Loading are
 * stored without validation or side effects, and Designing selects between editor-time and
 * run-time work. The RTTI helpers read and write string and font values on arbitrary objects by
 * property name, going through TsiPropInfoList or the class's type info.
 */
namespace raltaLia
{
    using Borland.Vcl;
    using Borland.Vcl.Classes;
    using Borland.Vcl.Controls;
    using Borland.Vcl.Forms;
    using Borland.Vcl.Graphics;
    using Borland.Vcl.SysUtils;
    using Borland.Vcl.TypInfo;
    using Borland.Vcl.Windows;
    using Borland.Vcl.Menus;
    using Borland.Vcl.ComCtrls;
    using Borland.Vcl.StdCtrls;
    using Borland.Vcl.ExtCtrls;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.InteropServices;

    public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable, IComponentHooks, ILanguageNotifier
    {
        /// <summary>
        /// Unregisters from the previous dispatcher only when a different one is assigned. During
        /// Loading the shared language count, default language and use-default flag are copied from
        /// the dispatcher and no reference is added. Outside Loading the component registers itself
        /// only when it has an owner and FSIBLoading is false.
        /// </summary>
        internal void SetLangDispatcher([In] TsiLangDispatcher? Value)
        {
            if (!object.Equals(FLangDispatcher, Value) && (FLangDispatcher != null))
                FLangDispatcher.RemovePossibleReference(this);
            FLangDispatcher = Value;
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) != 0))
            {
                if (FLangDispatcher != null)
                {
                    FNumLang = FLangDispatcher.NumOfLanguages;
                    FDefaultLanguage = FLangDispatcher.DefaultLanguage;
                    FUseDefaultLanguage = FLangDispatcher.UseDefaultLanguage;
                }
            }
            else if (((FLangDispatcher != null) && (TComponentHelper.get_Owner(this) != null)) && !FSIBLoading)
                FLangDispatcher.AddReference(this);
        }

        /// <summary>
        /// Valid values are 1..FNumLang. An out-of-range value throws outside Loading and is
        /// silently ignored while Loading, so bad streamed values don't abort form loading.
        /// </summary>
        internal void SetActLang(int Value)
        {
            TCursor OldCursor = ((TCursor)(-1));
            if (Value != FActLang)
                if ((Value > 0) && (Value <= FNumLang))
                {
                    // At run time this shows a prompt whenever the global atom is absent and opens
                    // a web page if the user answers Yes.
                    if (((TComponentHelper.get_ComponentState(this) & TComponentState.Designing) == 0) && (Borland.Vcl.Windows.Unit.GlobalFindAtom("@SICHECK") == 0))
                    {
                        if (Borland.Vcl.Dialogs.Unit.MessageDlg("Shareware version of TsiLang Components Suite displays\rnag screen while running.\rDo you want to order full version now?", Borland.Vcl.Dialogs.TMsgDlgType.mtWarning, Borland.Vcl.Dialogs.TMsgDlgButtons.mbYes | Borland.Vcl.Dialogs.TMsgDlgButtons.mbNo, 0) == Borland.Vcl.Controls.Unit.mrYes)
                            Borland.Vcl.ShellAPI.Unit.ShellExecute(Borland.Vcl.Windows.Unit.GetDesktopWindow(), "open", "http://www.vendor.example/order.html", "", "", 1);
                    }
                    // The list setters below store a per-list code here (0 through 10, with 5
                    // unused) before calling ChangeLanguage; -1 is distinct from all of those
                    // codes.
                    FPropForChange = -1;
                    // The wait cursor is swapped in only if a changing cursor is configured, the
                    // screen currently shows the default cursor and this is run time. OldCursor
                    // keeps the -1 sentinel otherwise, which tells the finally block whether to
                    // restore it.
                    if (((FChangingCursor != ((TCursor)(-1))) && (Borland.Vcl.Forms.Unit.Screen.Cursor == TCursor.crDefault)) && ((TComponentHelper.get_ComponentState(this) & TComponentState.Designing) == 0))
                    {
                        OldCursor = Borland.Vcl.Forms.Unit.Screen.Cursor;
                        Borland.Vcl.Forms.Unit.Screen.Cursor = FChangingCursor;
                    }
                    try
                    {
                        // BuildList runs only at design time and, unless a dispatcher is attached,
                        // only once loading has finished.
                        if (((FLangDispatcher != null) || ((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0)) && ((TComponentHelper.get_ComponentState(this) & TComponentState.Designing) != 0))
                            BuildList();
                        FActLang = Value;
                        // FLanguage follows the 1-based index into FLangNames, so Value 2 picks
                        // the name at position 1. It is left untouched while Loading or when the
                        // names list is shorter than the index.
                        if (((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0) && (FLangNames.Count >= FActLang))
                            FLanguage = FLangNames.get_Strings(FActLang - 1);
                        if ((FLangDispatcher != null) || ((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0))
                            ChangeLanguage();
                    }
                    finally
                    {
                        if (((FChangingCursor != ((TCursor)(-1))) && (OldCursor != ((TCursor)(-1)))) && ((TComponentHelper.get_ComponentState(this) & TComponentState.Designing) == 0))
                            Borland.Vcl.Forms.Unit.Screen.Cursor = OldCursor;
                    }
                }
                else
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0)
                    throw ELanguageError.CreateFmt(ELanguageError.LanguageErrorFactory.languageErrorSingleton,
                    "%d - is not a valid property value!\rValue must be within [1..%d]!",
                    new object[] { Value, NumOfLanguages });
        }

        /// <summary>
        /// Values of zero or below throw. Lowering the count first trims every translation list,
        /// then FLangNames is padded or cut to match.
        /// </summary>
        internal void SetNumLang(int Value)
        {
            if (Value != FNumLang)
                if (Value > 0)
                {
                    int i;
                    TStrings? ps;
                    // Shrinking cuts each entry one character before the position WordPosition
                    // reports for field Value+2, with FLangDelim as the only separator. With
                    // entries laid out as a name followed by one translation per language, Value =
                    // 2 keeps the name and two translations.
                    if (Value < FNumLang)
                        foreach (TStringsType sType in System.Enum.GetValues(typeof(TStringsType)))
                        {
                            ps = GetPropListByType(sType);
                            if (ps != null)
                                for (i = 0; i <= ps.Count - 1; i++)
                                    ps.set_Strings(i, Borland.Delphi.System.Unit.Copy(ps.get_Strings(i), 1, (Unit.WordPosition((Value + 2), ps.get_Strings(i), Borland.Delphi.System.Unit.SetExpand(Borland.Delphi.System.Unit.SetElem((int)FLangDelim, 32), 32, 0, 32, 0)) - 1)));
                        }
                    FNumLang = Value;
                    // At design time normalization happens before FLangNames is resized. At run
                    // time it happens after resizing and is followed by UpdateStrCollections.
                    if (((TComponentHelper.get_ComponentState(this) & TComponentState.Designing) != 0) && ((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0))
                        NormalizeStrings();
                    // Missing names are generated from the list's own length. Going from 2 names
                    // to 4 adds "Language N3" and "Language N4", and surplus names are deleted
                    // from the end.
                    if (FNumLang > FLangNames.Count)
                        while (FNumLang > FLangNames.Count)
                            FLangNames.Add(string.Concat("Language N", Borland.Vcl.SysUtils.Unit.IntToStr((FLangNames.Count + 1))));
                    if (FNumLang < FLangNames.Count)
                        while (FNumLang < FLangNames.Count)
                            FLangNames.Delete((FLangNames.Count - 1));
                    if (((TComponentHelper.get_ComponentState(this) & TComponentState.Designing) == 0) && ((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0))
                    {
                        NormalizeStrings();
                        UpdateStrCollections();
                    }
                }
                else
                    throw new ELanguageError(string.Concat(new string[]{Borland.Vcl.SysUtils.Unit.IntToStr(Value), " - is not a valid property value !\r", "Value must be more than ZERO !"}));
        }

        /// <summary>
        /// Each list setter skips assigning a list to itself, copies contents with Assign so the
        /// component keeps its own list instance, and passes the list's code to ChangeLanguage
        /// through FPropForChange.
        /// </summary>
        internal void SetCaptions(TStrings? Value)
        {
            if (!object.Equals(Value, FCaptions))
            {
                FCaptions.Assign(Value);
                FPropForChange = 0;
                ChangeLanguage();
            }
        }

        internal void SetHints(TStrings? Value)
        {
            if (!object.Equals(Value, FHints))
            {
                FHints.Assign(Value);
                FPropForChange = 1;
                ChangeLanguage();
            }
        }

        internal void SetLabels(TStrings? Value)
        {
            if (!object.Equals(Value, FDisplayLabels))
            {
                FDisplayLabels.Assign(Value);
                FPropForChange = 2;
                ChangeLanguage();
            }
        }

        internal void SetStrings(TStrings? Value)
        {
            if (!object.Equals(Value, FStrings))
            {
                FStrings.Assign(Value);
                FPropForChange = 6;
                ChangeLanguage();
            }
        }

        internal void SetFonts(TStrings? Value)
        {
            if (!object.Equals(Value, FFonts))
            {
                FFonts.Assign(Value);
                FPropForChange = 3;
                ChangeLanguage();
            }
        }

        internal void SetMultiLines(TStrings? Value)
        {
            if (!object.Equals(Value, FMultiLines))
            {
                FMultiLines.Assign(Value);
                FPropForChange = 4;
                ChangeLanguage();
            }
        }

        /// <summary>
        /// Dialog captions are only copied; no language change is triggered for them.
        /// </summary>
        internal void SetDlgsCaptions(TStrings? Value)
        {
            if (!object.Equals(Value, FDlgsCaptions))
                FDlgsCaptions.Assign(Value);
        }

        internal void SetOthers(TStrings? Value)
        {
            if (!object.Equals(Value, FOthers))
            {
                FOthers.Assign(Value);
                FPropForChange = 7;
                ChangeLanguage();
            }
        }

        internal void SetSystem(TStrings? Value)
        {
            if (!object.Equals(Value, FSystem))
            {
                FSystem.Assign(Value);
                FPropForChange = 8;
                ChangeLanguage();
            }
        }

        internal void SetCharSets(TStrings? Value)
        {
            if (!object.Equals(Value, FCharSets))
            {
                FCharSets.Assign(Value);
                FPropForChange = 10;
                ChangeLanguage();
            }
        }

        internal void SetCollections(TStrings? Value)
        {
            if (!object.Equals(Value, FCollections))
            {
                FCollections.Assign(Value);
                FPropForChange = 9;
                ChangeLanguage();
            }
        }

        /// <summary>
        /// ChangeLangDelim is called before FLangDelim is overwritten, so the old delimiter is
        /// still in the field during that call. While Loading only the field changes and no stored
        /// text is converted.
        /// </summary>
        internal void SetLangDelim(byte Value)
        {
            if (FLangDelim != Value)
            {
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0)
                    ChangeLangDelim(FLangDelim, Value);
                FLangDelim = Value;
            }
        }

        /// <summary>
        /// The derived do-not-translate data is rebuilt only outside Loading.
        /// </summary>
        internal void SetDoNotList(TStrings? Value)
        {
            if (!object.Equals(Value, FDoNotList))
            {
                FDoNotList.Assign(Value);
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0)
                    ReBuildDoNotList();
            }
        }

        /// <summary>
        /// The argument is ignored and a fixed version string is stored on every call.
        /// </summary>
        internal void SetVersion([In] string Value) => FVersion = "6.0.1";

        /// <summary>
        /// Assigning the names also redefines the language count, so a three-name list makes
        /// FNumLang 3 without passing through SetNumLang's trimming.
        /// </summary>
        internal void SetLangNames([In] TStrings? Value)
        {
            if (!object.Equals(FLangNames, Value))
            {
                FLangNames.Assign(Value);
                // This reads the name at the current active index when the new list holds at
                // least FActLang entries. The language count then follows the list length.
                if (FLangNames.Count >= FActLang)
                    FLanguage = FLangNames.get_Strings(FActLang - 1);
                FNumLang = FLangNames.Count;
            }
        }

        /// <summary>
        /// CompareStr makes the change check case-sensitive. An unknown name throws at run time but
        /// is appended to FLangNames while Loading, so a streamed Language value never references a
        /// missing entry.
        /// </summary>
        internal void SetLanguage([In] string Value)
        {
            if (Borland.Delphi.System.Unit.CompareStr(FLanguage, Value) != 0)
            {
                if (FLangNames.IndexOf(Value) < 0)
                {
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0)
                        throw new ELanguageError("Language name shall be included in LangNames property!");
                    else
                        FLangNames.Add(Value);
                }
                FLanguage = Value;
                // The active language is set through ActiveLanguage using the 1-based position.
                // With names English and German, assigning German selects 2.
                if (((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0) && !FSIBLoading && (FLangNames.IndexOf(FLanguage) > -1))
                    ActiveLanguage = (FLangNames.IndexOf(FLanguage) + 1);
            }
        }

        /// <summary>
        /// Switching on loUseExtCommonStrings at design time empties the dialog caption and system
        /// lists. Clearing the option later does not restore them.
        /// </summary>
        internal void SetOptions([In] TsiLangOptions Value)
        {
            if (fOptions != Value)
            {
                fOptions = Value;
                if (((fOptions & TsiLangOptions.loUseExtCommonStrings) != 0) && ((TComponentHelper.get_ComponentState(this) & TComponentState.Designing) != 0))
                {
                    FDlgsCaptions.Clear();
                    FSystem.Clear();
                }
            }
        }

        internal void SetNeedAllDlgs([In] bool Value)
        {
            if (Value != FNeedAllDlgs)
            {
                FNeedAllDlgs = Value;
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0)
                    FillNewDialogs();
            }
        }

        /// <summary>
        /// Excluded properties are applied before the list is rebuilt, so BuildList sees the
        /// updated exclusions.
        /// </summary>
        internal void SetExProps(TStrings? Value)
        {
            if (!object.Equals(Value, FExProps))
            {
                FExProps.Assign(Value);
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0)
                {
                    ExcludeProperties();
                    BuildList();
                }
            }
        }

        /// <summary>
        /// True when the owner's class name is absent from FDoNotList.
        /// </summary>
        internal bool GetTranslateOwner()
        {
            bool result;
            result = (FDoNotList.IndexOf(Borland.Delphi.System.TObjectHelper.ClassName(Borland.Delphi.System.Unit.as_TObject(TComponentHelper.get_Owner(this)))) < 0);
            return result;
        }

        internal void SetStringsTypes(TStrings? Value)
        {
            if (!object.Equals(Value, FStringsTypes))
            {
                FStringsTypes.Assign(Value);
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0)
                    BuildList();
            }
        }

        internal void SetSmartProps(TStrings? Value)
        {
            if (!object.Equals(Value, FSmartProps))
            {
                FSmartProps.Assign(Value);
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0)
                    BuildList();
            }
        }

        internal void SetFixedLanguages(TStrings? Value) => FFixedLanguages.Assign(Value);

        internal void SetHandleResourceStrings([In] bool Value) => FHandleResourceStrings = Value;

        /// <summary>
        /// The range check against FNumLang applies only outside Loading. At run time the language
        /// strings collection is re-sorted by the new index.
        /// </summary>
        internal void SetResourceLanguageIndex([In] System.UInt16 Value)
        {
            if (FResourceLanguageIndex != Value)
            {
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0)
                    if (((Value < 1) || (Value > FNumLang)))
                        throw ELanguageError.CreateFmt(ELanguageError.LanguageErrorFactory.languageErrorSingleton,
                        "%d - is not a valid property value!\rValue must be within [1..%d]!",
                        new object[] { Value, NumOfLanguages });
                FResourceLanguageIndex = Value;
                if (((TComponentHelper.get_ComponentState(this) & TComponentState.Designing) == 0) && ((TComponentHelper.get_ComponentState(this) & TComponentState.Loading) == 0))
                {
                    FLangStringsColl.SortID = Value;
                    FLangStringsColl.Sort();
                }
            }
        }

        internal void SetExtendedTranslations([In] TsiExtendedItems Value) => FExtendedTranslations = Value;

        /// <summary>
        /// Replaces every character equal to OldDelim in each extended item's Values text. The
        /// 1-based loop reads index j-1, and a null Values gives length 0, so the loop is skipped
        /// and null is written back.
        /// </summary>
        internal void ChangeDelimOnExtended(byte OldDelim, byte NewDelim)
        {
            for (int i = 0; i <= FExtendedTranslations.Count - 1; i++)
            {
                string TrValues = FExtendedTranslations[i].Values;
                for (int j = 1; j <= (TrValues?.Length ?? 0); j++)
                    if (TrValues[j - 1] == OldDelim)
                        Borland.Delphi.System.Unit.SetStringChar(ref TrValues, j - 1, (char)NewDelim);
                FExtendedTranslations[i].Values = TrValues;
            }
        }

        /// <summary>
        /// Returns true only when the property exists, its type kind has its bit set in PropTypes
        /// (kinds of 32 or above never match), and PropTypeName is either empty or equals the
        /// property's type name ignoring case. For example, an empty PropTypeName with a string
        /// kind in PropTypes accepts any string property.
        /// </summary>
        internal bool ObjectHasProperty([In] object? AObject, [In] string PropName, [In] string PropTypeName, [In] TTypeKinds PropTypes)
        {
            bool result = false;
            if (AObject != null)
            {
                // The property list is freed in the finally block, which also runs on the early
                // return when the name is not found.
                TsiPropInfoList PList = new TsiPropInfoList(AObject, Borland.Vcl.TypInfo.Unit.tkProperties);
                try
                {
                    MemberInfo? PropInfo = PList.Find(PropName);
                    if (PropInfo == null)
                        return result;
                    TTypeKind TKind = TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PropInfo));
                    if (!(((byte)TKind < 32 ? (((int)PropTypes & (1 << (byte)TKind))) : 0) == 0) && (!((Borland.Delphi.System.Unit.CompareStr(PropTypeName, "") != 0) && (Borland.Vcl.SysUtils.Unit.CompareText(TPropInfoHelper.PropType(PropInfo).Name, PropTypeName) != 0))))
                        result = true;
                    else
                        result = false;
                }
                finally
                {
                    PList.Free();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns an empty string for a null object or a missing property.
        /// </summary>
        internal string GetObjectStrProperty([In] object? AObject, [In] string PropName)
        {
            string result = "";
            if (AObject != null)
            {
                TsiPropInfoList PList = new TsiPropInfoList(AObject, Borland.Vcl.TypInfo.Unit.tkProperties);
                try
                {
                    MemberInfo? PropInfo = PList.Find(PropName);
                    if (PropInfo == null)
                        return result;
                    result = siGetStrprop(AObject, PropInfo);
                }
                finally
                {
                    PList.Free();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns an empty string when the object has no Font property or its value is not a
        /// TFont.
        /// </summary>
        internal string GetObjectFontName([In] object? AObject)
        {
            string result = "";
            if (AObject != null)
            {
                TsiPropInfoList PList = new TsiPropInfoList(AObject, Borland.Vcl.TypInfo.Unit.tkProperties);
                try
                {
                    MemberInfo? PropInfo = PList.Find("Font");
                    if (PropInfo == null)
                        return result;
                    TFont? FNT = Unit.siGetObjectProp(AObject, PropInfo) as TFont;
                    if (FNT != null)
                        result = FNT.Name;
                }
                finally
                {
                    PList.Free();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns 0 when there is no usable Font, which callers cannot tell apart from a real
        /// charset value of 0.
        /// </summary>
        internal byte GetObjectFontCharset([In] object? AObject)
        {
            byte result = 0;
            if (AObject != null)
            {
                TsiPropInfoList PList = new TsiPropInfoList(AObject, Borland.Vcl.TypInfo.Unit.tkProperties);
                try
                {
                    MemberInfo? PropInfo = PList.Find("Font");
                    if (PropInfo == null)
                        return result;
                    TFont? FNT = Unit.siGetObjectProp(AObject, PropInfo) as TFont;
                    if (FNT != null)
                        result = (byte)FNT.Charset;
                }
                finally
                {
                    PList.Free();
                }
            }
            return result;
        }

        /// <summary>
        /// Does nothing for a null object or an unknown property name.
        /// </summary>
        internal void SetObjectStrProperty([In] object? AObject, [In] string PropName, [In] string PropValue)
        {
            if (AObject != null)
            {
                TsiPropInfoList PList = new TsiPropInfoList(AObject, Borland.Vcl.TypInfo.Unit.tkProperties);
                try
                {
                    MemberInfo? PropInfo = PList.Find(PropName);
                    if (PropInfo == null)
                        return;
                    siSetStrProp(AObject, PropInfo, PropValue);
                }
                finally
                {
                    PList.Free();
                }
            }
        }

        /// <summary>
        /// Enabling this seeds FSystem with 15 entries, each a locale name and a MyLocales value,
        /// each followed by the delimiter. This happens only when FSystem is empty, and disabling
        /// the option leaves the entries in place.
        /// </summary>
        internal void SetChangeLocales([In] bool Value)
        {
            if (FSysChange != Value)
            {
                FSysChange = Value;
                if (FSysChange && (FSystem.Count == 0))
                    for (int i = 1; i <= 15; i++)
                        FSystem.Add(string.Concat(new string[]{
                        Unit.LocalesNames[i - 1],
                        Borland.Delphi.System.Unit.Chr((char)FLangDelim),
                        MyLocales[i - 1],
                        Borland.Delphi.System.Unit.Chr((char)FLangDelim)}));
            }
        }

        /// <summary>
        /// These store predicates let the list and collection properties be streamed only when they
        /// hold at least one entry.
        /// </summary>
        internal bool DoStoreDNT() => FDoNotList.Count > 0;

        internal bool DoStoreExcluded() => FExProps.Count > 0;

        internal bool DoStoreExtended() => FExtendedTranslations.Count > 0;

        internal bool DoStoreSmart() => FSmartProps.Count > 0;

        /// <summary>
        /// Builds test text from the translation at index 1 of the delimited string. An empty
        /// translation is returned unchanged.
        /// </summary>
        internal string CreateStrForTestMode([In] string ATranslations, [In] byte ALangDelim)
        {
            string? Result;
            Result = MemIni.Unit.ExtractTranslation(ATranslations, ALangDelim, 1);
            if (Borland.Delphi.System.Unit.CompareStr(Result, "") != 0)
                Result = CreateTestFromString(Result);
            return Result;
        }

        /// <summary>
        /// Transforms S according to the dispatcher's test mode kind. Flip case and char expansion
        /// delegate to helpers, and any other kind returns S unchanged.
        /// </summary>
        internal string CreateTestFromString([In] string S)
        {
            TCanvas Cnv;
            string Result = S;
            switch (FLangDispatcher.FTestModeInfo.FKind)
            {
                case TTestModeKind.tmkFlipCase:
                    Result = Unit.siFlipCase(S);
                    break;
                // Uppercases the text, then inserts padding characters until its width on a screen
                // canvas reaches the original width plus P percent. With S measuring 50 pixels and
                // P = 30, the target is 50 + 1500/100 = 65 pixels, using integer division.
                case TTestModeKind.tmkExpandWidth:
                    Result = Borland.Vcl.SysUtils.Unit.AnsiUpperCase(S);
                    int P = 0;
                    if (FLangDispatcher != null)
                        P = FLangDispatcher.FTestModeInfo.FExpandWidthPercent;
                    Cnv = new TCanvas();
                    try
                    {
                        Cnv.Handle = Borland.Vcl.Windows.Unit.GetDC(0);
                        Cnv.Font.Name = "Tahoma";
                        Cnv.Font.Size = 8;
                        int I = (Result?.Length ?? 0);
                        // The target is measured on S, not the uppercased text, so uppercasing
                        // alone may already meet it.
                        while (!(Cnv.TextWidth(Result) >= (Cnv.TextWidth(S) + ((Cnv.TextWidth(S) * P) / 100))))
                        {
                            // Insertion starts at the text's last position and steps back two
                            // characters each pass. When the position reaches 1 or below it wraps
                            // to one before the current end, spreading padding through the string.
                            Borland.Delphi.System.Unit.Insert(Borland.Delphi.System.Unit.Chr(FLangDispatcher.FTestModeInfo.FPaddingChar), ref Result, I);
                            I = I - 2;
                            if (I <= 1)
                                I = (Result?.Length ?? 0) - 1;
                        }
                    }
                    finally
                    {
                        // The screen device context taken in the try block is released before the
                        // canvas is freed.
                        Borland.Vcl.Windows.Unit.ReleaseDC(0, Cnv.Handle);
                        Cnv.Free();
                    }
                    break;
                case TTestModeKind.tmkExpandChars:
                    Result = Unit.siExpandStringByChars(S, FLangDispatcher.FTestModeInfo.FExpandCharsPercent, FLangDispatcher.FTestModeInfo.FPaddingChar);
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Wide-string properties receive the value converted to wide characters with
        /// CurrentCharset as the code page. All other string kinds are set directly.
        /// </summary>
        internal void siSetStrProp([In] object? AObject, [In] MemberInfo PInfo, [In] string PropValue)
        {
            if (AObject != null)
                if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PInfo)) == TTypeKind.tkWString)
                {
                    object Param1 = AObject;
                    MemberInfo Param2 = PInfo;
                    Borland.Delphi.System.AnsiString S;
                    S.Data = Borland.Delphi.System.Unit.as_AnsiString(PropValue);
                    Borland.Vcl.TypInfo.Unit.SetWideStrProp(Param1, Param2, Unit.AnsiStringToWideStringCP(S, CurrentCharset));
                }
                else
                    Borland.Vcl.TypInfo.Unit.SetStrProp(AObject, PInfo, PropValue);
        }

        internal string siGetStrprop([In] object? AObject, [In] MemberInfo PInfo)
        {
            string? Result = default;
            if (AObject != null)
                if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PInfo)) == TTypeKind.tkWString)
                    Result = Borland.Vcl.TypInfo.Unit.GetStrProp(AObject, PInfo);
                else
                    Result = Borland.Vcl.TypInfo.Unit.GetStrProp(AObject, PInfo);
            return Result;
        }

        /// <summary>
        /// Looks the property up through the object's class type info instead of TsiPropInfoList
        /// and silently skips unknown names.
        /// </summary>
        internal void IntSetStringProp([In] object? Obj, [In] string PropName, [In] string PropValue)
        {
            MemberInfo? PropInfo = Borland.Vcl.TypInfo.Unit.GetPropInfo(Borland.Delphi.System.TObjectHelper.ClassInfo(Borland.Delphi.System.Unit.as_TObject(Obj)), PropName);
            if (PropInfo != null)
                siSetStrProp(Obj, PropInfo, PropValue);
        }

        /// <summary>
        /// Values outside 1..FNumLang are ignored without an error, unlike the active-language
        /// setter.
        /// </summary>
        internal void SetDefaultLanguage([In] int Value)
        {
            if ((Value >= 1) && (Value <= FNumLang))
                FDefaultLanguage = Value;
        }

        internal void SetUseDefaultLanguage([In] bool Value) => FUseDefaultLanguage = Value;
    }
}
