/*
 * Translates the owning form's or module's own Caption, Hint and Font, then its components'
 * strings, language by language; it also builds and tears down the component and prunes stale
 * translation rows. Every string list holds rows whose key sits before the FLangDelim character
 * and whose translations follow it, and FActLang picks the translation to use. ChangeLanguage
 * applies the owner's own row first, then hands each list to ChangeProps. FPropForChange limits
 * which lists run, and -1 means all of them. DelOldNames moves rows whose component or collection
 * item no longer exists into FTmpStrings, and GetPropListByType and GetPropListByName find a list
 * from its TStringsType.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Windows;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Menus;
using Borland.Vcl.Mask;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Grids;
using Borland.Vcl.Forms;
using raltaLia;
using Borland.Vcl.Dialogs;
using Borland.Vcl.TypInfo;
using Borland.Vcl.ComCtrls;
using static Borland.Vcl.SysUtils.Unit;
using static Borland.Vcl.Dialogs.Unit;
using TComponent = System.ComponentModel.Component;
using DelphiUnit = Borland.Delphi.System.Unit;
using TypInfo = Borland.Vcl.TypInfo;
using Windows = Borland.Vcl.Windows;
using ShellAPI = Borland.Vcl.ShellAPI;

namespace raltaLia
{
    public partial class TsiCustomLang : TComponent, IDisposable, IComponentHooks, ILanguageNotifier
    {
        /// <summary>
        /// Does nothing while FSIBLoading is set or when the component has no owner, because every
        /// step reads or writes the owner.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            bool testModeActive; int charsetIndex;
            TFont ownerFont;
            string entry, translation;
            // A single TestModeState is passed by ref to every ChangeProps call below, so they all
            // share the test-mode flag set here.
            TestModeState testState = new TestModeState();
            if (!FSIBLoading & TComponentHelper.get_Owner(this) != null)
            {
                // Test mode comes only from an attached dispatcher; with no dispatcher it stays
                // off.
                testModeActive = FLangDispatcher != null && FLangDispatcher.TestModeInfo.Active;
                testState.TestMode = testModeActive;
                UpdateCurrentCharset();
                // Extended translations run here or at the end, depending on
                // FTranslateExtendedFirst. Either way they run only when FPropForChange is -1,
                // that is, on a full language change.
                if (FTranslateExtendedFirst & FPropForChange == -1)
                    ChangeLangForExtended();
                try {
                    // Row 0 of FCaptions is treated as the owner's own caption. It is used only
                    // when TranslateOwner is set, "ClassName.Caption" is not listed in
                    // FSmartProps, and the owner has a string-kind Caption property.
                    if (FCaptions.Count > 0 && TranslateOwner && FSmartProps.IndexOf(TObjectHelper.ClassName(DelphiUnit.as_TObject(TComponentHelper.get_Owner(this))) + ".Caption") < 0 && ObjectHasProperty(TComponentHelper.get_Owner(this), "Caption", "", (TTypeKinds)(int)(uint)DelphiUnit.SetExpand((ulong)(uint)Unit.tkStrings, 4, 0, 4, 0)))
                    {
                        entry = FCaptions.get_Strings(0);
                        // The key before the delimiter must match the owner's class name, ignoring
                        // case. For example, a row "TMainForm" + delimiter + translations matches
                        // an owner of class TMainForm.
                        if (CompareText(DelphiUnit.Copy(entry, 1, AnsiPos(DelphiUnit.Chr((char)FLangDelim), entry) - 1), TObjectHelper.ClassName(DelphiUnit.as_TObject(TComponentHelper.get_Owner(this)))) == 0)
                        {
                            translation = IntExtractTranslation(entry, FLangDelim, FActLang);
                            // In test mode an empty translation for any language above the first
                            // gets a generated test string, so untranslated text stands out.
                            if (testState.TestMode && DelphiUnit.CompareStr(translation, "") == 0 && FActLang > 1) translation = CreateStrForTestMode(entry, FLangDelim);
                            // With ttGetDefault an empty translation falls back to the text
                            // GetTextFromByIndex returns for row 0.
                            if (DelphiUnit.CompareStr(translation, "") == 0 && FTranslateType == TTranslateType.ttGetDefault)
                                translation = GetTextFromByIndex(FCaptions, 0, true );
                            // An empty result leaves the caption unchanged. The caption is not
                            // written over one an Action supplies, unless FOverrideActionsValues
                            // is set.
                            if (DelphiUnit.CompareStr(translation, "") != 0)
                                if (FOverrideActionsValues || !ObjectHasProperty(TComponentHelper.get_Owner(this), "Action", "", (TTypeKinds)(1 << (int)TTypeKind.tkClass)) || ((TControl)(object)TComponentHelper.get_Owner(this)).Action == null)
                                    SetObjectStrProperty(TComponentHelper.get_Owner(this), "Caption", translation);
                        }
                    }
                    // Uses the same steps as the caption block, but reads row 0 of FHints and
                    // writes the owner's Hint.
                    if (FHints.Count > 0 && TranslateOwner && FSmartProps.IndexOf(TObjectHelper.ClassName(DelphiUnit.as_TObject(TComponentHelper.get_Owner(this))) + ".Hint") < 0 && ObjectHasProperty(TComponentHelper.get_Owner(this), "Hint", "", (TTypeKinds)(int)(uint)DelphiUnit.SetExpand((ulong)(uint)Unit.tkStrings, 4, 0, 4, 0)))
                    {
                        entry = FHints.get_Strings(0);
                        if (AnsiCompareText(DelphiUnit.Copy(entry, 1, AnsiPos(DelphiUnit.Chr((char)FLangDelim), entry) - 1), TObjectHelper.ClassName(DelphiUnit.as_TObject(TComponentHelper.get_Owner(this)))) == 0)
                        {
                            translation = IntExtractTranslation(entry, FLangDelim, FActLang);
                            if (testState.TestMode && DelphiUnit.CompareStr(translation, "") == 0 && FActLang > 1) translation = CreateStrForTestMode(entry, FLangDelim);
                            if (DelphiUnit.CompareStr(translation, "") == 0 && FTranslateType == TTranslateType.ttGetDefault)
                                translation = GetTextFromByIndex(FHints, 0, true);
                            if (DelphiUnit.CompareStr(translation, "") != 0)
                                if (FOverrideActionsValues || !ObjectHasProperty(TComponentHelper.get_Owner(this), "Action", "", (TTypeKinds)(1 << (int)TTypeKind.tkClass)) || ((TControl)(object)TComponentHelper.get_Owner(this)).Action == null)
                                    SetObjectStrProperty(TComponentHelper.get_Owner(this), "Hint", translation);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the owner caption or hint step is assigned and then
                    // cleared, so it is swallowed and the component lists below are still
                    // translated.
                    DelphiUnit.E = ex;
                    DelphiUnit.E = null;
                }
                // Each list runs only on a full change (-1) or when FPropForChange selects it: 0
                // captions, 1 hints, 2 display labels, 3 or 10 fonts, 4 multi-lines, 7 others, 8
                // locales, 9 collections.
                if (FPropForChange == -1 || FPropForChange == 0)
                    ChangeProps(ref testState, this, FCaptions, TStringsType.stCaptions);
                if (FPropForChange == -1 || FPropForChange == 1)
                    ChangeProps(ref testState, this, FHints, TStringsType.stHints);
                if (FPropForChange == -1 || FPropForChange == 2)
                    ChangeProps(ref testState, this, FDisplayLabels, TStringsType.stDisplayLabels);
                // Component fonts are skipped when FDontHandleFonts is set, which the constructor
                // does when the owner has no TFont-typed Font property.
                if (FPropForChange == -1 || FPropForChange == 3 || FPropForChange == 10)
                    if (!FDontHandleFonts)
                        ChangeProps(ref testState, this, FFonts, TStringsType.stFonts);
                // The owner's own font row is applied whatever the value of FPropForChange, and it
                // sits outside the exception handler above.
                if (FFonts.Count > 0 && TranslateOwner && FSmartProps.IndexOf(TObjectHelper.ClassName(DelphiUnit.as_TObject(TComponentHelper.get_Owner(this))) + ".Font") < 0 && ObjectHasProperty(TComponentHelper.get_Owner(this), "Font", "TFont", (TTypeKinds)(1 << (int)TTypeKind.tkClass)))
                {
                    entry = FFonts.get_Strings(0);
                    if (AnsiCompareText(DelphiUnit.Copy(entry, 1, AnsiPos(DelphiUnit.Chr((char)this.FLangDelim), entry) - 1), TObjectHelper.ClassName(DelphiUnit.as_TObject(TComponentHelper.get_Owner(this)))) == 0)
                    {
                        translation = MemIni.Unit.ExtractTranslation(entry, FLangDelim, FActLang);
                        if (DelphiUnit.CompareStr(translation, "") == 0 && FTranslateType == TTranslateType.ttGetDefault)
                            translation = GetTextFromByIndex(FFonts, 0, true);
                        if (DelphiUnit.CompareStr(translation, "") != 0)
                        {
                            // The owner's Font object is fetched through RTTI, and the translation
                            // is taken as a font name.
                            ownerFont = Unit.siGetObjectProp(TComponentHelper.get_Owner(this), TypInfo.Unit.GetPropInfo(TComponentHelper.get_Owner(this), "Font", new TTypeKinds())) as TFont;
                            ownerFont.Name = translation;
                        }
                        // The charset name for the owner's class and the active language is read
                        // from FCharSets and then looked up by name in CHARSETSTR.
                        entry = GetStringValue(FCharSets, TObjectHelper.ClassName(DelphiUnit.as_TObject(TComponentHelper.get_Owner(this))), FActLang);
                        charsetIndex = 1;
                        // charsetIndex goes from 1 to 19, so the first 19 entries of CHARSETSTR
                        // are checked. A match sets Charset from the entry at the same position in
                        // CHARSETVALS. If nothing matches, the charset is left as it was.
                        do {
                            if (DelphiUnit.CompareStr(Unit.CHARSETSTR[charsetIndex-1], entry) == 0) {
                                ownerFont = Unit.siGetObjectProp(TComponentHelper.get_Owner(this), TypInfo.Unit.GetPropInfo(TComponentHelper.get_Owner(this), "Font", new TTypeKinds())) as TFont;
                                ownerFont.Charset = (TFontCharset)(int)Unit.CHARSETVALS[(charsetIndex-1)];
                                break;
                            }
                            ++charsetIndex;
                        } while (charsetIndex != 20);
                    }
                }
                if (FPropForChange == -1 || FPropForChange == 4)
                    ChangeProps(ref testState, this, FMultiLines, TStringsType.stMultiLines);
                if (FPropForChange == -1 || FPropForChange == 7)
                    ChangeProps(ref testState, this, FOthers, TStringsType.stOtherStrings);
                // Locale strings are applied only when FSysChange is set, even on a full change.
                if (FPropForChange == -1 || FPropForChange == 8)
                    if (FSysChange)
                        ChangeProps(ref testState, this, FSystem, TStringsType.stLocales);
                if (FPropForChange == -1 || FPropForChange == 9)
                    ChangeProps(ref testState, this, FCollections, TStringsType.stCollections);
                if (!FTranslateExtendedFirst && FPropForChange == -1)
                    ChangeLangForExtended();
                // The change event fires last, after every list and any extended translations have
                // been applied.
                if (FOnChangeLanguage != null) OnChangeLanguage(this);
            }
        }

        /// <summary>
        /// Creates the component and stores the application's current format settings in MyLocales
        /// at construction.
        /// </summary>
        public TsiCustomLang(TComponent AOwner)
        {
            MyLocales = new string[15];

            FSIBLoading = false;
            // The owner is checked for an existing instance of this class before
            // TComponentHelper.Create registers this one. A second instance throws before it is
            // added to the owner.
            if (AOwner != null)
                for (int i = 0, _to = TComponentHelper.get_ComponentCount(AOwner) - 1; i <= _to; i++)
                    if (TComponentHelper.get_Components(AOwner, i) is TsiCustomLang)
                        throw new Exception("Only one TsiCustomLang component per Form/DataModule allowed!");
            TComponentHelper.Create(this, AOwner);
            FLangDispatcher = null;
            FActLang = 1;
            FNumLang = 1;
            FPropForChange = -1;
            FSysChange = false;
            FDontChange = false;
            // The delimiter is character code 1, which separates a row's key from its translations
            // in every list.
            FLangDelim = 1;
            FVersion = "6.0.1";
            FTranslateType = TTranslateType.ttNoChange;
            FCaptions = new TStringList();
            FHints = new TStringList();
            FDisplayLabels = new TStringList();
            FStrings = new TStringList();
            FFonts = new TStringList();
            FMultiLines = new TStringList();
            FOthers = new TStringList();
            FDlgsCaptions = new TStringList();
            FSystem = new TStringList();
            FCharSets = new TStringList();
            FCollections = new TStringList();
            FDoNotList = new TStringList();
            FLangNames = new TStringList();
            FLangNames.Add("Language N1");
            FLanguage = FLangNames.get_Strings(0);
            FillDialogs();
            // MyLocales keeps the locale values in force when the component is created, and the
            // Delphi format globals are read at this point.
            MyLocales[0] = CurrencyString;
            MyLocales[1] = ThousandSeparator;
            MyLocales[2] = DecimalSeparator;
            MyLocales[3] = DateSeparator;
            MyLocales[4] = ShortDateFormat;
            MyLocales[5] = LongDateFormat;
            MyLocales[6] = TimeSeparator;
            MyLocales[7] = TimeAMString;
            MyLocales[8] = TimePMString;
            MyLocales[9] = ShortTimeFormat;
            MyLocales[10] = LongTimeFormat;
            MyLocales[11] = "";
            // Month and day names are joined with commas, then the Delete call removes the
            // trailing comma. For example, "Jan," … "Dec," becomes "Jan,…,Dec" with 12 items.
            for (int i = 1; i <= 12; i++) MyLocales[11] = MyLocales[11] + ShortMonthNames[i - 1] + ",";
            DelphiUnit.Delete(ref MyLocales[11], MyLocales[11].Length, 1);
            MyLocales[12] = "";
            for (int i = 1; i <= 12; i++) MyLocales[12] = MyLocales[12] + LongMonthNames[i - 1] + ",";
            DelphiUnit.Delete(ref MyLocales[12], MyLocales[12].Length, 1);
            MyLocales[13] = "";
            for (int i = 1; i <= 7; i++) MyLocales[13] = MyLocales[13] + ShortDayNames[i - 1] + ",";
            DelphiUnit.Delete(ref MyLocales[13], MyLocales[13].Length, 1);
            MyLocales[14] = "";
            for (int i = 1; i <= 7; i++)  MyLocales[14] = MyLocales[14] + LongDayNames[i - 1] + ",";
            DelphiUnit.Delete(ref MyLocales[14], MyLocales[14].Length, 1);
            fOptions = 0;
            FNeedAllDlgs = false;
            FChangingCursor = Borland.Vcl.Controls.Unit.crNone;
            FExProps = new TStringList();
            FRaiseExc = false;
            FOverrideActionsValues = false;
            FStringsTypes = new TStringList();
            // Only the first two entries of AdditionalNames are added to FStringsTypes.
            for (int i = 1; i <= 2; i++)
                FStringsTypes.Add(DelphiUnit.StringOf(Unit.AdditionalNames[i-1].Data));
            FSmartProps = new TStringList();
            FOnInher = false;
            FFixedLanguages = new TStringList();
            FStringsColl = new TsiStringsCollection(TsiStringsCollectionItem.StringsCollectionItemFactory.stringsCollectionItemSingleton, this);
            FLangStringsColl = new TsiStringsCollection(TsiStringsCollectionItem.StringsCollectionItemFactory.stringsCollectionItemSingleton, this);
            FExtendedTranslations = new TsiExtendedItems(TsiExtendedItem.ExtendedItemFactory.extendedItemSingleton, this);
            FResourceLanguageIndex = 1;
            IgnoreRemoval = false;
            // FDontHandleFonts is false without an owner. Otherwise it is true when the owner
            // lacks a class-kind Font property of type TFont.
            if (AOwner == null) FDontHandleFonts = false;
            else FDontHandleFonts = !ObjectHasProperty(AOwner ,"Font","TFont", (TTypeKinds)(1 << (int)TTypeKind.tkClass));
            FTranslateExtendedFirst = false;
            DoNotEmptyStream = false;
            FUseInheritedData = false;
            FUseDefaultLanguage = false;
            FDefaultLanguage = 1;
            // Fills FExProps with a fixed list of property names, one per line, through the list's
            // Text property.
            FExProps.Text = "Category\r\nSecondaryShortCuts\r\nHelpKeyword\r\nInitialDir\r\nHelpKeyword\r\nActivePage\r\nImeName\r\nDefaultExt\r\nFileName\r\nFieldName\r\nPickList\r\nDisplayFormat\r\nEditMask\r\nKeyList\r\nLookupDisplayFields\r\nDropDownSpecRow\r\nTableName\r\nDatabaseName\r\nIndexName\r\nMasterFields";
            // Runs only at run time, not at design time, and only when the named global atom is
            // not found. It shows a warning dialog, and a Yes answer (result 6) opens a web page
            // through the shell.
            if (((int)TComponentHelper.get_ComponentState(this) & 16 /* csDesigning */) == 0 && Windows.Unit.GlobalFindAtom("@SICHECK") == 0 && MessageDlg("Shareware version of TsiLang Components Suite displays\rnag screen while running.\rDo you want to order full version now?"
                , TMsgDlgType.mtWarning, (TMsgDlgButtons)((1 << (int)TMsgDlgButton.mbYes) | (1 << (int)TMsgDlgButton.mbNo)), 0) == 6)
                ShellAPI.Unit.ShellExecute(Windows.Unit.GetDesktopWindow(), "open", "http://www.shop.example/order.html", "", "", 1);
        }

        /// <summary>
        /// Frees every owned string list and collection once, then disposes the base component.
        /// </summary>
        public virtual void Dispose() {
            if (!Disposed_)  //in case each of the method will be called twice
            {
            // Tells the dispatcher to drop its reference before the lists are freed.
            if (FLangDispatcher!=null)
                FLangDispatcher.RemovePossibleReference(this);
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
            // FTmpStrings is created only on demand by DelOldNames, so it may still be null here.
            if (FTmpStrings != null)
                FTmpStrings.Free();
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
        /// Removes rows from AStrings that refer to components or collection items the owner no
        /// longer has. Most such rows are kept in FTmpStrings. Caption and hint rows of controls
        /// driven by an Action are dropped outright.
        /// </summary>
        public void DelOldNames(TStrings AStrings, TStringsType Propty) {
            int i; TComponent AOwner; int j; TsiPropInfoList props; int k; string s;
            bool v;
            // Because && binds tighter than ||, this acts on type ordinals below 5, or at least 7
            // except stLocales. Any other type leaves AStrings untouched.
            if((byte)(Propty)<5 || (byte)(Propty) >= 7 && Propty != TStringsType.stLocales)
            {
            if (FTmpStrings == null) FTmpStrings = new TStringList();
            // Collection keys look like "Component.Collection[index]…", optionally with
            // "Properties." after the component name. Rows are checked against the live
            // collection's Count.
            if (Propty == TStringsType.stCollections) {
              for (i=0; i <= AStrings.Count-1; ++i)
                {
                  s = DelphiUnit.Copy(AStrings.get_Strings(i),1, AnsiPos(DelphiUnit.Chr((char)FLangDelim),AStrings.get_Strings(i))-1);
                  // If the component before the first '.' is gone, the row is moved to
                  // FTmpStrings. The --i that follows keeps the loop on the row that has shifted
                  // into this index.
                  s = DelphiUnit.Copy(s,1, AnsiPos(".",s)-1); if (TComponentHelper.FindComponent(TComponentHelper.get_Owner(this),s) == null)
                    {
                      FTmpStrings.Add(AStrings.get_Strings(i));
                      AStrings.Delete(i); --i;
                    } else {
                      s = DelphiUnit.Copy(AStrings.get_Strings(i),1, AnsiPos(DelphiUnit.Chr((char)FLangDelim),AStrings.get_Strings(i))-1);
                      string p = DelphiUnit.Copy(s,1, AnsiPos(".",s)-1);
                      // For example, the key "Grid1.Columns[3].Title" gives p = "Grid1" and s =
                      // "Columns[3].Title". The next step cuts s down to "Columns[3]".
                      s = DelphiUnit.Copy(s,AnsiPos(".",s)+1, int.MaxValue);
                      v = false;
                      // With a "Properties." prefix, that segment is removed, and the collection
                      // is then looked up on the component's Properties object instead of on the
                      // component itself.
                      if (AnsiPos("Properties.",s) != 1) s = DelphiUnit.Copy(s,1, AnsiPos(".",s)-1);
                      else {
                          v = true;
                          DelphiUnit.Delete(ref s,1,DelphiUnit.Pos(".",s));
                          s = DelphiUnit.Copy(s,1, DelphiUnit.Pos(".",s)-1);
                      }
                      // k is the number inside the brackets, 3 in the example, and s becomes the
                      // bare property name "Columns".
                      k = StrToInt(DelphiUnit.Copy(s,AnsiPos("[",s)+1, (s?.Length ?? 0)-AnsiPos("[",s)-1));
                      s = DelphiUnit.Copy(s,1, AnsiPos("[",s)-1);
                      object o;
                      if (!v) {
                        o = TComponentHelper.FindComponent(TComponentHelper.get_Owner(this),p); props = new TsiPropInfoList(o, (TTypeKinds)261886);
                      }
                      else {
                          o = TComponentHelper.FindComponent(TComponentHelper.get_Owner(this),p);
                          o = Unit.siGetObjectProp(o,TypInfo.Unit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(o)),"Properties"));
                          props = new TsiPropInfoList(o,(TTypeKinds)261886);
                      }
                      try {
                        for (j=0; j <= props.Count-1; ++j)
                            if (DelphiUnit.CompareStr(props[j].Name,s) == 0 && (Unit.siGetObjectProp(o,props[j]) is TCollection) )
                            {
                              // An index at or past the collection's Count means the item is gone.
                              // For example, with k = 3 and a collection of 3 items, the row is
                              // moved to FTmpStrings.
                              if (k >= ((Unit.siGetObjectProp(o,props[j]) as TCollection)).Count)
                                {
                                  FTmpStrings.Add(AStrings.get_Strings(i));
                                  AStrings.Delete(i); --i;
                                }
                              break;
                            }
                      } finally {
                        props.Free();
                      }
                    }
                }
            } else {
              // For captions, hints, fonts and charsets, row 0 is the owner's own entry, so the
              // scan starts at 1. It drops back to 0 when the owner lacks the matching property.
              if ((byte)(Propty)<2 || Propty == TStringsType.stFonts || Propty == TStringsType.stCharSets) j = 1; else j = 0;
              if (j == 1) switch (Propty) {
                case TStringsType.stCaptions:
                  if (!ObjectHasProperty(TComponentHelper.get_Owner(this) ,"Caption","", (TTypeKinds)(int)(uint)DelphiUnit.SetExpand((ulong)(uint)Unit.tkStrings, 4, 0, 4, 0))) --j;
                  break;
                case TStringsType.stHints:
                  if (!ObjectHasProperty(TComponentHelper.get_Owner(this) ,"Hint","", (TTypeKinds)(int)(uint)DelphiUnit.SetExpand((ulong)(uint)Unit.tkStrings, 4, 0, 4, 0))) --j;
                  break;
                case TStringsType.stFonts:
                case TStringsType.stCharSets:
                  if (!ObjectHasProperty(TComponentHelper.get_Owner(this) ,"Font","TFont", (TTypeKinds)(1 << (int)TTypeKind.tkClass))) --j;
                  break;
              }//case
              AOwner = TComponentHelper.get_Owner(this);
              // j moves forward only when a row is kept. A deleted row lets the next one shift
              // into index j.
              while (j <= AStrings.Count-1) {
                switch (Propty) {
                  case TStringsType.stMultiLines:
                  case TStringsType.stOtherStrings:
                  case TStringsType.stCollections:
                  case TStringsType.stListView_TreeView_Items:
                      // These types key rows as "Component.Property", so only the part before the
                      // first '.' is checked. A row is kept when that part is the owner's class
                      // name or an existing component.
                      s = DelphiUnit.Copy(AStrings.get_Strings(j),1, AnsiPos(DelphiUnit.Chr((char)FLangDelim),AStrings.get_Strings(j))-1);
                      s = DelphiUnit.Copy(s,1, AnsiPos(".",s)-1);
                      if (DelphiUnit.CompareStr(TObjectHelper.ClassName(DelphiUnit.as_TObject(AOwner)),s) == 0 || TComponentHelper.FindComponent(AOwner,s) != null) break;
                      FTmpStrings.Add(AStrings.get_Strings(j));
                      AStrings.Delete(j);
                      continue;
                  // Other types use the whole key as the component name, and a row is moved to
                  // FTmpStrings when no component has that name.
                  default: if (TComponentHelper.FindComponent(AOwner,DelphiUnit.Copy(AStrings.get_Strings(j),1, AnsiPos(DelphiUnit.Chr((char)FLangDelim),AStrings.get_Strings(j))-1)) == null){
                            FTmpStrings.Add(AStrings.get_Strings(j));
                            AStrings.Delete(j);
                            continue;
                          }
                      break;
                } //case
                TComponent oo = (TComponentHelper.FindComponent(AOwner,DelphiUnit.Copy(AStrings.get_Strings(j),1, AnsiPos(DelphiUnit.Chr((char)FLangDelim),AStrings.get_Strings(j))-1)));
                // For captions and hints, unless actions are overridden, a row is deleted without
                // a copy in FTmpStrings when the component has an assigned Action. This applies to
                // a TControl's Action or to any published Action property holding a component.
                if ((byte)Propty < 2 /*is a caption or Hint*/ && !FOverrideActionsValues)
                  if (oo is TControl && (object)((oo as TControl)).Action != null || TypInfo.Unit.GetPropInfo(TObjectHelper.ClassInfo(DelphiUnit.as_TObject(oo)),"Action") != null && Unit.siGetObjectProp(oo,TypInfo.Unit.GetPropInfo(TObjectHelper.ClassInfo(DelphiUnit.as_TObject(oo)),"Action")) is TComponent) {
                    AStrings.Delete(j);
                    continue;
                  }
                ++j;
              }
            }
            }
        }

        /// <summary>
        /// Returns the published TStrings property named after the type, or null when this object
        /// has no such property.
        /// </summary>
        public virtual TStrings GetPropListByType(TStringsType PropType) {
            TsiPropInfoList props; TStrings s;
            // Copying from character 3 drops the two-letter prefix of the enum name. For example,
            // stCaptions becomes "Captions".
            string oo = DelphiUnit.Copy(TypInfo.Unit.GetEnumName(typeof(TStringsType),(sbyte)(byte)(PropType)), 3, int.MaxValue);
            props = new TsiPropInfoList(this, (TTypeKinds)261886);
            try {
              s = null;
              if (props.Find(oo) != null) s = Unit.siGetObjectProp(this,props.Find(oo)) as TStrings;
            } finally {
              props.Free();
            }
            return s;
        }

        /// <summary>
        /// Looks for a type name that matches AName ignoring case, so "hints" resolves to stHints
        /// and then to the Hints list. It returns null when no name matches.
        /// </summary>
        public TStrings GetPropListByName(string AName) 
        {
            TStrings result; TStringsType stringsType;
            result = null;

            // Loops over every type up to but not including stCount, stopping at the first match.
            for (stringsType = TStringsType.stCaptions ; stringsType != TStringsType.stCount ; ++stringsType)
            {
                string typeName = DelphiUnit.Copy(TypInfo.Unit.GetEnumName(typeof(TStringsType), (sbyte)(byte)stringsType), 3, int.MaxValue);
                if (CompareText(typeName, AName) == 0)
                {
                    result = GetPropListByType(stringsType);
                    break;
                }
            }
            return result;
        }

    }
}
