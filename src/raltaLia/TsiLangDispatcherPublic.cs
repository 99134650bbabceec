/*
 * Public component, persistent and object members of the VCL base classes, each forwarding this
 * instance to TComponentHelper, TPersistentHelper or TObjectHelper. Class-level queries are static
 * and take a DispatcherClass reference as Self, such as DispatcherClass.dispatcherSingleton. None
 * of them reads or changes the dispatcher's language state.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Vcl.Classes;
using Borland.Delphi.System;
namespace raltaLia
{
public partial class TsiLangDispatcher
{
  public void DestroyComponents()
  {
    TComponentHelper.DestroyComponents(this);
  }
  public void Destroying()
  {
    TComponentHelper.Destroying(this);
  }
  /// <summary>
  /// Action handling is left wholly to the helper; the dispatcher adds no action of its own.
  /// </summary>
  public virtual bool ExecuteAction(TBasicAction Action)
  {
    return TComponentHelper.ExecuteAction(this, Action);
  }
  public Component FindComponent([In]
        string AName)
  {
    return TComponentHelper.FindComponent(this, AName);
  }
  /// <summary>
  /// Pairs the two components for free notices under VCL rules, so the dispatcher's Notification
  /// can unlink a TsiCustomLang when that component is freed.
  /// </summary>
  public void FreeNotification(Component AComponent)
  {
    TComponentHelper.FreeNotification(this, AComponent);
  }
  public void RemoveFreeNotification(Component AComponent)
  {
    TComponentHelper.RemoveFreeNotification(this, AComponent);
  }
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
  /// Makes the dispatcher the owner of AComponent; an owned TsiCustomLang that is removed later
  /// also reaches Notification.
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
  public bool IsImplementorOf([In]
        object I)
  {
    return TComponentHelper.IsImplementorOf(this, I);
  }
  public bool ReferenceInterface([In]
        object I, TOperation Operation)
  {
    return TComponentHelper.ReferenceInterface(this, I, Operation);
  }
  public static void ChangeComponentName(Component Instance,
        [In]
        string NewName)
  {
    TComponentHelper.ChangeComponentName(Instance, NewName);
  }
  public static void SetComponentParent(Component Instance, Component
        Parent)
  {
    TComponentHelper.SetComponentParent(Instance, Parent);
  }
  protected internal virtual void AssignTo(MarshalByRefObject Dest)
  {
    TPersistentHelper.AssignTo(this, Dest);
  }
  void ILanguageNotifier.AssignTo(MarshalByRefObject Dest)
  {
    this.AssignTo(Dest);
  }
  /// <summary>
  /// Copies nothing of the dispatcher's own language settings; all the work is done in
  /// TPersistentHelper.
  /// </summary>
  public virtual void Assign(MarshalByRefObject Source)
  {
    TPersistentHelper.Assign(this, Source);
  }
  public virtual IDesignerNotify GetRootDesigner()
  {
    return TPersistentHelper.GetRootDesigner(this);
  }
  public void Free()
  {
    TObjectHelper.Free(this);
  }
  [return:
    TAliasTypeAttribute(typeof(TClass))]
    public ClassReference ClassType()
    {
      return TObjectHelper.ClassType(this);
    }
    public static string ClassName(DispatcherClass Self)
    {
      return TObjectHelper.ClassName(Self);
    }
    public static bool ClassNameIs(DispatcherClass Self, [In]
            string Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    [return:
      TAliasTypeAttribute(typeof(TClass))]
      public static ClassReference
            ClassParent(DispatcherClass Self)
      {
        return TObjectHelper.ClassParent(Self);
      }
      public static Type ClassInfo(DispatcherClass Self)
      {
        return TObjectHelper.ClassInfo(Self);
      }
      public static bool InheritsFrom(DispatcherClass Self, ClassReference
              AClass)
      {
        return TObjectHelper.InheritsFrom(Self, AClass);
      }
      /// <summary>
      /// Looks up a method by name and returns its reflection MemberInfo rather than a raw code
      /// address.
      /// </summary>
      public static System.Reflection.MemberInfo MethodAddress(DispatcherClass Self,
              [In]
              string AName)
      {
        return TObjectHelper.MethodAddress(Self, AName);
      }
      /// <summary>
      /// The reverse lookup: takes a MemberInfo and gives back its name.
      /// </summary>
      public static string MethodName(DispatcherClass Self, System.Reflection.MemberInfo
              ACode)
      {
        return TObjectHelper.MethodName(Self, ACode);
      }
      /// <summary>
      /// Field lookup by name, returned as an untyped object.
      /// </summary>
      public object FieldAddress([In]
              string AName)
      {
        return TObjectHelper.FieldAddress(this, AName);
      }
      /// <summary>
      /// The message is passed by reference, so a handler can write a result back into it.
      /// </summary>
      public void Dispatch(ref object Message)
      {
        TObjectHelper.Dispatch(this, ref Message);
      }
}
}
