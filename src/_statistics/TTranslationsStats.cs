/*
 * Holds translation statistics for a component. It keeps a set of integer counters and name
 * strings, plus two collections: one of per-language statistics and one of translation
 * information. The constructor zeroes the counters and creates both collections, and Dispose frees
 * them once, guarded by a disposed flag. Assigning either collection property calls Assign on the
 * collection the component already owns, so the field is never rebound. Every other member
 * forwards to TComponentHelper, TPersistentHelper or TObjectHelper, passing this instance or a
 * StatsClass reference. The explicit interface members route to the same virtual methods, so an
 * override takes effect whichever way it is called.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Variants;

namespace _statistics
{
    public partial class TTranslationsStats : Component, IDisposable, IComponentHooks, ILanguageNotifier
    {
        /// <summary>
        /// The owned FLanguageStats reference is never replaced; Value is only passed to its
        /// Assign. Code holding the old reference keeps seeing the same object, and Value itself is
        /// neither stored nor freed here, so it stays the caller's to release.
        /// </summary>
        internal void SetLanguageStats([In] TLanguageStatsList Value) {
            FLanguageStats.Assign(Value);
        }
        /// <summary>
        /// Same pattern as SetLanguageStats. FTranslationInfos keeps its identity, and Value
        /// remains owned by the caller because nothing here stores or frees it.
        /// </summary>
        internal void SetTranslationInfos([In] TTranslationInfos Value) {
            FTranslationInfos.Assign(Value);
        }

        /// <summary>
        /// The helper's Create runs with the owner before any field is set. Only then are the
        /// counters zeroed, PropNames emptied and the collections built. FLangNames is not assigned
        /// here.
        /// </summary>
        public TTranslationsStats(Component AOwner) {
            TComponentHelper.Create(this, AOwner);
            FExtItems = 0;
            FLanguages = 0;
            FPartialExt = 0;
            FStdItems = 0;
            FPartialSdt = 0;
            FProperties = 0;
            FTranslatedExt = 0;
            FTranslatedStd = 0;
            FPropNames = "";
            FEmptyStd = 0;
            FEmptyExt = 0;
            // Both collections are created here and owned by this instance. The collection setters
            // call Assign on them and Dispose frees them, so neither may be replaced or set to
            // null elsewhere.
            FTranslationInfos = new TTranslationInfos();
            FLanguageStats = new TLanguageStatsList();
        }
        /// <summary>
        /// A second call does nothing because of Disposed_. The owned collections are freed before
        /// base.Dispose runs, and the flag is set only after base.Dispose returns.
        /// </summary>
        public virtual void Dispose() {
            if (!Disposed_) {
                FTranslationInfos.Free();
                FLanguageStats.Free();
                base.Dispose();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// A plain field-backed value with no range check. Its DefaultValue of 0 matches the zero
        /// the constructor assigns, so a fresh instance reports this property as holding its
        /// default.
        /// </summary>
        [DefaultValueAttribute(0), BrowsableAttribute(true)]
        public int Languages {
            get => FLanguages;
            set => FLanguages = value;
        }
        /// <summary>
        /// No DefaultValue is declared here, unlike the integer counters. The constructor does not
        /// initialise the backing field.
        /// </summary>
        [BrowsableAttribute(true)]
        public string LangNames {
            get => FLangNames;
            set => FLangNames = value;
        }
        [DefaultValueAttribute(0), BrowsableAttribute(true)]
        public int Properties {
            get => FProperties;
            set => FProperties = value;
        }
        [BrowsableAttribute(true)]
        public string PropNames {
            get => FPropNames;
            set => FPropNames = value;
        }
        /// <summary>
        /// The standard-item counters StdItems, EmptyStd, TranslatedStd and PartialSdt are
        /// independent fields. The setters store any integer unchecked, so nothing here keeps them
        /// consistent with one another.
        /// </summary>
        [DefaultValueAttribute(0), BrowsableAttribute(true)]
        public int StdItems {
            get => FStdItems;
            set => FStdItems = value;
        }
        [DefaultValueAttribute(0), BrowsableAttribute(true)]
        public int EmptyStd {
            get => FEmptyStd;
            set => FEmptyStd = value;
        }
        [DefaultValueAttribute(0), BrowsableAttribute(true)]
        public int TranslatedStd {
            get => FTranslatedStd;
            set => FTranslatedStd = value;
        }
        [DefaultValueAttribute(0), BrowsableAttribute(true)]
        public int PartialSdt {
            get => FPartialSdt;
            set => FPartialSdt = value;
        }
        /// <summary>
        /// The extended-item counters follow the same rule as the standard ones: each setter stores
        /// its value as given, with no validation and no link to the other counters.
        /// </summary>
        [DefaultValueAttribute(0), BrowsableAttribute(true)]
        public int ExtItems {
            get => FExtItems;
            set => FExtItems = value;
        }
        [DefaultValueAttribute(0), BrowsableAttribute(true)]
        public int TranslatedExt {
            get => FTranslatedExt;
            set => FTranslatedExt = value;
        }
        [BrowsableAttribute(true), DefaultValueAttribute(0)]
        public int PartialExt {
            get => FPartialExt;
            set => FPartialExt = value;
        }
        [DefaultValueAttribute(0), BrowsableAttribute(true)]
        public int EmptyExt {
            get => FEmptyExt;
            set => FEmptyExt = value;
        }
        /// <summary>
        /// Reading returns the owned list itself. Writing goes through SetLanguageStats, so
        /// assigning a list copies through Assign instead of swapping the instance the getter
        /// returns.
        /// </summary>
        [BrowsableAttribute(true)]
        public TLanguageStatsList LanguageStats {
            get => FLanguageStats;
            [param: In]
            set {
                SetLanguageStats(value);
            }
        }
        /// <summary>
        /// Like LanguageStats, the getter exposes the owned instance and the setter copies into it
        /// through SetTranslationInfos.
        /// </summary>
        [BrowsableAttribute(true)]
        public TTranslationInfos TranslationInfos {
            get => FTranslationInfos;
            [param: In]
            set {
                SetTranslationInfos(value);
            }
        }

        [return: TComponentName()]
        protected internal string GetName() => TComponentHelper.GetName(this);
        /// <summary>
        /// An accessor-style method that reads the name through the helper via GetName. set_Name
        /// and the interface SetName all end in the virtual SetName, so one override covers every
        /// route.
        /// </summary>
        [SpecialName][return: TComponentName()]
        public string get_Name() => GetName();
        protected internal virtual void SetName([In][TComponentName()] string NewName) {
            TComponentHelper.SetName(this, NewName);
        }
        /// <summary>
        /// The explicit interface implementation calls the virtual SetName, so a derived override
        /// is used even when the call arrives through IComponentHooks.
        /// </summary>
        void IComponentHooks.SetName(string NewName) {
            this.SetName(NewName);
        }
        [SpecialName]
        public void set_Name([In][TComponentName()] string NewName) {
            SetName(NewName);
        }
        /// <summary>
        /// Reports, through the helper, whether the name should be stored when the component is
        /// persisted.
        /// </summary>
        public bool stored_Name() {
            return TComponentHelper.stored_Name(this);
        }

        [return: Variant()]
        protected internal object GetTag() => TComponentHelper.GetTag(this);
        /// <summary>
        /// Tag has no backing field in this class. Both accessors go through GetTag and SetTag to
        /// the helper, which holds the value as a variant.
        /// </summary>
        [Variant(), BrowsableAttribute(true)]
        public object Tag {
            [return: Variant()]
            get { return GetTag(); }
            [param: Variant()]
            set {
                SetTag(value);
            }
        }
        protected internal void SetTag([Variant()] object Value) {
            TComponentHelper.SetTag(this, Value);
        }
        protected internal void ChangeName([In][TComponentName()] string NewName) {
            TComponentHelper.ChangeName(this, NewName);
        }
        protected internal virtual void DefineProperties(TFiler Filer) {
            TComponentHelper.DefineProperties(this, Filer);
        }
        /// <summary>
        /// DefineProperties is reached through ILanguageNotifier. The explicit member calls the
        /// virtual method, so overrides apply.
        /// </summary>
        void ILanguageNotifier.DefineProperties(TFiler Filer) {
            this.DefineProperties(Filer);
        }
        protected internal virtual void GetChildren(TGetChildProc Proc, Component Root) {
            TComponentHelper.GetChildren(this, Proc, Root);
        }
        void IComponentHooks.GetChildren(TGetChildProc Proc, Component Root) {
            this.GetChildren(Proc, Root);
        }
        protected internal virtual Component GetChildOwner() => TComponentHelper.GetChildOwner(this);
        Component IComponentHooks.GetChildOwner() {
            return this.GetChildOwner();
        }
        protected internal virtual Component GetChildParent() => TComponentHelper.GetChildParent(this);
        Component IComponentHooks.GetChildParent() {
            return this.GetChildParent();
        }
        /// <summary>
        /// The owner is returned as a MarshalByRefObject, and ILanguageNotifier's GetOwner forwards
        /// here.
        /// </summary>
        protected internal virtual MarshalByRefObject GetOwner() => TComponentHelper.GetOwner(this);
        MarshalByRefObject ILanguageNotifier.GetOwner() {
            return this.GetOwner();
        }
        protected internal TComponentSite GetSiteObject() => TComponentHelper.GetSiteObject(this);
        /// <summary>
        /// The parameters (Object, EventArgs) match the EventHandler shape, so this method can be
        /// attached to a disposed event and hands the sender on to the helper.
        /// </summary>
        protected internal void HandleDisposed(Object Sender, EventArgs Args) {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }
        protected internal virtual void Loaded() {
            TComponentHelper.Loaded(this);
        }
        void IComponentHooks.Loaded() {
            this.Loaded();
        }
        protected internal virtual void Notification(Component AComponent, TOperation Operation) {
            TComponentHelper.Notification(this, AComponent, Operation);
        }
        void IComponentHooks.Notification(Component AComponent, TOperation Operation) {
            this.Notification(AComponent, Operation);
        }
        protected internal virtual void PaletteCreated() {
            TComponentHelper.PaletteCreated(this);
        }
        void IComponentHooks.PaletteCreated() {
            this.PaletteCreated();
        }
        protected internal virtual void ReadState(TReader Reader) {
            TComponentHelper.ReadState(this, Reader);
        }
        void IComponentHooks.ReadState(TReader Reader) {
            this.ReadState(Reader);
        }
        protected internal void SetAncestor(bool Value) {
            TComponentHelper.SetAncestor(this, Value);
        }
        /// <summary>
        /// SetChildren defaults to true when the caller omits it, and it is passed on unchanged.
        /// </summary>
        protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren) {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }
        protected internal void SetInline(bool Value) {
            TComponentHelper.SetInline(this, Value);
        }
        protected internal void SetDesignInstance(bool Value) {
            TComponentHelper.SetDesignInstance(this, Value);
        }
        protected internal virtual void SetChildOrder(Component Child, int Order) {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }
        void IComponentHooks.SetChildOrder(Component Child, int Order) {
            this.SetChildOrder(Child, Order);
        }
        protected internal virtual void Updating() {
            TComponentHelper.Updating(this);
        }
        void IComponentHooks.Updating() {
            this.Updating();
        }
        protected internal virtual void Updated() {
            TComponentHelper.Updated(this);
        }
        void IComponentHooks.Updated() {
            this.Updated();
        }
        protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName) {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }
        void IComponentHooks.ValidateRename(Component AComponent, string CurName, string NewName) {
            this.ValidateRename(AComponent, CurName, NewName);
        }
        protected internal virtual void ValidateContainer(Component AComponent) {
            TComponentHelper.ValidateContainer(this, AComponent);
        }
        void IComponentHooks.ValidateContainer(Component AComponent) {
            this.ValidateContainer(AComponent);
        }
        protected internal virtual void ValidateInsert(Component AComponent) {
            TComponentHelper.ValidateInsert(this, AComponent);
        }
        void IComponentHooks.ValidateInsert(Component AComponent) {
            this.ValidateInsert(AComponent);
        }
        protected internal virtual void WriteState(TWriter Writer) {
            TComponentHelper.WriteState(this, Writer);
        }
        void IComponentHooks.WriteState(TWriter Writer) {
            this.WriteState(Writer);
        }
        public void DestroyComponents() {
            TComponentHelper.DestroyComponents(this);
        }
        public void Destroying() {
            TComponentHelper.Destroying(this);
        }
        /// <summary>
        /// Both action methods are virtual, so a subclass can handle an action before or instead of
        /// the helper.
        /// </summary>
        public virtual bool ExecuteAction(TBasicAction Action) => TComponentHelper.ExecuteAction(this, Action);
        public Component FindComponent([In] string AName) => TComponentHelper.FindComponent(this, AName);
        public void FreeNotification(Component AComponent) {
            TComponentHelper.FreeNotification(this, AComponent);
        }
        public void RemoveFreeNotification(Component AComponent) {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }
        public virtual Component GetParentComponent() => TComponentHelper.GetParentComponent(this);
        public virtual string GetNamePath() => TComponentHelper.GetNamePath(this);
        public virtual bool HasParent() => TComponentHelper.HasParent(this);
        public void InsertComponent(Component AComponent) {
            TComponentHelper.InsertComponent(this, AComponent);
        }
        public void RemoveComponent(Component AComponent) {
            TComponentHelper.RemoveComponent(this, AComponent);
        }
        public virtual void SetParentComponent(Component Value) {
            TComponentHelper.SetParentComponent(this, Value);
        }
        public void SetSubComponent(bool IsSubComponent) {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }
        public virtual bool UpdateAction(TBasicAction Action) => TComponentHelper.UpdateAction(this, Action);
        public bool IsImplementorOf([In] Object I) => TComponentHelper.IsImplementorOf(this, I);
        public bool ReferenceInterface([In] Object I, TOperation Operation) => TComponentHelper.ReferenceInterface(this, I, Operation);
        /// <summary>
        /// These two static methods act on the Instance they are given, not on this, and can be
        /// used for any Component.
        /// </summary>
        public static void ChangeComponentName(Component Instance, [In] string NewName) {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }
        public static void SetComponentParent(Component Instance, Component Parent) {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }
        /// <summary>
        /// AssignTo is virtual and also reachable through ILanguageNotifier, so an override sees
        /// both routes. Assign forwards the source to TPersistentHelper unchanged.
        /// </summary>
        protected internal virtual void AssignTo(MarshalByRefObject Dest) {
            TPersistentHelper.AssignTo(this, Dest);
        }
        void ILanguageNotifier.AssignTo(MarshalByRefObject Dest) {
            this.AssignTo(Dest);
        }
        public virtual void Assign(MarshalByRefObject Source) {
            TPersistentHelper.Assign(this, Source);
        }
        public virtual IDesignerNotify GetRootDesigner() => TPersistentHelper.GetRootDesigner(this);
        /// <summary>
        /// Free forwards to TObjectHelper. It is separate from Dispose, which frees the owned
        /// collections itself.
        /// </summary>
        public void Free() {
            TObjectHelper.Free(this);
        }
        [return: TAliasType(typeof(Borland.Delphi.System.TClass))]
        public Borland.Delphi.System.ClassReference ClassType() => TObjectHelper.ClassType(this);
        /// <summary>
        /// These class-level queries are static and take a StatsClass as Self rather than an
        /// instance, so they work without creating a component.
        /// </summary>
        public static string ClassName(StatsClass Self) => TObjectHelper.ClassName(Self);
        public static bool ClassNameIs(StatsClass Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);
        [return: TAliasType(typeof(Borland.Delphi.System.TClass))]
        public static Borland.Delphi.System.ClassReference ClassParent(StatsClass Self) => TObjectHelper.ClassParent(Self);
        public static System.Type ClassInfo(StatsClass Self) => TObjectHelper.ClassInfo(Self);
        public static bool InheritsFrom(StatsClass Self, Borland.Delphi.System.ClassReference AClass) => TObjectHelper.InheritsFrom(Self, AClass);
        public static System.Reflection.MemberInfo MethodAddress(StatsClass Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);
        public static string MethodName(StatsClass Self, System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
        public Object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
        public void Dispatch(ref Object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Before this type's own static state is used, the type constructor of Unit is forced to
        /// run.
        /// </summary>
        static TTranslationsStats() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        [ComVisible(false), CLSCompliant(false)]
        public partial class StatsClass : Borland.Delphi.System.ClassReference
        {
            /// <summary>
            /// Each StatsClass records TTranslationsStats' type handle, tying the class reference
            /// to this component type.
            /// </summary>
            public StatsClass() => FInstanceTypeHandle = typeof(TTranslationsStats).TypeHandle;
            /// <summary>
            /// The prototype is created first, then TTranslationsStats' static constructor is run,
            /// so Unit's initialisation also happens by the time this class is ready.
            /// </summary>
            static StatsClass() {
                statsPrototype = new TTranslationsStats.StatsClass();
                RuntimeHelpers.RunClassConstructor(typeof(TTranslationsStats).TypeHandle);
            }
            /// <summary>
            /// Creates a new component with the given owner, which goes through the full
            /// constructor and its helper registration.
            /// </summary>
            public virtual Object CreateInstance(Component AOwner) => new TTranslationsStats(AOwner);
            /// <summary>
            /// Forwards the register flag and both IDs to the helper as given.
            /// </summary>
            protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID) {
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }
    }
}
