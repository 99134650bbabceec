using System;
using System.ComponentModel;
using Borland.Vcl.Classes;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.Grids;
using Borland.Vcl.Menus;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.TypInfo;
using raltaLia;
using Forms = Borland.Vcl.Forms;
using SysUtils = Borland.Vcl.SysUtils;

namespace siTransEditor
{
	/// <summary>
	/// The declaration part of the translation editor: the fields and properties the other parts
	/// use, and the methods their handlers call.
	/// </summary>
	public partial class TsiTransEditFrm : TForm
	{
		/// <summary>The editor's own UI texts (IDS_/STR_ ids in its Strings), from the view.</summary>
		public siLangRT.TsiLangRT siLangRT1;

		/// <summary>The working copy that the grid edits, and the component the editor was opened on.</summary>
		public TsiCustomLang FComp;
		public TsiCustomLang FSourceLang;

		internal TExclActionForm ExclActionForm;

		public TsiTransEditFrm(Component AOwner) : base(AOwner)
		{
		}

		public bool HighlightDuplicates { get => FHighlightDuplicates; set => SetHighlightDuplicates(value); }

		public bool AutoUseDefFonts { get => FAutoUseDefFonts; set => SetAutoUseDefFonts(value); }

		public string BaseLanguage { get => FBaseLanguage; set => SetBaseLanguage(value); }

		/// <summary>Counts the language columns of a row that hold a text.</summary>
		int FilledCells(int ARow)
		{
			int Cnt = 0;
			for (int J = 1; J <= Grid1.ColCount - 1; J++)
				if (!string.IsNullOrEmpty(Grid1.get_Cells(J, ARow))) Cnt++;
			return Cnt;
		}

		/// <summary>
		/// Hides the rows filter AFilter leaves out, keeping each in HideArr (its place and its cells
		/// as comma text): 1 shows the partially translated rows, 2 the untranslated ones, 3 the rows
		/// with an empty language. 0 puts every hidden row back in its place. HideCounter is one more
		/// than the rows hidden.
		/// </summary>
		internal void ApplyFilter(int AFilter)
		{
			THackGrid Grid = (THackGrid)Grid1;
			if (AFilter == 0)
			{
				// The rows were hidden from the bottom up, so they go back from the top down.
				for (int I = HideArr.Count - 1; I >= 0; I--)
				{
					THideRec Rec = (THideRec)HideArr[I];
					Grid.RowCount = Grid.RowCount + 1;
					Grid.get_Rows(Grid.RowCount - 1).CommaText = Rec.RowText;
					Grid.MoveRow(Grid.RowCount - 1, Rec.RowID);
					Rec.Free();
				}
				HideArr.Clear();
				HideCounter = 0;
			}
			else
			{
				HideCounter = 1;
				for (int Row = Grid.RowCount - 1; Row >= 1; Row--)
				{
					int Filled = FilledCells(Row);
					bool Show;
					switch (AFilter)
					{
						case 1: Show = Filled > 1 && Filled < Grid.ColCount - 1; break;
						case 2: Show = IsRowUntranslated(Row); break;
						default: Show = Filled < Grid.ColCount - 1; break;
					}
					if (Show) continue;
					THideRec Rec = new THideRec();
					Rec.RowID = Row;
					Rec.RowText = Grid.get_Rows(Row).CommaText;
					HideArr.Add(Rec);
					Grid.DeleteRow(Row);
					HideCounter++;
				}
			}
			UpdateStatusBar();
		}

		/// <summary>
		/// Enables the commands for the current state: the edit commands on a data cell, adding and
		/// removing rows on the Strings list and the extended translations, the load and save
		/// commands as the show flags allow.
		/// </summary>
		internal void CheckActions()
		{
			bool IsExtended = tvExtended.Visible;
			bool DataCell = Grid1.Visible && Grid1.Row >= Grid1.FixedRows && Grid1.Col >= Grid1.FixedCols;
			bool StringsList = !IsExtended && TreeView.Selected != null && TreeView.Selected.StateIndex == (int)TStringsType.stStrings;
			acEditCut.Enabled = DataCell;
			acEditCopy.Enabled = DataCell;
			acEditPaste.Enabled = DataCell;
			acEditDelete.Enabled = DataCell;
			miMultiline.Enabled = DataCell;
			if (IsExtended)
				acAddRow.Enabled = tvExtended.Selected != null && tvExtended.Selected.Parent != null;
			else
				acAddRow.Enabled = StringsList;
			acRemoveRow.Enabled = Grid1.Visible && Grid1.Row > 0 && (IsExtended || StringsList);
			acGeneralClear.Enabled = Grid1.Visible;
			miExcludeBlanks.Enabled = !IsExtended && Grid1.Visible;
			miCheckFmtStr.Enabled = StringsList;
			acGeneralLoad.Update();
			acGeneralSave.Update();
			acAddRow.Update();
			acRemoveRow.Update();
		}

		/// <summary>Cut, copy, paste or delete on the grid's selection, chosen by the sender (menu item or action).</summary>
		public void EditExecute(object Sender)
		{
			if (Grid1.EditorMode) Grid1.EditorMode = false;
			if (Sender == miCut || Sender == pmiCut || Sender == acEditCut || Sender == miCopy || Sender == pmiCopy || Sender == acEditCopy)
				Borland.Vcl.Clipbrd.Unit.Clipboard().AsText = GetSelectedText(this);
			if (Sender == miPaste || Sender == pmiPaste || Sender == acEditPaste)
			{
				if (Unit.ClipbrdHasUnicode()) PasteSelection(this, Unit.GetClipboardWideText());
				else PasteSelection(this, Borland.Vcl.Clipbrd.Unit.Clipboard().AsText);
				WasChanged = true;
			}
			else if (Sender == miCut || Sender == pmiCut || Sender == acEditCut || Sender == miDelete || Sender == pmiDelete || Sender == acEditDelete)
			{
				TGridRect Sel = Grid1.Selection;
				for (int Row = Math.Max(Sel.Top, Grid1.FixedRows); Row <= Sel.Bottom; Row++)
				{
					for (int Col = Math.Max(Sel.Left, Grid1.FixedCols); Col <= Sel.Right; Col++)
						Grid1.set_Cells(Col, Row, SysUtils.Unit.EmptyStr);
					AdjustRowHeight(Row);
				}
				WasChanged = true;
			}
			CheckActions();
		}

		/// <summary>
		/// Places the in-place controls on the cell being entered: the font or charset combo on the
		/// Fonts and CharSets lists, on extended rows a combo of the values of an enumeration or a
		/// button for a set or a TStrings.
		/// </summary>
		public void Grid1SelectCell(object Sender, int ACol, int ARow, ref bool CanSelect)
		{
			CanSelect = true;
			Unit.CellCol = ACol;
			Unit.CellRow = ARow;
			FActiveCol = ACol;
			FActiveRow = ARow;
			bool DataCell = ACol >= Grid1.FixedCols && ARow >= Grid1.FixedRows;
			if (Unit.pCombos != null)
			{
				if (DataCell && !tvExtended.Visible)
				{
					SetupCombos(Unit.pCombos);
					Unit.pCombos.Show();
				}
				else
					Unit.pCombos.Hide();
			}
			if (Unit.ExtComboBox != null) Unit.ExtComboBox.Hide();
			if (Unit.ExtButton != null) Unit.ExtButton.Hide();
			if (!tvExtended.Visible || !DataCell || !(Grid1.get_Objects(0, ARow) is TTypeKind)) return;
			TTypeKind Kind = (TTypeKind)Grid1.get_Objects(0, ARow);
			if (Kind == TTypeKind.tkEnumeration)
			{
				TsiExtendedItem Item = FComp.ExtendedTranslations.Find(Grid1.get_Cells(0, ARow));
				object Obj = Item == null ? null : FSourceLang.GetObjByPath(Item.Identifier);
				System.Reflection.MemberInfo PInfo = Obj == null ? null : Borland.Vcl.TypInfo.Unit.GetPropInfo(Obj.GetType(), GetPropertyName(Item.Identifier));
				if (PInfo == null) return;
				if (Unit.ExtComboBox == null)
				{
					Unit.ExtComboBox = new TComboBox(null);
					Unit.ExtComboBox.Parent = this;
					Unit.ExtComboBox.Style = TComboBoxStyle.csDropDownList;
					Unit.ExtComboBox.OnChange = InplaceComboChange;
					Unit.ExtComboBox.OnExit = InplaceComboExit;
					Unit.ExtComboBox.OnKeyDown = InplaceComboKeyDown;
				}
				Type T = ((System.Reflection.PropertyInfo)PInfo).PropertyType;
				Unit.ExtComboBox.Items.Clear();
				if (T.IsEnum)
					foreach (string S in Enum.GetNames(T)) Unit.ExtComboBox.Items.Add(S);
				else
				{
					Unit.ExtComboBox.Items.Add("False");
					Unit.ExtComboBox.Items.Add("True");
				}
				SetupCombos(Unit.ExtComboBox);
				Unit.ExtComboBox.Show();
			}
			else if (Kind == TTypeKind.tkSet || Kind == TTypeKind.tkClass)
			{
				if (Unit.ExtButton == null)
				{
					Unit.ExtButton = new TButton(null);
					Unit.ExtButton.Parent = this;
					Unit.ExtButton.Caption = "...";
					Unit.ExtButton.OnClick = InplaceButtonClick;
				}
				SetupCombos(Unit.ExtButton);
				Unit.ExtButton.Show();
			}
		}

		/// <summary>Multi-line cells (the MultiLines list, extended TStrings) open the memo editor; a shown in-place combo drops down.</summary>
		public void Grid1DblClick(object Sender)
		{
			if (!Grid1.Visible || Grid1.Row < Grid1.FixedRows || Grid1.Col < Grid1.FixedCols) return;
			if ((FCurrentProperty == TStringsType.stMultiLines && !tvExtended.Visible) || IsExtendedTStrings())
				miMultilineClick(Sender);
			else if (Unit.pCombos != null && Unit.pCombos.Visible)
				Unit.pCombos.DroppedDown = true;
			else if (Unit.ExtComboBox != null && Unit.ExtComboBox.Visible)
				Unit.ExtComboBox.DroppedDown = true;
		}

		/// <summary>Remembers the text a cell had when its editing began.</summary>
		public void Grid1GetEditText(object Sender, int ACol, int ARow, ref string Value)
		{
			FLastGetStr = Value;
		}

		/// <summary>
		/// A cell's text typed in the grid: a text that differs from the one at the start is a change.
		/// The widths tooltip follows the typing, as it does in the multi-line editor.
		/// </summary>
		public void Grid1SetEditText(object Sender, int ACol, int ARow, string Value)
		{
			FLastSetStr = Value;
			if (Value != FLastGetStr) WasChanged = true;
			_WidthsTooltip.Unit.UpdateLanguageWidthTooltip(ACol - 1, Value);
		}

		/// <summary>
		/// Sorts by a column: the sender's Tag is the column plus one (the header click puts it on
		/// the form, the View/Sort items carry their own), -1 the property part of the names. The
		/// same column again turns the order round. Hidden rows are sorted too.
		/// </summary>
		public void SortColumn(object Sender)
		{
			int ATag = Convert.ToInt32(Sender is TMenuItem ? ((TMenuItem)Sender).Tag : ((TControl)Sender).Tag);
			if (ATag == 0) return;
			int Column = ATag == -1 ? -1 : ATag - 1;
			if (Column == FSortedColumn) Unit.SortOrder = -Unit.SortOrder;
			else Unit.SortOrder = 1;
			if (FFilter != 0) ApplyFilter(0);
			FSortedColumn = Column;
			if (Grid1.RowCount > 2) QuickSort(1, Grid1.RowCount - 1);
			if (FFilter != 0) ApplyFilter(FFilter);
			for (int I = 0; I <= miViewSort.Count - 1; I++)
				if (miViewSort.get_Items(I).Tag != null)
					miViewSort.get_Items(I).Checked = Convert.ToInt32(miViewSort.get_Items(I).Tag) == ATag;
			AdjustRows();
			Grid1.Repaint();
		}

		/// <summary>Every list's lines of component AComp go, and its extended translations.</summary>
		internal void CheckDontTranslate(string AComp)
		{
			ComponentDelimiter Params = new ComponentDelimiter();
			Params.ACompName = AComp;
			Params.delim = (char)FComp.LangDelim;
			for (TStringsType PropType = TStringsType.stCaptions; PropType != (TStringsType)12; PropType++)
			{
				TStrings List = FComp.GetPropListByType(PropType);
				if (List != null) RemoveComponentLines(ref Params, List);
			}
			for (int I = FComp.ExtendedTranslations.Count - 1; I >= 0; I--)
				if (SysUtils.Unit.AnsiPos(AComp + ".", FComp.ExtendedTranslations[I].Identifier) == 1)
					FComp.ExtendedTranslations[I].Free();
		}

		/// <summary>
		/// The lines of excluded properties go: whole lists of a fixed property (Captions, Hints …)
		/// per component, the named properties of OtherStrings and Collections, and extended
		/// translations.
		/// </summary>
		internal void CheckExcludedProps()
		{
			DelimiterHolder Params = new DelimiterHolder();
			Params.Delims = ((char)FComp.LangDelim).ToString() + ".[]";
			RemoveExcludedLines(this, ref Params, FComp.OtherStrings, false);
			RemoveExcludedLines(this, ref Params, FComp.Collections, true);
			string Delim = ((char)FComp.LangDelim).ToString();
			foreach (TStringsType PropType in new[] { TStringsType.stCaptions, TStringsType.stHints, TStringsType.stDisplayLabels, TStringsType.stFonts, TStringsType.stCharSets })
			{
				TStrings List = FComp.GetPropListByType(PropType);
				string AProp = raltaLia.Unit.IniNames[(int)PropType];
				AProp = AProp.Substring(0, AProp.Length - 1);
				if (PropType == TStringsType.stCharSets) AProp = "Font";
				for (int I = List.Count - 1; I >= 0; I--)
					if (IsExcludedProperty(this, raltaLia.Unit.ExtractWord(1, List[I], Delim), AProp)) List.Delete(I);
			}
			for (int I = FComp.ExtendedTranslations.Count - 1; I >= 0; I--)
			{
				string Id = FComp.ExtendedTranslations[I].Identifier;
				int P = SysUtils.Unit.AnsiPos(".", Id);
				if (P > 0 && IsExcludedProperty(this, Id.Substring(0, P - 1), GetPropertyName(Id)))
					FComp.ExtendedTranslations[I].Free();
			}
		}

		/// <summary>The lines of property AProp of component AComp go, in every list and the extended translations.</summary>
		internal void CheckSmartExcludes(string AComp, string AProp)
		{
			string Delim = ((char)FComp.LangDelim).ToString();
			for (TStringsType PropType = TStringsType.stCaptions; PropType != (TStringsType)12; PropType++)
			{
				TStrings List = FComp.GetPropListByType(PropType);
				if (List == null) continue;
				string ListProp = raltaLia.Unit.IniNames[(int)PropType];
				ListProp = ListProp.Substring(0, ListProp.Length - 1);
				for (int I = List.Count - 1; I >= 0; I--)
				{
					string S = List[I];
					if ((SysUtils.Unit.AnsiCompareText(ListProp, AProp) == 0 && raltaLia.Unit.ExtractWord(1, S, Delim) == AComp)
							|| SysUtils.Unit.AnsiPos(AComp + "." + AProp + Delim, S) == 1
							|| SysUtils.Unit.AnsiPos(AComp + "." + AProp + "[", S) == 1
							|| SysUtils.Unit.AnsiPos(AComp + "." + AProp + ".", S) == 1)
						List.Delete(I);
				}
			}
			for (int I = FComp.ExtendedTranslations.Count - 1; I >= 0; I--)
			{
				string Id = FComp.ExtendedTranslations[I].Identifier;
				if (SysUtils.Unit.AnsiCompareText(Id, AComp + "." + AProp) == 0 || SysUtils.Unit.AnsiPos(AComp + "." + AProp + ".", Id) == 1)
					FComp.ExtendedTranslations[I].Free();
			}
		}

		/// <summary>The current extended row holds a TStrings (or another object) value.</summary>
		internal bool IsExtendedTStrings()
		{
			return tvExtended.Visible && Grid1.get_Objects(0, Grid1.Row) is TTypeKind && (TTypeKind)Grid1.get_Objects(0, Grid1.Row) == TTypeKind.tkClass;
		}

		/// <summary>
		/// The multi-line editor: a modal memo form built here, holding AText (as comma text with
		/// mrtCommaText) in the cell's font, with a line count. True when the user changed the text
		/// and pressed OK; AResult then holds it in the same form.
		/// </summary>
		internal bool ShowMultilineEditor(string AText, string ACaption, TMemoReturnText AReturnText, string AFontName, byte ACharset, ref string AResult)
		{
			bool Result = false;
			Unit.frmInputMemo = new TForm(Forms.Unit.Application, 0, default(FormCreateOptions));
			try
			{
				TForm Frm = Unit.frmInputMemo;
				Frm.Tag = this;
				Frm.Caption = ACaption;
				Frm.BorderStyle = TFormBorderStyle.bsSizeable;
				Frm.Position = TPosition.poScreenCenter;
				Frm.ClientWidth = 400;
				Frm.ClientHeight = 250;
				Borland.Vcl.ExtCtrls.TPanel Pnl = new Borland.Vcl.ExtCtrls.TPanel(Frm);
				Pnl.Parent = Frm;
				Pnl.Align = TAlign.alBottom;
				Pnl.Height = 30;
				Unit.CountLabel = new TLabel(Frm);
				Unit.CountLabel.Parent = Pnl;
				Unit.CountLabel.Left = 8;
				Unit.CountLabel.Top = 8;
				TButton BtnOK = new TButton(Frm);
				BtnOK.Parent = Pnl;
				BtnOK.Caption = siLangRT1.GetTextOrDefault("STR_38");
				BtnOK.ModalResult = Borland.Vcl.Controls.Unit.mrOk;
				BtnOK.Default = true;
				BtnOK.SetBounds(Frm.ClientWidth - 168, 4, 75, 23);
				TButton BtnCancel = new TButton(Frm);
				BtnCancel.Parent = Pnl;
				BtnCancel.Caption = siLangRT1.GetTextOrDefault("STR_52");
				BtnCancel.ModalResult = Borland.Vcl.Controls.Unit.mrCancel;
				BtnCancel.Cancel = true;
				BtnCancel.SetBounds(Frm.ClientWidth - 84, 4, 75, 23);
				Unit.InputMemo = new TInputMemo(Frm);
				Unit.InputMemo.Name = "InputMemo";
				Unit.InputMemo.Parent = Frm;
				Unit.InputMemo.Align = TAlign.alClient;
				if (!string.IsNullOrEmpty(AFontName)) Unit.InputMemo.Font.Name = AFontName;
				Unit.InputMemo.Font.Charset = (Borland.Vcl.Graphics.TFontCharset)ACharset;
				if (AReturnText == TMemoReturnText.mrtCommaText) Unit.InputMemo.Lines.CommaText = AText;
				else Unit.InputMemo.Lines.Text = AText;
				Unit.CountLabel.Caption = SysUtils.Unit.Format(siLangRT1.GetTextOrDefault("STR_12"), new object[] { Unit.InputMemo.Lines.Count });
				Unit.InputMemo.Tag = 0;
				Unit.InputMemo.OnChange = MemoChange;
				Unit.InputMemo.OnKeyPress = MemoKeyPress;
				Frm.ActiveControl = Unit.InputMemo;
				MemoEditor = true;
				if (Frm.ShowModal() == Borland.Vcl.Controls.Unit.mrOk && Convert.ToInt32(Unit.InputMemo.Tag) == 1)
				{
					if (AReturnText == TMemoReturnText.mrtCommaText) AResult = Unit.InputMemo.Lines.CommaText;
					else
					{
						AResult = Unit.InputMemo.Lines.Text;
						if (AResult.EndsWith("\r\n")) AResult = AResult.Substring(0, AResult.Length - 2);
					}
					Result = true;
				}
			}
			finally
			{
				MemoEditor = false;
				_WidthsTooltip.Unit.HideWidthTooltip();
				Unit.frmInputMemo.Free();
				Unit.frmInputMemo = null;
				Unit.InputMemo = null;
				Unit.CountLabel = null;
			}
			return Result;
		}

		/// <summary>
		/// Adds under ANode a node per published property of AComponent that can be translated (a
		/// string, an ordinal, a set or a TStrings), except those in the skip list, the excluded ones
		/// and those the extended translations hold already.
		/// </summary>
		internal static void AddPropertyNodes(TsiTransEditFrm Self, ref PropertySkipList ASkip, TTreeNode ANode, Component AComponent)
		{
			string CompName = ANode.Text;
			TsiPropInfoList Infos = new TsiPropInfoList(AComponent, (TTypeKinds)(raltaLia.Unit.tkStrings | TypeKindFlags.tkInteger | TypeKindFlags.tkChar | TypeKindFlags.tkEnumeration | TypeKindFlags.tkSet | TypeKindFlags.tkClass));
			try
			{
				for (int I = 0; I <= Infos.Count - 1; I++)
				{
					string PropName = Infos[I].Name;
					if (!((System.Reflection.PropertyInfo)Infos[I]).CanWrite) continue;
					if (TPropInfoHelper.TypeKind(Infos[I]) == TTypeKind.tkClass && !typeof(TStrings).IsAssignableFrom(((System.Reflection.PropertyInfo)Infos[I]).PropertyType)) continue;
					if (ASkip.SkipProps.IndexOf(PropName) >= 0 || IsExcludedProperty(Self, CompName, PropName)) continue;
					if (Self.FComp.ExtendedTranslations.Find(CompName + "." + PropName) != null) continue;
					Self.tvExtended.Items.AddChild(ANode, PropName);
				}
			}
			finally
			{
				Infos.Free();
			}
		}
	}

	public partial class TExclActionForm : TForm
	{
		internal Borland.Vcl.ExtCtrls.TRadioGroup rgpAction;
		internal TButton btnOK;
		internal TButton btnCancel;
		internal TsiTransEditFrm FDialog;
		internal bool Disposed_;

		public partial class ExclActionFormClass
		{
			public static ExclActionFormClass Instance2;
		}
	}

	public partial class TBaseLangForm : TForm
	{
		internal TLabel lblBase;
		internal TLabel lblDictionary;
		internal TListBox lbxBase;
		internal TListBox lbxDictionary;
		internal TButton btnOK;
		internal TButton btnCancel;
		internal Borland.Vcl.ExtCtrls.TBevel bvlDictionary;
		internal Borland.Vcl.Buttons.TSpeedButton btnDictionary;
		internal TCheckBox chkDontAsk;
		internal TsiTransEditFrm FDialog;

		public partial class BaseLangFormClass
		{
			public static BaseLangFormClass Instance2;
		}
	}
}
