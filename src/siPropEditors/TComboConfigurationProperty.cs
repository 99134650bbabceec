/*
 * Provides a property editor that opens EditComboSettings for the TsiLangCombo that owns the
 * property. It marks the designer modified only when the dialog returns mrOk.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.Forms;
using siLangCombo;
using _siComboPropEd;
using Borland.Delphi.System;

namespace siPropEditors {
	public partial class TComboConfigurationProperty : TClassProperty {
		
		static TComboConfigurationProperty()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siPropEditors.Unit).TypeHandle);
		}
		
		public TComboConfigurationProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}
		
		public override TPropertyAttributes GetAttributes()
		{
			TPropertyAttributes RESULT = default(TPropertyAttributes);
			// Shows a dialog button and hides the expandable sub-properties, so the value is
			// changed only through Edit.
			RESULT = (base.GetAttributes() | TPropertyAttributes.paDialog) & ~TPropertyAttributes.paSubProperties;
			return RESULT;
		}
		
		public override void Edit()
		{
			if (_siComboPropEd.Unit.EditComboSettings(base.GetComponent(0) as TsiLangCombo) == TModalResult.mrOk)
			{
				(base.Designer as IDesigner60).Modified();
			}
		}
	}
}
