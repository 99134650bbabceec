    /*
     * Gives TMessageForm VCL-style component behaviour on .NET: most members forward to
     * TComponentHelper, TPersistentHelper or TObjectHelper with this instance, so naming,
     * ownership, streaming, notification and validation are handled in those helpers. The explicit
     * IComponentHooks and ILanguageNotifier members call back into protected virtual methods of
     * the same name, so a subclass override is reached whether a caller holds the class or the
     * interface. The nested MessageFormClass is a class reference that creates instances and
     * identifies the type for the static class-level queries. Its static constructor publishes a
     * shared Instance and then triggers TMessageForm's static constructor, which in turn runs
     * Unit's. HelpButtonClick is the one member with logic of its own: it reads a HelpContext
     * property from the dialog form by reflection and opens help for that context.
     */
    using System.ComponentModel;
    using Borland.Vcl;
    using System;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using Borland.Delphi;
    using Borland.Delphi.System;
    using Borland.Vcl.Classes;

    namespace raltaLia
    {
        using Variant = System.Object;
        using TGetChildProc = Borland.Vcl.Classes.TGetChildProc;
        using TOperation = Borland.Vcl.Classes.TOperation;
        using IDesignerNotify = Borland.Vcl.Classes.IDesignerNotify;
        using THelpContext = Borland.Vcl.Classes.THelpContext;
        using TReader = Borland.Vcl.Classes.TReader;
        using TWriter = Borland.Vcl.Classes.TWriter;

        internal partial class TMessageForm : System.ComponentModel.Component, Borland.Vcl.Classes.IComponentHooks, Borland.Vcl.Classes.ILanguageNotifier
        {
            /// <summary>
            /// Type initializer that forces the Unit type's class constructor to run before any
            /// TMessageForm member is used. RunClassConstructor does nothing if that initializer
            /// has already run, so repeated or concurrent first uses do not initialize Unit twice.
            /// </summary>
            static TMessageForm()
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
            }

            /// <summary>
            /// Parameterless constructor with an empty body: unlike the owner overload below, it
            /// does not call TComponentHelper.Create, so the instance is not registered with any
            /// owner. CreateInstance() on the class reference reaches this path.
            /// </summary>
            public TMessageForm() { }

            [System.CLSCompliant(false)]
            [System.Runtime.InteropServices.ComVisible(false)]
            protected internal partial class MessageFormClass : ClassReference
            {
                /// <summary>
                /// Records TMessageForm's type handle so this class reference identifies
                /// TMessageForm, the type that CreateInstance builds.
                /// </summary>
                public MessageFormClass() : base()
                {
                    this.FInstanceTypeHandle = typeof(TMessageForm).TypeHandle;
                }

                /// <summary>
                /// Order matters here: Instance is assigned first and only then is TMessageForm's
                /// type initializer run, so the shared class reference already exists when Unit's
                /// initialization is triggered through TMessageForm.
                /// </summary>
                static MessageFormClass()
                {
                    Instance = new TMessageForm.MessageFormClass();
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMessageForm).TypeHandle);
                }

                /// <summary>
                /// Register and the two identifiers are passed unchanged to
                /// TComponentHelper.UpdateRegistry together with this class reference; whether
                /// Register adds or removes an entry is decided there.
                /// </summary>
                protected internal virtual void UpdateRegistry(bool Register,
                                                               [System.Runtime.InteropServices.In] string ClassID,
                                                               [System.Runtime.InteropServices.In] string ProgID)
                {
                    TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
                }

                /// <summary>
                /// Builds the instance through the owner constructor, so the new object goes
                /// through TComponentHelper.Create with AOwner. The result is typed object, so
                /// callers must cast it back to TMessageForm.
                /// </summary>
                public virtual object CreateInstance(Component AOwner)
                {
                    return new TMessageForm(AOwner);
                }

                /// <summary>
                /// Uses the empty constructor, so no TComponentHelper.Create call is made and no
                /// owner is attached.
                /// </summary>
                public virtual object CreateInstance()
                {
                    return new TMessageForm();
                }
            }

            /// <summary>
            /// Sender is not used. If the dialog form's type exposes no HelpContext property,
            /// PropInfo is null and the click does nothing; otherwise the ordinal value is read as
            /// an int and cast to THelpContext for Application.HelpContext. For example, a stored
            /// value of 120 opens help topic 120.
            /// </summary>
            internal void HelpButtonClick(object Sender)
            {
                // The property is the dialog form's (MessageForm), not this helper's.
                System.Reflection.MemberInfo PropInfo = Borland.Vcl.TypInfo.Unit.GetPropInfo(TObjectHelper.ClassInfo(MessageForm), "HelpContext");
                if (PropInfo != null) 
                {
                    int i = Borland.Vcl.TypInfo.Unit.GetOrdProp(MessageForm, PropInfo);
                    Borland.Vcl.Forms.Unit.Application.HelpContext((THelpContext)i);
                };
            }

            /// <summary>
            /// The name value itself is read through TComponentHelper; this instance holds no name
            /// field of its own.
            /// </summary>
            [return: Borland.Vcl.Classes.TComponentName]
            protected internal string GetName()
            {
                return TComponentHelper.GetName(this);
            }

            /// <summary>
            /// get_Name and set_Name are property accessor methods marked SpecialName, so callers
            /// can use them as the Name property without a C# property declaration; both go through
            /// GetName and SetName.
            /// </summary>
            [System.Runtime.CompilerServices.SpecialName]
            [return: Borland.Vcl.Classes.TComponentName]
            public string get_Name()
            {
                return GetName();
            }

            /// <summary>
            /// Virtual so a subclass can intercept renames. set_Name and the IComponentHooks entry
            /// both call this method, so such an override sees every rename made through those
            /// routes.
            /// </summary>
            protected internal virtual void SetName([System.Runtime.InteropServices.In]
                                                    [Borland.Vcl.Classes.TComponentName]
                                                    string NewName)
            {
                TComponentHelper.SetName(this, NewName);
            }

            /// <summary>
            /// Explicit interface entry that sends the call back to the virtual SetName, so an
            /// override takes effect when the call comes through IComponentHooks.
            /// </summary>
            void Borland.Vcl.Classes.IComponentHooks.SetName(string NewName)
            {
                this.SetName(NewName);
            }

            [System.Runtime.CompilerServices.SpecialName]
            public void set_Name(
                                    [System.Runtime.InteropServices.In]
                                    [Borland.Vcl.Classes.TComponentName]
                                    string NewName)
            {
                SetName(NewName);
            }

            /// <summary>
            /// Tells the streaming system whether Name should be written; the decision is made by
            /// TComponentHelper.stored_Name.
            /// </summary>
            public bool stored_Name()
            {
                return TComponentHelper.stored_Name(this);
            }

            /// <summary>
            /// Variant is an alias for System.Object here, so Tag can hold any object, including
            /// null; the value is kept and returned by TComponentHelper.
            /// </summary>
            [return: Borland.Vcl.Variants.Variant]
            protected internal Variant GetTag()
            {
                return TComponentHelper.GetTag(this);
            }

            /// <summary>
            /// Browsable(true) makes Tag appear in property browsers; both accessors go through
            /// GetTag and SetTag, so the helper remains the one place that stores the value.
            /// </summary>
            [Borland.Vcl.Variants.Variant]
            [System.ComponentModel.Browsable(true)]
            public Variant Tag
            {
                [return: Borland.Vcl.Variants.Variant]
                get { return GetTag(); }
                [param: Borland.Vcl.Variants.Variant]
                set { SetTag(value); }
            }

            protected internal void SetTag([Borland.Vcl.Variants.Variant] Variant Value)
            {
                TComponentHelper.SetTag(this, Value);
            }

            /// <summary>
            /// Unlike SetName, this goes straight to TComponentHelper.ChangeName and is not
            /// virtual, so an override of SetName is not called on this path.
            /// </summary>
            protected internal void ChangeName([System.Runtime.InteropServices.In]
                                               [Borland.Vcl.Classes.TComponentName]
                                               string NewName)
            {
                TComponentHelper.ChangeName(this, NewName);
            }

            /// <summary>
            /// Passes the filer to TComponentHelper so that non-published data can be declared for
            /// streaming; an override can add its own entries.
            /// </summary>
            protected internal virtual void DefineProperties(TFiler Filer)
            {
                TComponentHelper.DefineProperties(this, Filer);
            }

            void Borland.Vcl.Classes.ILanguageNotifier.DefineProperties(TFiler Filer)
            {
                this.DefineProperties(Filer);
            }

            /// <summary>
            /// Proc is called back by the helper for the children it reports while writing with
            /// Root as the streaming root; overriding this changes which children are streamed.
            /// </summary>
            protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
            {
                TComponentHelper.GetChildren(this, Proc, Root);
            }

            void Borland.Vcl.Classes.IComponentHooks.GetChildren(TGetChildProc Proc, Component Root)
            {
                this.GetChildren(Proc, Root);
            }

            /// <summary>
            /// GetChildOwner and GetChildParent return the components that the helper chooses as
            /// owner and parent for children read from a stream.
            /// </summary>
            protected internal virtual Component GetChildOwner()
            {
                return TComponentHelper.GetChildOwner(this);
            }

            Component Borland.Vcl.Classes.IComponentHooks.GetChildOwner()
            {
                return this.GetChildOwner();
            }

            protected internal virtual Component GetChildParent()
            {
                return TComponentHelper.GetChildParent(this);
            }

            Component Borland.Vcl.Classes.IComponentHooks.GetChildParent()
            {
                return this.GetChildParent();
            }

            /// <summary>
            /// Returns the persistence owner chosen by TComponentHelper, typed as
            /// MarshalByRefObject, which the ILanguageNotifier entry below passes straight on.
            /// </summary>
            protected internal virtual System.MarshalByRefObject GetOwner()
            {
                return TComponentHelper.GetOwner(this);
            }

            System.MarshalByRefObject Borland.Vcl.Classes.ILanguageNotifier.GetOwner()
            {
                return this.GetOwner();
            }

            /// <summary>
            /// Returns the TComponentSite that TComponentHelper tracks for this instance.
            /// </summary>
            protected internal TComponentSite GetSiteObject()
            {
                return TComponentHelper.GetSiteObject(this);
            }

            /// <summary>
            /// Event-handler signature (sender plus EventArgs) so it can be attached to a
            /// Disposed-style event; the disposal handling itself is done in
            /// TComponentHelper.HandleDisposed.
            /// </summary>
            protected internal void HandleDisposed(object Sender, System.EventArgs Args)
            {
                TComponentHelper.HandleDisposed(this, Sender, Args);
            }

            /// <summary>
            /// Virtual hook run after streaming has finished reading this component; an override
            /// should still let TComponentHelper.Loaded run.
            /// </summary>
            protected internal virtual void Loaded()
            {
                TComponentHelper.Loaded(this);
            }

            void Borland.Vcl.Classes.IComponentHooks.Loaded()
            {
                this.Loaded();
            }

            /// <summary>
            /// Receives insert and remove notices about AComponent; Operation says which one it is,
            /// and TComponentHelper does the handling.
            /// </summary>
            protected internal virtual void Notification(Component AComponent, TOperation Operation)
            {
                TComponentHelper.Notification(this, AComponent, Operation);
            }

            void Borland.Vcl.Classes.IComponentHooks.Notification(Component AComponent, TOperation Operation)
            {
                this.Notification(AComponent, Operation);
            }

            protected internal virtual void PaletteCreated()
            {
                TComponentHelper.PaletteCreated(this);
            }

            void Borland.Vcl.Classes.IComponentHooks.PaletteCreated()
            {
                this.PaletteCreated();
            }

            /// <summary>
            /// ReadState and WriteState are the two sides of streaming this component; both are
            /// virtual and reachable through IComponentHooks, so an override changes the format
            /// read and written.
            /// </summary>
            protected internal virtual void ReadState(TReader Reader)
            {
                TComponentHelper.ReadState(this, Reader);
            }

            void Borland.Vcl.Classes.IComponentHooks.ReadState(TReader Reader)
            {
                this.ReadState(Reader);
            }

            /// <summary>
            /// SetAncestor, SetDesigning, SetInline and SetDesignInstance only pass the flag to
            /// TComponentHelper, which keeps the component's state.
            /// </summary>
            protected internal void SetAncestor(bool Value)
            {
                TComponentHelper.SetAncestor(this, Value);
            }

            /// <summary>
            /// SetChildren is passed through as given; the attribute records true as its default
            /// value.
            /// </summary>
            protected internal void SetDesigning(bool Value,
                                                [System.Runtime.InteropServices.DefaultParameterValue(true)]
                                                bool SetChildren)
            {
                TComponentHelper.SetDesigning(this, Value, SetChildren);
            }

            protected internal void SetInline(bool Value)
            {
                TComponentHelper.SetInline(this, Value);
            }

            protected internal void SetDesignInstance(bool Value)
            {
                TComponentHelper.SetDesignInstance(this, Value);
            }

            /// <summary>
            /// Moves Child to position Order among this component's children, as arranged by
            /// TComponentHelper.
            /// </summary>
            protected internal virtual void SetChildOrder(Component Child, int Order)
            {
                TComponentHelper.SetChildOrder(this, Child, Order);
            }

            void Borland.Vcl.Classes.IComponentHooks.SetChildOrder(Component Child, int Order)
            {
                this.SetChildOrder(Child, Order);
            }

            /// <summary>
            /// Updating and Updated bracket a change made to the component; both are virtual hooks
            /// forwarded to TComponentHelper.
            /// </summary>
            protected internal virtual void Updating()
            {
                TComponentHelper.Updating(this);
            }

            void Borland.Vcl.Classes.IComponentHooks.Updating()
            {
                this.Updating();
            }

            protected internal virtual void Updated()
            {
                TComponentHelper.Updated(this);
            }

            void Borland.Vcl.Classes.IComponentHooks.Updated()
            {
                this.Updated();
            }

            /// <summary>
            /// Called before AComponent is renamed from CurName to NewName; any check and any
            /// failure it raises come from TComponentHelper.
            /// </summary>
            protected internal virtual void ValidateRename(Component AComponent,
                                                           [System.Runtime.InteropServices.In]
                                                           string CurName,
                                                           [System.Runtime.InteropServices.In]
                                                           string NewName)
            {
                TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
            }

            void Borland.Vcl.Classes.IComponentHooks.ValidateRename(Component AComponent, string CurName, string NewName)
            {
                this.ValidateRename(AComponent, CurName, NewName);
            }

            /// <summary>
            /// ValidateContainer and ValidateInsert check AComponent before it is put into a
            /// container or inserted as an owned component; each one is virtual and reachable
            /// through IComponentHooks.
            /// </summary>
            protected internal virtual void ValidateContainer(Component AComponent)
            {
                TComponentHelper.ValidateContainer(this, AComponent);
            }

            void Borland.Vcl.Classes.IComponentHooks.ValidateContainer(Component AComponent)
            {
                this.ValidateContainer(AComponent);
            }

            protected internal virtual void ValidateInsert(Component AComponent)
            {
                TComponentHelper.ValidateInsert(this, AComponent);
            }

            void Borland.Vcl.Classes.IComponentHooks.ValidateInsert(Component AComponent)
            {
                this.ValidateInsert(AComponent);
            }

            protected internal virtual void WriteState(TWriter Writer)
            {
                TComponentHelper.WriteState(this, Writer);
            }

            void Borland.Vcl.Classes.IComponentHooks.WriteState(TWriter Writer)
            {
                this.WriteState(Writer);
            }

            /// <summary>
            /// Owner constructor: TComponentHelper.Create sets up the component state with AOwner,
            /// so construction through this overload is what ties the new instance to its owner.
            /// </summary>
            public TMessageForm(Component AOwner)
            {
                TComponentHelper.Create(this, AOwner);
            }

            /// <summary>
            /// DestroyComponents frees the components this instance owns, and Destroying marks this
            /// instance as being torn down; both are done by TComponentHelper.
            /// </summary>
            public void DestroyComponents()
            {
                TComponentHelper.DestroyComponents(this);
            }

            public void Destroying()
            {
                TComponentHelper.Destroying(this);
            }

            /// <summary>
            /// ExecuteAction and UpdateAction return the helper's result, telling the caller
            /// whether this component handled the action.
            /// </summary>
            public virtual bool ExecuteAction(TBasicAction Action)
            {
                return TComponentHelper.ExecuteAction(this, Action);
            }

            /// <summary>
            /// Looks up an owned component by AName through TComponentHelper.
            /// </summary>
            public Component FindComponent([System.Runtime.InteropServices.In]
                                            string AName)
            {
                return TComponentHelper.FindComponent(this, AName);
            }

            /// <summary>
            /// FreeNotification and RemoveFreeNotification register and unregister AComponent with
            /// TComponentHelper so that the helper can send notices when components are freed.
            /// </summary>
            public void FreeNotification(Component AComponent)
            {
                TComponentHelper.FreeNotification(this, AComponent);
            }

            public void RemoveFreeNotification(Component AComponent)
            {
                TComponentHelper.RemoveFreeNotification(this, AComponent);
            }

            /// <summary>
            /// GetParentComponent, HasParent and SetParentComponent are virtual so that a subclass
            /// can supply its own parent relation instead of the helper's.
            /// </summary>
            public virtual Component GetParentComponent()
            {
                return TComponentHelper.GetParentComponent(this);
            }

            public virtual string GetNamePath()
            {
                return TComponentHelper.GetNamePath(this);
            }

            public virtual bool HasParent()
            {
                return TComponentHelper.HasParent(this);
            }

            /// <summary>
            /// InsertComponent and RemoveComponent change which components this instance owns; the
            /// list itself is kept by TComponentHelper.
            /// </summary>
            public void InsertComponent(Component AComponent)
            {
                TComponentHelper.InsertComponent(this, AComponent);
            }

            public void RemoveComponent(Component AComponent)
            {
                TComponentHelper.RemoveComponent(this, AComponent);
            }

            public virtual void SetParentComponent(Component Value)
            {
                TComponentHelper.SetParentComponent(this, Value);
            }

            public void SetSubComponent(bool IsSubComponent)
            {
                TComponentHelper.SetSubComponent(this, IsSubComponent);
            }

            public virtual bool UpdateAction(TBasicAction Action)
            {
                return TComponentHelper.UpdateAction(this, Action);
            }

            public bool IsImplementorOf([System.Runtime.InteropServices.In]
                                        object I)
            {
                return TComponentHelper.IsImplementorOf(this, I);
            }

            /// <summary>
            /// Returns the helper's result for registering or unregistering the interface reference
            /// according to Operation.
            /// </summary>
            public bool ReferenceInterface([System.Runtime.InteropServices.In]
                                           object I,
                                           TOperation Operation)
            {
                return TComponentHelper.ReferenceInterface(this, I, Operation);
            }

            /// <summary>
            /// Static helpers that act on any given component, not on this one: one renames
            /// Instance and the other sets its parent, both through TComponentHelper.
            /// </summary>
            public static void ChangeComponentName(Component Instance,
                                                   [System.Runtime.InteropServices.In]
                                                   string NewName)
            {
                TComponentHelper.ChangeComponentName(Instance, NewName);
            }

            public static void SetComponentParent(Component Instance,
                                                  Component Parent)
            {
                TComponentHelper.SetComponentParent(Instance, Parent);
            }

            /// <summary>
            /// AssignTo and Assign copy state between persistent objects through TPersistentHelper;
            /// AssignTo is virtual and also reachable through ILanguageNotifier.
            /// </summary>
            protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
            {
                TPersistentHelper.AssignTo(this, Dest);
            }

            void Borland.Vcl.Classes.ILanguageNotifier.AssignTo(System.MarshalByRefObject Dest)
            {
                this.AssignTo(Dest);
            }

            public virtual void Assign(System.MarshalByRefObject Source)
            {
                TPersistentHelper.Assign(this, Source);
            }

            public virtual IDesignerNotify GetRootDesigner()
            {
                return TPersistentHelper.GetRootDesigner(this);
            }

            /// <summary>
            /// Frees this instance through TObjectHelper.Free.
            /// </summary>
            public void Free()
            {
                TObjectHelper.Free(this);
            }

            [return: Borland.Delphi.System.TAliasTypeAttribute(typeof(Borland.Delphi.System.TClass))]
            public ClassReference ClassType()
            {
                return TObjectHelper.ClassType(this);
            }

            /// <summary>
            /// The static class-level queries that follow take the MessageFormClass reference as
            /// Self rather than an instance, so they can be called before any TMessageForm exists.
            /// </summary>
            public static string ClassName(TMessageForm.MessageFormClass Self)
            {
                return TObjectHelper.ClassName(Self);
            }

            public static bool ClassNameIs(TMessageForm.MessageFormClass Self,
                                           [System.Runtime.InteropServices.In]
                                           string Name)
            {
                return TObjectHelper.ClassNameIs(Self, Name);
            }

            [return: Borland.Delphi.System.TAliasTypeAttribute(typeof(Borland.Delphi.System.TClass))]
            public static ClassReference ClassParent(TMessageForm.MessageFormClass Self)
            {
                return TObjectHelper.ClassParent(Self);
            }

            public static System.Type ClassInfo(TMessageForm.MessageFormClass Self)
            {
                return TObjectHelper.ClassInfo(Self);
            }

            public static bool InheritsFrom(TMessageForm.MessageFormClass Self,
                                            ClassReference AClass)
            {
                return TObjectHelper.InheritsFrom(Self, AClass);
            }

            /// <summary>
            /// Looks up a method of the class by AName and returns it as a MemberInfo; MethodName
            /// does the reverse mapping from a MemberInfo to its name.
            /// </summary>
            public static System.Reflection.MemberInfo MethodAddress(TMessageForm.MessageFormClass Self,
                                                                     [System.Runtime.InteropServices.In]
                                                                     string AName)
            {
                return TObjectHelper.MethodAddress(Self, AName);
            }

            public static string MethodName(TMessageForm.MessageFormClass Self,
                                            System.Reflection.MemberInfo ACode)
            {
                return TObjectHelper.MethodName(Self, ACode);
            }

            /// <summary>
            /// Looks up a field of this instance by AName; the result is typed object.
            /// </summary>
            public object FieldAddress([System.Runtime.InteropServices.In]
                                       string AName)
            {
                return TObjectHelper.FieldAddress(this, AName);
            }

            /// <summary>
            /// Message is passed by ref so that TObjectHelper.Dispatch can change or replace the
            /// message that the caller sees afterwards.
            /// </summary>
            public void Dispatch(ref object Message)
            {
                TObjectHelper.Dispatch(this, ref Message);
            }
        }
    }
