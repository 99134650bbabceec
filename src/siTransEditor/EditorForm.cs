/*
 * Loads translation lines into a string grid and supports editing them there. PopulateGrid splits
 * each line at the component's language delimiter. It puts the text before the first delimiter
 * into column 0 and one extracted translation per language column. For font and charset lists it
 * also builds a hidden drop-down combo, stored in Unit.pCombos, for in-place editing. Helper
 * methods drop lines for excluded properties or one component, centre a cell in view, and copy or
 * paste a selection as tab-separated text. TInputMemo converts Unicode clipboard text to the
 * current cell's charset on paste, and everything works through the form's Grid1, List1 and FComp.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;

using Microsoft.Win32;

using Borland.Vcl.Types;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Windows;
using Borland.Vcl.Graphics;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Buttons;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Dialogs;
using Borland.Vcl.Grids;
using Borland.Vcl.Controls;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using Borland.Vcl.Forms;
using Borland.Vcl.Menus;
using Borland.Vcl.Messages;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Clipbrd;
using raltaLia;

namespace siTransEditor
{
public partial class TsiTransEditFrm : TForm
{
    /// <summary>
    /// Requires Self.FComp to be set. Row j of the grid shows AStrings[j-1], with row 0 as the
    /// header.
    /// </summary>
    static void PopulateGrid([In] ref PropertyFlags AStrObj, [In] TsiTransEditFrm Self, [In] TStrings AStrings)
    {
        int i, j, k;
        TStringGrid vStringGrid1;
        string vStr1, vStr2 = default, vStr3;
        short vInt2;

        Self.FItemsCount = AStrings.Count;
        Self.List1.Clear();

        for (j = 0; j <= (AStrings.Count - 1); j++)
        {
            vStr1 = AStrings[j];
            // AnsiPos is 1-based, so for "Button1.Caption|OK" with delimiter '|' it returns 16 and
            // the name is the first 15 characters; a line with no delimiter gives an empty name.
            vInt2 = (short)Borland.Vcl.SysUtils.Unit.AnsiPos(((char)Self.FComp.LangDelim).ToString(), vStr1);
            vStr3 = vInt2 > 0 ? vStr1.Substring(0, vInt2 - 1) : string.Empty;
            Self.List1.Add(vStr3);
        }

        vStringGrid1 = Self.Grid1;

        if (AStrObj.AProperty ==TStringsType.stFonts ||
            AStrObj.AProperty ==TStringsType.stCharSets)
        {
            // A new combo is created on each call with no owner and the form as parent; it stays
            // hidden until an in-place edit shows it.
            Unit.pCombos = new TComboBox(null);
            Unit.pCombos.Parent = Self;
            Unit.pCombos.Visible = false;
            Unit.pCombos.Style = TComboBoxStyle.csDropDownList;
            if (AStrObj.AProperty ==TStringsType.stFonts)
                Unit.pCombos.Items = Borland.Vcl.Forms.Unit.Screen.Fonts;
            else
            {
                // Adds the 19 charset names from CHARSETSTR, in table order.
                for (i = 1; i <= 19; i++)
                    Unit.pCombos.Items.Add(raltaLia.Unit.CHARSETSTR[i - 1]);
            }
            Unit.pCombos.Hint = Self.siLangRT1.GetTextOrDefault("STR_2");
            Unit.pCombos.OnExit = Self.InplaceComboExit;
            Unit.pCombos.OnKeyDown = Self.InplaceComboKeyDown;
            // Sized to one cell of column 1 plus a grid line, so it can be laid over a cell.
            Unit.pCombos.Width = vStringGrid1.get_ColWidths(1) + vStringGrid1.GridLineWidth;
            Unit.pCombos.Height = vStringGrid1.get_RowHeights(1);
            Unit.pCombos.OnChange = Self.InplaceComboChange;
            Unit.pCombos.PopupMenu = Self.popInplace;
        }

        // One header row plus one row per name.
        vStringGrid1.RowCount = Self.List1.Count + 1;
        if (false == AStrObj.IsExtended)
        {
            if (AStrObj.AProperty !=TStringsType.stStrings)
            {
                vStringGrid1.set_Cells(0, 0, "Component");
                vStringGrid1.FixedCols = 1;
                // With no lines RowCount would be 1; a blank row is added because the grid needs
                // at least one non-fixed row before FixedRows can be 1.
                if (vStringGrid1.RowCount == 1) vStringGrid1.RowCount++;
                vStringGrid1.FixedRows = 1;
            }
            else
            {
                vStringGrid1.set_Cells(0, 0, "String ID");
                // String-ID lists keep column 0 non-fixed, unlike the component and property
                // layouts.
                vStringGrid1.FixedCols = 0;
                if (vStringGrid1.RowCount == 1) vStringGrid1.RowCount++;
                vStringGrid1.FixedRows = 1;
            }
            if (AStrObj.AProperty ==TStringsType.stDlgsCaptions) vStringGrid1.set_Cells(0, 0, "Dialog String");
            if (AStrObj.AProperty ==TStringsType.stLocales) vStringGrid1.set_Cells(0, 0, "Locale String");
            if (AStrObj.AProperty ==TStringsType.stMultiLines)
            {
                // The options are built as a bitmask of TGridOption ordinals. The set has no
                // goEditing, so cells are not typed into directly, as the hint below says.
                vStringGrid1.Options = (TGridOptions)(
                    (1 << (int)TGridOption.goFixedVertLine) | (1 << (int)TGridOption.goFixedHorzLine) |
                    (1 << (int)TGridOption.goVertLine) | (1 << (int)TGridOption.goHorzLine) |
                    (1 << (int)TGridOption.goRangeSelect) | (1 << (int)TGridOption.goDrawFocusSelected) |
                    (1 << (int)TGridOption.goColSizing) | (1 << (int)TGridOption.goTabs) |
                    (1 << (int)TGridOption.goThumbTracking));
                vStringGrid1.Hint = "Double click (or press \"Enter\") for edit cell";
            }
        }
        else
        {
            vStringGrid1.set_Cells(0, 0, "Property");
            vStringGrid1.FixedCols = 1;
            if (vStringGrid1.RowCount == 1) vStringGrid1.RowCount++;
            vStringGrid1.FixedRows = 1;
        }
        TStringGrid vTmpGrid = Self.Grid1;
        // Column 0 starts at the header's text width plus 24 pixels and only grows, to the widest
        // name plus 8.
        vTmpGrid.set_ColWidths(0, vTmpGrid.Canvas.TextWidth(vTmpGrid.get_Cells(0, 0)) + 24);

        for (i = 1; i <= Self.List1.Count; i++)
        {
            if ((vTmpGrid.Canvas.TextWidth(Self.List1[i - 1]) + 8) > vTmpGrid.get_ColWidths(0))
                vTmpGrid.set_ColWidths(0, vTmpGrid.Canvas.TextWidth(Self.List1[i - 1]) + 8);
            vTmpGrid.set_Cells(0, i, Self.List1[i - 1]);
        }

        // Only empty header cells are filled, so titles already present are kept; a language with
        // no usable name shows e.g. "Language N3".
        for (i = 1; i <= Self.FComp.NumOfLanguages; i++)
        {
            if (string.IsNullOrEmpty(vStringGrid1.get_Cells(i, 0)))
                if (Self.FComp.LangNames.Count > i - 1 /*indexbase=0*/ && !string.IsNullOrEmpty(Self.FComp.LangNames[i - 1]))
                    vStringGrid1.set_Cells(i, 0, Self.FComp.LangNames[i - 1]);
                else
                    vStringGrid1.set_Cells(i, 0, ("Language N" + Borland.Vcl.SysUtils.Unit.IntToStr(i)));
        }
        // k is the 1-based language index passed to ExtractTranslation. The row's object from
        // AStrings is copied to column 0 of that row.
        for (j = 1; j <= AStrings.Count; j++)
        {
            for (k = 1; k <= Self.FComp.NumOfLanguages; k++)
            {
                try
                {
                    // If reading the line raises EListError, vStr2 keeps the previous line's value
                    // (or its default on the first row).
                    vStr2 = AStrings[j - 1];
                }
                catch (EListError) { }
                vStr3 = MemIni.Unit.ExtractTranslation(vStr2, Self.FComp.LangDelim, k);
                Self.Grid1.set_Cells(k, j, vStr3);
                Self.Grid1.set_Objects(0, j, AStrings.get_Objects(j - 1));
            }
        }
    }
    /// <summary>
    /// Selects the cell, then sets TopRow so the row sits mid-view. For row 30 with 10 visible
    /// rows, TopRow becomes 25; for row 3 the result -2 is clamped to 0.
    /// </summary>
    static void ScrollToCell([In] TsiTransEditFrm Self, [In] int ACol, [In] int ARow)
    {
        TStringGrid vStringGrid = Self.Grid1;
        try
        {
            // Suppresses repainting while Col, Row and TopRow change; the finally block unlocks it
            // even if a step throws.
            Borland.Vcl.Windows.Unit.LockWindowUpdate(vStringGrid.Handle);
            vStringGrid.Col = ACol;
            vStringGrid.Row = ARow;
            int tmpRow = vStringGrid.Row - vStringGrid.VisibleRowCount / 2;
            if (tmpRow < 0) tmpRow = 0;
            vStringGrid.TopRow = tmpRow;
        }
        finally
        {
            Borland.Vcl.Windows.Unit.LockWindowUpdate(0);
        }
    }
    /// <summary>
    /// A property counts as excluded if it is in ExcludedProperties, if "Comp.Prop" is in
    /// SmartExcludeProps, or if it is "Name", which is excluded for every component.
    /// </summary>
    static bool IsExcludedProperty([In] TsiTransEditFrm Self, [In] string CompName, [In] string PropName)
    {
        bool Result;
        if ((Self.FComp.ExcludedProperties.IndexOf(PropName) < 0) && (Self.FComp.SmartExcludeProps.IndexOf(CompName + "." + PropName) < 0) && (PropName != "Name"))
            Result = false;
        else
            Result = true;
        return Result;
    }
    static void RemoveExcludedLines([In] TsiTransEditFrm Self, [In] ref DelimiterHolder AParams, TStrings Lst, bool IsBrace)
    {
        // Exclude all properties in ExcludedProperties list
        if (Lst !=null)
        {
            // Walks backwards so Delete does not shift lines that have not been checked yet.
            for (int i = Lst.Count - 1; i >= 0; i--)
            {
                string tmpStr = Lst[i];
                string aCompName = raltaLia.Unit.ExtractWord(1, tmpStr, AParams.Delims);
                tmpStr = raltaLia.Unit.ExtractWord(2, tmpStr, AParams.Delims);
                // For lines starting with the component name followed by ".Properties.", the
                // checked name becomes "Properties." plus the third word.
                if (Borland.Delphi.System.Unit.Pos(aCompName + ".Properties.", Lst[i]) ==1)
                    tmpStr = "Properties." + raltaLia.Unit.ExtractWord(3, Lst[i], AParams.Delims);
                if (IsExcludedProperty(Self, aCompName, tmpStr)) Lst.Delete(i);
                else if (IsBrace)
                {
                    // With IsBrace, the fourth word is also checked as a property name against the
                    // same lists.
                    tmpStr = raltaLia.Unit.ExtractWord(4, Lst[i], AParams.Delims);
                    if (IsExcludedProperty(Self, aCompName, tmpStr)) Lst.Delete(i);
                }
            }
        }
    }
    /// <summary>
    /// Deletes every line starting with the component name followed by the delimiter or a dot. The
    /// trailing character stops "Button1" from matching "Button10" lines.
    /// </summary>
    static void RemoveComponentLines([In] ref ComponentDelimiter AParams, [In] TStrings AStrings)
    {
        // Batches change notifications for the deletions; EndUpdate runs in finally.
        AStrings.BeginUpdate();
        try
        {
            for (int i = AStrings.Count - 1; i >= 0; i--)
            {
                if (Borland.Vcl.SysUtils.Unit.AnsiPos((AParams.ACompName + AParams.delim.ToString()), AStrings[i]) ==1 ||
                   Borland.Vcl.SysUtils.Unit.AnsiPos((AParams.ACompName + "."), AStrings[i]) ==1)
                    AStrings.Delete(i);
            }
        }
        finally
        {
            AStrings.EndUpdate();
        }
    }
    /// <summary>
    /// A single cell is returned unchanged. A block has tab-separated cells and CRLF after each
    /// row, so a 2x2 block gives "a\tb\r\nc\td\r\n". CRLF and tab inside a cell become the marker
    /// characters \x1E and \x1D, so they do not break that layout.
    /// </summary>
    static string GetSelectedText([In] TsiTransEditFrm Self)
    {
        string Result =Borland.Vcl.SysUtils.Unit.EmptyStr;
        TStringGrid vStringGrid =Self.Grid1;

        if ((vStringGrid.Selection.Left ==vStringGrid.Selection.Right) && (vStringGrid.Selection.Top ==vStringGrid.Selection.Bottom))
        {
            Result = vStringGrid.get_Cells(vStringGrid.Col, vStringGrid.Row);
        }
        else
        {
            for (int iRow = vStringGrid.Selection.Top; iRow <= vStringGrid.Selection.Bottom; iRow++)
            {
                for (int iCol = vStringGrid.Selection.Left; iCol <= vStringGrid.Selection.Right; iCol++)
                {
                    Result = Result + raltaLia.Unit.ReplaceStr(raltaLia.Unit.ReplaceStr(vStringGrid.get_Cells(iCol, iRow), "\r\n", "\x1E", true), "\t", "\x1D", true);
                    if (iCol < vStringGrid.Selection.Right) Result = Result + "\t";
                }
                Result = Result + "\r\n";
            }
        }
        return Result;
    }
    /// <summary>
    /// A single-cell selection takes the whole text as-is. Otherwise each text line fills one
    /// selected row until the lines or the rows run out.
    /// </summary>
    static void PasteSelection([In] TsiTransEditFrm Self, [In] string Text)
    {
        TStringGrid vStringGrid =Self.Grid1;

        if ((vStringGrid.Selection.Left ==vStringGrid.Selection.Right) && (vStringGrid.Selection.Top ==vStringGrid.Selection.Bottom))
        {
            vStringGrid.set_Cells(vStringGrid.Col, vStringGrid.Row, Text);
            Self.AdjustRowHeight(vStringGrid.Row);
            return;
        }

        // selection paste mode

        TStringList vStrList = new TStringList();
        try
        {
            vStrList.Text = Text;
            int iRow = vStringGrid.Selection.Top;
            while (vStrList.Count > 0 && iRow <= vStringGrid.Selection.Bottom)
            {
                // The appended tab lets the last field be found like the others. For "x\ty" over
                // three columns, the cells get "x", "y" and "" (when no tab is left, AnsiPos is 0,
                // giving an empty cell and removing nothing).
                string vStr = vStrList[0] + "\t";
                for (int iCol = vStringGrid.Selection.Left; iCol <= vStringGrid.Selection.Right; iCol++)
                {
                    vStringGrid.set_Cells(iCol, iRow, vStr.Substring(0, Math.Max(Borland.Vcl.SysUtils.Unit.AnsiPos("\t", vStr) - 1, 0)));
                    vStr = vStr.Remove(0, Borland.Vcl.SysUtils.Unit.AnsiPos("\t", vStr));
                    // Turns the line-break and tab markers written by GetSelectedText back into
                    // CRLF and tab, so multi-line cells and tabs survive a copy and paste.
                    vStringGrid.set_Cells(iCol, iRow, raltaLia.Unit.ReplaceStr(raltaLia.Unit.ReplaceStr(vStringGrid.get_Cells(iCol, iRow), "\x1E", "\r\n", true), "\x1D", "\t", true));
                }
                // Row height is recalculated after each row, since pasted cells may hold several
                // lines.
                Self.AdjustRowHeight(iRow);
                iRow++;
                vStrList.Delete(0);
            }
        }
        finally
        {
            // The list is freed in finally so it is released even if setting a cell throws.
            vStrList.Free();
        }
    }
}

/// <summary>
/// Exposes DeleteRow, MoveRow and the in-place editor to callers outside the grid; each member only
/// forwards to the base class.
/// </summary>
class THackGrid : TStringGrid
{
    /// <summary>
    /// Hidden from design-time property browsing.
    /// </summary>
    [ System.ComponentModel.BrowsableAttribute( false ) ]
    public TInplaceEdit InplaceEditor
    {
        get {
          return base.InplaceEditor;
        }
    }
    public override void DeleteRow( int ARow )
    {
      base.DeleteRow( ARow );
    }

    public void MoveRow( int FromIndex, int ToIndex )
    {
      base.MoveRow( FromIndex, ToIndex );
    }

    public THackGrid( System.ComponentModel.Component AOwner) : base(AOwner)
      {
      }
}

class TInputMemo : TMemo
{
    const uint EM_REPLACESEL = 0x00C2;

    /// <summary>
    /// Replaces the memo's default paste handling.
    /// </summary>
    [Borland.Delphi.System.MessageMethod(770)]
    public virtual void WMPaste(ref object Message)
    {
      // Unicode clipboard text is converted to ANSI using the charset of the grid's current cell;
      // otherwise the plain clipboard text is used.
      bool IsUnicodeCliboard = Unit.ClipbrdHasUnicode();
      // Precondition: frmInputMemo.Tag must hold the editor form, whose grid supplies the current
      // cell.
      var inst =  Unit.frmInputMemo.Tag as TsiTransEditFrm;
      TStringGrid vStringGrid =inst.Grid1;
      byte CharsetID;
      string vStr;
      if (IsUnicodeCliboard)
      {
        CharsetID = (Unit.frmInputMemo.Tag as TsiTransEditFrm).GetAppropriateCharset(vStringGrid.Col, vStringGrid.Row);
        vStr = Borland.Delphi.System.Unit.StringOf(raltaLia.Unit.WideStringToAnsiStringCP(Unit.GetClipboardWideText(), CharsetID).Data);
      }
      else
        vStr = Borland.Vcl.Clipbrd.Unit.Clipboard().AsText;
      // Empty text is skipped. EM_REPLACESEL with wParam 1 inserts at the caret or over the
      // selection as an undoable edit.
      if (!string.IsNullOrEmpty(vStr))
        base.Perform(EM_REPLACESEL, 1, vStr);
    }

    public TInputMemo( System.ComponentModel.Component AOwner) : base(AOwner)
      {
      }
}

/// <summary>
/// Pairs a row number with that row's text.
/// </summary>
public class THideRec
{
    internal int RowID;
    internal string RowText;

    public void Free()
    {
        // Releases the instance through TObjectHelper.
        TObjectHelper.Free(this);
    }
}
}
