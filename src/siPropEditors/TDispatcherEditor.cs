/*
 * Acts as the default component editor for dispatchers and language combos. When TDefaultEditor
 * edits a component, it calls EditProperty once per property until Continue becomes false. This
 * override opens LANGNAMES on a TsiLangDispatcher or LanguageInfos on a TsiLangCombo.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Borland.Vcl;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using Borland.Vcl.Design;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using raltaLia;
using siLangCombo;
using Borland.Delphi.System;

namespace siPropEditors {
	public partial class TDispatcherEditor : TDefaultEditor {
		public TDispatcherEditor(System.ComponentModel.Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
		{
		}
		
		static TDispatcherEditor()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siPropEditors.Unit).TypeHandle);
		}
		
		protected override void EditProperty([In] IProperty Prop, ref bool Continue)
		{
			string PropName = Prop.GetName();
			if (base.Component is TsiLangDispatcher)
			{
				// CompareText ignores case, so "LangNames" matches. Setting Continue to false
				// stops the walk after this property's editor has run.
				if (Borland.Vcl.SysUtils.Unit.CompareText(PropName, "LANGNAMES") == 0)
				{
					Prop.Edit();
					Continue = false;
				}
			}
			else
			{
				// For any other component type no property is picked here.
				if (base.Component is TsiLangCombo)
				{
					if (Borland.Vcl.SysUtils.Unit.CompareText(PropName, "LanguageInfos") == 0)
					{
						Prop.Edit();
						Continue = false;
					}
				}
			}
		}
	}
}
