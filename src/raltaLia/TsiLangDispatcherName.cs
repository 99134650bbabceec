/*
 * Name and Tag access for the dispatcher, each passing straight to TComponentHelper. Both set_Name
 * and the IComponentHooks SetName entry go through the virtual SetName, so an override of it
 * covers every rename path here.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Vcl.Classes;
using Borland.Delphi.System;
namespace raltaLia
{
public partial class TsiLangDispatcher
{
  [return: TComponentName]
  protected internal string GetName()
  {
    return TComponentHelper.GetName(this);
  }
  [SpecialName]
  [return: TComponentName]
  public string get_Name()
  {
    return GetName();
  }
  protected internal virtual void SetName([In]
        [TComponentName]
        string NewName)
  {
    TComponentHelper.SetName(this, NewName);
  }
  void IComponentHooks.SetName(string NewName)
  {
    this.SetName(NewName);
  }
  [SpecialName]
  public void set_Name([In]
        [TComponentName]
        string NewName)
  {
    SetName(NewName);
  }
  /// <summary>
  /// Tells the streaming system whether Name is written out; the choice is left wholly to
  /// TComponentHelper.
  /// </summary>
  public bool stored_Name()
  {
    return TComponentHelper.stored_Name(this);
  }
  [return: Borland.Vcl.Variants.Variant]
  protected internal object GetTag()
  {
    return TComponentHelper.GetTag(this);
  }
  protected internal void SetTag([Borland.Vcl.Variants.Variant]
        object Value)
  {
    TComponentHelper.SetTag(this, Value);
  }
  protected internal void ChangeName([In]
        [TComponentName]
        string NewName)
  {
    TComponentHelper.ChangeName(this, NewName);
  }
}
}
