/*
 * Offers the link callback as an event with a single slot: adding replaces any handler, removing
 * clears it only if it is the stored one, and both lock the instance.
 */
using System.Runtime.CompilerServices;
using Borland.Vcl.Classes;
using Borland.Delphi.System;
namespace raltaLia
{
public partial class TsiLangDispatcher
{
  public event TLinkToDispatcherEvent OnLinkToDispatcher
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      set_OnLinkToDispatcher(value);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      if ((object)get_OnLinkToDispatcher() == (object)value)
      {
        set_OnLinkToDispatcher(default(TLinkToDispatcherEvent));
      }
    }
  }
}
}
