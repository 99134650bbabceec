/*
 * Adds one design-time context-menu verb that excludes a selected component from translation.
 * ExecuteVerb finds a TsiCustomLang among the components of the selected component's owner and
 * asks the user for a choice. It then adds either the component's name or "!" plus its class name
 * to that component's DoNotTranslate list and notifies the designer. PrepareItem enables the verb
 * only for a suitable single selection.
 */
using System;
using System.ComponentModel;
using siTransEditor;
using Borland.Delphi;
using Borland.Vcl.Windows;
using Borland.Vcl.Messages;
using Borland.Vcl.Variants;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.Menus;
using Borland.Vcl.Types;
using Borland.Vcl.Spin;
using Borland.Vcl.StdCtrls;
using raltaLia;
using Borland.Vcl.VarUtils;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.FileCtrl;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.Design.DesignMenus;
using Borland.Vcl.TypInfo;
using Borland.Vcl.RTLConsts;
using Borland.Vcl.Design.DesignConst;



namespace siPropEditors
{
 public class TExcludeComponentEditor : TBaseSelectionEditor, ISelectionEditor
{
	public IDesigner Designer;
	public void ExecuteVerb(int Index, IDesignerSelections List)
	{
		// Index is not checked because GetVerbCount offers a single verb; the action needs exactly
		// one selected item that is a Component.
		if (List.GetCount() == 1 && List.Get(0) as Component != null)
		{
			String ClassName = (List.Get(0) as Component).GetType().Name;
			String CName = TComponentHelper.get_Name(List.Get(0) as Component);
			int i;
			Component AOwner = TComponentHelper.get_Owner(List.Get(0) as Component);

			// Only the first TsiCustomLang found among the owner's components is used.
			raltaLia.TsiCustomLang siLang = null;
			for (i = 0; i <=(TComponentHelper.get_ComponentCount(AOwner))-1; ++ i)
				if (TComponentHelper.get_Components(AOwner, i) as raltaLia.TsiCustomLang != null)
				{
					siLang = TComponentHelper.get_Components(AOwner, i) as raltaLia.TsiCustomLang;
					break;
				}
			if (siLang == null)
				Borland.Vcl.Dialogs.Unit.MessageDlg("Unable to locate TsiLang component!", Borland.Vcl.Dialogs.TMsgDlgType.mtError, (Borland.Vcl.Dialogs.TMsgDlgButtons)(1 << (int)Borland.Vcl.Dialogs.TMsgDlgBtn.mbOK), 0);
			else
			{
				// Yes adds the component name, and Yes to All adds "!" followed by the class name.
				// The IndexOf checks keep either entry from being added twice. Cancel or any other
				// result returns before Designer.Modified, so the designer is not marked as
				// changed.
				switch (Borland.Vcl.Dialogs.Unit.MessageDlg(Borland.Vcl.SysUtils.Unit.Format("Click \"Yes\" to exclude %s from translations.\r\nClick \"Yes to All\" to exsclude all %s components from translations.\r\nClick \"Cancel\" to cancel this action.", new Object[] {CName, ClassName}), Borland.Vcl.Dialogs.TMsgDlgType.mtWarning, (Borland.Vcl.Dialogs.TMsgDlgButtons)((1 << (int)Borland.Vcl.Dialogs.TMsgDlgBtn.mbYes) | (1 << (int)Borland.Vcl.Dialogs.TMsgDlgBtn.mbYesToAll) | (1 << (int)Borland.Vcl.Dialogs.TMsgDlgBtn.mbCancel)), 0))
				{
					case Borland.Vcl.Controls.Unit.mrYes:
						if (siLang.DoNotTranslate.IndexOf(CName) == -1)
							siLang.DoNotTranslate.Add(CName);
						break;
					case Borland.Vcl.Controls.Unit.mrYesToAll:
						if (siLang.DoNotTranslate.IndexOf(@"!" + ClassName) == -1)
							siLang.DoNotTranslate.Add(@"!" + ClassName);
						break;
					default: return;
				}
				Designer.Modified();
			}
		}
	}
	public String GetVerb(int Index)
	{
		return "Exclude from translation...";
	}
	public int GetVerbCount()
	{
		return 1;
	}
	public void RequiresUnits(TGetStrProc Proc)
	{}
	public void PrepareItem(int Index, IMenuItem AItem)
	{
		IDesignerSelections List = new TDesignerSelections();
		Designer.GetSelections(List);
		IMenuItem mi = AItem;
		// Enabled only for exactly one selected Component that is not itself a TsiCustomLang or a
		// TsiLangDispatcher.
		mi.SetEnabled(((List.GetCount() == 1 && List.Get(0) as Component != null) && !((List.Get(0) as Component) is raltaLia.TsiCustomLang)) && !((List.Get(0) as Component) is raltaLia.TsiLangDispatcher));
	}
public TExcludeComponentEditor(IDesigner ADesigner) : base(ADesigner)
	{
		Designer = ADesigner;
	}
}
}
