/*
 * On first use it adds a global atom named @SICHECK and registers Finalization, which looks the
 * atom up at shutdown and deletes it.
 */
using Borland.Delphi;
using Borland.Vcl.Windows;

namespace _empty {
  public class Unit {
    internal static ushort AtomHandle;

    public static void Finalization() {
      try {
        // GlobalFindAtom returns 0 when no such atom exists, and deletion is then skipped.
        AtomHandle = Borland.Vcl.Windows.Unit.GlobalFindAtom("@SICHECK");
        if(AtomHandle != 0) Borland.Vcl.Windows.Unit.GlobalDeleteAtom(AtomHandle);
      }
      finally { }
    }

    public static void _empty() => Borland.Vcl.Windows.Unit.GlobalAddAtom("@SICHECK");

    static Unit() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Windows.Unit).TypeHandle);
      Borland.Delphi.System.Unit.RegisterFinalizer(new Borland.Delphi.System._FinalizeHandler(Finalization));
      _empty();
    }
  }
}
