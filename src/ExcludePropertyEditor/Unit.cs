/*
 * Holds no state: on first use it runs the static initializers of the system, design-interface,
 * design-editor, raltaLia, ExcludedEditor and StrUtils units in that order, then calls its empty
 * unit body.
 */
using Borland.Delphi;
using Borland.Vcl.Classes;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.StrUtils;

using raltaLia;
using ExcludedEditor;

namespace ExcludePropertyEditor {
  public class Unit {
    public static void ExcludePropertyEditor() {
    }

    /// <summary>
    /// Each RunClassConstructor call runs a type's static constructor at most once, so a unit
    /// already initialized elsewhere is skipped and the order below only matters for units not yet
    /// started.
    /// </summary>
    static Unit() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.DesignIntf.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.DesignEditors.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ExcludedEditor.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.StrUtils.Unit).TypeHandle);
      // Runs last, after all six units are ready; its body is empty.
      ExcludePropertyEditor();
    }
  }
}
