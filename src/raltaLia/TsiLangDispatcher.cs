/*
 * Defines the dispatcher component and its nested class-reference type. The static constructor
 * first runs the Unit class constructor. DispatcherClass builds its singleton in its own static
 * constructor and then runs the dispatcher's static constructor, and CreateDispatcher makes a new
 * dispatcher for a given owner.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Vcl.Classes;
using Borland.Delphi.System;
namespace raltaLia
{
public partial class TsiLangDispatcher : Component, IDisposable, IComponentHooks, ILanguageNotifier
{
  /// <summary>
  /// Component-state bit: while it is set, setting ActiveLanguage or Language skips turning an
  /// index into a name or a name into an index.
  /// </summary>
  private const int ComponentStateLoading = 1;
  private const int ComponentStateDesigning = 16;
  static TsiLangDispatcher()
  {
    RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
  }
  [CLSCompliant(false)]
  [ComVisible(false)]
  public class DispatcherClass : ClassReference
  {
    public static DispatcherClass dispatcherSingleton;
    static DispatcherClass()
    {
      dispatcherSingleton = new DispatcherClass();
      RuntimeHelpers.RunClassConstructor(typeof(TsiLangDispatcher).TypeHandle);
    }
    public DispatcherClass()
    {
      this.FInstanceTypeHandle = typeof(TsiLangDispatcher).TypeHandle;
    }
    public virtual object CreateDispatcher(Component AOwner)
    {
      return new TsiLangDispatcher(AOwner);
    }
    protected internal virtual void UpdateRegistry(bool Register,
        [In]string ClassID, [In]string ProgID)
    {
      TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
    }
  }
}
}
