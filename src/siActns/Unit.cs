/*
 * On first use it initializes the system, Classes, raltaLia, ActnList and Forms units in that
 * order, then calls an empty unit body.
 */
using System.Runtime.InteropServices; // DllImport

using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Classes; // TInterfacedObject
using Borland.Vcl.ActnList; // TBasicAction_
using Borland.Vcl.Menus; // TMenuItem
using Borland.Vcl.Forms; // TForm

using raltaLia;


namespace siActns {
  public class Unit {
    /// <summary>
    /// Empty; it runs only as the last step of the static constructor, so code added here would see
    /// all five units already initialized.
    /// </summary>
    public static void siActns() {
    }

    /// <summary>
    /// ActnList and Forms initialize after raltaLia here, ahead of anything this unit registers.
    /// </summary>
    static Unit() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.ActnList.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Forms.Unit).TypeHandle);
      siActns();
    }
  }
}
