/*
 * Declares the fields, published properties and class references of the raltaLia components.
 * TsiCustomLang keeps its translation lists and settings in internal fields. Most properties read
 * the field and write through a Set method, while ChangingCursor, TranslateType,
 * DoRaiseExceptions, UseInheritedData, TranslateExtendedFirst, OverrideActionsValues and
 * FontsInfoHolder store the value with no further step. Its component plumbing forwards to
 * TComponentHelper, TPersistentHelper and TObjectHelper, and explicit IComponentHooks and
 * ILanguageNotifier members send the helpers' calls back into the overridable methods.
 * StringsCollectionItemFactory, ExtendedItemFactory, LanguageErrorFactory, PropInfoListFactory and
 * LabelFactory each name their instance type through FInstanceTypeHandle, and each has a static
 * constructor that creates the shared instance and runs the target class's own class constructor.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;

namespace raltaLia
{
    /// <summary>
    /// Raised after a component has been linked to the dispatcher (and has loaded the dispatcher's
    /// file), with the linked component.
    /// </summary>
    public delegate void TLinkToDispatcherEvent(object Sender, TsiCustomLang AComponent);

    /// <summary>
    /// State shared by ReadOurStrProps and IndexOfStoredText while the stored translation data is
    /// read: the stream's lines, the section names (plain and "_Unicode"), the current line, and
    /// whether a Unicode section was met.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct TReadPropsFrame
    {
        public TStrings Lst;
        public TStrings STList;
        public TStrings STList_U;
        public int I;
        public bool UnicodeDFM;
    }

    /// <summary>
    /// The declaration part of TsiCustomLang: its fields, the published properties and events
    /// (each reads its field and writes through its Set method), the stored_ tests, and the
    /// TComponent/TObject plumbing the helper calls back into.
    /// </summary>
    public partial class TsiCustomLang : Component, IDisposable, IComponentHooks, ILanguageNotifier
    {
        // The twelve property lists; FSystem holds the Locales, FOthers the OtherStrings.
        internal TStrings FCaptions;
        /// <summary>
        /// Each list here matches an IniNames section: Captions, Hints, DisplayLabels, Strings,
        /// Fonts, MultiLines, DlgsCaptions, OtherStrings, Locales, CharSets and Collections.
        /// </summary>
        internal TStrings FHints;
        internal TStrings FDisplayLabels;
        /// <summary>
        /// The Strings list, keyed by identifier; SStringNotFound is the message text for an
        /// identifier it lacks.
        /// </summary>
        internal TStrings FStrings;
        internal TStrings FFonts;
        internal TStrings FMultiLines;
        /// <summary>
        /// Entries are named after DelphiCaptions without the '&amp;', so how many it needs depends
        /// on FNeedAllDlgs.
        /// </summary>
        internal TStrings FDlgsCaptions;
        internal TStrings FOthers;
        /// <summary>
        /// Entries are named by LocalesNames; stored_Locales returns false, so the form stream
        /// never writes this list through the Locales property.
        /// </summary>
        internal TStrings FSystem;
        /// <summary>
        /// One charset per language, named as in CHARSETSTR with the matching value in CHARSETVALS;
        /// stored_CharSets returns false, like Locales and Collections.
        /// </summary>
        internal TStrings FCharSets;
        internal TStrings FCollections;
        // Names and lists that steer what is translated.
        internal TStrings FLangNames;
        internal TStrings FDoNotList;
        internal TStrings FExProps;
        internal TStrings FSmartProps;
        /// <summary>
        /// Class names whose properties are handled as string lists; AdditionalNames supplies its
        /// first entries.
        /// </summary>
        internal TStrings FStringsTypes;
        internal TStrings FFixedLanguages;
        // Entries DelOldNames removed, kept for RetComp to take back; created on first use.
        internal TStrings FTmpStrings;
        /// <summary>
        /// Both collections record this component in their FOwner.
        /// </summary>
        internal TsiStringsCollection FStringsColl;
        internal TsiStringsCollection FLangStringsColl;
        internal TsiExtendedItems FExtendedTranslations;
        /// <summary>
        /// The dispatcher this component is linked to; the dispatcher keeps the other side of the
        /// link in its FSIComponents list.
        /// </summary>
        internal TsiLangDispatcher FLangDispatcher;
        // 1-based active language and number of languages.
        internal int FActLang;
        /// <summary>
        /// Number of languages, and so the number of language fields after the identifier in each
        /// entry.
        /// </summary>
        internal int FNumLang;
        /// <summary>
        /// Language number used together with FUseDefaultLanguage; both are written only through
        /// their Set methods.
        /// </summary>
        internal int FDefaultLanguage;
        internal bool FUseDefaultLanguage;
        internal string FLanguage;
        /// <summary>
        /// Byte delimiter between an entry's fields, cast to char when an entry is split. With '|',
        /// "Edit1|Open|Ouvrir" holds identifier Edit1 as field 0 and language 2's text as field 2.
        /// </summary>
        internal byte FLangDelim;
        internal string FVersion;
        /// <summary>
        /// TranslateType writes this field directly, so assigning it starts no translation by
        /// itself.
        /// </summary>
        internal TTranslateType FTranslateType;
        internal TsiLangOptions FOptions;
        internal bool FNeedAllDlgs;
        /// <summary>
        /// Stored as given, with no Set method, so a new cursor takes effect only when it is next
        /// read.
        /// </summary>
        internal TCursor FChangingCursor;
        internal bool FRaiseExc;
        // ChangeLanguage applies every list when -1, else only the list of this number.
        internal int FPropForChange;
        // ChangeLocales: the Locales list is applied to the SysUtils globals only when set.
        internal bool FSysChange;
        /// <summary>
        /// Flags that suppress parts of the language-change work; each is plain state with no
        /// property of its own.
        /// </summary>
        internal bool FDontChange;
        internal bool FDontFireChanging;
        internal bool FDontHandleFonts;
        internal bool FOverrideActionsValues;
        internal bool FOnInher;
        internal bool FHandleResourceStrings;
        /// <summary>
        /// Exposed as ResourceLanguageIndex through SetResourceLanguageIndex, and stored as an
        /// unsigned 16-bit value.
        /// </summary>
        internal ushort FResourceLanguageIndex;
        internal bool FTranslateExtendedFirst;
        internal bool FUseInheritedData;
        internal bool FAutoSkipEmpties;
        /// <summary>
        /// Written only through SetStoreAsUTF8.
        /// </summary>
        internal bool FStoreAsUTF8;
        internal bool FSIBLoading;
        internal Component FFontsInfoHolder;
        internal TNotifyEvent FOnChangeLanguage;
        internal TLanguageChangingEvent FOnLanguageChanging;
        // The SysUtils locale globals as they were at creation (see the constructor).
        internal string[] MyLocales;
        // Charset of each language (0-based), built by InitCharsets.
        internal byte[] CS_Array;
        internal TFontCharset CurrentCharset;
        internal bool IgnoreRemoval;
        internal bool DoNotEmptyStream;
        internal bool UsedInCPP;
        internal bool BlockLanguageChanging;
        internal bool IsInheritedOwner;
        protected internal bool Disposed_;

        /// <summary>
        /// Setting NumOfLanguages goes through SetNumLang, so whatever that method does to the
        /// lists happens on each assignment.
        /// </summary>
        public int NumOfLanguages
        {
            get { return FNumLang; }
            set { SetNumLang(value); }
        }

        public int ActiveLanguage
        {
            get { return FActLang; }
            set { SetActLang(value); }
        }

        public TStrings LangNames
        {
            get { return FLangNames; }
            set { SetLangNames(value); }
        }

        public string Language
        {
            get { return FLanguage; }
            set { SetLanguage(value); }
        }

        public byte LangDelim
        {
            get { return FLangDelim; }
            set { SetLangDelim(value); }
        }

        public TsiLangDispatcher LangDispatcher
        {
            get { return FLangDispatcher; }
            set { SetLangDispatcher(value); }
        }

        public int DefaultLanguage
        {
            get { return FDefaultLanguage; }
            set { SetDefaultLanguage(value); }
        }

        public bool UseDefaultLanguage
        {
            get { return FUseDefaultLanguage; }
            set { SetUseDefaultLanguage(value); }
        }

        public TsiLangOptions Options
        {
            get { return FOptions; }
            set { SetOptions(value); }
        }

        public bool NeedAllDlgs
        {
            get { return FNeedAllDlgs; }
            set { SetNeedAllDlgs(value); }
        }

        public TCursor ChangingCursor
        {
            get { return FChangingCursor; }
            set { FChangingCursor = value; }
        }

        /// <summary>
        /// The property name differs from its field: ChangeLocales reads and writes FSysChange.
        /// </summary>
        public bool ChangeLocales
        {
            get { return FSysChange; }
            set { SetChangeLocales(value); }
        }

        public TTranslateType TranslateType
        {
            get { return FTranslateType; }
            set { FTranslateType = value; }
        }

        /// <summary>
        /// DoRaiseExceptions maps to FRaiseExc and is stored with no side effect.
        /// </summary>
        public bool DoRaiseExceptions
        {
            get { return FRaiseExc; }
            set { FRaiseExc = value; }
        }

        public string Version
        {
            get { return FVersion; }
            set { SetVersion(value); }
        }

        /// <summary>
        /// DoNotTranslate maps to FDoNotList; stored_DoNotTranslate lets the streaming system write
        /// it only when DoStoreDNT returns true.
        /// </summary>
        public TStrings DoNotTranslate
        {
            get { return FDoNotList; }
            set { SetDoNotList(value); }
        }

        public bool stored_DoNotTranslate()
        {
            return DoStoreDNT();
        }

        public TStrings ExcludedProperties
        {
            get { return FExProps; }
            set { SetExProps(value); }
        }

        public bool stored_ExcludedProperties()
        {
            return DoStoreExcluded();
        }

        public TStrings SmartExcludeProps
        {
            get { return FSmartProps; }
            set { SetSmartProps(value); }
        }

        public bool stored_SmartExcludeProps()
        {
            return DoStoreSmart();
        }

        public TsiExtendedItems ExtendedTranslations
        {
            get { return FExtendedTranslations; }
            set { SetExtendedTranslations(value); }
        }

        public bool stored_ExtendedTranslations()
        {
            return DoStoreExtended();
        }

        public TStrings Locales
        {
            get { return FSystem; }
            set { SetSystem(value); }
        }

        /// <summary>
        /// Always false, so Locales, CharSets and Collections are never written to the form stream
        /// through their properties.
        /// </summary>
        public bool stored_Locales()
        {
            return false;
        }

        public TStrings CharSets
        {
            get { return FCharSets; }
            set { SetCharSets(value); }
        }

        public bool stored_CharSets()
        {
            return false;
        }

        public TStrings Collections
        {
            get { return FCollections; }
            set { SetCollections(value); }
        }

        public bool stored_Collections()
        {
            return false;
        }

        /// <summary>
        /// StringsTypes and FixedLanguages have no stored_ test.
        /// </summary>
        public TStrings StringsTypes
        {
            get { return FStringsTypes; }
            set { SetStringsTypes(value); }
        }

        public TStrings FixedLanguages
        {
            get { return FFixedLanguages; }
            set { SetFixedLanguages(value); }
        }

        public bool HandleResourceStrings
        {
            get { return FHandleResourceStrings; }
            set { SetHandleResourceStrings(value); }
        }

        public ushort ResourceLanguageIndex
        {
            get { return FResourceLanguageIndex; }
            set { SetResourceLanguageIndex(value); }
        }

        public bool UseInheritedData
        {
            get { return FUseInheritedData; }
            set { FUseInheritedData = value; }
        }

        public bool TranslateExtendedFirst
        {
            get { return FTranslateExtendedFirst; }
            set { FTranslateExtendedFirst = value; }
        }

        public bool OverrideActionsValues
        {
            get { return FOverrideActionsValues; }
            set { FOverrideActionsValues = value; }
        }

        public bool AutoSkipEmpties
        {
            get { return FAutoSkipEmpties; }
            set { SetAutoSkipEmpties(value); }
        }

        public bool StoreAsUTF8
        {
            get { return FStoreAsUTF8; }
            set { SetStoreAsUTF8(value); }
        }

        /// <summary>Component whose owner form lends its font charset to the message dialogs.</summary>
        public Component FontsInfoHolder
        {
            get { return FFontsInfoHolder; }
            set { FFontsInfoHolder = value; }
        }

        public TLanguageChangingEvent OnLanguageChanging
        {
            get { return FOnLanguageChanging; }
            set { SetOnLanguageChanging(value); }
        }

        /// <summary>
        /// The SpecialName accessors work on the same field as the event. set_OnChangeLanguage
        /// replaces the whole delegate, dropping any handlers attached with +=.
        /// </summary>
        [SpecialName]
        public TNotifyEvent get_OnChangeLanguage()
        {
            return FOnChangeLanguage;
        }

        [SpecialName]
        public void set_OnChangeLanguage(TNotifyEvent Value)
        {
            FOnChangeLanguage = Value;
        }

        /// <summary>Raised by ChangeLanguage once every list has been applied.</summary>
        public event TNotifyEvent OnChangeLanguage
        {
            // Delegate.Combine on a null field returns the added handler alone; Delegate.Remove
            // drops the last matching occurrence and leaves null once none remain.
            add { FOnChangeLanguage = (TNotifyEvent)Delegate.Combine(FOnChangeLanguage, value); }
            remove { FOnChangeLanguage = (TNotifyEvent)Delegate.Remove(FOnChangeLanguage, value); }
        }

        // TComponent/TPersistent plumbing: each hook forwards to the helper; the explicit
        // interface members let the helper call back into the virtual methods.
        public string Name
        {
            // Reads go straight to the helper, while writes go through the virtual SetName so that
            // a descendant's override runs.
            get { return TComponentHelper.GetName(this); }
            set { SetName(value); }
        }

        protected internal virtual void SetName([In] [TComponentName] string NewName)
        {
            TComponentHelper.SetName(this, NewName);
        }

        void IComponentHooks.SetName(string NewName)
        {
            this.SetName(NewName);
        }

        public void FreeNotification(Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }

        void ILanguageNotifier.AssignTo(MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }

        MarshalByRefObject ILanguageNotifier.GetOwner()
        {
            return this.GetOwner();
        }

        protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }

        void IComponentHooks.GetChildren(TGetChildProc Proc, Component Root)
        {
            this.GetChildren(Proc, Root);
        }

        protected internal virtual Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }

        Component IComponentHooks.GetChildOwner()
        {
            return this.GetChildOwner();
        }

        protected internal virtual Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }

        Component IComponentHooks.GetChildParent()
        {
            return this.GetChildParent();
        }

        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }

        void IComponentHooks.PaletteCreated()
        {
            this.PaletteCreated();
        }

        protected internal virtual void ReadState(TReader Reader)
        {
            TComponentHelper.ReadState(this, Reader);
        }

        void IComponentHooks.ReadState(TReader Reader)
        {
            this.ReadState(Reader);
        }

        protected internal virtual void SetChildOrder(Component Child, int Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void IComponentHooks.SetChildOrder(Component Child, int Order)
        {
            this.SetChildOrder(Child, Order);
        }

        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }

        void IComponentHooks.Updating()
        {
            this.Updating();
        }

        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }

        void IComponentHooks.Updated()
        {
            this.Updated();
        }

        protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void IComponentHooks.ValidateRename(Component AComponent, string CurName, string NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void ValidateContainer(Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void IComponentHooks.ValidateContainer(Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void IComponentHooks.ValidateInsert(Component AComponent)
        {
            this.ValidateInsert(AComponent);
        }

        protected internal virtual void WriteState(TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }

        void IComponentHooks.WriteState(TWriter Writer)
        {
            this.WriteState(Writer);
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        /// <summary>
        /// Returns a ClassReference that stands for Delphi's TClass, as the attribute marks.
        /// </summary>
        [return: TAliasType(typeof(TClass))]
        public ClassReference ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        public partial class ClassFactory
        {
            /// <summary>The TsiCustomLang class reference the descendants' factories name as their parent.</summary>
            public static ClassFactory DefaultParent;
        }
    }

    public partial class TsiLang
    {
        public partial class LangClass
        {
            /// <summary>
            /// Shared LangClass instance kept as a static field.
            /// </summary>
            public static LangClass langPrototype;
        }
    }

    public partial class TsiLangDispatcher
    {
        // The linked TsiCustomLang components.
        internal TList FSIComponents;
        /// <summary>
        /// The dispatcher keeps its own copies of the language settings that each TsiCustomLang
        /// also holds: names, active, count and default language.
        /// </summary>
        internal TStrings FLangNames;
        internal int FActiveLanguage;
        internal int FNumOfLanguages;
        internal int FDefaultLanguage;
        internal bool FUseDefaultLanguage;
        internal string FLanguage;
        /// <summary>
        /// siIsBinaryFile counts a file as binary only when its first nine bytes read "SIB file:"
        /// in ASCII; a missing or shorter file is treated as text.
        /// </summary>
        internal string FFileName;
        internal TTestModeInfo FTestModeInfo;
        internal bool FTestMode;
        /// <summary>
        /// Test-mode switch and percentage, with the detailed settings in FTestModeInfo.
        /// </summary>
        internal int FTestPercentage;
        // Holds the binary file the linked components load from, when FileName is a SIB file.
        internal TSIBFileManager FSIBManager;
        /// <summary>
        /// Handler of type TLinkToDispatcherEvent, which receives the linked component.
        /// </summary>
        internal TLinkToDispatcherEvent FOnLinkToDispatcher;
        protected internal bool Disposed_;
    }

    public partial class TTestModeInfo
    {
        internal bool FActive;
        /// <summary>
        /// Padding character and percentage in the form siExpandStringByChars takes them. At 50,
        /// "Open" (4 chars) gets 4*50/100 = 2 pads, while a single character gets 0 because of
        /// integer division.
        /// </summary>
        internal char FPaddingChar;
        internal int FExpandCharsPercent;
        internal int FExpandWidthPercent;
        /// <summary>
        /// Kind of test mode, kept alongside the FActive switch.
        /// </summary>
        internal TTestModeKind FKind;

        public partial class TestModeInfoClass
        {
            public static TestModeInfoClass Instance;
        }
    }

    public partial class TSIBFileManager
    {
        // Owner class name of each stored component, in step with siList.
        internal TStrings Owners;
        /// <summary>
        /// Index i of siList and of Owners refer to one stored component, so every insertion or
        /// deletion must touch both lists at the same index.
        /// </summary>
        internal TList siList;
        internal TStrings FFixedLanguages;
        /// <summary>
        /// The header is kept as ANSI bytes. For siIsBinaryFile to recognise the file, what is
        /// written must begin with the ASCII text "SIB file:".
        /// </summary>
        internal AnsiString FSibHeader;
        /// <summary>
        /// Public field with no property or Set method around it.
        /// </summary>
        public string CommentsFileName;
        protected internal bool Disposed_;

        public partial class TSIBFileManagerClass
        {
            public static TSIBFileManagerClass Instance;
        }
    }

    public partial class TsiStringsCollectionItem
    {
        protected internal bool Disposed_;

        /// <summary>class of TsiStringsCollectionItem.</summary>
        [CLSCompliant(false), ComVisible(false)]
        public partial class StringsCollectionItemFactory : TCollectionItem.CollectionItemClass
        {
            public static StringsCollectionItemFactory Instance;

            /// <summary>
            /// Points the class reference at TsiStringsCollectionItem, so code that creates items
            /// through it gets that class.
            /// </summary>
            public StringsCollectionItemFactory()
            {
                FInstanceTypeHandle = typeof(TsiStringsCollectionItem).TypeHandle;
            }

            static StringsCollectionItemFactory()
            {
                // Runs once, before the first use of the factory; RunClassConstructor then makes
                // the item class's own static initialisation happen at that point instead of at
                // its first use.
                Instance = new StringsCollectionItemFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TsiStringsCollectionItem).TypeHandle);
            }

            public override object CreateInstance(TCollection Collection)
            {
                // Lets a holder of the class reference alone create an item bound to Collection.
                return new TsiStringsCollectionItem(Collection);
            }
        }
    }

    public partial class TsiStringsCollection
    {
        // The TsiCustomLang the collection caches strings for.
        internal Component FOwner;
        // 1-based language column SortByLang compares; 0 makes all items equal.
        internal int SortID;
    }

    public partial class TsiSortCollection
    {
        public partial class SortCollectionClass
        {
            public static SortCollectionClass Instance;
        }
    }

    public partial class TsiExtendedItem
    {
        /// <summary>class of TsiExtendedItem.</summary>
        [CLSCompliant(false), ComVisible(false)]
        public partial class ExtendedItemFactory : TCollectionItem.CollectionItemClass
        {
            public static ExtendedItemFactory Instance;

            /// <summary>
            /// Same pattern as StringsCollectionItemFactory, for TsiExtendedItem.
            /// </summary>
            public ExtendedItemFactory()
            {
                FInstanceTypeHandle = typeof(TsiExtendedItem).TypeHandle;
            }

            static ExtendedItemFactory()
            {
                Instance = new ExtendedItemFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TsiExtendedItem).TypeHandle);
            }

            public override object CreateInstance(TCollection Collection)
            {
                return new TsiExtendedItem(Collection);
            }
        }
    }

    public partial class TsiExtendedItems
    {
        /// <summary>
        /// The component whose extended translations this collection holds.
        /// </summary>
        internal Component FOwner;
    }

    public partial class TsiFormStorage
    {
        internal TForm FForm;
        internal bool FActive;
        internal string FSubKey;
        internal TMyHKeyType FRegRootKey;
        internal uint FRootKey;
        /// <summary>
        /// Disposal flag, as TsiCustomLang, TsiLangDispatcher, TSIBFileManager and TsiLabel each
        /// keep one.
        /// </summary>
        protected internal bool Disposed_;

        public partial class ClassFactory
        {
            public static ClassFactory formStorageSingleton;
        }
    }

    internal partial class TMessageForm
    {
        // The dialog form this helper belongs to.
        internal TForm MessageForm;

        protected internal partial class MessageFormClass
        {
            /// <summary>
            /// Shared MessageFormClass instance, kept as a static field.
            /// </summary>
            public static MessageFormClass Instance;
        }
    }

    public partial class ELanguageError
    {
        /// <summary>class of ELanguageError.</summary>
        [CLSCompliant(false), ComVisible(false)]
        public class LanguageErrorFactory : ClassReference
        {
            public static LanguageErrorFactory languageErrorSingleton;

            /// <summary>
            /// Class reference for ELanguageError; its static constructor sets up
            /// languageErrorSingleton and forces ELanguageError's class constructor to run.
            /// </summary>
            public LanguageErrorFactory()
            {
                FInstanceTypeHandle = typeof(ELanguageError).TypeHandle;
            }

            static LanguageErrorFactory()
            {
                languageErrorSingleton = new LanguageErrorFactory();
                RuntimeHelpers.RunClassConstructor(typeof(ELanguageError).TypeHandle);
            }
        }
    }

    public partial class TsiPropInfoList
    {
        /// <summary>class of TsiPropInfoList.</summary>
        [CLSCompliant(false), ComVisible(false)]
        public class PropInfoListFactory : ClassReference
        {
            public static PropInfoListFactory propInfoListSingleton;

            public PropInfoListFactory()
            {
                // Names TsiPropInfoList as the class this reference stands for.
                FInstanceTypeHandle = typeof(TsiPropInfoList).TypeHandle;
            }

            static PropInfoListFactory()
            {
                propInfoListSingleton = new PropInfoListFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TsiPropInfoList).TypeHandle);
            }
        }
    }

    public partial class TsiLabel
    {
        protected internal bool Disposed_;

        /// <summary>class of TsiLabel.</summary>
        [CLSCompliant(false), ComVisible(false)]
        public class LabelFactory : ClassReference
        {
            /// <summary>
            /// Shared LabelFactory instance, assigned by the static constructor before any other
            /// use of the class.
            /// </summary>
            public static LabelFactory labelSingleton;

            public LabelFactory()
            {
                FInstanceTypeHandle = typeof(TsiLabel).TypeHandle;
            }

            static LabelFactory()
            {
                labelSingleton = new LabelFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TsiLabel).TypeHandle);
            }
        }
    }
}
