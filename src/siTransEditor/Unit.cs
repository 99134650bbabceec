using System;
using System.Runtime.CompilerServices;
using Borland.Vcl.Classes;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using raltaLia;
using Forms = Borland.Vcl.Forms;

namespace siTransEditor
{
	/// <summary>
	/// Unit of the translation editor: its entry function and the state the editor form, its memo
	/// editor and its in-place controls share.
	/// </summary>
	public class Unit
	{
		/// <summary>The in-place font or charset combo of the Fonts and CharSets lists.</summary>
		public static TComboBox pCombos;

		/// <summary>The in-place combo (enumerations, booleans) and button (sets, TStrings) of extended rows.</summary>
		public static TComboBox ExtComboBox;
		public static TButton ExtButton;

		public static TStringList MyList1;
		public static TStrings TmpList;

		/// <summary>The cell the in-place controls stand over.</summary>
		public static int CellCol, CellRow;

		/// <summary>1 sorts ascending, -1 descending.</summary>
		public static int SortOrder = 1;

		/// <summary>Set by an IDE expert: shows a string ID in the source, or the About box.</summary>
		public static TNavigateToSource NavigateToSource;
		public static TNotifyEvent ShowAboutBox;

		/// <summary>The multi-line editor while it is shown; its Tag holds the editor form.</summary>
		public static TForm frmInputMemo;
		internal static TInputMemo InputMemo;
		public static TLabel CountLabel;

		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(_deffonts.Unit).TypeHandle);
		}

		/// <summary>CF_UNICODETEXT (13) is on the clipboard.</summary>
		public static bool ClipbrdHasUnicode()
		{
			return Borland.Vcl.Clipbrd.Unit.Clipboard().HasFormat(13);
		}

		public static string GetClipboardWideText()
		{
			return Borland.Vcl.Clipbrd.Unit.Clipboard().AsText;
		}

		/// <summary>
		/// Opens the translation editor on AComp: the editor works on a copy of it, shows the list
		/// AProperty (every list with sfFull, the extended translations with sfExtended) and on OK
		/// copies the edits back through SetProperties. Returns true on OK.
		/// </summary>
		public static bool TransEditorDlg(TsiCustomLang AComp, TStringsType AProperty, int ActiveRow, TShowFlags Flags, TChangeStrIDEvent OnChangeStrID)
		{
			bool Result = false;
			TsiTransEditFrm Frm = new TsiTransEditFrm(Forms.Unit.Application);
			try
			{
				Frm.FSourceLang = AComp;
				Frm.FCompOwner = TComponentHelper.get_Owner(AComp);
				if (Frm.FCompOwner != null)
					Frm.CompOwnerName = TComponentHelper.get_Name(Frm.FCompOwner) + "." + TComponentHelper.get_Name(AComp);
				else
					Frm.CompOwnerName = TComponentHelper.get_Name(AComp);
				Frm.Flags = Flags;
				Frm.FOnChangeStrID = OnChangeStrID;
				Frm.NeedExtended = (Flags & TShowFlags.sfExtended) != 0;

				// The working copy has no owner; load and save put it under FCompOwner while they run.
				Frm.FComp = (TsiCustomLang)Activator.CreateInstance(AComp.GetType(), new object[] { null });
				Frm.FComp.LangDelim = AComp.LangDelim;
				Frm.FComp.NumOfLanguages = AComp.NumOfLanguages;
				Frm.FComp.LangNames.Assign(AComp.LangNames);
				for (TStringsType PropType = TStringsType.stCaptions; PropType != (TStringsType)12; PropType++)
				{
					TStrings Source = AComp.GetPropListByType(PropType);
					TStrings Dest = Frm.FComp.GetPropListByType(PropType);
					if (Source != null && Dest != null) Dest.Assign(Source);
				}
				Frm.FComp.ExtendedTranslations.Assign(AComp.ExtendedTranslations);
				Frm.FComp.DoNotTranslate.Assign(AComp.DoNotTranslate);
				Frm.FComp.ExcludedProperties.Assign(AComp.ExcludedProperties);
				Frm.FComp.SmartExcludeProps.Assign(AComp.SmartExcludeProps);

				// The list tree: with sfFull a root for the component (StateIndex -1) over every
				// list it has, else the one list asked for.
				TTreeNode Root = null;
				TTreeNode StartNode = null;
				if ((Flags & TShowFlags.sfFull) != 0)
				{
					Root = Frm.TreeView.Items.AddChild(null, Frm.CompOwnerName);
					Root.StateIndex = -1;
				}
				for (TStringsType PropType = TStringsType.stCaptions; PropType != (TStringsType)12; PropType++)
				{
					if (Frm.FComp.GetPropListByType(PropType) == null) continue;
					if ((Flags & TShowFlags.sfFull) == 0 && PropType != AProperty) continue;
					TTreeNode Node = Frm.TreeView.Items.AddChild(Root, raltaLia.Unit.IniNames[(int)PropType]);
					Node.StateIndex = (int)PropType;
					if (PropType == AProperty) StartNode = Node;
				}
				if (Root != null) Root.Expanded = true;

				// The extended tab is offered with every list, and alone with sfExtended.
				Frm.tabsTranslations.Visible = (Flags & TShowFlags.sfFull) != 0 && (Flags & TShowFlags.sfHideExtended) == 0 && Frm.FCompOwner != null;
				if (Frm.FCompOwner != null && (Frm.tabsTranslations.Visible || Frm.NeedExtended))
					Frm.BuildExtendedTree(Frm.FSourceLang);
				if ((Flags & TShowFlags.sfRunTime) != 0)
					Frm.pmiExclude.Visible = false;

				Frm.RestoreHistory();
				if (ActiveRow > 0) Frm.FActiveRow = ActiveRow;
				_WidthsTooltip.Unit.EditorGrid = Frm.Grid1;

				if (Frm.NeedExtended && (Flags & TShowFlags.sfFull) == 0)
				{
					Frm.TreeView.Visible = false;
					Frm.tvExtended.Visible = true;
					Frm.BuildGrid(AProperty, true);
					Frm.Caption = Borland.Vcl.SysUtils.Unit.Format(Frm.siLangRT1.GetTextOrDefault("STR_1"), new object[] { Frm.siLangRT1.GetTextOrDefault("IDS_0") });
				}
				else
				{
					Frm.tvExtended.Visible = false;
					Frm.TreeView.Selected = StartNode ?? Root;
				}
				if (Frm.FActiveRow < Frm.Grid1.RowCount) Frm.Grid1.Row = Frm.FActiveRow;
				if (Frm.FActiveCol < Frm.Grid1.ColCount) Frm.Grid1.Col = Frm.FActiveCol;
				Frm.CheckActions();

				if (Frm.ShowModal() == Borland.Vcl.Controls.Unit.mrOk)
				{
					Frm.SetProperties(AComp);
					Result = true;
				}
			}
			finally
			{
				_WidthsTooltip.Unit.EditorGrid = null;
				_WidthsTooltip.Unit.HideWidthTooltip();
				TsiCustomLang Copy = Frm.FComp;
				Frm.Free();
				if (Copy != null) Copy.Free();
			}
			return Result;
		}
	}
}
