/*
 * Provides a property editor for ActiveLanguage that shows a drop-down of language names. The
 * names are taken from the first selected component, either a TsiCustomLang or a
 * TsiLangDispatcher.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Borland.Vcl;
using Borland.Vcl.Controls;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.Forms;
using raltaLia;
using siLangCombo;
using Borland.Delphi.System;

namespace siPropEditors {
	public partial class TActiveLanguageProperty : TStringProperty {
		
		static TActiveLanguageProperty()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siPropEditors.Unit).TypeHandle);
		}
		
		public override TPropertyAttributes GetAttributes()
		{
			TPropertyAttributes RESULT = default(TPropertyAttributes);
			// paValueList enables the drop-down filled by GetValues; paMultiSelect keeps the
			// property shown when several components are selected.
			RESULT = base.GetAttributes() | TPropertyAttributes.paValueList | TPropertyAttributes.paMultiSelect | TPropertyAttributes.paRevertable;
			return RESULT;
		}
		
		/// <summary>
		/// Only GetComponent(0) is read, so with several components selected the list shows the
		/// names of the first.
		/// </summary>
		public override void GetValues(Borland.Vcl.Classes.TGetStrProc Proc)
		{
			int I = int.MinValue;
			System.ComponentModel.Component Component = (GetComponent(0) as System.ComponentModel.Component);
			TsiCustomLang LLang = null;
			TsiLangDispatcher LDisp = null;
			if (Component is TsiCustomLang)
			{
				LLang = (Component as TsiCustomLang);
			}
			else
			{
				LDisp = (Component as TsiLangDispatcher);
			}
			if (LLang != null)
			{
				for (I = 1; I <= LLang.NumOfLanguages; I++)
				{
					Proc(LLang.LangNames.get_Strings(I - 1));
				}
			}
			else
			{
				for (I = 1; I <= LDisp.NumOfLanguages; I++)
				{
					Proc(LDisp.LangNames.get_Strings(I - 1));
				}
			}
		}
		
		public TActiveLanguageProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}
	}
}
