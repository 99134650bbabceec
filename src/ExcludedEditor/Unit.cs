/*
 * Shows a modal dialog for the exclusion lists of a TsiCustomLang component. DisplayExcludeDialog
 * creates the form and fills its component tree from the language component's owner. It then
 * copies the component, property and component-property exclusion lists into three list boxes,
 * picks the starting tab and reports whether the user confirmed. The static constructor fills two
 * parallel name arrays and initializes the VCL and library units this code uses.
 */
using Borland.Delphi;
using raltaLia;
using Borland.Vcl;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Forms;
using Borland.Vcl.Classes;
using Borland.Vcl.Dialogs;
using Borland.Vcl.Messages;
using Borland.Vcl.StdCtrls;

namespace ExcludedEditor {
  public class Unit {
    /// <summary>
    /// Reassigned on every call to DisplayExcludeDialog.
    /// </summary>
    public static TfrmExcludeFromTranslation frmExcludeFromTranslation;
    /// <summary>
    /// Tab indexes passed as Page and handed to get_Pages, so their values must follow the page
    /// order inside pcExcluded.
    /// </summary>
    public const byte PAGE_COMPONENTS = 0;
    public const byte PAGE_PROPERTIES = 1;
    public const byte PAGE_COMPONENTSPROPERTIES = 2;
    /// <summary>
    /// Set together with RedArrayNames in the static constructor, five entries each, so index i in
    /// one pairs with index i in the other: 0 gives CAPTION and Captions, 4 gives CHARSET and
    /// Charsets.
    /// </summary>
    internal static string[] RedArray;
    internal static string[] RedArrayNames;
    /// <summary>
    /// Returns true only when ShowModal yields mrOk; any other modal result gives false. If a step
    /// throws after the form exists, the finally block still releases it and the exception
    /// propagates to the caller.
    /// </summary>
    public static bool DisplayExcludeDialog(raltaLia.TsiCustomLang SiLang, int Page) {
      bool result = false;
      // The Application object owns the form; it is cast to Component to fit the constructor.
      frmExcludeFromTranslation = new TfrmExcludeFromTranslation((System.ComponentModel.Component)Borland.Vcl.Forms.Unit.Application);
      try {
        frmExcludeFromTranslation.FSiLang = SiLang;
        // Fills tvComponents starting from SiLang's owner with a null parent node; the next two
        // lines index Items[0], so this call must leave at least one node in the tree.
        frmExcludeFromTranslation.AddComponent(null, Borland.Vcl.Classes.TComponentHelper.get_Owner(SiLang));
        // AlphaSort(true) sorts the first node's children recursively, while Expand(false) opens
        // only that one level.
        frmExcludeFromTranslation.tvComponents.Items[0].AlphaSort(true);
        frmExcludeFromTranslation.tvComponents.Items[0].Expand(false);
        // Assigning Text copies the lines into each list box, so the dialog edits copies rather
        // than SiLang's own string lists.
        frmExcludeFromTranslation.lbExclComponents.Items.Text = SiLang.DoNotTranslate.Text;
        frmExcludeFromTranslation.lbExclProperties.Items.Text = SiLang.ExcludedProperties.Text;
        frmExcludeFromTranslation.lbExclCompProps.Items.Text = SiLang.SmartExcludeProps.Text;
        frmExcludeFromTranslation.pcExcluded.ActivePage = frmExcludeFromTranslation.pcExcluded.get_Pages(Page);
        // Called only after the three list boxes and the active page are set.
        frmExcludeFromTranslation.SyncExcluded();
        if(frmExcludeFromTranslation.ShowModal() == Borland.Vcl.Controls.Unit.mrOk) result = true;
        else result = false;
      } finally {
        // Release frees the form after pending messages are handled, on both the normal and the
        // exception path.
        frmExcludeFromTranslation.Release();
      }
      return result;
    }

    public static void ExcludedEditor() {
    }

    /// <summary>
    /// The two name arrays are filled before any listed unit is initialized, and the empty unit
    /// body runs at the very end.
    /// </summary>
    static Unit() {
      RedArray = new string[] { "CAPTION", "HINT", "DISPLAYLABEL", "FONT", "CHARSET" };
      RedArrayNames = new string[] { "Captions", "Hints", "DisplayLabels", "Font", "Charsets" };
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Windows.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Messages.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Graphics.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Controls.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Forms.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Dialogs.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.ComCtrls.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.StdCtrls.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.ToolWin.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.ImgList.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TypInfo.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.ActnList.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Menus.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Registry.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.ExtCtrls.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Variants.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.StrUtils.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siConsts.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Types.Unit).TypeHandle);
      ExcludedEditor();
    }
  }
}
