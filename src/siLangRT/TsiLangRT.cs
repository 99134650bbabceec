/*
 * Translation component built on TsiCustomLang that can be used at runtime. It re-publishes the
 * inherited translation lists and settings as browsable properties. It also adds a storage file, a
 * storage delimiter, a load-on-create switch and runtime editor options, all held in its own
 * fields. When loading finishes with LoadOnCreate set outside design mode, Loaded reads
 * StorageFile back, choosing the binary or text reader by its extension. The three Edit methods
 * open the translation editor with flags built from RTEditorActionsOptions, and only on a true
 * result write everything back to the same StorageFile with the matching writer.
 */
namespace siLangRT
{
    using raltaLia;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using siTransEditor;
    using Borland.Vcl;
    using Borland.Vcl.Classes;
    using Borland.Vcl.Controls;
    using Borland.Vcl.SysUtils;

    public partial class TsiLangRT : TsiCustomLang
    {
        /// <summary>
        /// Forces the static constructor of the Unit type to run before any TsiLangRT member is
        /// used; RunClassConstructor has no further effect once that constructor has already run.
        /// </summary>
        static TsiLangRT()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Runs after the component's properties have been streamed in, so FStorageFile and
        /// FLoadOnCreate hold their loaded values when read here. base.Loaded runs first, so the
        /// inherited setup is complete before any translations are read from disk.
        /// </summary>
        protected internal override void Loaded()
        {
            base.Loaded();
            // All four conditions must hold to read the file: FSIBLoading is false, an owner
            // exists, LoadOnCreate is set, and csDesigning is absent, so a form open in the
            // designer never loads it. AnsiCompareText ignores case, so "data.sib" and "DATA.SIB"
            // both take the binary reader; any other extension, e.g. ".txt", goes to
            // LoadAllFromFile with true as its second argument.
            if (!FSIBLoading && TComponentHelper.get_Owner(this) != null && FLoadOnCreate && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
                if (Borland.Vcl.SysUtils.Unit.AnsiCompareText(Borland.Vcl.SysUtils.Unit.ExtractFileExt(FStorageFile), ".SIB") == 0) LoadAllFromBinaryFile(FStorageFile);
                else LoadAllFromFile(FStorageFile, true);
        }

        /// <summary>
        /// Sets defaults only for the fields this class owns; the inherited lists and settings are
        /// set up by the TsiCustomLang constructor, which runs first.
        /// </summary>
        public TsiLangRT(Component AOwner) : base(AOwner)
        {
            // Default delimiter that the Edit methods hand to SaveAllToFile or SaveExtendedToFile
            // when the file is not .SIB; the binary writer never receives it.
            FStorageDelimiter = "~!@#";
            FStorageFile = "";
            FLoadOnCreate = false;
            FRTEditorOptions = 0;
        }

        /// <summary>
        /// Opens the translation editor for the list type given in PropType, with sfSelected and
        /// sfRunTime, and returns the dialog's result. Only a true result triggers a save, so a
        /// dialog that returns false leaves StorageFile untouched.
        /// </summary>
        public bool EditProperty(TStringsType PropType)
        {
            TShowFlags showFlags = TShowFlags.sfSelected | TShowFlags.sfRunTime;
            // Each RTEditorActionsOptions bit adds its matching show flag. For example,
            // eoDisableSave plus eoSaveWorksAsClose gives sfSelected | sfRunTime | sfDisableSave |
            // sfSaveAsClose. The same three lines recur in EditAll and EditExtended, so a new
            // option must be mapped in all three.
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableLoad) != 0) showFlags |= TShowFlags.sfDisableLoad;
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableSave) != 0) showFlags |= TShowFlags.sfDisableSave;
            if ((FRTEditorOptions & TRTEditorOptions.eoSaveWorksAsClose) != 0) showFlags |= TShowFlags.sfSaveAsClose;
            bool result = siTransEditor.Unit.TransEditorDlg(this, PropType, 0, showFlags, null);
            if (result)
            {
                // Uses the same case-insensitive .SIB test as Loaded, so a file written here is
                // read back by the matching reader on the next load.
                if (Borland.Vcl.SysUtils.Unit.AnsiCompareText(Borland.Vcl.SysUtils.Unit.ExtractFileExt(FStorageFile), ".SIB") == 0) SaveAllToBinaryFile(FStorageFile);
                else SaveAllToFile(FStorageFile, FStorageDelimiter);
            }
            return result;
        }

        /// <summary>
        /// Same flow as EditProperty, but with sfFull in place of sfSelected, and stCaptions passed
        /// as the list type instead of a caller-chosen one.
        /// </summary>
        public bool EditAll()
        {
            TShowFlags showFlags = TShowFlags.sfFull | TShowFlags.sfRunTime;
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableLoad) != 0) showFlags |= TShowFlags.sfDisableLoad;
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableSave) != 0) showFlags |= TShowFlags.sfDisableSave;
            if ((FRTEditorOptions & TRTEditorOptions.eoSaveWorksAsClose) != 0) showFlags |= TShowFlags.sfSaveAsClose;
            bool result = siTransEditor.Unit.TransEditorDlg(this, TStringsType.stCaptions, 0, showFlags, null);
            if (result)
            {
                if (Borland.Vcl.SysUtils.Unit.AnsiCompareText(Borland.Vcl.SysUtils.Unit.ExtractFileExt(FStorageFile), ".SIB") == 0) SaveAllToBinaryFile(FStorageFile);
                else SaveAllToFile(FStorageFile, FStorageDelimiter);
            }
            return result;
        }

        /// <summary>
        /// Adds sfExtended to EditProperty's flags and passes stCaptions as the list type. On a
        /// true result a .SIB file is still written with SaveAllToBinaryFile, while any other
        /// extension goes to SaveExtendedToFile instead of SaveAllToFile.
        /// </summary>
        public bool EditExtended()
        {
            TShowFlags showFlags = TShowFlags.sfSelected | TShowFlags.sfRunTime | TShowFlags.sfExtended;
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableLoad) != 0) showFlags |= TShowFlags.sfDisableLoad;
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableSave) != 0) showFlags |= TShowFlags.sfDisableSave;
            if ((FRTEditorOptions & TRTEditorOptions.eoSaveWorksAsClose) != 0) showFlags |= TShowFlags.sfSaveAsClose;
            bool result = siTransEditor.Unit.TransEditorDlg(this, TStringsType.stCaptions, 0, showFlags, null);
            if (result)
            {
                if (Borland.Vcl.SysUtils.Unit.AnsiCompareText(Borland.Vcl.SysUtils.Unit.ExtractFileExt(FStorageFile), ".SIB") == 0) SaveAllToBinaryFile(FStorageFile);
                else SaveExtendedToFile(FStorageFile, FStorageDelimiter);
            }
            return result;
        }

        /// <summary>
        /// The inherited members below are only re-published: each getter and setter forwards to
        /// the base member, and Browsable(true) shows them in the property grid.
        /// </summary>
        [Browsable(true)]
        public TStrings Captions
        {
            get { return base.Captions; }
            set { base.Captions = value; }
        }

        /// <summary>
        /// Forwards the base decision on whether Captions is written when the component is
        /// streamed; each stored_ method below does the same for its own property.
        /// </summary>
        public bool stored_Captions() => base.stored_Captions();

        [Browsable(true)]
        public TStrings Hints
        {
            get { return base.Hints; }
            set { base.Hints = value; }
        }

        public bool stored_Hints() => base.stored_Hints();

        [Browsable(true)]
        public TStrings DisplayLabels
        {
            get { return base.DisplayLabels; }
            set { base.DisplayLabels = value; }
        }

        public bool stored_DisplayLabels() => base.stored_DisplayLabels();

        [Browsable(true)]
        public TStrings Strings
        {
            get { return base.Strings; }
            set { base.Strings = value; }
        }

        public bool stored_Strings() => base.stored_Strings();

        [Browsable(true)]
        public TStrings Fonts
        {
            get { return base.Fonts; }
            set { base.Fonts = value; }
        }

        public bool stored_Fonts() => base.stored_Fonts();

        [Browsable(true)]
        public TStrings MultiLines
        {
            get { return base.MultiLines; }
            set { base.MultiLines = value; }
        }

        public bool stored_MultiLines() => base.stored_MultiLines();

        [Browsable(true)]
        public TStrings DlgsCaptions
        {
            get { return base.DlgsCaptions; }
            set { base.DlgsCaptions = value; }
        }

        public bool stored_DlgsCaptions() => base.stored_DlgsCaptions();

        [Browsable(true)]
        public TStrings OtherStrings
        {
            get { return base.OtherStrings; }
            set { base.OtherStrings = value; }
        }

        public bool stored_OtherStrings() => base.stored_OtherStrings();

        [Browsable(true)]
        public TStrings Locales
        {
            get { return base.Locales; }
            set { base.Locales = value; }
        }

        public bool stored_Locales() => base.stored_Locales();

        [Browsable(true)]
        public TStrings CharSets
        {
            get { return base.CharSets; }
            set { base.CharSets = value; }
        }

        public bool stored_CharSets() => base.stored_CharSets();

        [Browsable(true)]
        public TStrings Collections
        {
            get { return base.Collections; }
            set { base.Collections = value; }
        }

        public bool stored_Collections() => base.stored_Collections();

        [Browsable(true), DefaultValue(1)]
        public int NumOfLanguages
        {
            get { return base.NumOfLanguages; }
            set { base.NumOfLanguages = value; }
        }

        [DefaultValue(1), Browsable(true)]
        public int ActiveLanguage
        {
            get { return base.ActiveLanguage; }
            set { base.ActiveLanguage = value; }
        }

        [DefaultValue((short)0), Browsable(true)]
        public bool ChangeLocales
        {
            get { return base.ChangeLocales; }
            [param: In]
            set { base.ChangeLocales = value; }
        }

        [Browsable(true)]
        public TsiLangDispatcher LangDispatcher
        {
            get { return base.LangDispatcher; }
            [param: In]
            set { base.LangDispatcher = value; }
        }

        /// <summary>
        /// Synchronized locks the instance for the call, so reading or setting the handler does not
        /// interleave across threads with the add and remove accessors below.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnChangeLanguage() => base.get_OnChangeLanguage();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnChangeLanguage(TNotifyEvent Value) => base.set_OnChangeLanguage(Value);

        public event TNotifyEvent OnChangeLanguage
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnChangeLanguage += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnChangeLanguage -= value; }
        }

        [Browsable(true), DefaultValue((short)9)]
        public byte LangDelim
        {
            get { return base.LangDelim; }
            set { base.LangDelim = value; }
        }

        [Browsable(true)]
        public TStrings DoNotTranslate
        {
            get { return base.DoNotTranslate; }
            set { base.DoNotTranslate = value; }
        }

        public bool stored_DoNotTranslate() => base.stored_DoNotTranslate();

        [Browsable(true)]
        public TStrings LangNames
        {
            get { return base.LangNames; }
            [param: In]
            set { base.LangNames = value; }
        }

        [Browsable(true)]
        public string Language
        {
            get { return base.Language; }
            [param: In]
            set { base.Language = value; }
        }

        [DefaultValue((short)0), Browsable(true)]
        public TTranslateType TranslateType
        {
            get { return base.TranslateType; }
            set { base.TranslateType = value; }
        }

        [Browsable(true), DefaultValue((short)0)]
        public TsiLangOptions Options
        {
            get { return base.Options; }
            [param: In]
            set { base.Options = value; }
        }

        [Browsable(true), DefaultValue((short)0)]
        public bool NeedAllDlgs
        {
            get { return base.NeedAllDlgs; }
            [param: In]
            set { base.NeedAllDlgs = value; }
        }

        /// <summary>
        /// LoadOnCreate, StorageFile, StorageDelimiter and RTEditorActionsOptions live in this
        /// class's own fields, not the base. Loaded and the Edit methods read them directly, so a
        /// changed value takes effect only on the next load or edit.
        /// </summary>
        [DefaultValue((short)0), Browsable(true)]
        public bool LoadOnCreate
        {
            get { return FLoadOnCreate; }
            set { FLoadOnCreate = value; }
        }

        [Browsable(true)]
        [TFileName]
        public string StorageFile
        {
            [return: TFileName]
            get { return FStorageFile; }
            [param: TFileName]
            set { FStorageFile = value; }
        }

        [Browsable(true)]
        public string StorageDelimiter
        {
            get { return FStorageDelimiter; }
            set { FStorageDelimiter = value; }
        }

        [DefaultValue((short)(-1)), Browsable(true)]
        public TCursor ChangingCursor
        {
            get { return base.ChangingCursor; }
            set { base.ChangingCursor = value; }
        }

        [Browsable(true)]
        public TStrings ExcludedProperties
        {
            get { return base.ExcludedProperties; }
            set { base.ExcludedProperties = value; }
        }

        public bool stored_ExcludedProperties() => base.stored_ExcludedProperties();

        [Browsable(true), DefaultValue((short)0)]
        public bool DoRaiseExceptions
        {
            get { return base.DoRaiseExceptions; }
            set { base.DoRaiseExceptions = value; }
        }

        [Browsable(true)]
        public TsiExtendedItems ExtendedTranslations
        {
            get { return base.ExtendedTranslations; }
            [param: In]
            set { base.ExtendedTranslations = value; }
        }

        public bool stored_ExtendedTranslations() => base.stored_ExtendedTranslations();

        /// <summary>
        /// Backed by FRTEditorOptions; the shown code reads only the eoDisableLoad, eoDisableSave
        /// and eoSaveWorksAsClose bits, and each Edit method turns them into show flags.
        /// </summary>
        [Browsable(true)]
        public TRTEditorOptions RTEditorActionsOptions
        {
            get { return FRTEditorOptions; }
            set { FRTEditorOptions = value; }
        }

        [ComVisible(false), CLSCompliant(false)]
        public partial class RuntimeComponentFactory : TsiCustomLang.ClassFactory
        {
            /// <summary>
            /// Stores the single factory instance in runtimeComponentSingleton, then forces
            /// TsiLangRT's static constructor to run.
            /// </summary>
            static RuntimeComponentFactory()
            {
                runtimeComponentSingleton = new TsiLangRT.RuntimeComponentFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TsiLangRT).TypeHandle);
            }

            /// <summary>
            /// Records TsiLangRT's type handle and the default parent so the base factory knows
            /// which class this factory produces.
            /// </summary>
            public RuntimeComponentFactory()
            {
                FInstanceTypeHandle = typeof(TsiLangRT).TypeHandle;
                FClassParent = TsiCustomLang.ClassFactory.DefaultParent;
            }

            /// <summary>
            /// Each call builds a new TsiLangRT for the given owner through the public constructor,
            /// so the field defaults set there apply.
            /// </summary>
            public override object CreateComponent(Component AOwner) => new TsiLangRT(AOwner);
        }
    }
}
