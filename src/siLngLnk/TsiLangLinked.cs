/*
 * Translation component that takes its dialog captions and locales from another TsiCustomLang, the
 * common container, and otherwise re-publishes the inherited lists and settings. Setting
 * CommonContainer registers for removal notice and, outside form loading, reruns Loaded. Loaded
 * then copies the container's DlgsCaptions and Locales and calls ChangeDelimOnStrs on the copies
 * with both components' LangDelim values. Notification drops the reference when the container is
 * removed, so a later Loaded no longer copies from it. In the designer both lists are emptied
 * instead of copied.
 */
namespace siLngLnk
{
    using raltaLia;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Vcl;
    using Borland.Vcl.Classes;
    using Borland.Vcl.Controls;
    using Borland.Vcl.SysUtils;

    public partial class TsiLangLinked : TsiCustomLang
    {
        /// <summary>
        /// Runs the Unit type's static constructor before TsiLangLinked is used; repeated calls
        /// have no further effect.
        /// </summary>
        static TsiLangLinked()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Ignores a value equal to the current container or equal to this component, so a
        /// component never links to itself. The container, which sits on another form or data
        /// module, is asked to tell of its removal. When the value changes outside form loading,
        /// Loaded runs again at once to copy the new container's data; during loading, the
        /// streaming system calls Loaded later.
        /// </summary>
        internal void SetCommonContainer(TsiCustomLang Value)
        {
            // A null value passes this test whenever a container is set, which unlinks the
            // component. Loaded then copies nothing and leaves the previously copied lists as they
            // were, since it copies only while a container is present.
            if (!object.Equals(FCommonContainer, Value) && !object.Equals(Value, this))
            {
                FCommonContainer = Value;
                if (Value != null) Value.FreeNotification(this);
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) Loaded();
            }
        }

        /// <summary>
        /// Runs after streaming and again on each container change outside loading. Assign replaces
        /// the lists' contents, so repeated runs do not pile up copies.
        /// </summary>
        protected internal override void Loaded()
        {
            base.Loaded();
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
            {
                // In design mode both lists are emptied whether or not a container is set, and
                // nothing is copied from it.
                DlgsCaptions.Clear();
                Locales.Clear();
            }
            else if (FCommonContainer != null)
            {
                // Copying comes first because ChangeDelimOnStrs then works on this component's own
                // lists, leaving the container's lists as they were.
                DlgsCaptions.Assign(FCommonContainer.DlgsCaptions);
                Locales.Assign(FCommonContainer.Locales);
                // Passes the container's LangDelim first and this component's LangDelim second,
                // once for each of the two copied lists.
                ChangeDelimOnStrs(FCommonContainer.LangDelim, LangDelim, DlgsCaptions);
                ChangeDelimOnStrs(FCommonContainer.LangDelim, LangDelim, Locales);
            }
        }

        /// <summary>
        /// Pairs with the FreeNotification call in SetCommonContainer: when the container is
        /// removed the reference is cleared, so this component does not keep pointing at it.
        /// Removal of any other component changes nothing here.
        /// </summary>
        protected internal override void Notification(Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            if (object.Equals(AComponent, FCommonContainer) && Operation == TOperation.opRemove) FCommonContainer = null;
        }

        /// <summary>
        /// Starts unlinked; until a container is set, Loaded at runtime copies nothing.
        /// </summary>
        public TsiLangLinked(Component AOwner) : base(AOwner)
        {
            FCommonContainer = null;
        }

        [ComVisible(false), CLSCompliant(false)]
        public partial class LinkedComponentFactory : TsiCustomLang.ClassFactory
        {
            /// <summary>
            /// Registers the single factory instance in linkedComponentSingleton, then makes sure the
            /// component's own static setup has run.
            /// </summary>
            static LinkedComponentFactory()
            {
                linkedComponentSingleton = new TsiLangLinked.LinkedComponentFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TsiLangLinked).TypeHandle);
            }

            /// <summary>
            /// Records TsiLangLinked's type handle and the default parent so the base factory knows
            /// which class it produces.
            /// </summary>
            public LinkedComponentFactory()
            {
                FInstanceTypeHandle = typeof(TsiLangLinked).TypeHandle;
                FClassParent = TsiCustomLang.ClassFactory.DefaultParent;
            }

            /// <summary>
            /// Each call returns a new TsiLangLinked owned by AOwner, starting with no common
            /// container.
            /// </summary>
            public override object CreateComponent(Component AOwner) => new TsiLangLinked(AOwner);
        }

        /// <summary>
        /// DlgsCaptions and Locales forward to the base lists, which Loaded overwrites from the
        /// container. While a container is set, changes made to them are replaced on the next
        /// Loaded run.
        /// </summary>
        [Browsable(true)]
        public TStrings DlgsCaptions
        {
            get { return base.DlgsCaptions; }
            set { base.DlgsCaptions = value; }
        }

        /// <summary>
        /// Forwards the base decision on whether DlgsCaptions is streamed; each stored_ method
        /// below does the same for its own property.
        /// </summary>
        public bool stored_DlgsCaptions() => base.stored_DlgsCaptions();

        [Browsable(true)]
        public TStrings Locales
        {
            get { return base.Locales; }
            set { base.Locales = value; }
        }

        public bool stored_Locales() => base.stored_Locales();

        [Browsable(true)]
        public TStrings Captions
        {
            get { return base.Captions; }
            set { base.Captions = value; }
        }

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
        public TStrings OtherStrings
        {
            get { return base.OtherStrings; }
            set { base.OtherStrings = value; }
        }

        public bool stored_OtherStrings() => base.stored_OtherStrings();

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

        [DefaultValue(1), Browsable(true)]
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
        /// Synchronized locks the instance for the call, so handler reads and writes do not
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

        [Browsable(true), DefaultValue((short)0)]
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

        /// <summary>
        /// The setter goes through SetCommonContainer rather than the field, so self-links and
        /// repeated values are ignored and the notification and reload steps run.
        /// </summary>
        [Browsable(true)]
        public TsiCustomLang CommonContainer
        {
            get { return FCommonContainer; }
            set { SetCommonContainer(value); }
        }

        [Browsable(true), DefaultValue((short)(-1))]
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
    }
}
