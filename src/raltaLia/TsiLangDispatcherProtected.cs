/*
 * Component lifecycle hooks plus the linking of TsiCustomLang components. Most members forward to
 * TComponentHelper, each as a virtual method and an explicit interface member that calls it, so
 * overrides are reached from either side. AddReference links a component by copying the
 * dispatcher's count, names and language into it and, at run time, loading its translations from
 * FileName. RemovePossibleReference unlinks a component, and Notification calls it when a linked
 * component is removed so that FSIComponents drops it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Vcl.Classes;
using Borland.Vcl.SysUtils;
using Borland.Delphi.System;
namespace raltaLia
{
public partial class TsiLangDispatcher
{
  protected internal virtual void Notification(Component AComponent, TOperation Operation)
  {
    TComponentHelper.Notification(this, AComponent, Operation);
    // Only removal of a TsiCustomLang matters here; other components and inserts get just the base
    // handling.
    if (AComponent is TsiCustomLang && Operation == TOperation.opRemove)
    {
      RemovePossibleReference((TsiCustomLang)AComponent);
    }

  }
  void IComponentHooks.Notification(Component AComponent, TOperation Operation)
  {
    this.Notification(AComponent, Operation);
  }
  protected internal void AddReference(TsiCustomLang AComponent)
  {
    // Unlinking first keeps each component in the list at most once and moves a relinked one to
    // the end.
    RemovePossibleReference(AComponent);
    FSIComponents.Add(AComponent);
    AComponent.NumOfLanguages = FNumOfLanguages;
    // Names are copied as text, so the component keeps its own list; the language is written to
    // its field, bypassing its Language setter.
    AComponent.LangNames.Text = LangNames.Text;
    AComponent.FLanguage = FLanguage;
    // Design time skips file loading and the link event; the component only takes the active
    // index.
    if (((int)TComponentHelper.get_ComponentState(this) & ComponentStateDesigning) == 0)
    {
      if (Borland.Vcl.SysUtils.Unit.FileExists(FFileName))
      {
        // The active index goes straight to the component's field before any file is read.
        AComponent.FActLang = FActiveLanguage;
        if (Unit.siIsBinaryFile(FFileName))
        {
          // The binary-file manager is created on the first binary file and kept until Dispose
          // frees it.
          if (FSIBManager == null)
          {
            FSIBManager = new TSIBFileManager();
          }
          if (Borland.Vcl.SysUtils.Unit.FileExists(FFileName))
          {
            AComponent.LoadAllFromBinaryFile(FFileName);
          }
        }
        else
        {
          AComponent.LoadAllFromFile(FFileName, true);
        }
        // The loaded file's names and count replace the dispatcher's fields directly, not through
        // SetLangNames, so components linked earlier are not updated and the last component loaded
        // decides the list.
        FLangNames.Assign(AComponent.FLangNames);
        FNumOfLanguages = AComponent.NumOfLanguages;
      }
      else
      {
        // Without a file the component simply takes the active index through its setter.
        AComponent.ActiveLanguage = FActiveLanguage;
      }
      // Raised at run time only, whether or not a file was found, after the component is set up.
      if (FOnLinkToDispatcher != null)
      {
        FOnLinkToDispatcher(this, AComponent);
      }
    }
    else
    {
      AComponent.ActiveLanguage = FActiveLanguage;
    }
  }
  /// <summary>
  /// Linear search that deletes the first match and stops; a component that is not in the list
  /// leaves it unchanged.
  /// </summary>
  protected internal void RemovePossibleReference(TsiCustomLang AComponent)
  {
    int I, stop;
    I = 0;
    stop = FSIComponents.Count - 1;
    if (stop >= I)
    {
      stop++;
      do
      {
        if (object.Equals(FSIComponents[I], AComponent))
        {
          FSIComponents.Delete(I);
          break;
        }
        I = I + 1;
      } while (!(I == stop));
    }
  }
  protected internal virtual void Loaded()
  {
    TComponentHelper.Loaded(this);
    SetLangNames(FLangNames);
  }
  void IComponentHooks.Loaded()
  {
    this.Loaded();
  }
  protected internal virtual void DefineProperties(TFiler Filer)
  {
    TComponentHelper.DefineProperties(this, Filer);
  }
  void ILanguageNotifier.DefineProperties(TFiler Filer)
  {
    this.DefineProperties(Filer);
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
  protected internal virtual MarshalByRefObject GetOwner()
  {
    return TComponentHelper.GetOwner(this);
  }
  MarshalByRefObject ILanguageNotifier.GetOwner()
  {
    return this.GetOwner();
  }
  protected internal TComponentSite GetSiteObject()
  {
    return TComponentHelper.GetSiteObject(this);
  }
  protected internal void HandleDisposed(object Sender, EventArgs Args)
  {
    TComponentHelper.HandleDisposed(this, Sender, Args);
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
  protected internal void SetAncestor(bool Value)
  {
    TComponentHelper.SetAncestor(this, Value);
  }
  /// <summary>
  /// SetChildren defaults to true for callers that omit it.
  /// </summary>
  protected internal void SetDesigning(bool Value, [Optional]
        [DefaultParameterValue(true)]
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
  protected internal virtual void ValidateRename(Component AComponent,
        [In]
        string CurName,
        [In]
        string NewName)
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
}
}
