/*
 * Shows a component's translations in a string grid, with a key column at column 0 and one column
 * per language, and handles editing, sizing, sorting and searching of those cells. RestoreHistory
 * reloads per-owner view state and column widths from the registry. SetupCombos places an in-place
 * combo box or button over the cell named by Unit.CellCol and Unit.CellRow, and InplaceComboChange
 * writes edits back to that same cell. Font and charset for a cell come from a chain of fallbacks:
 * the row's component, then the owner, then language defaults. QuickSort, CompareRows and
 * ExchangeRows sort rows in place by swapping cell contents, and BuildExtendedTree fills a tree
 * with the owner and its translatable components.
 */
using System;
using Borland.Vcl.Classes;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Controls;
using Borland.Vcl.Dialogs;
using Borland.Vcl.Forms;
using Borland.Vcl.Grids;
using Borland.Vcl.Menus;
using Borland.Vcl.Registry;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Types;

namespace siTransEditor
{
    public partial class TsiTransEditFrm : TForm
    {
        /// <summary>
        /// Only null and zero length count as empty, so a string of spaces is treated as a value;
        /// callers that need blank rejection call Trim first.
        /// </summary>
        static bool IsEmptyStr(string S)
        {
            return S == null || S.Length == 0;
        }

        /// <summary>
        /// Builds a length-prefixed 256-byte buffer for the language-name record: byte 0 holds the
        /// byte count and the bytes follow from index 1. A null name becomes count 0, and text
        /// longer than 255 bytes is cut to 255; "English", for example, gives Data[0] = 7 and the
        /// letters in Data[1..7].
        /// </summary>
        static _deffonts.TLangName ToLangName(string S)
        {
            _deffonts.TLangName Result = new _deffonts.TLangName();
            byte[] Data = new byte[256];
            byte[] Bytes = Borland.Delphi.System.Unit.BytesOf(S == null ? "" : S);
            int Len = Math.Min(Bytes.Length, 255);
            Data[0] = (byte)Len;
            Array.Copy(Bytes, 0, Data, 1, Len);
            Result.Data = Data;
            return Result;
        }

        /// <summary>
        /// Does nothing without an owner; otherwise the registry section is named after the owner's
        /// type name, so each owner class keeps its own last property, cell, filter, scroll
        /// position and column widths.
        /// </summary>
        internal void RestoreHistory()
        {
            if (this.FCompOwner != null)
            {
                string Key;
                Key = FCompOwner.GetType().Name;
                TRegIniFile Reg = new TRegIniFile("\\Software\\LanveVel\\TsiLang\\EditorForm\\History");
                try
                {
                    // Records the access day as the whole-day part of Now before anything is read,
                    // so the stamp is updated even when the reads fall back to defaults.
                    Reg.WriteInteger(Key, "Accessed", (int)Borland.Delphi.System.TDateTime.op_Trunc(Borland.Vcl.SysUtils.Unit.Now()));
                    FLastProperty = (raltaLia.TStringsType)Reg.ReadInteger(Key, "LastProperty", 0x0);
                    FActiveCol = Reg.ReadInteger(Key, "LastCol", 0x1);
                    FActiveRow = Reg.ReadInteger(Key, "LastRow", 0x1);
                    FFilter = Reg.ReadInteger(Key, "LastFilter", 0x0);
                    FLastLeft = Reg.ReadInteger(Key, "LeftCol", 0x0);
                    FLastTop = Reg.ReadInteger(Key, "TopRow", 0x0);
                    
                    // Starts at column 1, so the fixed key column keeps its width; language
                    // columns with no stored width get 200 pixels.
                    for (int Col = 1; Col <= Grid1.ColCount - 1; Col++)
                    {
                        Grid1.set_ColWidths(Col, Reg.ReadInteger(Key, "ColumnWidth" + Borland.Vcl.SysUtils.Unit.IntToStr(Col), 200));
                    }
                }
                finally
                {
                    Reg.Free();
                }
            }
        }

        /// <summary>
        /// Writes to the cell named by the shared Unit.CellCol/Unit.CellRow that SetupCombos used
        /// to place the combo, so those two must still point at the edited cell; the Sender must be
        /// a TComboBox or the cast gives null and Text throws.
        /// </summary>
        internal void InplaceComboChange(object Sender)
        {

            TComboBox ComboBox = Sender as TComboBox;
            Grid1.set_Cells(Unit.CellCol, Unit.CellRow, ComboBox.Text);
            WasChanged = true;
        }

        internal void InplaceComboExit(object Sender)
        {
            // Tests the destroying bit of ComponentState so the editor is not hidden while the
            // form itself is being torn down.
            const int csDestroying = 8;

            if (((int)TComponentHelper.get_ComponentState(this) & csDestroying) == 0)
                (Sender as TWinControl).Visible = false;

        }

        /// <summary>
        /// Only Tab is handled, by hiding the editor and returning focus to the grid; Key is left
        /// unchanged, so the keystroke still goes on to normal processing.
        /// </summary>
        internal void InplaceComboKeyDown(object Sender, ref ushort Key, TShiftState Shift)
        {

            ushort _switchTmp = Key;
            if ((_switchTmp == Borland.Vcl.Windows.Unit.VK_TAB))
            {
                (Sender as TControl).Visible = false;
                Grid1.SetFocus();
            }
        }

        /// <summary>
        /// Sizes the row to its tallest cell: DrawText with DT_CALCRECT only measures, growing R to
        /// the text's extent from the cell rectangle, and 5 pixels of margin are added. A cell
        /// whose text measures 39 pixels high makes the row 44 pixels; the row never goes below
        /// DefaultRowHeight, and rows past RowCount are ignored.
        /// </summary>
        internal void AdjustRowHeight(int ARow)
        {
            TStringGrid Grid = Grid1;
            if (ARow < Grid.RowCount)
            {
                int Height = Grid.DefaultRowHeight;
                for (int Col = 0; Col <= Grid.ColCount - 1; Col++)
                {
                    if (!IsEmptyStr(Grid.get_Cells(Col, ARow)))
                    {
                        TRect R = Grid.CellRect(Col, ARow);
                        Borland.Vcl.Windows.Unit.DrawText(Grid.Canvas.Handle, Grid.get_Cells(Col, ARow), -1, ref R, Borland.Vcl.Windows.Unit.DT_CALCRECT);
                        if (Height < R.Bottom - R.Top + 5)
                            Height = R.Bottom - R.Top + 5;
                    }
                }
                // Sets the height only when it differs, so unchanged rows cause no grid relayout.
                if (Grid.get_RowHeights(ARow) != Height)
                    Grid.set_RowHeights(ARow, Height);
            }
        }

        /// <summary>
        /// Stops at row 1, so the header row 0 keeps its height.
        /// </summary>
        internal void AdjustRows()
        {
            for (int i = (this.Grid1.RowCount - 1); i >= 1; i--)
            {
                this.AdjustRowHeight(i);
            }
        }

        /// <summary>
        /// Returns through the ref parameters. For the font, charset and locale properties the
        /// column header's language alone decides the result. Otherwise the charset name is looked
        /// up for the row's component (the key text before the first '.', so "Button1.Caption"
        /// gives "Button1"), then for the owner in this column, then for the owner in column 1,
        /// then "DEFAULT_CHARSET". The font name follows the same chain, and last falls back to the
        /// language defaults.
        /// </summary>
        internal void GetFontSettings(int ACol, int ARow, ref string FontName, ref byte ChSet)
        {
            switch (this.FCurrentProperty)
            {
                case raltaLia.TStringsType.stFonts:
                case raltaLia.TStringsType.stCharSets:
                case raltaLia.TStringsType.stLocales:
                    ChSet = (byte)_deffonts.Unit.DefFontsList.GetLangCharset(ToLangName(this.Grid1.get_Cells(ACol, 0)));
                    FontName = _deffonts.Unit.DefFontsList.GetLangFontName(ToLangName(this.Grid1.get_Cells(ACol, 0)));
                    return;
            }
            string CharSetName;
            //Get an appropriate charset - first try from CharSets
            if (this.Grid1.get_Cells(0, ARow).IndexOf('.') >= 0)
                CharSetName = this.FComp.GetStringValue(this.FComp.CharSets, this.Grid1.get_Cells(0, ARow).Substring(0, this.Grid1.get_Cells(0, ARow).IndexOf('.') + 1 - 1), ACol);
            else
                CharSetName = this.FComp.GetStringValue(this.FComp.CharSets, this.Grid1.get_Cells(0, ARow), ACol);

            if (IsEmptyStr(CharSetName))
                CharSetName = this.FComp.GetStringValue(this.FComp.CharSets, this.FCompOwner.GetType().Name, ACol);

            if (IsEmptyStr(CharSetName))
                CharSetName = this.FComp.GetStringValue(this.FComp.CharSets, this.FCompOwner.GetType().Name, 1);

            if (IsEmptyStr(CharSetName))
                CharSetName = "DEFAULT_CHARSET";
            if (this.Grid1.get_Cells(0, ARow).IndexOf('.') >= 0)
                FontName = this.FComp.GetStringValue(this.FComp.Fonts, this.Grid1.get_Cells(0, ARow).Substring(0, this.Grid1.get_Cells(0, ARow).IndexOf('.') + 1 - 1), ACol);
            else
                FontName = this.FComp.GetStringValue(this.FComp.Fonts, this.Grid1.get_Cells(0, ARow), ACol);

            // Stays 1 when the charset name matches none of the first 19 entries of CHARSETSTR,
            // whose positions line up with CHARSETVALS.
            ChSet = 1;//DEFAULT_CHARSET

            for (int i = 1; i <= 19; i++)
            {
                if (raltaLia.Unit.CHARSETSTR[i - 1] == CharSetName)
                {
                    ChSet = (byte)raltaLia.Unit.CHARSETVALS[i - 1];
                    break;
                }
            }

            if (IsEmptyStr(FontName))
                FontName = this.FComp.GetStringValue(this.FComp.Fonts, this.FCompOwner.GetType().Name, ACol);

            if (IsEmptyStr(FontName))
                FontName = this.FComp.GetStringValue(this.FComp.Fonts, this.FCompOwner.GetType().Name, 1);

            // With no font found at any level, the language defaults replace both values,
            // overriding the charset chosen above.
            if (IsEmptyStr(FontName))
            {
                ChSet = (byte)_deffonts.Unit.DefFontsList.GetLangCharset(ToLangName(this.Grid1.get_Cells(ACol, 0)));
                FontName = _deffonts.Unit.DefFontsList.GetLangFontName(ToLangName(this.Grid1.get_Cells(ACol, 0)));
            }
        }

        /// <summary>
        /// Repeats the charset chain of GetFontSettings without the font part, so a change to one
        /// lookup is not picked up by the other. An empty name or one not in the table leaves the
        /// result at 1.
        /// </summary>
        internal byte GetAppropriateCharset(int ACol, int ARow)
        {
            byte result = 1;
            switch (this.FCurrentProperty)
            {
                case raltaLia.TStringsType.stFonts:
                case raltaLia.TStringsType.stCharSets:
                case raltaLia.TStringsType.stLocales:
                    result = (byte)_deffonts.Unit.DefFontsList.GetLangCharset(ToLangName(this.Grid1.get_Cells(ACol, 0)));
                    break;

                default: 
                    result = 1;//DEFAULT_CHARSET;
                    string CharSetName;
                    //Get an appropriate charset - first try from CharSets
                    if (this.Grid1.get_Cells(0, ARow).IndexOf('.') >= 0)
                        CharSetName = this.FComp.GetStringValue(this.FComp.CharSets, this.Grid1.get_Cells(0, ARow).Substring(0, this.Grid1.get_Cells(0, ARow).IndexOf('.') + 1 - 1), ACol);
                    else
                        CharSetName = this.FComp.GetStringValue(this.FComp.CharSets, this.Grid1.get_Cells(0, ARow), ACol);

                    if (IsEmptyStr(CharSetName))
                        CharSetName = this.FComp.GetStringValue(this.FComp.CharSets, this.FCompOwner.GetType().Name, ACol);

                    if (IsEmptyStr(CharSetName))
                        CharSetName = this.FComp.GetStringValue(this.FComp.CharSets, this.FCompOwner.GetType().Name, 1);

                    if (!IsEmptyStr(CharSetName))
                        for (int i = 1; i <= 19; i++)
                        {
                            if (raltaLia.Unit.CHARSETSTR[i - 1] == CharSetName)
                            {
                                result = (byte)raltaLia.Unit.CHARSETVALS[i - 1];
                                break;
                            }
                        }

                    break;
            }
            return result;
        }

        /// <summary>
        /// Shows the memo's line count through the STR_12 format and sets the memo's Tag to 1 on
        /// every change. The tooltip gets Grid1.Col - 1 because grid columns are offset by the key
        /// column 0.
        /// </summary>
        internal void MemoChange(object Sender)
        {
            Unit.CountLabel.Caption = Borland.Vcl.SysUtils.Unit.Format(siLangRT1.GetTextOrDefault("STR_12"), new object[] { Unit.InputMemo.Lines.Count });
            Unit.InputMemo.Tag = 1;
            _WidthsTooltip.Unit.UpdateLanguageWidthTooltip(Grid1.Col - 1, Unit.InputMemo.Text);
        }

        /// <summary>
        /// Character 27 is Escape; it closes the memo form as cancelled.
        /// </summary>
        internal void MemoKeyPress(object Sender, ref char Key)
        {
            if (Key == 27)
                Unit.frmInputMemo.ModalResult = (int)TModalResult.mrCancel;
        }

        /// <summary>
        /// Sorts grid rows L..R in place by swapping whole rows. The pivot is kept as a row index
        /// rather than a value, so when ExchangeRows moves the pivot row, P follows it to its new
        /// index. For L=1 and R=6 the first pivot is row 3.
        /// </summary>
        internal void QuickSort(int L, int R)
        {
            int i;
            do
            {
                i = L;
                int j = R;
                int P = (L + R) >> 1;
                do
                {
                    while (this.CompareRows(i, P) < 0)
                    {
                        i++;
                    }
                    while (this.CompareRows(j, P) > 0)
                    {
                        j--;
                    }
                    if (i <= j)
                    {
                        this.ExchangeRows(i, j);
                        if (P == i)
                        {
                            P = j;
                        }
                        else if (P == j)
                            P = i;
                        i++;
                        j--;
                    }
                }
                while (i <= j);
                // Recurses only into the left part; the right part is handled by the next pass of
                // the outer loop after L moves to i, which keeps recursion depth down.
                if (L < j)
                    this.QuickSort(L, j);
                L = i;
            }
            while (i < R);
        }

        /// <summary>
        /// Returns a negative, zero or positive value, multiplied by Unit.SortOrder so a negative
        /// factor reverses the order. Hotkey markers are stripped before comparing.
        /// </summary>
        internal int CompareRows(int Index1, int Index2)
        {
            int Col;
            if (this.FSortedColumn == -1)
                Col = 0;
            else
                Col = this.FSortedColumn;
            string S1 = this.Grid1.get_Cells(Col, Index1);
            S1 = Borland.Vcl.Menus.Unit.StripHotkey(S1);
            string S2 = this.Grid1.get_Cells(Col, Index2);
            S2 = Borland.Vcl.Menus.Unit.StripHotkey(S2);
            // With no sort column, rows compare by the key text after its first '.', so
            // "Form1.Caption" compares as "Caption"; a key with no dot keeps its whole text
            // because IndexOf gives -1.
            if (this.FSortedColumn == -1)
            {
                S1 = S1.Substring(S1.IndexOf('.') + 1);
                S2 = S2.Substring(S2.IndexOf('.') + 1);
            }
            // Only on the key column of the plain strings property, and only when both keys start
            // with SortPrefix, are the suffixes compared as numbers. With prefix "STR_", "STR_12"
            // against "STR_3" gives 12 - 3 = 9, putting STR_3 first; a non-numeric suffix counts
            // as 0. Any other case is a text compare that ignores case.
            if ((this.FSortedColumn == 0x0) && (this.FCurrentProperty == raltaLia.TStringsType.stStrings))
                if (Borland.Delphi.System.Unit.Pos(SortPrefix, S1) == 1 && Borland.Delphi.System.Unit.Pos(SortPrefix, S2) == 1)
                {
                    S1 = S1.Substring(1 + SortPrefix.Length - 1, S1.Length - (SortPrefix.Length));
                    S2 = S2.Substring(1 + SortPrefix.Length - 1, S2.Length - (SortPrefix.Length));
                    int I1 = Borland.Vcl.SysUtils.Unit.StrToIntDef(S1, 0);
                    int I2 = Borland.Vcl.SysUtils.Unit.StrToIntDef(S2, 0);
                    return Unit.SortOrder * (I1 - I2);
                }
                else
                    return Unit.SortOrder * Borland.Vcl.SysUtils.Unit.AnsiCompareText(S1, S2);
            else
                return Unit.SortOrder * Borland.Vcl.SysUtils.Unit.AnsiCompareText(S1, S2);
        }

        /// <summary>
        /// Swaps every column including the key column 0, so keys stay with their translations; row
        /// heights are not swapped.
        /// </summary>
        internal void ExchangeRows(int Index1, int Index2)
        {
            {
                int loopTo = this.Grid1.ColCount - 1;
                for (int c = 0x0; c <= loopTo; c++)
                {
                    string TmpCell = this.Grid1.get_Cells(c, Index1);
                    this.Grid1.set_Cells(c, Index1, this.Grid1.get_Cells(c, Index2));
                    this.Grid1.set_Cells(c, Index2, TmpCell);
                }
            }
        }

        internal void SetBaseLanguage(string Value)
        {
            FBaseLanguage = Value;
        }

        /// <summary>
        /// Searches cell text for AText from the current cell onward in the chosen direction, with
        /// no wraparound. Without match case, both sides are upper-cased, and hotkey markers are
        /// stripped from the cell text only.
        /// </summary>
        internal void DoFind(string AText, bool ADown, bool AMatchCase)
        {
            string Txt;
            TStringGrid Grid = Grid1;
            string SearchStr;
            if (AMatchCase)
                SearchStr = AText;
            else
                SearchStr = Borland.Vcl.SysUtils.Unit.AnsiUpperCase(AText);
            if (ADown == true)
            {
                // From the last cell there is nothing further to scan, so the search reports
                // failure at once.
                if ((Grid.Row == (Grid.RowCount - 1))
                            && (Grid.Col == (Grid.ColCount - 1)))
                {
                    MessageDlg(Borland.Vcl.SysUtils.Unit.Format("Search string '%s' not found.", new object[] { AText }),
                        TMsgDlgType.mtInformation, (TMsgDlgButtons)(1 << (int)TMsgDlgBtn.mbOK), 0);
                    return;
                }
                int StartRow;
                int StartCol;
                if (Grid.Col == Grid.ColCount - 1)
                {
                    StartRow = Grid.Row + 1;
                    StartCol = Grid.FixedCols;
                }
                else
                {
                    // Scans the rest of the current row first; a hit there only changes Grid.Col,
                    // since the row is already in view.
                    for (int Col = (Grid.Col + 1); Col <= Grid.ColCount - 1; Col++)
                    {
                        if (AMatchCase)
                            Txt = Grid.get_Cells(Col, Grid.Row);
                        else
                            Txt = Borland.Vcl.SysUtils.Unit.AnsiUpperCase(Grid.get_Cells(Col, Grid.Row));
                        Txt = Borland.Vcl.Menus.Unit.StripHotkey(Txt);
                        if (Borland.Vcl.SysUtils.Unit.AnsiPos(SearchStr, Txt) > 0x0)
                        {
                            Grid.Col = Col;
                            return;
                        }
                    }
                    StartRow = Grid.Row + 1;
                    StartCol = Grid.FixedCols;
                }
                {
                    int loopTo2 = (Grid.RowCount - 1);
                    // Later rows are scanned from the first non-fixed column; a hit there goes
                    // through ScrollToCell.
                    for (int Row = StartRow; Row <= loopTo2; Row++)
                    {
                        {
                            int loopTo3 = (Grid.ColCount - 1);
                            for (int Col = StartCol; Col <= loopTo3; Col++)
                            {
                                if (AMatchCase)
                                    Txt = Grid.get_Cells(Col, Row);
                                else
                                    Txt = Borland.Vcl.SysUtils.Unit.AnsiUpperCase(Grid.get_Cells(Col, Row));
                                Txt = Borland.Vcl.Menus.Unit.StripHotkey(Txt);
                                if (Borland.Vcl.SysUtils.Unit.AnsiPos(SearchStr, Txt) > 0x0)
                                {
                                    ScrollToCell(this, Col, Row);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // At row 1, column 1 there is nothing earlier to scan, so the search reports
                // failure at once.
                if ((Grid.Row == 0x1) && (Grid.Col == 1))
                {
                    MessageDlg(Borland.Vcl.SysUtils.Unit.Format("Search string '%s' not found.", new object[] { AText }),
                                TMsgDlgType.mtInformation, (TMsgDlgButtons)(1 << (int)TMsgDlgBtn.mbOK), 0);
                    return;
                }
                int StartRow;
                int StartCol;
                if (Grid.Col == Grid.FixedCols)
                {
                    StartRow = Grid.Row - 1;
                    StartCol = Grid.ColCount - 1;
                }
                else
                {
                    for (int Col = (Grid.Col - 1); Col >= Grid.FixedCols; Col--)
                    {
                        if (AMatchCase)
                            Txt = Grid.get_Cells(Col, Grid.Row);
                        else
                            Txt = Borland.Vcl.SysUtils.Unit.AnsiUpperCase(Grid.get_Cells(Col, Grid.Row));
                        Txt = Borland.Vcl.Menus.Unit.StripHotkey(Txt);
                        if (Borland.Vcl.SysUtils.Unit.AnsiPos(SearchStr, Txt) > 0x0)
                        {
                            Grid.Col = Col;
                            return;
                        }
                    }
                    StartRow = Grid.Row - 1;
                    StartCol = Grid.ColCount - 1;
                }
                // Stops at row 1, so the header row 0 is never searched.
                for (int Row = StartRow; Row >= 0x1; Row--)
                {
                    for (int Col = StartCol; Col >= Grid.FixedCols; Col--)
                    {
                        if (AMatchCase)
                            Txt = Grid.get_Cells(Col, Row);
                        else
                            Txt = Borland.Vcl.SysUtils.Unit.AnsiUpperCase(Grid.get_Cells(Col, Row));
                        Txt = Borland.Vcl.Menus.Unit.StripHotkey(Txt);
                        if (Borland.Vcl.SysUtils.Unit.AnsiPos(SearchStr, Txt) > 0x0)
                        {
                            ScrollToCell(this, Col, Row);
                            return;
                        }
                    }
                }
            }
            // Reached only when no cell after (or before) the current one matched.
            MessageDlg(Borland.Vcl.SysUtils.Unit.Format("Search string '%s' not found.", new object[] { AText }),
                    TMsgDlgType.mtInformation, (TMsgDlgButtons)(1 << (int)TMsgDlgBtn.mbOK), 0);
        }

        static int MessageDlg(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx)
        {
            return Borland.Vcl.Dialogs.Unit.MessageDlg(Msg, DlgType, Buttons, HelpCtx);
        }

        /// <summary>
        /// Hides the control and places it over the current cell. The cell rectangle is in grid
        /// client coordinates, so both corners are converted through screen coordinates into this
        /// form's client coordinates. The control is left hidden here, and a null control is
        /// ignored.
        /// </summary>
        internal void SetupCombos(TControl Control)
        {
            if (Control != null)
            {
                TStringGrid Grid = Grid1;
                Control.Hide();
				
                TRect R = Grid.CellRect(Unit.CellCol, Unit.CellRow);
                TPoint Point1;
                Point1.X = R.Left;
                Point1.Y = R.Top;
                TPoint Point2;
                Point2.X = R.Right;
                Point2.Y = R.Bottom;
                Point1 = Grid1.ClientToScreen(Point1);
                Point1 = this.ScreenToClient(Point1);
                Point2 = Grid1.ClientToScreen(Point2);
                Point2 = this.ScreenToClient(Point2);
                R.Left = Point1.X;
                R.Top = Point1.Y;
                R.Right = Point2.X;
                R.Bottom = Point2.Y;
                // A combo box covers the whole cell and selects the item equal to the cell text
                // (index -1 when none matches). A button becomes a 24-pixel-wide strip at the
                // cell's right edge.
                if (Control is TComboBox)
                {
                    Control.SetBounds(R.Left, R.Top, R.Right - R.Left, R.Bottom - R.Top);
                    ((Control as TComboBox).ItemIndex) = (Control as TComboBox).Items.IndexOf(Grid.get_Cells(Unit.CellCol, Unit.CellRow));
                    (Control as TComboBox).ItemHeight = R.Bottom - R.Top;
                }
                else if (Control is TButton)
                    Control.SetBounds(R.Right - 24, R.Top, 24, R.Bottom - R.Top);
                if (Object.Equals(Control, Unit.pCombos))
                    popInplace.PopupComponent = Control;
            }
        }

        /// <summary>
        /// Saves the flag under the editor's key in HKEY_CURRENT_USER, creating the key if it is
        /// missing, then repaints so the grid reflects the new setting.
        /// </summary>
        internal void SetHighlightDuplicates(bool Value)
        {
            FHighlightDuplicates = Value;
            TRegistry Reg = new TRegistry();
            try
            {
                Reg.RootKey = Borland.Vcl.Windows.Unit.HKEY_CURRENT_USER;
                Reg.OpenKey("\\Software\\LanveVel\\TsiLang\\EditorForm", true);
                Reg.WriteBool("HighlightDuplicates", FHighlightDuplicates);
            }
            finally
            {
                Reg.Free();
            }
            Grid1.Repaint();
        }

        /// <summary>
        /// Saved the same way as the duplicates flag but without a repaint, so the grid changes
        /// only on its next draw.
        /// </summary>
        internal void SetAutoUseDefFonts(bool Value)
        {
            FAutoUseDefFonts = Value;
            TRegistry Reg = new TRegistry();
            try
            {
                Reg.RootKey = Borland.Vcl.Windows.Unit.HKEY_CURRENT_USER;
                Reg.OpenKey("\\Software\\LanveVel\\TsiLang\\EditorForm", true);
                Reg.WriteBool("AutoUseDefFonts", FAutoUseDefFonts);
            }
            finally
            {
                Reg.Free();
            }
        }

        internal string GetWideCells(int ACol, int ARow)
        {
            return Grid1.get_Cells(ACol, ARow);
        }

        /// <summary>
        /// Accepts the new prefix only if the user confirms and the text is not blank after Trim.
        /// The untrimmed text is stored, and the menu caption is rebuilt from the IDS_12 format.
        /// </summary>
        internal void miSortPrefixClick(object Sender)
        {
            TMenuItem MenuItem;
            string NewPrefix = SortPrefix;
            if (siLangRT1.InputQuery(siLangRT1.GetTextOrDefault("IDS_19"), siLangRT1.GetTextOrDefault("IDS_20"),
                ref NewPrefix, '\0') && !IsEmptyStr(Borland.Vcl.SysUtils.Unit.Trim(NewPrefix)))
            {
                SortPrefix = NewPrefix;
                MenuItem = this.FindComponent("miSortPrefix") as TMenuItem;
                MenuItem.Caption = Borland.Vcl.SysUtils.Unit.Format(siLangRT1.GetTextOrDefault("IDS_12"), new object[] { SortPrefix });
            }
        }

        /// <summary>
        /// Fills tvExtended with a top-level node for the owner and one sibling node for each owned
        /// component. Components are skipped when they are a translation component or dispatcher,
        /// have a blank name, or are listed in DoNotTranslate. Only component nodes get StateIndex
        /// 1, and the whole tree is sorted alphabetically at the end.
        /// </summary>
        internal void BuildExtendedTree(raltaLia.TsiCustomLang ASiLang)
        {
            tvExtended.Items.Clear();
            PropertySkipList SkipList = new PropertySkipList();
            SkipList.SkipProps = new TStringList();
            try
            {
                // The text splits into four lines, so Caption, Hint, DisplayLabel and Font are
                // left out of every component's property nodes.
                SkipList.SkipProps.Text = "Caption\nHint\nDisplayLabel\nFont\n";
                System.ComponentModel.Component Owner = TComponentHelper.get_Owner(ASiLang);
                TTreeNode Node = tvExtended.Items.AddChild(null, Owner.GetType().Name);
                AddPropertyNodes(this, ref SkipList, Node, Owner);
                for (int i = 0x0; i <= (TComponentHelper.get_ComponentCount(Owner) - 1); i++)
                {
                    System.ComponentModel.Component Comp = TComponentHelper.get_Components(Owner, i);
                    if ( (!(Comp is raltaLia.TsiCustomLang))
                            && !(Comp is raltaLia.TsiLangDispatcher)
                            && !IsEmptyStr(Borland.Vcl.SysUtils.Unit.Trim(TComponentHelper.get_Name(Comp)))
                            && ASiLang.DoNotTranslate.IndexOf(TComponentHelper.get_Name(Comp)) <= -1)
                    {
                        Node = tvExtended.Items.AddChild(null, TComponentHelper.get_Name(Comp));
                        Node.StateIndex = 1;
                        AddPropertyNodes(this, ref SkipList, Node, Comp);
                    }
                }
                tvExtended.AlphaSort(true);
            }
            finally
            {
                // The skip list is freed in finally, so an exception while adding nodes does not
                // leak it.
                SkipList.SkipProps.Free();
            }
        }

    }
}
