/*
 * Sets up and tears down a translation-editing form and handles its string grid's painting,
 * keyboard, mouse and scroll events. FormCreate swaps the designed Grid1 for a THackGrid that
 * copies its event handlers and writable properties, so every later handler works on that
 * replacement. TreeViewChange sets FCurrentProperty from the chosen tree node, and that value then
 * steers cell colours and fonts, key shortcuts and whether grid editing is re-enabled. Header
 * clicks pass through FColIsDown: mouse-down records it, Grid1DrawCell paints the pressed look,
 * and mouse-up hands the column on to SortColumn and clears it. PageUp and PageDown share four
 * remembered positions so each can undo the other.
 */
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Controls;
using Borland.Vcl.Dialogs;
using Borland.Vcl.Grids;
using Borland.Vcl.SysUtils;
using static Borland.Vcl.SysUtils.Unit;

namespace siTransEditor;

public partial class TsiTransEditFrm : Borland.Vcl.Forms.TForm
{
    /// <summary>
    /// Components created from the form's design; FormCreate later replaces the object in Grid1
    /// with a THackGrid.
    /// </summary>
    public Borland.Vcl.Menus.TMainMenu MainMenu;
    public Borland.Vcl.Menus.TMenuItem File1;
    public Borland.Vcl.Menus.TMenuItem miLoad;
    public Borland.Vcl.Menus.TMenuItem miSave;
    public Borland.Vcl.Menus.TMenuItem FileSeparator;
    public Borland.Vcl.Menus.TMenuItem miClose;
    public Borland.Vcl.Menus.TMenuItem Edit1;
    public Borland.Vcl.Menus.TMenuItem miUndo;
    public Borland.Vcl.Menus.TMenuItem EditSeparator;
    public Borland.Vcl.Menus.TMenuItem miCut;
    public Borland.Vcl.Menus.TMenuItem miCopy;
    public Borland.Vcl.Menus.TMenuItem miPaste;
    public Borland.Vcl.Menus.TMenuItem EditFindSeparator;
    public Borland.Vcl.Menus.TMenuItem miFind;
    public Borland.Vcl.Menus.TMenuItem miLanguages;
    public Borland.Vcl.Menus.TMenuItem miFont;
    public Borland.Vcl.Menus.TMenuItem View1;
    public Borland.Vcl.Menus.TMenuItem Dictionary1;
    public Borland.Vcl.Menus.TMenuItem miDictMan;
    public Borland.Vcl.Menus.TMenuItem DictionarySeparator;
    public Borland.Vcl.Menus.TMenuItem miDictAdd;
    public Borland.Vcl.Menus.TMenuItem miDictAddAll;
    public Borland.Vcl.Menus.TMenuItem miDictFind;
    public Borland.Vcl.Menus.TMenuItem miDictSuggest;
    public Borland.Vcl.Menus.TMenuItem miDictAuto;
    public Borland.Vcl.Menus.TMenuItem Help1;
    public Borland.Vcl.Dialogs.TOpenDialog odLoad;
    public Borland.Vcl.Dialogs.TSaveDialog sdSave;
    public Borland.Vcl.ComCtrls.TStatusBar StatusBar;
    public Borland.Vcl.Menus.TPopupMenu popInplace;
    public Borland.Vcl.Menus.TMenuItem Clearfield1;
    public Borland.Vcl.Menus.TPopupMenu popGrid;
    public Borland.Vcl.Menus.TMenuItem pmiExclude;
    public Borland.Vcl.Menus.TMenuItem PopupGridSeparator;
    public Borland.Vcl.Menus.TMenuItem pmiCut;
    public Borland.Vcl.Menus.TMenuItem pmiCopy;
    public Borland.Vcl.Menus.TMenuItem pmiPaste;
    public Borland.Vcl.Menus.TMenuItem pmiDelete;
    public Borland.Vcl.Menus.TMenuItem PopupGridEndSeparator;
    public Borland.Vcl.Menus.TMenuItem miViewDisplay;
    public Borland.Vcl.Menus.TMenuItem miAllEntries;
    public Borland.Vcl.Menus.TMenuItem miPartially;
    public Borland.Vcl.Menus.TMenuItem miUntranslated;
    public Borland.Vcl.Menus.TMenuItem ViewSeparator;
    public Borland.Vcl.Menus.TMenuItem miViewSort;
    public Borland.Vcl.Menus.TMenuItem miDelete;
    public Borland.Vcl.Dialogs.TFindDialog fdOnGrid;
    public Borland.Vcl.Menus.TMenuItem RowSeparator;
    public Borland.Vcl.Menus.TMenuItem miAddRow;
    public Borland.Vcl.Menus.TMenuItem miDelRow;
    public Borland.Vcl.Menus.TMenuItem miClear;
    public Borland.Vcl.Menus.TMenuItem Tools1;
    public Borland.Vcl.Menus.TMenuItem MultilineSeparator;
    public Borland.Vcl.Menus.TMenuItem miMultiline;
    public Borland.Vcl.Menus.TMenuItem pmiUndo;
    public Borland.Vcl.Menus.TMenuItem miExcludeBlanks;
    public Borland.Vcl.Menus.TMenuItem HelpSeparator;
    public Borland.Vcl.Menus.TMenuItem miHelpTopics;
    public Borland.Vcl.Menus.TMenuItem PropagateSeparator;
    public Borland.Vcl.Menus.TMenuItem Propagate1;
    public Borland.Vcl.Menus.TMenuItem miCheckFmtStr;
    public Borland.Vcl.Controls.TImageList ImageList1;
    public Borland.Vcl.Menus.TMenuItem HighlightSeparator;
    public Borland.Vcl.Menus.TMenuItem Highlightduplicates1;
    public Borland.Vcl.Menus.TMenuItem SettingsSeparator;
    public Borland.Vcl.Menus.TMenuItem Settings1;
    public Borland.Vcl.Menus.TMenuItem Autousedefaultfonts1;
    public Borland.Vcl.Menus.TMenuItem StatisticsSeparator;
    public Borland.Vcl.Menus.TMenuItem Statistics1;
    public Borland.Vcl.Menus.TMenuItem Allnotcompleted1;
    public Borland.Vcl.ExtCtrls.TPanel Panel1;
    public Borland.Vcl.ComCtrls.TTabControl tabsTranslations;
    public Borland.Vcl.Menus.TMenuItem ShowSource1;
    public Borland.Vcl.ExtCtrls.TSplitter VSplitter;
    public Borland.Vcl.ComCtrls.TTreeView TreeView;
    public Borland.Vcl.ExtCtrls.TPanel pnlBackground;
    public Borland.Vcl.Grids.TStringGrid Grid1;
    public Borland.Vcl.ComCtrls.TTreeView tvExtended;
    public Borland.Vcl.ActnList.TActionList ActionList1;
    public Borland.Vcl.ActnList.TAction acExtendedFindByName;
    public Borland.Vcl.ActnList.TAction acExtendedFindNext;
    public Borland.Vcl.ActnList.TAction acExtendedAddByName;
    public Borland.Vcl.Menus.TPopupMenu popExtended;
    public Borland.Vcl.Menus.TMenuItem ExtendedPopupSeparator;
    public Borland.Vcl.Menus.TMenuItem FindbyName1;
    public Borland.Vcl.Menus.TMenuItem FindNext1;
    public Borland.Vcl.Menus.TMenuItem AddbyName1;
    public Borland.Vcl.ActnList.TAction acStringsFindInSource;
    public Borland.Vcl.ActnList.TAction acGeneralClear;
    public Borland.Vcl.ActnList.TAction acAddRow;
    public Borland.Vcl.ActnList.TAction acRemoveRow;
    public Borland.Vcl.ActnList.TAction acEditCut;
    public Borland.Vcl.ActnList.TAction acEditCopy;
    public Borland.Vcl.ActnList.TAction acEditPaste;
    public Borland.Vcl.ActnList.TAction acEditDelete;
    public Borland.Vcl.ActnList.TAction acGeneralLoad;
    public Borland.Vcl.ActnList.TAction acGeneralSave;
    public Borland.Vcl.ActnList.TAction acGeneralFind;
    public Borland.Vcl.ActnList.TAction acDictionaryShow;
    public Borland.Vcl.ActnList.TAction acDictionaryAddRow;
    public Borland.Vcl.ActnList.TAction acDictionaryAddAll;
    public Borland.Vcl.ActnList.TAction acDictionaryFindTranslation;
    public Borland.Vcl.ActnList.TAction acDictionarySuggest;
    public Borland.Vcl.ActnList.TAction acDictionaryAutoTranslate;
    public Borland.Vcl.ComCtrls.TToolBar ToolBar1;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton1;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton2;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton3;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton4;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton5;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton6;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton7;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton8;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton9;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton10;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton11;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton12;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton13;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton14;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton15;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton16;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton17;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton18;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton19;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton20;
    public Borland.Vcl.Menus.TMenuItem AddRow1;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton21;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton22;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton23;
    public Borland.Vcl.ComCtrls.TToolButton ToolButton24;
    public Borland.Vcl.Menus.TPopupMenu pmDropDown;
    public Borland.Vcl.Menus.TMenuItem EditasColor1;
    public Borland.Vcl.Buttons.TBitBtn btDropDown;
    public Borland.Vcl.Dialogs.TColorDialog ColorDialog1;
    public Borland.Vcl.Menus.TMenuItem CloseSaved1;
    public Borland.Vcl.Menus.TMenuItem AboutSeparator;
    public Borland.Vcl.Menus.TMenuItem About1;
    public Borland.Vcl.Controls.TImageList ImageList2;

    /// <summary>
    /// Form-level state shared by the handlers below; fields not set here are only read or written
    /// by other members of the class.
    /// </summary>
    internal System.ComponentModel.Component FCompOwner;
    /// <summary>
    /// Set to EmptyStr when the form is created.
    /// </summary>
    internal string FDraggedFile;
    /// <summary>
    /// Both start at 1 on creation, the first non-fixed row and column.
    /// </summary>
    internal int FActiveRow;
    internal int FActiveCol;

    internal int FLastLeft;
    internal int FLastTop;
    internal string FDefDelim;

    /// <summary>
    /// When this is 0, TreeViewChange refreshes the status bar after rebuilding the grid.
    /// </summary>
    internal int FFilter;
    /// <summary>
    /// Column shown with a sort arrow in the header row; starts at -2, which matches no column, so
    /// no arrow is drawn until it is set.
    /// </summary>
    internal int FSortedColumn;
    /// <summary>
    /// Header column currently pressed with a non-right mouse button, or -1 when none is;
    /// Grid1DrawCell draws that header cell inset.
    /// </summary>
    internal int FColIsDown;

    internal TStringList List1;
    /// <summary>
    /// Type of strings the grid is showing, taken from the selected tree node's StateIndex.
    /// </summary>
    internal raltaLia.TStringsType FCurrentProperty;
    internal raltaLia.TStringsType FLastProperty;

    /// <summary>
    /// Fill colour for empty non-fixed cells that are neither selected nor in a highlighted
    /// duplicate row.
    /// </summary>
    internal Borland.Vcl.Graphics.TColor FHighlightColor;

    internal string FLastGetStr;
    internal string FLastSetStr;

    internal string FBaseLanguage;

    internal string FCompName;
    internal string FPropName;

    internal int FItemsCount;

    internal TChangeStrIDEvent FOnChangeStrID;

    internal bool FNotToAllStrID;
    internal bool FHighlightDuplicates;

    internal bool FAutoUseDefFonts;

    /// <summary>
    /// Grid positions saved by PageUp (Up) and PageDown (Down); -1 means nothing is saved. Each key
    /// restores the position the other saved, so PageDown followed by PageUp lands exactly where
    /// the user started.
    /// </summary>
    internal int FLastTopUp;
    internal int FLastRowUp;
    internal int FLastTopDown;
    internal int FLastRowDown;

    internal int FLastIDsWidth;

    internal string CompOwnerName;

    /// <summary>
    /// Passed to NavigateToSource when the form is destroyed, if it is not empty.
    /// </summary>
    internal string StringIdToShow;

    internal string FSearchedExtended;
    internal string FAddedExtended;

    protected internal bool WasChanged;

    protected internal TShowFlags Flags;

    /// <summary>
    /// List created in FormCreate and freed in FormDestroy.
    /// </summary>
    protected internal TList HideArr;
    protected internal int HideCounter;

    /// <summary>
    /// Cleared on creation; while it or Grid1.EditorMode is set, Grid1DrawCell leaves the width
    /// tooltip visible.
    /// </summary>
    protected internal bool MemoEditor;

    /// <summary>
    /// Set to "IDS_" on creation.
    /// </summary>
    protected internal string SortPrefix;

    protected internal bool NeedExtended;

    /// <summary>
    /// Resets state, turns on file drag-and-drop for the window, restores settings, then replaces
    /// the designed grid with a THackGrid. Event handlers are copied first, then every writable
    /// property except Name, by type kind; kinds not listed in the switch are not copied. The
    /// designed grid is freed before Name is set on the replacement, so the two never hold the same
    /// component name at once. Finally the default row height is the height of "H" plus 4 pixels,
    /// so a 13-pixel font gives 17-pixel rows.
    /// </summary>
    public void FormCreate(object Sender) // event handler
    {
        FDraggedFile = EmptyStr;
        FSortedColumn = -2;
        FColIsDown = -1;
        FActiveRow = 1;
        FActiveCol = 1;
        Borland.Vcl.ShellAPI.Unit.DragAcceptFiles(this.Handle, true);
        RestoreSettings();

        Unit.MyList1 = new TStringList();

        FLastTopUp = -1;
        FLastRowUp = -1;
        FLastTopDown = -1;
        FLastRowDown = -1;

        this.VSplitter.AutoSnap = false;

        HideArr = new TList();
        MemoEditor = false;

        int rec;
        raltaLia.TsiPropInfoList infos;
        int tmpVar;
        int tmpVar2;

        // The new grid gets the designed grid's parent at once, so it sits in the same container
        // before any properties are copied.
        THackGrid newGrid = new THackGrid(this);
        newGrid.Parent = Grid1.Parent;
        infos = new raltaLia.TsiPropInfoList(Grid1, (Borland.Vcl.TypInfo.TTypeKinds)Borland.Vcl.TypInfo.Unit.tkMethods);
        rec = 0;
        // Copies indexes 0 to Count-1; with an empty list, Count-1 is -1, which is below 0, so the
        // loop is skipped.
        tmpVar = infos.Count - 1;
        tmpVar2 = rec;
        if (tmpVar >= tmpVar2)
        {
            tmpVar++;
            while (rec < tmpVar)
            {
                Borland.Vcl.TypInfo.Unit.SetMethodProp(newGrid, infos[rec].Name,
                    Borland.Vcl.TypInfo.Unit.GetMethodProp(Grid1, infos[rec]));
                rec = rec + 1;
            }
        }

        infos.Free();
        infos = new raltaLia.TsiPropInfoList(Grid1,
            (Borland.Vcl.TypInfo.TTypeKinds)Borland.Vcl.TypInfo.Unit.tkProperties);
        rec = 0;
        tmpVar = infos.Count - 1;
        tmpVar2 = rec;
        if (tmpVar >= tmpVar2)
        {
            tmpVar++;
            while (rec < tmpVar)
            {
                // Name is skipped because the designed grid still holds it; properties without a
                // setter are skipped because they cannot be assigned.
                if ((infos[rec].Name != "Name") &&
                    ((System.Reflection.PropertyInfo)infos[rec]).CanWrite)
                {
                    switch (Borland.Vcl.TypInfo.TPropInfoHelper.TypeKind(infos[rec]))
                    {
                        case Borland.Vcl.TypInfo.TTypeKind.tkInteger:
                            Borland.Vcl.TypInfo.Unit.SetOrdProp(newGrid, infos[rec].Name,
                                Borland.Vcl.TypInfo.Unit.GetOrdProp(Grid1, infos[rec]));
                            break;
                        case Borland.Vcl.TypInfo.TTypeKind.tkEnumeration:
                            Borland.Vcl.TypInfo.Unit.SetEnumProp(newGrid, infos[rec].Name,
                                Borland.Vcl.TypInfo.Unit.GetEnumProp(Grid1, infos[rec]));
                            break;
                        case Borland.Vcl.TypInfo.TTypeKind.tkString:
                        case Borland.Vcl.TypInfo.TTypeKind.tkLString:
                            Borland.Vcl.TypInfo.Unit.SetStrProp(newGrid, infos[rec].Name,
                                Borland.Vcl.TypInfo.Unit.GetStrProp(Grid1, infos[rec]));
                            break;
                        case Borland.Vcl.TypInfo.TTypeKind.tkWString:
                            Borland.Vcl.TypInfo.Unit.SetWideStrProp(newGrid, infos[rec].Name,
                                Borland.Vcl.TypInfo.Unit.GetWideStrProp(Grid1, infos[rec]));
                            break;
                        case Borland.Vcl.TypInfo.TTypeKind.tkSet:
                            Borland.Vcl.TypInfo.Unit.SetSetProp(newGrid, infos[rec].Name,
                                Borland.Vcl.TypInfo.Unit.GetSetProp(Grid1, infos[rec], false));
                            break;
                        case Borland.Vcl.TypInfo.TTypeKind.tkClass:
                            // Object-valued properties are set to whatever object GetObjectProp
                            // returns from the designed grid.
                            Borland.Vcl.TypInfo.Unit.SetObjectProp(newGrid, infos[rec].Name,
                                Borland.Vcl.TypInfo.Unit.GetObjectProp(Grid1, infos[rec], null));
                            break;
                    }
                }

                rec = rec + 1;
            }
        }

        infos.Free();
        // From here on Grid1 refers to the replacement; anything that kept a reference to the
        // designed grid now holds a freed object.
        Grid1.Free();
        Grid1 = newGrid;
        Grid1.Name = "Grid1";

        StringIdToShow = EmptyStr;

        SortPrefix = "IDS_";

        NeedExtended = false;

        FSearchedExtended = EmptyStr;
        FAddedExtended = EmptyStr;

        Grid1.DefaultRowHeight = this.Canvas.TextHeight("H") + 4;
    }

    /// <summary>
    /// Frees the hide list, stops accepting dropped files and saves settings and history. It then
    /// frees the shared combo box and button and sets them to null, so later null checks see that
    /// they are gone. Last, if a navigation callback is assigned and a string ID is waiting, it is
    /// handed to that callback with true.
    /// </summary>
    public void FormDestroy(object Sender) // event handler
    {
        HideArr.Free();
        Borland.Vcl.ShellAPI.Unit.DragAcceptFiles(this.Handle, false);
        SaveSettings();
        SaveHistory();
        if (Unit.MyList1 != null) Unit.MyList1.Free();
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

        if ((Unit.NavigateToSource != null) && !string.IsNullOrEmpty(StringIdToShow))
            Unit.NavigateToSource(StringIdToShow, true);
    }

    /// <summary>
    /// A node whose StateIndex is -1 does not stand for a string type: the grid is hidden and the
    /// form caption, background panel and second status panel show placeholder text. Any other
    /// node's StateIndex is cast to the string type. The caption is filled from its IniNames entry
    /// and the grid is rebuilt for it. The duplicates menu item shows only for stStrings. Action
    /// states are refreshed in both cases.
    /// </summary>
    public void TreeViewChange(object Sender, TTreeNode Node) // event handler
    {
        if (Node.StateIndex != -1)
        {
            FCurrentProperty = (raltaLia.TStringsType)Node.StateIndex;
            this.Caption = Format(siLangRT1.GetTextOrDefault("STR_1"),
                new object[] { raltaLia.Unit.IniNames[(int)FCurrentProperty] });
            BuildGrid(FCurrentProperty, false);
            if (FFilter == 0) UpdateStatusBar();
            Highlightduplicates1.Visible = (FCurrentProperty == raltaLia.TStringsType.stStrings);
        }
        else
        {
            this.Caption = siLangRT1.GetTextOrDefault("STR_6");
            pnlBackground.Caption = siLangRT1.GetTextOrDefault("STR_7");
            Grid1.Visible = false;
            StatusBar.Panels.get_Items(1).Text = EmptyStr;
        }

        CheckActions();
    }

    /// <summary>
    /// Paints one cell and decides its background in layers. Selected or focused cells use
    /// highlight colours. Otherwise, in stStrings mode with HighlightDuplicates on, a data row
    /// whose column-0 ID matches another row's ID, compared case-insensitively, gets
    /// DuplicateColor. Empty cells then take FHighlightColor unless they belong to such a duplicate
    /// row, and filled cells go back to clWindow unless duplicate. Fixed cells override all of this
    /// with the form colour and a 3D frame.
    /// </summary>
    public
        void Grid1DrawCell(object Sender, int ACol, int ARow, Borland.Vcl.Types.TRect Rect, TGridDrawState State)
    {
        const int StateSelected = 1;
        const int StateSelectedOrFocused = 3;
        const int StateFixed = 4;
        const int DuplicateColor = 0xF0F0FF;

        string tmpName = null;
        byte tmpCharset = 0;
        // The width tooltip stays visible only while the in-place or memo editor is active; any
        // repaint outside editing hides it.
        if (!Grid1.EditorMode && !MemoEditor) _WidthsTooltip.Unit.HideWidthTooltip();

        Borland.Vcl.Graphics.TCanvas Canvas = ((TCustomDrawGrid)Grid1).Canvas;
        if (((int)State & StateSelectedOrFocused) != 0)
        {
            Canvas.Brush.Color = Borland.Vcl.Graphics.Unit.clHighlight;
            Canvas.Font.Color = Borland.Vcl.Graphics.Unit.clHighlightText;
        }
        else
        {
            Canvas.Brush.Color = Borland.Vcl.Graphics.Unit.clWindow;
            Canvas.Font.Color = Borland.Vcl.Graphics.Unit.clWindowText;
            if ((FCurrentProperty == raltaLia.TStringsType.stStrings) && (ARow > 0) &&
                !string.IsNullOrEmpty(Grid1.get_Cells(0, ARow)) && (HighlightDuplicates))
            {
                // Scans every data row for each painted cell, so the cost of a repaint grows with
                // the square of the row count while duplicates are highlighted.
                int tmpInt1;
                int tmpVar;
                int tmpVar2;
                tmpInt1 = 1;
                tmpVar = ((TDrawGrid)Grid1).RowCount - 1;
                tmpVar2 = tmpInt1;
                if (tmpVar >= tmpVar2)
                {
                    tmpVar++;
                    while (tmpInt1 < tmpVar)
                    {
                        if ((AnsiCompareText(Grid1.get_Cells(0, ARow), Grid1.get_Cells(0, tmpInt1)) == 0) &&
                            (tmpInt1 != ARow))
                        {
                            Canvas.Brush.Color = (Borland.Vcl.Graphics.TColor)DuplicateColor;
                            break;
                        }

                        tmpInt1 = tmpInt1 + 1;
                    }
                }
            }

            if (string.IsNullOrEmpty(Grid1.get_Cells(ACol, ARow)))
            {
                // Because the duplicate colour is only set when column 0 is not empty, an empty
                // cell in a duplicate row keeps the duplicate colour rather than FHighlightColor.
                if (((int)Canvas.Brush.Color != DuplicateColor) ||
                    string.IsNullOrEmpty(Grid1.get_Cells(0, ARow)))
                    Canvas.Brush.Color = FHighlightColor;
            }
            else
            {
                if ((int)Canvas.Brush.Color != DuplicateColor)
                    Canvas.Brush.Color = Borland.Vcl.Graphics.Unit.clWindow;
            }
        }

        Canvas.Brush.Style = Borland.Vcl.Graphics.TBrushStyle.bsSolid;

        if (((int)State & StateFixed) != 0)
        {
            Canvas.Brush.Color = this.Color;
            Canvas.FillRect(Rect);
            Borland.Vcl.ExtCtrls.Unit.Frame3D(((TCustomDrawGrid)Grid1).Canvas, ref Rect,
                Borland.Vcl.Graphics.Unit.clBtnHighlight,
                Borland.Vcl.Graphics.Unit.clBtnShadow, 1);

            Canvas.Font.Name = Font.Name;
            Canvas.Font.Charset = Font.Charset;
        }
        else if (((FCurrentProperty == raltaLia.TStringsType.stFonts) ||
                  (FCurrentProperty == raltaLia.TStringsType.stCharSets)) && !tvExtended.Visible)
        {
            Canvas.Font.Name = Font.Name;
            Canvas.Font.Charset = Font.Charset;
            Canvas.FillRect(Rect);
        }
        else
        {
            GetFontSettings(ACol, ARow, ref tmpName, ref tmpCharset);
            Canvas.Font.Name = tmpName;
            Canvas.Font.Charset = (Borland.Vcl.Graphics.TFontCharset)tmpCharset;
            Canvas.FillRect(Rect);
        }

        // Header row: a pressed column is grown by a pixel on each side and outlined, and its text
        // origin moves 2 pixels right and down. The sorted column gets a small triangle drawn with
        // lines: with SortOrder above 0 its base is at Top+9 and its tip at Top+3, pointing up;
        // otherwise its base is at Top+4 and its tip at Top+10, pointing down.
        if (ARow == 0)
        {
            if (ACol == FColIsDown)
            {
                Borland.Vcl.Windows.Unit.InflateRect(ref Rect, 1, 1);
                Canvas.Pen.Color = Borland.Vcl.Graphics.Unit.clBtnShadow;
                Canvas.Rectangle(Rect.Left, Rect.Top, Rect.Right, Rect.Bottom);
                Rect.Left = Rect.Left + 2;
                Rect.Top = Rect.Top + 2;
            }

            if (ACol == FSortedColumn)
            {
                if (Unit.SortOrder > 0)
                {
                    Canvas.MoveTo(Rect.Right - 6, Rect.Top + 9);
                    Canvas.Pen.Color = Borland.Vcl.Graphics.Unit.clBtnHighlight;
                    Canvas.LineTo(Rect.Right - 17, Rect.Top + 9);
                    Canvas.MoveTo(Rect.Right - 16, Rect.Top + 8);
                    Canvas.Pen.Color = Borland.Vcl.Graphics.Unit.clBtnShadow;
                    Canvas.LineTo(Rect.Right - 11, Rect.Top + 3);
                    Canvas.MoveTo(Rect.Right - 11, Rect.Top + 4);
                    Canvas.Pen.Color = Borland.Vcl.Graphics.Unit.clBtnHighlight;
                    Canvas.LineTo(Rect.Right - 6, Rect.Top + 9);
                }
                else
                {
                    Canvas.MoveTo(Rect.Right - 6, Rect.Top + 4);
                    Canvas.Pen.Color = Borland.Vcl.Graphics.Unit.clBtnShadow;
                    Canvas.LineTo(Rect.Right - 17, Rect.Top + 4);
                    Canvas.MoveTo(Rect.Right - 16, Rect.Top + 4);
                    Canvas.LineTo(Rect.Right - 10, Rect.Top + 10);
                    Canvas.MoveTo(Rect.Right - 10, Rect.Top + 9);
                    Canvas.Pen.Color = Borland.Vcl.Graphics.Unit.clBtnHighlight;
                    Canvas.LineTo(Rect.Right - 5, Rect.Top + 4);
                }
            }
        }

        // Text is inset by 2 pixels left and 1 top while the right edge stays put. A rect from 10
        // to 110 becomes 12 to 112 and then has Right 110. The steps after DrawText undo this, so
        // the focus rectangle uses the cell's own bounds.
        Borland.Vcl.Types.Unit.OffsetRect(ref Rect, 2, 1);
        Rect.Right = Rect.Right - 2;

        // A clear brush lets the background painted above show behind the text.
        Canvas.Brush.Style = Borland.Vcl.Graphics.TBrushStyle.bsClear;
        Borland.Vcl.Windows.Unit.DrawText(Canvas.Handle, Grid1.get_Cells(ACol, ARow), -1, ref Rect, 0);
        Rect.Right = Rect.Right + 2;
        Borland.Vcl.Types.Unit.OffsetRect(ref Rect, -2, -1);
        Canvas.Brush.Color = 0;
        Canvas.Brush.Style = Borland.Vcl.Graphics.TBrushStyle.bsSolid;

        if (((int)State & StateSelected) != 0)
            Canvas.DrawFocusRect(Rect);

        Canvas.Brush.Color = Borland.Vcl.Graphics.Unit.clWindow;
    }

    /// <summary>
    /// Ends in-place editing and hides the width tooltip, then asks only if WasChanged is set. Yes
    /// sets ModalResult to mrOk and, in stStrings mode, lets CheckStringIDs decide whether closing
    /// goes ahead. No sets mrCancel and lets the form close. Any other answer blocks closing. When
    /// closing goes ahead and the translation tabs are visible, focus moves to them.
    /// </summary>
    public void FormCloseQuery(object Sender, ref bool CanClose) // event handler
    {
        const int DialogYes = 6;
        const int DialogNo = 7;

        Grid1.EditorMode = false;
        _WidthsTooltip.Unit.HideWidthTooltip();
        if (WasChanged)
        {
            switch (siLangRT1.MessageDlg(siLangRT1.GetTextOrDefault("STR_14"), Borland.Vcl.Dialogs.TMsgDlgType.mtWarning,
                        Borland.Vcl.Dialogs.Unit.mbYesNoCancel, 0,
                        Borland.Vcl.Dialogs.TMsgDlgBtn.mbOK, Borland.Vcl.Dialogs.TMsgDlgBtn.mbCancel))
            {
                case DialogYes:
                    if (FCurrentProperty == raltaLia.TStringsType.stStrings)
                        CanClose = CheckStringIDs();
                    ModalResult = Borland.Vcl.Controls.Unit.mrOk;
                    break;
                case DialogNo:
                    ModalResult = Borland.Vcl.Controls.Unit.mrCancel;
                    break;
                default:
                    CanClose = false;
                    break;
            }

            if (CanClose && tabsTranslations.Visible)
                this.ActiveControl = tabsTranslations;
        }
    }

    /// <summary>
    /// Maps grid keys (Windows virtual-key codes) to editor actions. Action states are refreshed
    /// before the key is handled, so they reflect the state before the key takes effect. Setting
    /// Key to 0 keeps the grid from also doing its own page move.
    /// </summary>
    public void Grid1KeyDown(object Sender, // event handler
        ref ushort Key, Borland.Vcl.Classes.TShiftState Shift)
    {
        const int NoShift = 0;
        const int ShiftDown = 1;
        const int CtrlDown = 4;

        CheckActions();

        switch (Key)
        {
            // Enter acts like a double-click on the cell.
            case 13:
                Grid1DblClick(Sender);
                break;
            // Ctrl+Tab moves focus to the tree when it can take focus.
            case 9:
                if (((int)Shift == CtrlDown) && TreeView.CanFocus())
                    TreeView.SetFocus();
                break;
            // Down arrow on the last row in stStrings mode, with the tree visible, adds a new row
            // instead of stopping at the end.
            case 40:
                if ((FCurrentProperty == raltaLia.TStringsType.stStrings) &&
                    (Grid1.Row == ((TDrawGrid)Grid1).RowCount - 1) &&
                    (TreeView.Visible))
                    acAddRow.Execute();
                break;
            // Outside editing, Delete alone deletes and Shift+Delete cuts; Ctrl+Insert copies and
            // Shift+Insert pastes.
            case 46:
                if (!Grid1.EditorMode)
                {
                    if ((int)Shift == NoShift)
                        EditExecute(miDelete);
                    else if ((int)Shift == ShiftDown)
                        EditExecute(miCut);
                }

                break;
            case 45:
                if (!Grid1.EditorMode)
                {
                    if ((int)Shift == CtrlDown)
                        EditExecute(miCopy);
                    else if ((int)Shift == ShiftDown)
                        EditExecute(miPaste);
                }

                break;
            // Escape while editing sends WM_UNDO to the in-place editor, reverting its text.
            case 27:
                if (Grid1.EditorMode)
                    ((THackGrid)Grid1).InplaceEditor.Perform(Borland.Vcl.Messages.Unit.WM_UNDO, 0, 0);
                break;
            // PageUp saves the current top and row; if a PageDown position is saved, it jumps back
            // there and clears it. Example: at row 5 with top 1, PageDown saves (1,5); the next
            // PageUp restores row 5 with top 1. On row 1 or above there is nothing to go back
            // from, so the saved PageUp position is cleared.
            case 33:
                if (Grid1.Row > 1)
                {
                    FLastTopUp = Grid1.TopRow;
                    FLastRowUp = Grid1.Row;

                    if ((FLastTopDown != -1) && (FLastRowDown != -1))
                    {
                        Grid1.TopRow = FLastTopDown;
                        Grid1.Row = FLastRowDown;
                        FLastTopDown = -1;
                        FLastRowDown = -1;
                        Key = 0;
                    }
                }
                else
                {
                    FLastTopUp = -1;
                    FLastRowUp = -1;
                }

                break;
            // Mirror of PageUp: on the last row the saved PageDown position is cleared, otherwise
            // the current position is saved and a saved PageUp position is restored.
            case 34:
                if (Grid1.Row < ((TDrawGrid)Grid1).RowCount - 1)
                {
                    FLastTopDown = Grid1.TopRow;
                    FLastRowDown = Grid1.Row;

                    if ((FLastTopUp != -1) && (FLastRowUp != -1))
                    {
                        Grid1.TopRow = FLastTopUp;
                        Grid1.Row = FLastRowUp;
                        FLastTopUp = -1;
                        FLastRowUp = -1;
                        Key = 0;
                    }
                }
                else
                {
                    FLastTopDown = -1;
                    FLastRowDown = -1;
                }

                break;
        }
    }

    /// <summary>
    /// Releasing Shift outside editing turns goEditing back on, except in fonts or charsets mode
    /// without the extended tree, where cells stay read-only. The set bit is 1 shifted by
    /// goEditing's ordinal. Action states are refreshed on every key release.
    /// </summary>
    public void Grid1KeyUp(object Sender, // event handler
        ref ushort Key, Borland.Vcl.Classes.TShiftState Shift)
    {
        if (Key == 16)
        {
            if (Grid1.EditorMode)
                return;
            if (((FCurrentProperty != raltaLia.TStringsType.stFonts) &&
                 (FCurrentProperty != raltaLia.TStringsType.stCharSets)) || tvExtended.Visible)
                Grid1.Options = Grid1.Options |
                    (Borland.Vcl.Grids.TGridOptions)(1 << (int)Borland.Vcl.Grids.TGridOption.goEditing);
        }

        CheckActions();
    }

    /// <summary>
    /// A non-right press in the top 18 pixels records the column under the cursor and repaints so
    /// the header is drawn pressed.
    /// </summary>
    public void Grid1MouseDown(object Sender, // event handler
        Borland.Vcl.Controls.TMouseButton Button, Borland.Vcl.Classes.TShiftState Shift, int X, int Y)
    {
        int ACol = 0, ARow = 0;

        if ((Button != Borland.Vcl.Controls.TMouseButton.mbRight) && (Y <= 18))
        {
            Grid1.MouseToCell(X, Y, ref ACol, ref ARow);
            FColIsDown = ACol;
            Grid1.Repaint();
        }
    }

    /// <summary>
    /// A non-right release inside the header band stores the pressed column plus one in the form's
    /// Tag and calls SortColumn: column 0 gives 1, and a release with no recorded press gives 0.
    /// The pressed state is then cleared and the grid repainted whether or not a sort ran.
    /// </summary>
    public void Grid1MouseUp(object Sender, // event handler
        Borland.Vcl.Controls.TMouseButton Button, Borland.Vcl.Classes.TShiftState Shift, int X, int Y)
    {
        if (Button != Borland.Vcl.Controls.TMouseButton.mbRight)
        {
            if ((Y <= 18) && (Y > 0))
            {
                this.Tag = FColIsDown + 1;
                SortColumn(this);
            }

            if (FColIsDown != -1)
            {
                FColIsDown = -1;
                Grid1.Repaint();
            }

            CheckActions();
        }
    }

    /// <summary>
    /// Scrolling the grid hides the shared combo panel, if it exists.
    /// </summary>
    public void Grid1TopLeftChanged(object Sender) // event handler
    {
        if (Unit.pCombos != null)
            Unit.pCombos.Visible = false;
    }
}
