/*
 * Provides a component editor that adds five context-menu verbs to a TsiCustomLang. Each
 * ExecuteVerb call stores the component in the shared Unit.Comp and calls BuildList before
 * choosing a verb. Verb 0 opens the full translation editor, verb 1 rebuilds the list and marks
 * the designer modified, and verb 2 toggles IgnoreRemoval. PrepareItem checks item 2 to reflect
 * IgnoreRemoval and disables item 4.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Borland.Vcl;
using Borland.Vcl.ActnList;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Design;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.Design.DesignMenus;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
using raltaLia;
using siLangCombo;
using siTransEditor;
using Borland.Delphi.System;

namespace siPropEditors {
	public partial class TTranslationsEditor : TComponentEditor {
		public TTranslationsEditor(System.ComponentModel.Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
		{
		}
		
		static TTranslationsEditor()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siPropEditors.Unit).TypeHandle);
		}
		
		public override void ExecuteVerb(int Index)
		{
			Unit.Comp = (base.Component as TsiCustomLang);
			Unit.Comp.BuildList();
			// Indexes 3 and 4 match no case, so for them only the BuildList above runs.
			switch (Index)
			{
				case 0 :
				{
					if (siTransEditor.Unit.TransEditorDlg(Unit.Comp, raltaLia.TStringsType.stCaptions, 0, TShowFlags.sfFull | TShowFlags.sfDesignTime, null))
					{
						(base.Designer as IDesigner60).Modified();
						Unit.Comp.ChangeLanguage();
					}
					break;
				}
				case 1 :
				{
					// BuildList runs a second time here, after the unconditional call above.
					Unit.Comp.BuildList();
					(base.Designer as IDesigner60).Modified();
					break;
				}
				case 2 :
				{
					// Flips the flag without calling Modified; PrepareItem reads it back to set
					// the menu check mark.
					Unit.Comp.IgnoreRemoval = !Unit.Comp.IgnoreRemoval;
					break;
				}
			}
		}
		
		public override string GetVerb(int Index)
		{
			string RESULT = "";
			switch (Index)
			{
				case 0 :
				{
					RESULT = "Translation Editor...";
					break;
				}
				case 1 :
				{
					RESULT = "Update Translations";
					break;
				}
				case 2 :
				{
					RESULT = "Ignore Removals";
					break;
				}
				case 3 :
				{
					// A verb caption of "-" is shown as a menu separator.
					RESULT = "-";
					break;
				}
				case 4 :
				{
					RESULT = "Translate source";
					break;
				}
			}
			return RESULT;
		}
		
		public override int GetVerbCount()
		{
			// Must match the indexes GetVerb handles, 0 to 4.
			return 5;
		}
		
		public void OnSourceStringsClick(object Sender)
		{
		}
		
		public void OnConstStringsClick(object Sender)
		{
		}
		
		public override void PrepareItem(int Index, [In] IMenuItem AItem)
		{
			bool FLAG = default(bool);
			IMenuItem MnuItem = default(IMenuItem);
			object LIntf;
			base.PrepareItem(Index, AItem);
			if (Index == 2)
			{
				// Supports asks for the IMenuItem interface; MnuItem is used only when that query
				// returns true.
				FLAG = Borland.Vcl.SysUtils.Unit.Supports(AItem, typeof(IMenuItem).TypeHandle, out LIntf);
				MnuItem = LIntf as IMenuItem;
				if (FLAG)
				{
					MnuItem.SetChecked((base.Component as TsiCustomLang).IgnoreRemoval);
				}
			}
			else
			{
				if (Index == 4)
				{
					FLAG = Borland.Vcl.SysUtils.Unit.Supports(AItem, typeof(IMenuItem).TypeHandle, out LIntf);
					MnuItem = LIntf as IMenuItem;
					if (FLAG)
					{
						// Item 4, "Translate source", is always shown disabled.
						MnuItem.SetEnabled(false);
					}
				}
			}
		}
	}
}
