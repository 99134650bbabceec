/*
 * Republishes a TsiCustomLang's translation settings under the TsiLang type. Each member is
 * redeclared with new and forwards straight to the matching base member, and this class keeps no
 * state of its own. The string-list properties appear as get_, set_ and stored_ methods. The
 * scalar settings are properties carrying Browsable and DefaultValue attributes. The
 * change-language event and its accessors are synchronized per instance, and LangClass is a
 * factory that builds TsiLang instances.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;

namespace raltaLia
{
    public partial class TsiLang : TsiCustomLang
    {
        /// <summary>
        /// These methods hide the base accessors. Reads and writes still pass through
        /// base.Captions, so any logic in the base property setter keeps running.
        /// </summary>
        [SpecialName]
        public new TStrings get_Captions() => base.Captions;
        [SpecialName]
        public new void set_Captions(TStrings Value) {
            base.Captions = Value;
        }
        /// <summary>
        /// The stored_ predicates decide through the base class whether the matching list is
        /// written when the component is saved. The same applies to every list below.
        /// </summary>
        public bool stored_Captions() {
            return base.stored_Captions();
        }
        [SpecialName]
        public new TStrings get_Hints() => base.Hints;
        [SpecialName]
        public new void set_Hints(TStrings Value) {
            base.Hints = Value;
        }
        public bool stored_Hints() {
            return base.stored_Hints();
        }
        [SpecialName]
        public new TStrings get_DisplayLabels() => base.DisplayLabels;
        [SpecialName]
        public new void set_DisplayLabels(TStrings Value) { base.DisplayLabels = Value; }
        public bool stored_DisplayLabels() {
            return base.stored_DisplayLabels();
        }
        [SpecialName]
        public new TStrings get_Strings() => base.Strings;
        [SpecialName]
        public new void set_Strings(TStrings Value) {
            base.Strings = Value;
        }
        public bool stored_Strings() {
            return base.stored_Strings();
        }
        /// <summary>
        /// Fonts, MultiLines, DlgsCaptions, OtherStrings, Locales, CharSets and Collections follow
        /// the same hide-and-forward pattern, with no checks added here.
        /// </summary>
        [SpecialName]
        public new TStrings get_Fonts() => base.Fonts;
        [SpecialName]
        public new void set_Fonts(TStrings Value) {
            base.Fonts = Value;
        }
        public bool stored_Fonts() {
            return base.stored_Fonts();
        }
        [SpecialName]
        public new TStrings get_MultiLines() => base.MultiLines;
        [SpecialName]
        public new void set_MultiLines(TStrings Value) {
            base.MultiLines = Value;
        }
        public bool stored_MultiLines() {
            return base.stored_MultiLines();
        }
        [SpecialName]
        public new TStrings get_DlgsCaptions() => base.DlgsCaptions;
        [SpecialName]
        public new void set_DlgsCaptions(TStrings Value) {
            base.DlgsCaptions = Value;
        }
        public bool stored_DlgsCaptions() {
            return base.stored_DlgsCaptions();
        }
        [SpecialName]
        public new TStrings get_OtherStrings() => base.OtherStrings;
        [SpecialName]
        public new void set_OtherStrings(TStrings Value) {
            base.OtherStrings = Value;
        }
        public bool stored_OtherStrings() {
            return base.stored_OtherStrings();
        }
        [SpecialName]
        public new TStrings get_Locales() => base.Locales;
        [SpecialName]
        public new void set_Locales(TStrings Value) {
            base.Locales = Value;
        }
        public bool stored_Locales() {
            return base.stored_Locales();
        }
        [SpecialName]
        public new TStrings get_CharSets() => base.CharSets;
        [SpecialName]
        public new void set_CharSets(TStrings Value) {
            base.CharSets = Value;
        }
        public bool stored_CharSets() {
            return base.stored_CharSets();
        }
        [SpecialName]
        public new TStrings get_Collections() => base.Collections;
        [SpecialName]
        public new void set_Collections(TStrings Value) {
            base.Collections = Value;
        }
        public bool stored_Collections() {
            return base.stored_Collections();
        }
        /// <summary>
        /// The DefaultValue of 1 is only metadata. The real starting value and any range limits on
        /// the language count come from the base property.
        /// </summary>
        [BrowsableAttribute(true), DefaultValueAttribute(1)]
        public new int NumOfLanguages {
            get => base.NumOfLanguages;
            set => base.NumOfLanguages = value;
        }

        /// <summary>
        /// The active language uses the same forwarding, and its declared default is also 1.
        /// Whether it must stay within NumOfLanguages is decided by the base setter, not here.
        /// </summary>
        [DefaultValueAttribute(1), BrowsableAttribute(true)]
        public new int ActiveLanguage {
            get => base.ActiveLanguage;
            set => base.ActiveLanguage = value;
        }
        [BrowsableAttribute(true), DefaultValueAttribute((short)0)]
        public new bool ChangeLocales {
            get { return base.ChangeLocales; }
            [param: In]
            set {
                base.ChangeLocales = value;
            }
        }
        [BrowsableAttribute(true)]
        public new TsiLangDispatcher LangDispatcher {
            get => base.LangDispatcher;
            [param: In]
            set {
                base.LangDispatcher = value;
            }
        }
        /// <summary>
        /// Synchronized on an instance method locks the instance itself. These accessors and the
        /// event's add and remove therefore never run at the same time on one object.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnChangeLanguage() => base.get_OnChangeLanguage();
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnChangeLanguage(TNotifyEvent Value) { base.set_OnChangeLanguage(Value); }
        /// <summary>
        /// Subscribing or unsubscribing edits the base event directly, so handlers added through
        /// either the base or this type share one list.
        /// </summary>
        public new event TNotifyEvent OnChangeLanguage {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnChangeLanguage += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnChangeLanguage -= value;
            }
        }
        /// <summary>
        /// A byte forwarded unchanged to the base class, with a declared default of 9.
        /// </summary>
        [BrowsableAttribute(true), DefaultValueAttribute((short)9)]
        public new byte LangDelim {
            get => base.LangDelim;
            set => base.LangDelim = value;
        }
        [SpecialName]
        public new TStrings get_DoNotTranslate() => base.DoNotTranslate;
        [SpecialName]
        public new void set_DoNotTranslate(TStrings Value) {
            base.DoNotTranslate = Value;
        }
        public bool stored_DoNotTranslate() {
            return base.stored_DoNotTranslate();
        }
        [BrowsableAttribute(true)]
        public new TStrings LangNames {
            get => base.LangNames;
            [param: In]
            set {
                base.LangNames = value;
            }
        }
        [BrowsableAttribute(true)]
        public new string Language {
            get => base.Language;
            [param: In]
            set {
                base.Language = value;
            }
        }
        [DefaultValueAttribute((short)0), BrowsableAttribute(true)]
        public new TTranslateType TranslateType {
            get => base.TranslateType;
            set => base.TranslateType = value;
        }
        /// <summary>
        /// Options and NeedAllDlgs use the same forwarding, with getters and setters passed
        /// straight through to base.
        /// </summary>
        [BrowsableAttribute(true), DefaultValueAttribute((short)0)]
        public new TsiLangOptions Options {
            get { return base.Options; }
            [param: In]
            set {
                base.Options = value;
            }
        }
        [BrowsableAttribute(true), DefaultValueAttribute((short)0)]
        public new bool NeedAllDlgs {
            get { return base.NeedAllDlgs; }
            [param: In]
            set {
                base.NeedAllDlgs = value;
            }
        }
        /// <summary>
        /// The declared default is -1 and is passed to the designer as a short. The cursor value
        /// itself is held by the base class.
        /// </summary>
        [DefaultValueAttribute((short)(-1)), BrowsableAttribute(true)]
        public new TCursor ChangingCursor {
            get => base.ChangingCursor;
            set => base.ChangingCursor = value;
        }
        [SpecialName]
        public new TStrings get_ExcludedProperties() => base.ExcludedProperties;
        [SpecialName]
        public new void set_ExcludedProperties(TStrings Value) {
            base.ExcludedProperties = Value;
        }
        public bool stored_ExcludedProperties() {
            return base.stored_ExcludedProperties();
        }
        /// <summary>
        /// Only forwards the flag. Whether translation errors are raised or ignored is decided by
        /// the base class.
        /// </summary>
        [DefaultValueAttribute((short)0), BrowsableAttribute(true)]
        public new bool DoRaiseExceptions {
            get => base.DoRaiseExceptions;
            set => base.DoRaiseExceptions = value;
        }
        /// <summary>
        /// The extended items use the same accessor pattern as the string lists, with a stored_
        /// predicate taken from the base class.
        /// </summary>
        [SpecialName]
        public new TsiExtendedItems get_ExtendedTranslations() => base.ExtendedTranslations;
        [SpecialName]
        public new void set_ExtendedTranslations([In] TsiExtendedItems Value) {
            base.ExtendedTranslations = Value;
        }
        public bool stored_ExtendedTranslations() {
            return base.stored_ExtendedTranslations();
        }

        /// <summary>
        /// Forces the type constructor of Unit to run before this type is first used.
        /// </summary>
        static TsiLang() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        /// <summary>
        /// All construction happens in TsiCustomLang's constructor, and nothing is added here.
        /// </summary>
        public TsiLang(Component AOwner) : base(AOwner) { }

        [CLSCompliant(false), ComVisible(false)]
        public partial class LangClass : TsiCustomLang.ClassFactory
        {
            /// <summary>
            /// Each factory records TsiLang's type handle and takes its parent reference from the
            /// base factory's DefaultParent.
            /// </summary>
            public LangClass() {
                FInstanceTypeHandle = typeof(TsiLang).TypeHandle;
                FClassParent = TsiCustomLang.ClassFactory.DefaultParent;
            }
            /// <summary>
            /// The prototype factory is created before TsiLang's static constructor runs, so Unit
            /// is also initialised by the time this factory is in use.
            /// </summary>
            static LangClass() {
                langPrototype = new TsiLang.LangClass();
                RuntimeHelpers.RunClassConstructor(typeof(TsiLang).TypeHandle);
            }
            /// <summary>
            /// Overrides the base factory, so components created through this class reference are
            /// TsiLang objects rather than the base type.
            /// </summary>
            public override Object CreateComponent(Component AOwner) => new TsiLang(AOwner);
        }
    }
}
