/*
 * Saves an owning form's window state to a registry key when the component is disposed, along with
 * its position and size when that state is normal, and restores them when the component finishes
 * loading. The owner is cast to TForm and cached in FForm by the constructor. FormDestroing and
 * ReadSettings both use that cached form together with FRootKey and FSubKey, which the RegRootKey
 * and SubKey properties set. Both paths do nothing while Active is false or the design-time bit is
 * set in the component state. The remaining members forward component, persistent and object
 * operations to the Borland helper classes, and explicit interface members call the protected
 * virtual ones. A nested ClassFactory builds instances for a given owner.
 */
using System;
using Borland.Vcl;
using Borland.Vcl.Registry;
using Borland.Vcl.Forms;

namespace raltaLia
{
    public partial class TsiFormStorage : System.ComponentModel.Component, System.IDisposable, Borland.Vcl.Classes.IComponentHooks, Borland.Vcl.Classes.ILanguageNotifier
    {
        /// <summary>
        /// Bit tested against ComponentState in both FormDestroing and ReadSettings; when it is
        /// set, both skip all registry access, so nothing is saved or restored at design time.
        /// </summary>
        private const int csDesigningFlag = 16;

        /// <summary>
        /// Only stores the flag; a change takes effect the next time ReadSettings or FormDestroing
        /// runs.
        /// </summary>
        internal void SetMyActive(bool Value)
        {
          if (Value != FActive) FActive = Value;
        }

        internal void SetSubKey(string Value)
        {
          // Null and empty are treated as equal here, so switching between them leaves FSubKey as
          // it was; any other difference stores Value exactly as given, null included.
          if ((Value ?? "") != (FSubKey ?? "")) FSubKey = Value;
        }

        /// <summary>
        /// Keeps the enum in FRegRootKey in step with the numeric handle in FRootKey that is
        /// assigned to TRegistry.RootKey. If Value is an enum member not listed below, FRegRootKey
        /// changes but FRootKey keeps its previous handle.
        /// </summary>
        internal void SetRegRootKey(TMyHKeyType Value)
        {
          if (Value != FRegRootKey)
          {
            FRegRootKey = Value;
            // Each case pairs one enum member with its handle; for example, siHKEY_LOCAL_MACHINE
            // sets FRootKey to 0x80000002.
            switch (FRegRootKey)
            {
              case TMyHKeyType.siHKEY_CURRENT_USER:
                FRootKey = 0x80000001u;
                break;
              case TMyHKeyType.siHKEY_LOCAL_MACHINE:
                FRootKey = 0x80000002u;
                break;
              case TMyHKeyType.siHKEY_CLASSES_ROOT:
                FRootKey = 0x80000000u;
                break;
              case TMyHKeyType.siHKEY_USERS:
                FRootKey = 0x80000003u;
                break;
              case TMyHKeyType.siHKEY_CURRENT_CONFIG:
                FRootKey = 0x80000005u;
                break;
              case TMyHKeyType.siHKEY_DYN_DATA:
                FRootKey = 0x80000006u;
                break;
            }
          }
        }

        /// <summary>
        /// A direct cast, so an owner that is not a TForm throws InvalidCastException, while a null
        /// owner yields null.
        /// </summary>
        internal TForm GetForm()
        {
          return (Borland.Vcl.Forms.TForm)Borland.Vcl.Classes.TComponentHelper.get_Owner(this);
        }

        /// <summary>
        /// Recomputed on every read. The save and restore paths use FForm, which the constructor
        /// captured, so a later change of owner is not seen by them.
        /// </summary>
        protected internal TForm Form { get { return GetForm(); } }

        /// <summary>
        /// Persists the form's settings. It is called from Dispose, and Sender is not used.
        /// </summary>
        protected internal  void FormDestroing(object Sender)
        {
          if (FActive && ((int)Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & csDesigningFlag) == 0)
          {
            TRegistry Reg = new TRegistry();
            try
            {
              Reg.RootKey = FRootKey;
              // Passing true creates the key if it is missing. With the default empty FSubKey, the
              // values land directly under the root key.
              Reg.OpenKey(FSubKey, true);
              // The state is read once, so the switch and the size check below act on the same
              // value.
              TWindowState State = FForm.WindowState;
              switch (State)
              {
                case TWindowState.wsMinimized:
                  Reg.WriteString("State", "Minimized");
                  break;
                case TWindowState.wsNormal:
                  Reg.WriteString("State", "Normal");
                  break;
                case TWindowState.wsMaximized:
                  Reg.WriteString("State", "Maximized");
                  break;
              }
              // Bounds are only written for a normal window. A form closed minimized or maximized
              // keeps the bounds from its last normal-state save, and ReadSettings later applies
              // those bounds together with the newer State.
              if (State == TWindowState.wsNormal)
              {
                Reg.WriteInteger("Top", FForm.Top);
                Reg.WriteInteger("Left", FForm.Left);
                Reg.WriteInteger("Height", FForm.Height);
                Reg.WriteInteger("Width", FForm.Width);

              }
            }
            finally
            {
              // Runs even when a write throws; the exception still propagates out to Dispose.
              Reg.Free();
            }
          }
        }

        /// <summary>
        /// Loaded runs after the component's streamed properties are assigned. Calling ReadSettings
        /// after the helper therefore uses the streamed Active, RegRootKey and SubKey values.
        /// </summary>
        protected internal virtual void Loaded()
        {
         Borland.Vcl.Classes.TComponentHelper.Loaded(this);
         ReadSettings();
        }

        /// <summary>
        /// The framework calls through the interface; forwarding to the virtual method lets a
        /// subclass override what happens on load.
        /// </summary>
        void Borland.Vcl.Classes.IComponentHooks.Loaded()
        {
          this.Loaded();
        }

        public TsiFormStorage(System.ComponentModel.Component AOwner)
        {
            // The owner is registered here and must precede the FForm assignment, because Form
            // reads the owner through the helper.
            Borland.Vcl.Classes.TComponentHelper.Create(this, AOwner);
            FRegRootKey = TMyHKeyType.siHKEY_CURRENT_USER;
            FRootKey = 0x80000001u;
            FActive = true;
            FSubKey = "";
            // Cached once. FormDestroing and ReadSettings dereference FForm whenever they are
            // active, so the owner must be a form.
            FForm = Form;
        }

        /// <summary>
        /// Settings are saved before base.Dispose, while the component is still intact. The
        /// Disposed_ guard makes repeated calls do nothing, so the registry is written only once.
        /// </summary>
        public new virtual void Dispose()
        {
          if (!Disposed_)
            {
              FormDestroing(this);
              base.Dispose();
              Disposed_ = true;
            }
        }

        /// <summary>
        /// Restores the saved state onto the cached form. The current bounds and state are
        /// snapshotted first so that any failure while reading can put the form back exactly as it
        /// was.
        /// </summary>
        public void ReadSettings()
        {
      if (FActive && ((int)Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this) & csDesigningFlag) == 0)
      {
        TRegistry Reg;
        TWindowState StoreWS;
        int StoreLeft;
        int StoreTop;
        int StoreHeight;
        int StoreWidth;
        StoreLeft = FForm.Left;
        StoreTop = FForm.Top;
        StoreHeight = FForm.Height;
        StoreWidth = FForm.Width;
        StoreWS = FForm.WindowState;
        Reg = new TRegistry();
        try
        {
          try
          {
            Reg.RootKey = FRootKey;
            Reg.OpenKey(FSubKey, true);
            // The presence of State decides everything. A missing or empty value leaves the form
            // untouched, as happens on the first run before anything has been saved.
            if (!string.IsNullOrEmpty(Reg.ReadString("State")))
            {
              // A missing integer value makes ReadInteger throw, and the catch below then undoes
              // any bounds already assigned.
              FForm.Top = Reg.ReadInteger("Top");
              FForm.Left = Reg.ReadInteger("Left");
              FForm.Height = Reg.ReadInteger("Height");
              FForm.Width = Reg.ReadInteger("Width");
              // The third character tells apart the three strings FormDestroing writes:
              // "Normal"[2] is 'r', "Minimized"[2] is 'n' and "Maximized"[2] is 'x'. A value
              // shorter than three characters throws IndexOutOfRangeException, which the catch
              // handles. Any other third letter keeps the current window state but still applies
              // the bounds read above.
              switch (Reg.ReadString("State")[2])
              {
                case 'r':
                 FForm.WindowState = TWindowState.wsNormal;
                 break;
                case 'n':
                 FForm.WindowState = TWindowState.wsMinimized;
                 break;
                case 'x':
                 FForm.WindowState = TWindowState.wsMaximized;
                 break;
              }
            }
          }
          catch (Exception)
          {
           FForm.Top = StoreTop;
           FForm.Left = StoreLeft;
           FForm.Height = StoreHeight;
           FForm.Width = StoreWidth;
           FForm.WindowState = StoreWS;
          }
        }
        finally
        {
          // Releases the registry object whether the read succeeded, was restored, or the restore
          // itself threw.
          Reg.Free();
        }
      }
        }

        /// <summary>
        /// When false, neither loading nor disposal touches the registry.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(true)]
        [System.ComponentModel.DefaultValueAttribute((short)(-1))]
        public bool Active
        {
            get { return FActive; }
            set { SetMyActive(value); }
        }

        /// <summary>
        /// Setting this recomputes the numeric root handle through SetRegRootKey.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute((short)0)]
        [System.ComponentModel.BrowsableAttribute(true)]
        public TMyHKeyType RegRootKey
        {
            get { return FRegRootKey; }
            set { SetRegRootKey(value); }
        }

        /// <summary>
        /// Path under the root key that FormDestroing opens or creates and ReadSettings reads from.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(true)]
        public string SubKey
        {
            get { return FSubKey; }
            set { SetSubKey(value); }
        }

  /// <summary>
  /// The name members from here on keep no state of their own; the helper holds the component's
  /// name.
  /// </summary>
  [return: Borland.Vcl.Classes.TComponentName]
  protected internal string GetName()
  {
    return Borland.Vcl.Classes.TComponentHelper.GetName(this);
  }
  [return: Borland.Vcl.Classes.TComponentName]
  public string get_Name()
  {
    return GetName();
  }
  protected internal virtual void SetName([System.Runtime.InteropServices.In] [Borland.Vcl.Classes.TComponentName] string NewName)
  {
    Borland.Vcl.Classes.TComponentHelper.SetName(this, NewName);
  }
  /// <summary>
  /// Interface entry point that routes to the virtual SetName, so an override also sees names
  /// assigned by the framework.
  /// </summary>
  void Borland.Vcl.Classes.IComponentHooks.SetName(string NewName)
  {
    this.SetName(NewName);
  }
  public void set_Name([System.Runtime.InteropServices.In] [Borland.Vcl.Classes.TComponentName] string NewName)
  {
    SetName(NewName);
  }

  /// <summary>
  /// Whether the name is written during streaming is decided entirely by the helper.
  /// </summary>
  public bool stored_Name() { return Borland.Vcl.Classes.TComponentHelper.stored_Name(this); }
  [return: Borland.Vcl.Variants.Variant]
  protected internal object GetTag()
  {
    return Borland.Vcl.Classes.TComponentHelper.GetTag(this);
  }
  /// <summary>
  /// Tag storage lives in the helper; GetTag and SetTag only forward to it.
  /// </summary>
  [Borland.Vcl.Variants.Variant]
  [System.ComponentModel.BrowsableAttribute(true)]
  public object Tag
  {
    [return: Borland.Vcl.Variants.Variant]
    get { return GetTag(); }
    [param: Borland.Vcl.Variants.Variant]
    set { SetTag(value); }
  }
  protected internal void SetTag([Borland.Vcl.Variants.Variant] object Value)
  {
    Borland.Vcl.Classes.TComponentHelper.SetTag(this, Value);
  }
  protected internal void ChangeName([System.Runtime.InteropServices.In] [Borland.Vcl.Classes.TComponentName] string NewName)
  {
    Borland.Vcl.Classes.TComponentHelper.ChangeName(this, NewName);
  }
  protected internal virtual void DefineProperties(Borland.Vcl.Classes.TFiler Filer)
  {
    Borland.Vcl.Classes.TComponentHelper.DefineProperties(this, Filer);
  }
  /// <summary>
  /// ILanguageNotifier's filer hook is sent to the same virtual method, so one override covers both
  /// paths.
  /// </summary>
  void Borland.Vcl.Classes.ILanguageNotifier.DefineProperties(Borland.Vcl.Classes.TFiler Filer)
  {
    this.DefineProperties(Filer);
  }
  protected internal virtual void GetChildren(Borland.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root)
  {
    Borland.Vcl.Classes.TComponentHelper.GetChildren(this, Proc, Root);
  }
  /// <summary>
  /// Explicit IComponentHooks members like this one each call a protected virtual counterpart,
  /// which in turn delegates to TComponentHelper with this as the instance.
  /// </summary>
  void Borland.Vcl.Classes.IComponentHooks.GetChildren(Borland.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root)
  {
    this.GetChildren(Proc, Root);
  }
  protected internal virtual System.ComponentModel.Component GetChildOwner()
  {
    return Borland.Vcl.Classes.TComponentHelper.GetChildOwner(this);
  }
  System.ComponentModel.Component Borland.Vcl.Classes.IComponentHooks.GetChildOwner()
  {
    return this.GetChildOwner();
  }
  protected internal virtual System.ComponentModel.Component GetChildParent()
  {
    return Borland.Vcl.Classes.TComponentHelper.GetChildParent(this);
  }
  System.ComponentModel.Component Borland.Vcl.Classes.IComponentHooks.GetChildParent()
  {
    return this.GetChildParent();
  }
  protected internal virtual System.MarshalByRefObject GetOwner()
  {
    return Borland.Vcl.Classes.TComponentHelper.GetOwner(this);
  }
  /// <summary>
  /// Owner lookup for the persistent interface; it is distinct from the TForm cast in GetForm.
  /// </summary>
  System.MarshalByRefObject Borland.Vcl.Classes.ILanguageNotifier.GetOwner()
  {
    return this.GetOwner();
  }
  protected internal Borland.Vcl.Classes.TComponentSite GetSiteObject()
  {
    return Borland.Vcl.Classes.TComponentHelper.GetSiteObject(this);
  }
  protected internal void HandleDisposed(object Sender, System.EventArgs Args)
  {
    Borland.Vcl.Classes.TComponentHelper.HandleDisposed(this, Sender, Args);
  }
  protected internal virtual void Notification(System.ComponentModel.Component AComponent, Borland.Vcl.Classes.TOperation Operation)
  {
    Borland.Vcl.Classes.TComponentHelper.Notification(this, AComponent, Operation);
  }
  void Borland.Vcl.Classes.IComponentHooks.Notification(System.ComponentModel.Component AComponent, Borland.Vcl.Classes.TOperation Operation)
  {
    this.Notification(AComponent, Operation);
  }
  protected internal virtual void PaletteCreated()
  {
    Borland.Vcl.Classes.TComponentHelper.PaletteCreated(this);
  }
  void Borland.Vcl.Classes.IComponentHooks.PaletteCreated()
  {
    this.PaletteCreated();
  }
  protected internal virtual void ReadState(Borland.Vcl.Classes.TReader Reader)
  {
    Borland.Vcl.Classes.TComponentHelper.ReadState(this, Reader);
  }
  void Borland.Vcl.Classes.IComponentHooks.ReadState(Borland.Vcl.Classes.TReader Reader)
  {
    this.ReadState(Reader);
  }
  protected internal void SetAncestor(bool Value)
  {
    Borland.Vcl.Classes.TComponentHelper.SetAncestor(this, Value);
  }
  /// <summary>
  /// The DefaultParameterValue attribute makes SetChildren default to true for callers that honour
  /// it.
  /// </summary>
  protected internal void SetDesigning(bool Value, [System.Runtime.InteropServices.DefaultParameterValue(true)] bool SetChildren)
  {
    Borland.Vcl.Classes.TComponentHelper.SetDesigning(this, Value, SetChildren);
  }
  protected internal void SetInline(bool Value)
  {
    Borland.Vcl.Classes.TComponentHelper.SetInline(this, Value);
  }
  protected internal void SetDesignInstance(bool Value)
  {
    Borland.Vcl.Classes.TComponentHelper.SetDesignInstance(this, Value);
  }
  protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, int Order)
  {
    Borland.Vcl.Classes.TComponentHelper.SetChildOrder(this, Child, Order);
  }
  void Borland.Vcl.Classes.IComponentHooks.SetChildOrder(System.ComponentModel.Component Child, int Order)
  {
    this.SetChildOrder(Child, Order);
  }
  protected internal virtual void Updating()
  {
    Borland.Vcl.Classes.TComponentHelper.Updating(this);
  }
  void Borland.Vcl.Classes.IComponentHooks.Updating()
  {
    this.Updating();
  }
  protected internal virtual void Updated()
  {
    Borland.Vcl.Classes.TComponentHelper.Updated(this);
  }
  void Borland.Vcl.Classes.IComponentHooks.Updated()
  {
    this.Updated();
  }
  protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [System.Runtime.InteropServices.In] string CurName, [System.Runtime.InteropServices.In] string NewName)
  {
    Borland.Vcl.Classes.TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
  }
  void Borland.Vcl.Classes.IComponentHooks.ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName)
  {
    this.ValidateRename(AComponent, CurName, NewName);
  }
  protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent)
  {
    Borland.Vcl.Classes.TComponentHelper.ValidateContainer(this, AComponent);
  }
  void Borland.Vcl.Classes.IComponentHooks.ValidateContainer(System.ComponentModel.Component AComponent)
  {
    this.ValidateContainer(AComponent);
  }
  protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent)
  {
    Borland.Vcl.Classes.TComponentHelper.ValidateInsert(this, AComponent);
  }
  void Borland.Vcl.Classes.IComponentHooks.ValidateInsert(System.ComponentModel.Component AComponent)
  {
    this.ValidateInsert(AComponent);
  }
  protected internal virtual void WriteState(Borland.Vcl.Classes.TWriter Writer)
  {
    Borland.Vcl.Classes.TComponentHelper.WriteState(this, Writer);
  }
  void Borland.Vcl.Classes.IComponentHooks.WriteState(Borland.Vcl.Classes.TWriter Writer)
  {
    this.WriteState(Writer);
  }
  /// <summary>
  /// These public operations hold no logic beyond passing this to TComponentHelper.
  /// </summary>
  public void DestroyComponents() { Borland.Vcl.Classes.TComponentHelper.DestroyComponents(this); }
  public void Destroying() { Borland.Vcl.Classes.TComponentHelper.Destroying(this); }
  public virtual bool ExecuteAction(Borland.Vcl.Classes.TBasicAction Action)
  {
    return Borland.Vcl.Classes.TComponentHelper.ExecuteAction(this, Action);
  }
  public System.ComponentModel.Component FindComponent([System.Runtime.InteropServices.In] string AName)
  {
    return Borland.Vcl.Classes.TComponentHelper.FindComponent(this, AName);
  }
  public void FreeNotification(System.ComponentModel.Component AComponent)
  {
    Borland.Vcl.Classes.TComponentHelper.FreeNotification(this, AComponent);
  }
  public void RemoveFreeNotification(System.ComponentModel.Component AComponent)
  {
    Borland.Vcl.Classes.TComponentHelper.RemoveFreeNotification(this, AComponent);
  }
  public virtual System.ComponentModel.Component GetParentComponent()
  {
    return Borland.Vcl.Classes.TComponentHelper.GetParentComponent(this);
  }
  public virtual string GetNamePath()
  {
    return Borland.Vcl.Classes.TComponentHelper.GetNamePath(this);
  }
  public virtual bool HasParent()
  {
    return Borland.Vcl.Classes.TComponentHelper.HasParent(this);
  }
  public void InsertComponent(System.ComponentModel.Component AComponent)
  {
    Borland.Vcl.Classes.TComponentHelper.InsertComponent(this, AComponent);
  }
  public void RemoveComponent(System.ComponentModel.Component AComponent)
  {
    Borland.Vcl.Classes.TComponentHelper.RemoveComponent(this, AComponent);
  }
  public virtual void SetParentComponent(System.ComponentModel.Component Value)
  {
    Borland.Vcl.Classes.TComponentHelper.SetParentComponent(this, Value);
  }
  public void SetSubComponent(bool IsSubComponent)
  {
    Borland.Vcl.Classes.TComponentHelper.SetSubComponent(this, IsSubComponent);
  }
  public virtual bool UpdateAction(Borland.Vcl.Classes.TBasicAction Action)
  {
    return Borland.Vcl.Classes.TComponentHelper.UpdateAction(this, Action);
  }
  public bool IsImplementorOf([System.Runtime.InteropServices.In] object I)
  {
    return Borland.Vcl.Classes.TComponentHelper.IsImplementorOf(this, I);
  }
  public bool ReferenceInterface([System.Runtime.InteropServices.In] object I, Borland.Vcl.Classes.TOperation Operation)
  {
    return Borland.Vcl.Classes.TComponentHelper.ReferenceInterface(this, I, Operation);
  }
  /// <summary>
  /// Static helpers act on the given Instance rather than on this.
  /// </summary>
  public static void ChangeComponentName(System.ComponentModel.Component Instance, [System.Runtime.InteropServices.In] string NewName)
  {
    Borland.Vcl.Classes.TComponentHelper.ChangeComponentName(Instance, NewName);
  }
  public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent)
  {
    Borland.Vcl.Classes.TComponentHelper.SetComponentParent(Instance, Parent);
  }
  protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
  {
    Borland.Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);
  }
  /// <summary>
  /// AssignTo and Assign go through TPersistentHelper rather than TComponentHelper.
  /// </summary>
  void Borland.Vcl.Classes.ILanguageNotifier.AssignTo(System.MarshalByRefObject Dest)
  {
    this.AssignTo(Dest);
  }
  public virtual void Assign(System.MarshalByRefObject Source)
  {
    Borland.Vcl.Classes.TPersistentHelper.Assign(this, Source);
  }
  public virtual Borland.Vcl.Classes.IDesignerNotify GetRootDesigner()
  {
    return Borland.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);
  }
  /// <summary>
  /// Free delegates to TObjectHelper; FormDestroing and ReadSettings call Free on their TRegistry
  /// objects in the same way.
  /// </summary>
  public void Free() { Borland.Delphi.System.TObjectHelper.Free(this); }
  [return: Borland.Delphi.System.TAliasTypeAttribute(typeof(Borland.Delphi.System.TClass))]
  public Borland.Delphi.System.ClassReference ClassType()
  {
    return Borland.Delphi.System.TObjectHelper.ClassType(this);
  }
  /// <summary>
  /// Class-level queries take a ClassFactory as Self in place of an instance.
  /// </summary>
  public static string ClassName(ClassFactory Self)
  {
    return Borland.Delphi.System.TObjectHelper.ClassName(Self);
  }
  public static bool ClassNameIs(ClassFactory Self, [System.Runtime.InteropServices.In] string Name)
  {
    return Borland.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
  }
  [return: Borland.Delphi.System.TAliasTypeAttribute(typeof(Borland.Delphi.System.TClass))]
  public static Borland.Delphi.System.ClassReference ClassParent(ClassFactory Self)
  {
    return Borland.Delphi.System.TObjectHelper.ClassParent(Self);
  }
  public static System.Type ClassInfo(ClassFactory Self)
  {
    return Borland.Delphi.System.TObjectHelper.ClassInfo(Self);
  }
  public static bool InheritsFrom(ClassFactory Self, Borland.Delphi.System.ClassReference AClass)
  {
    return Borland.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
  }
  public static System.Reflection.MemberInfo MethodAddress(ClassFactory Self, [System.Runtime.InteropServices.In] string AName)
  {
    return Borland.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
  }
  public static string MethodName(ClassFactory Self, System.Reflection.MemberInfo ACode)
  {
    return Borland.Delphi.System.TObjectHelper.MethodName(Self, ACode);
  }
  public object FieldAddress([System.Runtime.InteropServices.In] string AName)
  {
    return Borland.Delphi.System.TObjectHelper.FieldAddress(this, AName);
  }
  public void Dispatch(ref object Message)
  {
    Borland.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
  }

  /// <summary>
  /// Forces the Unit type's static initialization before this class is first used.
  /// </summary>
  static TsiFormStorage()
  {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
  }

  [global::System.CLSCompliantAttribute(false)]
  [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
  public partial class ClassFactory : Borland.Delphi.System.ClassReference
  {
    public ClassFactory()
    {
      // Ties every factory instance to TsiFormStorage through the type handle that ClassReference
      // uses.
      FInstanceTypeHandle = typeof(TsiFormStorage).TypeHandle;
    }

    static ClassFactory()
    {
      // formStorageSingleton is created before this type's static constructor is forced to run.
      formStorageSingleton = new ClassFactory();
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TsiFormStorage).TypeHandle);
    }

    /// <summary>
    /// Creates the storage for the given owner; that owner must be a TForm for the save and restore
    /// paths to work.
    /// </summary>
    public virtual object CreateInstance(System.ComponentModel.Component AOwner)
    {
      return new TsiFormStorage(AOwner);
    }

    protected internal virtual void UpdateRegistry(bool Register, [System.Runtime.InteropServices.In] string ClassID, [System.Runtime.InteropServices.In] string ProgID)
    {
      // Registration is handled entirely by the helper, which receives the factory itself as the
      // instance.
      Borland.Vcl.Classes.TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
    }
  }

    }
}
