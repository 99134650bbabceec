/*
 * Provides a design-time property editor that edits a TsiCustomLang property through the
 * translation editor dialog rather than through expandable sub-properties. Edit first calls
 * BuildList on the component, then opens the dialog on captions with the extended flag set. Only
 * when the dialog returns true does it mark the designer modified and call ChangeLanguage on the
 * component.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Borland.Vcl;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using raltaLia;
using siTransEditor;
using Borland.Delphi.System;

namespace _exttransleditprop {
	public partial class TExtendedTranslationsProperty : TClassProperty {
		
		static TExtendedTranslationsProperty()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(_exttransleditprop.Unit).TypeHandle);
		}
		
		public TExtendedTranslationsProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}
		
		public override TPropertyAttributes GetAttributes()
		{
			TPropertyAttributes RESULT = default(TPropertyAttributes);
			// Adds paDialog so the inspector offers the Edit dialog, and removes paSubProperties
			// so the class value cannot be expanded into its fields.
			RESULT = (base.GetAttributes() | TPropertyAttributes.paDialog) & ~TPropertyAttributes.paSubProperties;
			return RESULT;
		}
		
		public override string GetValue()
		{
			string RESULT = "";
			RESULT = base.GetValue();
			return RESULT;
		}
		
		public override void Edit()
		{
			TsiCustomLang Comp = (base.GetComponent(0) as TsiCustomLang);
			// BuildList runs before TransEditorDlg receives the component.
			Comp.BuildList();
			if (siTransEditor.Unit.TransEditorDlg(Comp, raltaLia.TStringsType.stCaptions, 0, TShowFlags.sfSelected | TShowFlags.sfDesignTime | TShowFlags.sfExtended, null))
			{
				(base.Designer as IDesigner60).Modified();
				// Modified runs first, so the change is recorded even if ChangeLanguage fails.
				Comp.ChangeLanguage();
			}
		}
	}
}
