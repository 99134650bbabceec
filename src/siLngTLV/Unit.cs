/*
 * On first use it registers the TsiLangTLV class by name in the VCL class registry, after
 * initializing the system, Windows, messages, SysUtils, Classes, StdCtrls, Controls, ComCtrls and
 * raltaLia units.
 */
using System.Runtime.InteropServices; // DllImport

using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Design.DesignIntf;

using raltaLia;


namespace siLngTLV {
  public class Unit {
    public static void siLngTLV() {
      // GetClass returns null when nothing is registered under the name TsiLangTLV, so a repeated
      // call does not register the class twice; the class reference comes from the singleton held
      // by TsiLangTLV.LangFactory.
      if (Borland.Vcl.Classes.Unit.GetClass("TsiLangTLV") == null) Borland.Vcl.Classes.Unit.RegisterClass((Borland.Delphi.System.ClassReference)TsiLangTLV.LangFactory.langTLVSingleton);
    }

    /// <summary>
    /// RunClassConstructor runs raltaLia and the VCL units before the registration below, so the
    /// class reference it reads is already initialized.
    /// </summary>
    static Unit() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Windows.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Messages.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.StdCtrls.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Controls.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.ComCtrls.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Unit).TypeHandle);
      siLngTLV();
    }
  }
}
