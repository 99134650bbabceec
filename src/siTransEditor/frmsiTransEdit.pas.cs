/*
 * Event-side helpers of the translation editor form that move text between the string grid Grid1,
 * the tree tvExtended and the translation component FComp. BuildGrid fills Grid1 from one of
 * FComp's property lists, or from its extended translations, and rebuilds the View/Sort menu to
 * match. CheckStringIDs validates the identifier column, and UpdateProperty writes the edited grid
 * back into FComp. The unit-level objects ExtComboBox, ExtButton, pCombos, TmpList and MyList1 are
 * shared between these methods and freed or reused across calls. The dotted-path helpers
 * FindParentNode and GetPropertyName, together with InplaceButtonClick and ShowSetEditor, let
 * set-typed properties of extended translations be edited through a check-list dialog.
 */
using System;
using System.Windows.Forms;
using raltaLia;
using Borland.Vcl.Types;
using Borland.Vcl.Variants;
using Borland.Delphi;
using Borland.Vcl;
namespace siTransEditor
{
    public partial class TsiTransEditFrm : Borland.Vcl.Forms.TForm
    {
        /// <summary>
        /// Walks a dotted path such as "Form1.Button1.Caption" one segment at a time: it matches
        /// "Form1", recurses with "Button1.Caption" under that node, matches "Button1", then
        /// recurses with "Caption", which has no dot, so the Button1 node is returned. It returns
        /// null if any segment before the last finds no child.
        /// </summary>
        internal Borland.Vcl.ComCtrls.TTreeNode FindParentNode(string S, Borland.Vcl.ComCtrls.TTreeNode ANode)
        {
    int I, J, K, Position;
        Borland.Vcl.ComCtrls.TTreeNode res;

        
      res = null;
      // Only the first dot matters here; the rest of the path is handled by the recursive call.
      Position = Borland.Vcl.SysUtils.Unit.AnsiPos(".", S);
      // The final segment names the leaf itself, so the node reached so far is its parent.
      if (Position == 0)
        res = ANode;
      else
      {
    string S1;
          S1 = Borland.Delphi.System.Unit.Copy(S, 1, Position - 1);
          // A null ANode means the search starts at the root, so the candidates are the nodes in
          // tvExtended.Items rather than the children of a node.
          if (ANode == null)
          {
            K = tvExtended.Items.Count;
            for (J = 0; J <= K - 1; J++)
              if (Borland.Vcl.SysUtils.Unit.AnsiCompareText(S1, tvExtended.Items[J].Text) == 0)
              {
                // Names are compared case-insensitively, and the first match wins, so for
                // duplicate names only the first is followed.
                res = FindParentNode(Borland.Delphi.System.Unit.Copy(S, Position + 1, int.MaxValue), tvExtended.Items[J]);
                break;
              }
          }
          else
          {
            K = ANode.Count;
            for (I = 0; I <= K - 1; I++)
              if (Borland.Vcl.SysUtils.Unit.AnsiCompareText(S1, ANode[I].Text) == 0)
              {
                res = FindParentNode(Borland.Delphi.System.Unit.Copy(S, Position + 1, int.MaxValue), ANode[I]);
                break;
              }
          }
      }
// Stays null when no node matches a segment, and callers must handle that.
return res;

        }

        /// <summary>
        /// Returns the text after the last dot. Reversing makes that dot the first one:
        /// "Form1.Button1.Caption" reversed is "noitpaC.1nottuB.1mroF", the dot is at position 8,
        /// so deleting from 8 on leaves "noitpaC", which reverses back to "Caption".
        /// </summary>
        internal string GetPropertyName(string Identifier)
        {
    string res;
        int Position;

      res = Borland.Vcl.StrUtils.Unit.ReverseString(Identifier);
      Position = Borland.Delphi.System.Unit.Pos(".", res);
      Borland.Delphi.System.Unit.Delete(ref res, Position, int.MaxValue);
      res = Borland.Vcl.StrUtils.Unit.ReverseString(res);
return res;

        }

        /// <summary>
        /// Finds the next node after the current selection whose text contains S, ignoring case,
        /// then selects it and scrolls it into view. It does nothing when no node is selected, and
        /// it does not wrap back to the top.
        /// </summary>
        internal void FindExtendedByString(string S)
        {
    Borland.Vcl.ComCtrls.TTreeNode t;

      t = tvExtended.Selected;
      if (t != null)
      {
        // Starting after the selection lets repeated calls step from one match to the next.
        t = t.GetNext();
        if (t != null)
          while (t != null)
          {
            // Both strings are lowercased so that Pos does a case-insensitive substring test.
            if (Borland.Delphi.System.Unit.Pos(Borland.Vcl.SysUtils.Unit.AnsiLowerCase(S), Borland.Vcl.SysUtils.Unit.AnsiLowerCase(t.Text)) > 0)
            {
              t.MakeVisible();
              tvExtended.Selected = t;
              break;
            }
            t = t.GetNext();
          }
      }

        }

        /// <summary>
        /// Runs acAddRow once for every node after the current selection whose text contains S,
        /// ignoring case, and selects each one first so the action works on it. Nodes before the
        /// selection are never visited.
        /// </summary>
        internal void AddExtendedByString(string S)
        {
    Borland.Vcl.ComCtrls.TTreeNode t;

      t = tvExtended.Selected;
      if (t != null)
      {
        t = t.GetNext();
        if (t != null)
          while (t != null)
          {
            if (Borland.Delphi.System.Unit.Pos(Borland.Vcl.SysUtils.Unit.AnsiLowerCase(S), Borland.Vcl.SysUtils.Unit.AnsiLowerCase(t.Text)) > 0)
            {
              // The node is advanced before the action runs, so the walk resumes at the node after
              // this match no matter what acAddRow does.
              tvExtended.Selected = t;
              t = t.GetNext();
              acAddRow.Execute();
            }
            else
              t = t.GetNext();
          }
      }

        }

        /// <summary>
        /// Handler for the grid's in-place button. Sender is cast to a windowed control and is
        /// shown and focused again after the editor closes. Multi-line properties and extended
        /// TStrings go through the double-click editor, and everything else is treated as a set
        /// property and edited with ShowSetEditor.
        /// </summary>
        internal void InplaceButtonClick(object Sender)
		{
            if ((FCurrentProperty == TStringsType.stMultiLines) || IsExtendedTStrings())
            {
                this.Grid1DblClick(null);
                ((Borland.Vcl.Controls.TControl)Sender).Show();
                if (((Borland.Vcl.Controls.TWinControl)Sender).CanFocus())
                    ((Borland.Vcl.Controls.TWinControl)Sender).SetFocus();
            }
            else
            {
          Borland.Vcl.Classes.TStringList MyList, MyList1;

              MyList = new Borland.Vcl.Classes.TStringList();
              MyList1 = new Borland.Vcl.Classes.TStringList();
              try
              {
        TsiExtendedItem I;

                  // Column 0 of the current row holds the identifier used to look up the extended
                  // item; the result is used without a null check.
                  I = FComp.ExtendedTranslations.Find(Grid1.get_Cells(0, Grid1.Row));
                  // The object is resolved by its full dotted path in the source language, and the
                  // property is found by the last path segment. The set's member names from its
                  // type info are collected in MyList.
                  raltaLia.Unit.GetSetMembers(Borland.Vcl.TypInfo.Unit.GetPropInfo(Borland.Delphi.System.TObjectHelper.ClassInfo(Borland.Delphi.System.TObjectHelper.ClassType(FSourceLang.GetObjByPath(I.Identifier))), this.GetPropertyName(I.Identifier)), MyList);
                  // The cell holds the selected members as comma text, and it is rewritten in the
                  // same form.
                  MyList1.CommaText = Grid1.get_Cells(Grid1.Col, Grid1.Row);
                  // The cell and WasChanged change only when the dialog is confirmed.
                  if (this.ShowSetEditor(MyList, MyList1, Grid1.get_Cells(0, Grid1.Row)))
                  {
                    Grid1.set_Cells(Grid1.Col, Grid1.Row, MyList1.CommaText);
                    WasChanged = true;
                  }
                  ((Borland.Vcl.Controls.TControl)Sender).Show();
                  if (((Borland.Vcl.Controls.TWinControl)Sender).CanFocus())
                    ((Borland.Vcl.Controls.TWinControl)Sender).SetFocus();

              }
              finally
              {
                  // Both lists are freed even if the lookup or the dialog raises.
                  MyList.Free();
                  MyList1.Free();
              }
        }
        }

       /// <summary>
       /// Builds a modal check-list dialog at run time, offering every entry of ListMembers and
       /// pre-checking those found in SelectedValues. On OK it replaces SelectedValues with the
       /// checked entries in list order and returns true. On Cancel it leaves SelectedValues
       /// untouched and returns false.
       /// </summary>
       internal bool ShowSetEditor(Borland.Vcl.Classes.TStrings ListMembers, Borland.Vcl.Classes.TStrings SelectedValues, string PropertyName)
        {
            bool res;


            Borland.Vcl.Forms.TForm fm;
            Borland.Vcl.ExtCtrls.TPanel pnl;
            Borland.Vcl.StdCtrls.TButton b1, b2;
            Borland.Vcl.CheckLst.TCheckListBox lb;
            int I, J;


            res = false;
            fm = new Borland.Vcl.Forms.TForm(Borland.Vcl.Forms.Unit.Application, 0, default(Borland.Vcl.Forms.FormCreateOptions));
            // Try Block
            try
            {
                fm.Caption = PropertyName;
                fm.BorderStyle = Borland.Vcl.Forms.TFormBorderStyle.bsDialog;
                fm.Position = Borland.Vcl.Forms.TPosition.poScreenCenter;
                fm.ClientHeight = 300;
                // The client width is twice the pixel width of the caption text, so the dialog
                // width depends on the property name.
                fm.ClientWidth = fm.Canvas.TextWidth(PropertyName) << 1;
                fm.BorderWidth = 4;

                pnl = new Borland.Vcl.ExtCtrls.TPanel(fm);
                pnl.Parent = fm;
                pnl.BevelOuter = Borland.Vcl.Controls.TBevelCut.bvNone;
                pnl.Align = Borland.Vcl.Controls.TAlign.alBottom;
                pnl.Height = 23;

                b1 = new Borland.Vcl.StdCtrls.TButton(fm);
                b1.Parent = pnl;
                b1.ModalResult = (int)Borland.Vcl.Controls.TModalResult.mrOk;
                b1.Caption = siLangRT1.GetTextOrDefault("STR_38");
                b1.Default = true;
                b1.Top = 3;
                b1.Height = 20;
                b1.Width = 60;
                // OK sits just left of the panel's centre and Cancel just right of it, 4 pixels
                // apart from the midpoint each.
                b1.Left = pnl.Width / 2 - b1.Width - 4;

                b2 = new Borland.Vcl.StdCtrls.TButton(fm);
                b2.Parent = pnl;
                b2.ModalResult = (int)Borland.Vcl.Controls.TModalResult.mrCancel;
                b2.Caption = siLangRT1.GetTextOrDefault("STR_52");
                b2.Cancel = true;
                b2.Top = 3;
                b2.Height = 20;
                b2.Width = 60;
                b2.Left = pnl.Width / 2 + 4;
                
                lb = new Borland.Vcl.CheckLst.TCheckListBox(fm);
                lb.Parent = fm;
                lb.Align = Borland.Vcl.Controls.TAlign.alClient;
                // Checks are matched by IndexOf, so a selected value that is not a member of the
                // set is silently dropped.
                lb.Items.Assign(ListMembers);
                {
        int stop = SelectedValues.Count - 1;
          for (J = 0; J <= stop; J++)
          {
            I = lb.Items.IndexOf(SelectedValues.get_Strings(J));
            if (I > -1)
              lb.set_Checked(I, true);
          }
      }
                 fm.ActiveControl = lb;
                // Because b1 and b2 carry modal results, pressing Enter or Esc closes the form
                // through Default and Cancel.
                if (fm.ShowModal() == (int)Borland.Vcl.Controls.TModalResult.mrOk)
                 {
                         res = true;
                         // The list is cleared only after OK, so the caller's selection survives a
                         // cancel.
                         SelectedValues.Clear();
                         {
        int stop = lb.Items.Count - 1;
          for (J = 0; J <= stop; J++)
          {
            if (lb.get_Checked(J))
              SelectedValues.Add(lb.Items.get_Strings(J));
          }
      }
                        
            }
            }
            finally
            {
                // The buttons, panel and list box are owned by fm and are released with it.
                fm.Free();
            }
return res;

        }



        /// <summary>
        /// Re-runs the grid's select-cell logic for the current cell, for example to refresh
        /// editors that depend on it. CanSelect starts false, and its output is ignored.
        /// </summary>
        internal void CallDummyOnSelectCell()
        {
            bool CanSelect = false;

            if (Grid1.Visible)
                Grid1SelectCell(Grid1, Grid1.Col, Grid1.Row, ref CanSelect);
        }

        /// <summary>
        /// Counts the non-empty cells in every column except 0. A row with at most one filled
        /// language cell counts as untranslated: with three languages and only the first filled,
        /// Cnt is 1 and the result is true.
        /// </summary>
        protected internal bool IsRowUntranslated(int ARow)
        {
    bool res;
    int I, J, Cnt;

      Cnt = 0;
      {
        var stop = Grid1.ColCount - 1;
        for (J = 1; J <= stop; J++)
        {
          if (Borland.Delphi.System.Unit.Compare(Grid1.get_Cells(J, ARow), Borland.Vcl.SysUtils.Unit.EmptyStr) != 0) ++Cnt;
        }
      }
      res = Cnt <= 1;
return res;

        }

        /// <summary>
        /// Rebuilds Grid1 for one property type, or for the extended translations when IsExtended
        /// is set, and then adjusts the editing mode, the sort menu, the column widths and the
        /// visibility to match.
        /// </summary>
        protected internal void BuildGrid(raltaLia.TStringsType AProperty, bool IsExtended = false)
        {
      PropertyFlags flags = new PropertyFlags();
      int I;
      Borland.Vcl.Menus.TMenuItem MI;
      int R;

      flags.IsExtended = IsExtended;
      flags.AProperty = AProperty;
      // Any in-place combo box or button from the previous property is destroyed before the grid
      // is refilled.
      if (Unit.ExtComboBox != null)
      {
          Unit.ExtComboBox.Free();
        Unit.ExtComboBox = null;
      }
      if (Unit.ExtButton != null)
      {
        Unit.ExtButton.Free();
        Unit.ExtButton = null;
      }
      // One column per language plus column 0 for the identifier; every column is cleared before
      // the new data is loaded.
      Grid1.ColCount = FComp.NumOfLanguages + 1;
      {
        var stop = Grid1.ColCount - 1;
        for (I = 0; I <= stop; I++)
        {
          Grid1.get_Cols(I).Clear();
        }
      }
      Grid1.Options = Borland.Vcl.Grids.TGridOptions.goFixedVertLine | Borland.Vcl.Grids.TGridOptions.goFixedHorzLine | Borland.Vcl.Grids.TGridOptions.goVertLine | Borland.Vcl.Grids.TGridOptions.goHorzLine | Borland.Vcl.Grids.TGridOptions.goRangeSelect | Borland.Vcl.Grids.TGridOptions.goDrawFocusSelected | Borland.Vcl.Grids.TGridOptions.goColSizing | Borland.Vcl.Grids.TGridOptions.goEditing | Borland.Vcl.Grids.TGridOptions.goTabs | Borland.Vcl.Grids.TGridOptions.goThumbTracking;
      acStringsFindInSource.Enabled = false;
      List1 = new Borland.Vcl.Classes.TStringList();
      // flags is passed by reference to PopulateGrid, so the switches below act on flags.AProperty
      // as PopulateGrid leaves it.
      if (!flags.IsExtended)
      {
        switch (flags.AProperty)
        {
          case TStringsType.stCaptions:
            {
              PopulateGrid(ref flags, this, FComp.Captions );
              break;
            }
          case TStringsType.stHints:
            {
              PopulateGrid(ref flags, this, FComp.Hints );
              break;
            }
          case TStringsType.stDisplayLabels:
            {
              PopulateGrid(ref flags, this, FComp.DisplayLabels );
              break;
            }
          case TStringsType.stFonts:
            {
              PopulateGrid(ref flags, this, FComp.Fonts );
              break;
            }
          case TStringsType.stMultiLines:
            {
              PopulateGrid(ref flags, this, FComp.MultiLines );
              break;
            }
          case TStringsType.stDlgsCaptions:
            {
              PopulateGrid(ref flags, this, FComp.DlgsCaptions );
              break;
            }
          case TStringsType.stStrings:
            {
              PopulateGrid(ref flags, this, FComp.Strings );
              break;
            }
          case TStringsType.stOtherStrings:
            {
              PopulateGrid(ref flags, this, FComp.OtherStrings );
              break;
            }
          case TStringsType.stLocales:
            {
              PopulateGrid(ref flags, this, FComp.Locales );
              break;
            }
          case TStringsType.stCollections:
            {
              PopulateGrid(ref flags, this, FComp.Collections );
              break;
            }
          case TStringsType.stCharSets:
            {
              PopulateGrid(ref flags, this, FComp.CharSets );
              break;
            }
          case TStringsType.stListView_TreeView_Items:
            {
              // This list belongs to FComp and is not freed here, unlike the temporary list in the
              // extended branch.
              Unit.TmpList = FComp.GetPropListByType( TStringsType.stListView_TreeView_Items);
              PopulateGrid(ref flags, this, Unit.TmpList );
              break;
            }
          default:
            break;
        }
      }
      else
      {
    string S;
          // Each extended item becomes one line, the identifier then the values joined by
          // FComp.LangDelim, with its PropertyType attached as the line's object.
          Unit.TmpList = new Borland.Vcl.Classes.TStringList();
          try
          {
            {
        int stop = FComp.ExtendedTranslations.Count - 1;
            for (I = 0; I <= stop; I++)
            {
              S = FComp.ExtendedTranslations[I].Identifier + Borland.Delphi.System.Unit.Chr(FComp.LangDelim) + FComp.ExtendedTranslations[I].Values;
              Unit.TmpList.AddObject(S, FComp.ExtendedTranslations[I].PropertyType);
            }
            }
            PopulateGrid(ref flags, this, Unit.TmpList );
          }
          finally
          {
              // The temporary list is freed in both cases, so PopulateGrid must not keep a
              // reference to it.
              Unit.TmpList .Free();
          }
      }
      // Fonts, multi-line text and character sets are changed only through editors, so direct cell
      // editing is switched off for them.
      switch (flags.AProperty)
      {
        case raltaLia.TStringsType.stFonts:
        case raltaLia.TStringsType.stMultiLines:
        case raltaLia.TStringsType.stCharSets:
          {
            Grid1.Options = Grid1.Options & ~Borland.Vcl.Grids.TGridOptions.goEditing;
            break;
          }
        default:
          {
            Grid1.Options = Grid1.Options | Borland.Vcl.Grids.TGridOptions.goEditing;
            break;
          }
      }
      {
        // Menu items are freed from the last one down so that the indices still to be visited stay
        // valid.
        var stop = miViewSort.Count - 1;
        for (I = stop; I >= 0; I += -1)
        {

          miViewSort.get_Items(I).Free();
        }
      }
      {
        var stop = Grid1.ColCount - 1;
        for (I = 0; I <= stop; I++)
        {
          MI = new Borland.Vcl.Menus.TMenuItem(this);
          MI.Caption = Borland.Vcl.SysUtils.Unit.Format(siLangRT1.GetTextOrDefault("STR_3"), new object[]{Grid1.get_Cells(I, 0)});
          // Tag is the column index plus 1 so that SortColumn can tell column items apart from the
          // extra item tagged -1.
          MI.Tag = I + 1;
          MI.RadioItem = true;
          MI.Checked = FSortedColumn == I;
          MI.OnClick = SortColumn;
          miViewSort.Add(MI);
        }
      }
      switch (flags.AProperty)
      {
        case raltaLia.TStringsType.stMultiLines:
        case raltaLia.TStringsType.stOtherStrings:
        case raltaLia.TStringsType.stCollections :
          {
            R = 1;
            break;
          }
        default:
          {
            R = 0;
            break;
          }
      }
      // The extra sort entry is added for multi-line strings, other strings, collections or any
      // extended view.
      if ((R | (flags.IsExtended ? 1 : 0)) != 0)
      {
        MI = new Borland.Vcl.Menus.TMenuItem(this);
        MI.Caption = "-";
        miViewSort.Add(MI);
        MI = new Borland.Vcl.Menus.TMenuItem(this);
        MI.Caption = siLangRT1.GetTextOrDefault("IDS_10");
        MI.Tag = -1;
        MI.OnClick = SortColumn;
        miViewSort.Add(MI);
      }
      // Only the Strings view restores the saved identifier-column width, enables find-in-source
      // and offers sorting by prefix.
      if (flags.AProperty == raltaLia.TStringsType.stStrings)
      {
        Grid1.set_ColWidths(0, FLastIDsWidth);
        acStringsFindInSource.Enabled = true;
        MI = new Borland.Vcl.Menus.TMenuItem(this);
        MI.Caption = "-";
        miViewSort.Add(MI);
        MI = new Borland.Vcl.Menus.TMenuItem(this);
        MI.Name="miSortPrefix";
        MI.Caption = Borland.Vcl.SysUtils.Unit.Format(siLangRT1.GetTextOrDefault("IDS_12"), new object[]{SortPrefix});
        MI.OnClick = this.miSortPrefixClick;
        miViewSort.Add(MI);
      }
      this.AdjustRows();
            if (!flags.IsExtended)
            {
                // A blank first data row means nothing was loaded, so the grid is hidden and the
                // background panel shows a message. The Strings view is exempt and always shows
                // its grid so rows can be added.
                if (flags.AProperty != TStringsType.stStrings && Borland.Delphi.System.Unit.Compare(Borland.Vcl.SysUtils.Unit.Trim(Grid1.get_Rows(1).Text), Borland.Vcl.SysUtils.Unit.EmptyStr) == 0)
                {
                    // The message names FCurrentProperty, not flags.AProperty.
                    pnlBackground.Caption = Borland.Vcl.SysUtils.Unit.Format(siLangRT1.GetTextOrDefault("STR_4"), new object[] { raltaLia.Unit.IniNames[(int)FCurrentProperty] });
                    Grid1.Visible = false;
                }
                else
                {
                    if (FFilter != 0)
                    {
                        ApplyFilter(FFilter);
                    }
                    Grid1.Visible = true;
                }
            }
            else
                if (Borland.Delphi.System.Unit.Compare(Borland.Vcl.SysUtils.Unit.Trim(Grid1.get_Rows(1).Text), Borland.Vcl.SysUtils.Unit.EmptyStr) == 0)
                {
                    pnlBackground.Caption = Borland.Vcl.SysUtils.Unit.Format(siLangRT1.GetTextOrDefault("STR_4"), new object[] { ("ExtendedTranslations") });
                    Grid1.Visible = false;
                }
                else
                {
                    if (FFilter != 0)
                    {
                        ApplyFilter(FFilter);
                    }
                    Grid1.Visible = true;
                }

        }

        /// <summary>
        /// Validates the identifier column before saving. Fully blank rows are deleted, a row with
        /// data but no identifier fails at once, and duplicate identifiers fail. Each failure
        /// focuses the offending cell and shows an error, and the function returns false.
        /// </summary>
        protected internal bool CheckStringIDs()
        {
    bool res;
    int I, J;
      Borland.Vcl.Classes.TStringList TStringsList;

      res = true;
        // Rows are walked from the bottom up so that deleting one does not shift rows not yet
        // checked; row 0 is the header and is skipped.
        for (I = Grid1.RowCount - 1; I >= 1; I += -1)
        {
          if (Borland.Delphi.System.Unit.Compare(Borland.Vcl.SysUtils.Unit.Trim(Grid1.get_Rows(I).Text), Borland.Vcl.SysUtils.Unit.EmptyStr) == 0)
            (Grid1 as THackGrid).DeleteRow(I);
          else
            if (Borland.Delphi.System.Unit.Compare(Borland.Vcl.SysUtils.Unit.Trim(Grid1.get_Cells(0, I)), Borland.Vcl.SysUtils.Unit.EmptyStr) == 0)
          {
            // The cursor is placed on the empty identifier cell before the message so the user can
            // fix it right away.
            Grid1.Col = 0;
            Grid1.Row = I;
            if (Grid1.CanFocus()) Grid1.SetFocus();
            siLangRT1.MessageDlg(Borland.Vcl.SysUtils.Unit.Format(siLangRT1.GetTextOrDefault("STR_23") + "\r\n" + siLangRT1.GetTextOrDefault("STR_24"), new object[]{I}), Borland.Vcl.Dialogs.TMsgDlgType.mtError, Borland.Vcl.Dialogs.TMsgDlgButtons.mbOK, 0, Borland.Vcl.Dialogs.TMsgDlgBtn.mbOK, Borland.Vcl.Dialogs.TMsgDlgBtn.mbCancel);
            res = false;
            return res;
          }
        }
        TStringsList = new Borland.Vcl.Classes.TStringList();
        // Try Block
        try {
          // Copies column 0 and drops its header so that only identifiers are compared.
          TStringsList.Assign(Grid1.get_Cols(0));
          TStringsList.Delete(0);
          // After sorting, duplicates sit next to each other, so one pass over neighbouring pairs
          // finds them.
          TStringsList.Sort();
          {
        int stop = TStringsList.Count - 2;
            for (J = 0; J <= stop; J++)
            {
              // The case-insensitive test treats "ID1" and "id1" as the same identifier, and only
              // the first duplicate pair is reported.
              if (Borland.Vcl.SysUtils.Unit.AnsiCompareText(TStringsList.get_Strings(J), TStringsList.get_Strings(J + 1)) == 0)
              {
                Grid1.Col = 0;
                // Index 0 of the column list is the header, so a list index equals a grid row
                // number; IndexOf gives the first row with that identifier.
                Grid1.Row = Grid1.get_Cols(0).IndexOf(TStringsList.get_Strings(J));
                if (Grid1.CanFocus()) Grid1.SetFocus();
                siLangRT1.MessageDlg(Borland.Vcl.SysUtils.Unit.Format(siLangRT1.GetTextOrDefault("STR_26") + "\r\n" + siLangRT1.GetTextOrDefault("STR_27"), new object[]{TStringsList.get_Strings(J)}), Borland.Vcl.Dialogs.TMsgDlgType.mtError, Borland.Vcl.Dialogs.TMsgDlgButtons.mbOK, 0, Borland.Vcl.Dialogs.TMsgDlgBtn.mbOK, Borland.Vcl.Dialogs.TMsgDlgBtn.mbCancel);
                res = false;
                break;
              }
            }
          }
        }
        finally
        {
            TStringsList.Free();
        }
return res;

        }

        /// <summary>
        /// Writes the grid contents back into FComp, either into the list for AProperty or into the
        /// matching extended items. Screen updates are locked while it runs, and any column sort is
        /// cleared afterwards.
        /// </summary>
        protected internal void UpdateProperty(raltaLia.TStringsType AProperty, bool IsExtended)
        {
    int I, J, Y;
          string S;
          TsiExtendedItem Item;

      // Grid1's window is locked so that clearing the filter and reading rows does not flicker.
      Borland.Vcl.Windows.Unit.LockWindowUpdate(Grid1.Handle);
      try
      {
        // Scroll positions are saved so the grid can be scrolled back after a rebuild.
        FLastTop = Grid1.TopRow;
        FLastLeft = Grid1.LeftCol;
        if (!IsExtended)
        {
          if (AProperty == TStringsType.stStrings)
          {
            this.FLastIDsWidth = Grid1.get_ColWidths(0);
          }
          // The filter is cleared first, so hidden rows are present again and are saved too.
          if (this.FFilter != 0)
          {
            this.ApplyFilter(0);
          }
          // The header row without its first cell holds the language names, which become
          // FComp.LangNames.
          Unit.MyList1.Clear();
          Unit.MyList1.Assign(Grid1.get_Rows(0));
          Unit.MyList1.Delete(0);
          FComp.LangNames.Assign(Unit.MyList1);
          Unit.MyList1.Clear();
          {
              var stop = Grid1.RowCount - 1;
          for (J = 1; J <= stop; J++)
          {
            // Rows whose identifier cell is empty are skipped.
            if (Borland.Delphi.System.Unit.Compare(Grid1.get_Cells(0, J), Borland.Vcl.SysUtils.Unit.EmptyStr) != 0)
            {
              S = Borland.Vcl.SysUtils.Unit.EmptyStr;
              {
                var stop1 = Grid1.ColCount - 1;
                for (I = 0; I <= stop1; I++)
                {
                  // Column 0 is included, and each cell is followed by the delimiter; with cells
                  // "ID", "Hello" and "Hallo" and delimiter d, the line is "IDdHellodHallod".
                  S = S + Grid1.get_Cells(I, J) + Borland.Delphi.System.Unit.Chr(FComp.LangDelim);
                }
              }
              Unit.MyList1.Add(S);
            }
          }
              }
          // The combo boxes used to edit fonts and charsets are released, and any error while
          // freeing them is ignored.
          if (AProperty == TStringsType.stFonts || AProperty == TStringsType.stCharSets)
          {
    // Try Block
            try {
              Unit.pCombos.Free();
              Unit.pCombos = null;
            }
            catch {}

          }
          // Replaces the component's whole list for this property type with the rebuilt lines.
          FComp.GetPropListByType(AProperty).Assign(Unit.MyList1);
        }
        else
        {
          // The extended branch does not save the identifier-column width.
          if (FFilter != 0)
          {
            this.ApplyFilter(0);
          }
          Unit.MyList1.Clear();
          Unit.MyList1.Assign(Grid1.get_Rows(0));
          Unit.MyList1.Delete(0);
          FComp.LangNames.Assign(Unit.MyList1);
          Unit.MyList1.Clear();
          {
              var stop = Grid1.RowCount - 1;
          for (Y = 1; Y <= stop; Y++)
          {
            if (Borland.Delphi.System.Unit.Compare(Grid1.get_Cells(0, Y), Borland.Vcl.SysUtils.Unit.EmptyStr) != 0)
            {
              S = Borland.Vcl.SysUtils.Unit.EmptyStr;
              {
                var stop1 = Grid1.ColCount - 1;
                // Unlike the non-extended branch, column 0 is left out, because the identifier is
                // kept in the item itself.
                for (J = 1; J <= stop1; J++)
                {
                  S = S + Grid1.get_Cells(J, Y) + Borland.Delphi.System.Unit.Chr(FComp.LangDelim);
                }
              }
              // Rows whose identifier matches no extended item are not added as new items.
              Item = FComp.ExtendedTranslations.Find(Grid1.get_Cells(0, Y));
              if (Item != null)
              {
                Item.Values = S;
              }
            }
            }
          }
          // The identifiers still present in the grid decide which extended items survive.
          Unit.MyList1.Assign(Grid1.get_Cols(0));
          Unit.MyList1.Delete(0);
          {
        var stop = FComp.ExtendedTranslations.Count - 1;
          // Items whose identifier is gone from the grid are freed. The loop counts down so that
          // lower indices stay stable while items are freed.
          for (I = stop; I >= 0; I += -1)
          {
            if (Unit.MyList1.IndexOf(FComp.ExtendedTranslations[I].Identifier) == -1)
            {

              FComp.ExtendedTranslations[I].Free();
            }
          }
      }
        }
        // The active row is reset to the first data row after every save.
        FActiveRow = 1;
      }
      finally
      {
        Borland.Vcl.Windows.Unit.LockWindowUpdate(0);
      }
      // Saved rows follow the grid's display order, so the sort marker is cleared and the grid
      // repainted.
      if (FSortedColumn != -1)
      {
        FSortedColumn = -1;
        Grid1.Repaint();
      }
        }

        /// <summary>
        /// Has an empty body, so calling it has no effect.
        /// </summary>
        protected internal void FreeServer()
        {
        }

        /// <summary>
        /// Always returns false without doing anything else.
        /// </summary>
        protected internal bool ReInitDictionary()
        {

            bool res;

            res = false;
            
return res;

        }
    }
}
