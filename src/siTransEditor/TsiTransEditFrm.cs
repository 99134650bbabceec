/*
 * Event handlers for a translation-editor form that load, save, add, delete, clear, exclude and
 * filter the rows of the string grid Grid1. They work either in the plain per-property view or in
 * the extended view, which is active whenever tvExtended is visible. The handlers share form
 * state: FComp with its owner FCompOwner, FCurrentProperty, FFilter, FCompName/FPropName and
 * WasChanged. Every file load or save inserts FComp into FCompOwner and removes it in a finally
 * block. Grid edits lock window redraw and drop the active filter with ApplyFilter(0), change
 * rows, restore FFilter and unlock; BuildGrid then rebuilds the grid from FComp.
 */
namespace siTransEditor {
    using System;
    
    
    public partial class TsiTransEditFrm : Borland.Vcl.Forms.TForm {
        
        /// <summary>
        /// Set of the Yes and No buttons, built as a bitmask with one bit per button ordinal; each
        /// confirmation below treats any result other than mrYes as a refusal.
        /// </summary>
        private static readonly Borland.Vcl.Dialogs.TMsgDlgButtons YesNoButtons = ((Borland.Vcl.Dialogs.TMsgDlgButtons)((1 << ((int)(Borland.Vcl.Dialogs.TMsgDlgBtn.mbYes))) | (1 << ((int)(Borland.Vcl.Dialogs.TMsgDlgBtn.mbNo)))));
        
        /// <summary>
        /// Does nothing unless the triggering action is enabled; FilterIndex 1 of the open dialog
        /// selects a text file, any other index a binary file.
        /// </summary>
        public void sbLoadClick(System.Object Sender) {
            if ((Sender as Borland.Vcl.ActnList.TAction).Enabled) {
                if (!(tvExtended.Visible)) {
                    odLoad.Filter = this.siLangRT1.GetTextOrDefault("IDS_30");
                }
                else {
                    odLoad.Filter = this.siLangRT1.GetTextOrDefault("IDS_31");
                }
                // A non-empty FDraggedFile skips the open dialog; the ?? "" makes null count the
                // same as empty, so only a real name bypasses it.
                if ((System.String.Compare((FDraggedFile ?? ""), Borland.Vcl.SysUtils.Unit.EmptyStr) != 0) 
                            || odLoad.Execute()) {
                    if ((System.String.Compare((FDraggedFile ?? ""), Borland.Vcl.SysUtils.Unit.EmptyStr) != 0)) {
                        // Copying the name into odLoad lets both paths below read the file name
                        // from odLoad.FileName.
                        odLoad.FileName = FDraggedFile;
                    }
                    // Whole-component load only with sfFull set, a selected tree node whose
                    // StateIndex is -1 (TreeViewChanging treats values above -1 as a TStringsType)
                    // and the plain view; otherwise only the current property or the extended list
                    // is loaded.
                    if (((Flags & TShowFlags.sfFull) != 0) 
                                && (TreeView.Selected != null) 
                                && (TreeView.Selected.StateIndex == -1) 
                                && !(tvExtended.Visible)) {
                        if ((Borland.Vcl.Dialogs.Unit.MessageDlg(this.siLangRT1.GetTextOrDefault("STR_41"), Borland.Vcl.Dialogs.TMsgDlgType.mtWarning, YesNoButtons, 0) != Borland.Vcl.Controls.Unit.mrYes)) {
                            return;
                        }
                        // FComp is attached to FCompOwner only for the duration of the load, and
                        // the finally detaches it even if loading throws.
                        Borland.Vcl.Classes.TComponentHelper.InsertComponent(FCompOwner, FComp);
                        try {
                            if (odLoad.FilterIndex == 1) {
                                FComp.LoadAllFromFile(odLoad.FileName, true);
                            }
                            else {
                                FComp.LoadAllFromBinaryFile(odLoad.FileName);
                            }
                        }
                        finally {
                            Borland.Vcl.Classes.TComponentHelper.RemoveComponent(FCompOwner, FComp);
                        }
                    }
                    else {
                        string Prop;
                        if (tvExtended.Visible) {
                            Prop = this.siLangRT1.GetTextOrDefault("IDS_0");
                        }
                        else {
                            // The name for the confirmation text comes from IniNames, indexed by
                            // the byte value of the current property type.
                            Prop = raltaLia.Unit.IniNames[((byte)(FCurrentProperty))];
                        }
                        if ((Borland.Vcl.Dialogs.Unit.MessageDlg(Borland.Vcl.SysUtils.Unit.Format(this.siLangRT1.GetTextOrDefault("STR_42"), new object[] {
                                            Prop}), Borland.Vcl.Dialogs.TMsgDlgType.mtWarning, YesNoButtons, 0) != Borland.Vcl.Controls.Unit.mrYes)) {
                            return;
                        }
                        Borland.Vcl.Classes.TComponentHelper.InsertComponent(FCompOwner, FComp);
                        try {
                            // Text files go to the per-property or extended loader depending on
                            // the view; the binary loader always receives FCurrentProperty.
                            if (odLoad.FilterIndex == 1) {
                                if (!(tvExtended.Visible)) {
                                    FComp.LoadFromFile(FCurrentProperty, odLoad.FileName, true);
                                }
                                else {
                                    FComp.LoadExtendedFromFile(odLoad.FileName, true);
                                }
                            }
                            else {
                                FComp.LoadPropFromBinaryFile(FCurrentProperty, odLoad.FileName);
                            }
                        }
                        finally {
                            Borland.Vcl.Classes.TComponentHelper.RemoveComponent(FCompOwner, FComp);
                        }
                    }
                    // Reached only when the confirmation was accepted; cancelling returns earlier,
                    // leaving the grid and WasChanged untouched.
                    BuildGrid(FCurrentProperty, tvExtended.Visible);
                    WasChanged = true;
                }
            }
        }
        
        public void sbSaveClick(System.Object Sender) {
            // Uses the same selected-node and view test as loading to choose the dialog filter,
            // but the save-all branch below also requires sfFull.
            if ((TreeView.Selected != null) 
                        && (TreeView.Selected.StateIndex == -1) 
                        && !(tvExtended.Visible)) {
                sdSave.Filter = this.siLangRT1.GetTextOrDefault("IDS_30");
            }
            else {
                sdSave.Filter = this.siLangRT1.GetTextOrDefault("IDS_31");
            }
            if (sdSave.Execute()) {
                if ((sdSave.FilterIndex == 1)) {
                    // The target file is opened as an ini file only to read a previously written
                    // delimiter; it is freed in the finally on every path, including the early
                    // returns.
                    MemIni.TMemIniFile Ini = new MemIni.TMemIniFile(sdSave.FileName);
                    try {
                        string Delim;
                        // An absent Options/Delimiter key yields an empty OldDelim, which selects
                        // FDefDelim as the proposed value.
                        string OldDelim = Ini.ReadString("Options", "Delimiter", Borland.Vcl.SysUtils.Unit.EmptyStr);
                        if ((System.String.Compare(OldDelim, Borland.Vcl.SysUtils.Unit.EmptyStr) == 0)) {
                            Delim = FDefDelim;
                        }
                        else {
                            Delim = OldDelim;
                        }
                        // The user may edit the proposed delimiter; cancelling the query aborts
                        // without writing anything.
                        if (!(Borland.Vcl.Dialogs.Unit.InputQuery(this.siLangRT1.GetTextOrDefault("STR_43"), this.siLangRT1.GetTextOrDefault("STR_44"), ref Delim))) {
                            return;
                        }
                        // The warning appears only when the file already had a delimiter and the
                        // user typed a different one, e.g. OldDelim ";" and Delim ","; the message
                        // is formatted with OldDelim.
                        if (((System.String.Compare(OldDelim, Borland.Vcl.SysUtils.Unit.EmptyStr) != 0) 
                                    && (System.String.Compare(OldDelim, Delim) != 0))) {
                            if ((Borland.Vcl.Dialogs.Unit.MessageDlg(Borland.Vcl.SysUtils.Unit.Format((string)(this.siLangRT1.GetTextOrDefault("STR_45") + "\r\n" + this.siLangRT1.GetTextOrDefault("STR_46") + "\r\n" + this.siLangRT1.GetTextOrDefault("STR_47")), new object[] {
                                                OldDelim}), Borland.Vcl.Dialogs.TMsgDlgType.mtWarning, YesNoButtons, 0) != Borland.Vcl.Controls.Unit.mrYes)) {
                                return;
                            }
                        }
                        // UpdateProperty runs for the current property and view before FComp is
                        // written.
                        UpdateProperty(FCurrentProperty, tvExtended.Visible);
                        Borland.Vcl.Classes.TComponentHelper.InsertComponent(FCompOwner, FComp);
                        try {
                            if (((Flags & TShowFlags.sfFull) != 0) 
                                        && (TreeView.Selected != null) 
                                        && (TreeView.Selected.StateIndex == -1) 
                                        && !(tvExtended.Visible)) {
                                FComp.SaveAllToFile(sdSave.FileName, Delim);
                            }
                            else {
                                if (!(tvExtended.Visible)) {
                                    FComp.SaveToFile(FCurrentProperty, sdSave.FileName, Delim);
                                }
                                else {
                                    FComp.SaveExtendedToFile(sdSave.FileName, Delim);
                                }
                            }
                        }
                        finally {
                            Borland.Vcl.Classes.TComponentHelper.RemoveComponent(FCompOwner, FComp);
                        }
                    }
                    finally {
                        Ini.Free();
                    }
                }
                else {
                    // Any filter index other than 1 writes the whole component in binary form,
                    // with no delimiter prompt and regardless of the selected node or view.
                    UpdateProperty(FCurrentProperty, tvExtended.Visible);
                    Borland.Vcl.Classes.TComponentHelper.InsertComponent(FCompOwner, FComp);
                    try {
                        FComp.SaveAllToBinaryFile(sdSave.FileName);
                    }
                    finally {
                        Borland.Vcl.Classes.TComponentHelper.RemoveComponent(FCompOwner, FComp);
                    }
                }
            }
        }
        
        public void sbAddClick(System.Object Sender) {
            // Guarded by the add-row action's enabled state so a shortcut cannot add rows while
            // the action is disabled.
            if (acAddRow.Enabled) {
                if (!(tvExtended.Visible)) {
                    Borland.Vcl.Grids.TStringGrid Grid = Grid1;
                    // Redraw of the grid window is suppressed while rows change;
                    // LockWindowUpdate(0) in the finally releases it, then Repaint draws the
                    // result once.
                    Borland.Vcl.Windows.Unit.LockWindowUpdate(Grid.Handle);
                    try {
                        // Removing the filter first appends the new row after all rows, not only
                        // the visible ones; the filter is restored afterwards.
                        if (FFilter != 0) {
                            ApplyFilter(0);
                        }
                        Grid.RowCount = Grid.RowCount + 1;
                        // The new row holds a single space in column 0 while the filter is
                        // reapplied; its text is cleared immediately after.
                        Grid.set_Cells(0, Grid.RowCount - 1, " ");
                        if ((FFilter != 0)) {
                            ApplyFilter(FFilter);
                        }
                        Grid.get_Rows(Grid.RowCount - 1).Text = Borland.Vcl.SysUtils.Unit.EmptyStr;
                        Grid.FixedRows = 1;
                        Grid.Row = Grid.RowCount - 1;
                        Grid.Col = 0;
                        // -1 marks the grid as no longer sorted by any column, since the new row
                        // sits at the end.
                        FSortedColumn = -1;
                    }
                    finally {
                        Borland.Vcl.Windows.Unit.LockWindowUpdate(0);
                    }
                    Grid.Repaint();
                }
                else {
                    Borland.Vcl.Grids.TStringGrid Grid = Grid1;
                    Borland.Vcl.Windows.Unit.LockWindowUpdate(Grid.Handle);
                    try {
                        string AName;
                        if (FFilter != 0) {
                            ApplyFilter(0);
                        }
                        Grid.RowCount = Grid.RowCount + 1;
                        Grid.set_Cells(0, Grid.RowCount - 1, " ");
                        if ((FFilter != 0)) {
                            ApplyFilter(FFilter);
                        }
                        Grid.get_Rows(Grid.RowCount - 1).Text = Borland.Vcl.SysUtils.Unit.EmptyStr;
                        Grid.FixedRows = 1;
                        Grid.Col = 1;
                        FSortedColumn = -1;
                        AName = "";
                        // Builds a dotted path from the selected tree node up to the root: nodes
                        // Form1 > Button1 > Caption give "Caption", then "Button1.Caption", then
                        // "Form1.Button1.Caption".
                        Borland.Vcl.ComCtrls.TTreeNode Node = tvExtended.Selected;
                        if (Node != null) {
                            do {
                                if ((System.String.Compare(AName, "") != 0)) {
                                    AName = ("." + AName);
                                }
                                AName = (Node.Text + AName);
                                Node = Node.Parent;
                            }
                            while (!(Node == null));
                        }
                        Grid.set_Cells(0, Grid.RowCount - 1, AName);
                        // A new extended item is registered under that path, with its type and
                        // source value read from FSourceLang.
                        raltaLia.TsiExtendedItem Item = FComp.ExtendedTranslations.Add();
                        Item.Identifier = AName;
                        Item.PropertyType = FSourceLang.GetPropTypeByPath(Item.Identifier);
                        // Values keeps one slot per language, each followed by LangDelim; with
                        // delimiter ';', value "OK" and 3 languages the loop gives "OK;" then
                        // "OK;;;".
                        Item.Values = (FSourceLang.GetPropValueByPath(Item.Identifier) + ((char)(FSourceLang.LangDelim)));
                        // The grid column index equals the active language number, so the source
                        // value is also shown in that column.
                        Grid.set_Cells(FSourceLang.ActiveLanguage, Grid.RowCount - 1, FSourceLang.GetPropValueByPath(Item.Identifier));
                        for (int I = 2; I <= FSourceLang.NumOfLanguages; I++) {
                            Item.Values = (Item.Values + ((char)(FSourceLang.LangDelim)));
                        }
                        // The property type is stored as the row's object in column 0.
                        Grid.set_Objects(0, Grid.RowCount - 1, ((object)(Item.PropertyType)));
                        // Freeing the tree node moves the property from the tree into the grid;
                        // the extended delete branch of sbDelClick adds it back with AddChild.
                        tvExtended.Selected.Free();
                        // A hidden grid is rebuilt from FComp; a visible one only widens column 0
                        // to fit the path text plus 8 pixels.
                        if (!(Grid1.Visible)) {
                            BuildGrid(FCurrentProperty, true);
                        }
                        else {
                            if ((Grid.get_ColWidths(0) < (Grid.Canvas.TextWidth(AName) + 8))) {
                                Grid.set_ColWidths(0, (Grid.Canvas.TextWidth(AName) + 8));
                            }
                        }
                        CallDummyOnSelectCell();
                        CheckActions();
                        WasChanged = true;
                    }
                    finally {
                        Borland.Vcl.Windows.Unit.LockWindowUpdate(0);
                    }
                    Grid.Repaint();
                }
            }
        }
        
        public void sbDelClick(System.Object Sender) {
            if (acRemoveRow.Enabled) {
                int ACol;
                int Row;
                if (!(tvExtended.Visible)) {
                    Borland.Vcl.Grids.TStringGrid Grid = Grid1;
                    // Row 0 is the fixed header, so nothing is deleted while it is current.
                    if ((Grid.Row != 0)) {
                        if ((Borland.Vcl.Dialogs.Unit.MessageDlg(Borland.Vcl.SysUtils.Unit.Format(this.siLangRT1.GetTextOrDefault("STR_48"), new object[] {
                                            Grid.get_Cells(0, Grid.Row)}), Borland.Vcl.Dialogs.TMsgDlgType.mtWarning, YesNoButtons, 0) == Borland.Vcl.Controls.Unit.mrYes)) {
                            Borland.Vcl.Windows.Unit.LockWindowUpdate(Grid.Handle);
                            try {
                                if (FFilter != 0) {
                                    ApplyFilter(0);
                                }
                                // With one data row left (RowCount 2), the row is cleared instead
                                // of removed, keeping a row under the header; the return still
                                // runs the finally that unlocks redraw.
                                if (((Grid.Row == 1) 
                                            && (Grid.RowCount == 2))) {
                                    Grid.get_Rows(1).Clear();
                                    WasChanged = true;
                                    return;
                                }
                                // Deletes by shifting every column up one row from the current
                                // row: with RowCount 5 and Row 2, rows 3 and 4 move to 2 and 3,
                                // row 4 is cleared and RowCount becomes 4.
                                for (ACol = 0; ACol <= Grid.ColCount - 1; ACol++) {
                                    for (Row = Grid.Row; Row <= Grid.RowCount - 2; Row++) {
                                        Grid.set_Cells(ACol, Row, Grid.get_Cells(ACol, (Row + 1)));
                                    }
                                }
                                Grid.get_Rows(Grid.RowCount - 1).Clear();
                                --Grid.RowCount;
                                AdjustRows();
                                WasChanged = true;
                                if (FFilter != 0) {
                                    ApplyFilter(FFilter);
                                }
                            }
                            finally {
                                Borland.Vcl.Windows.Unit.LockWindowUpdate(0);
                            }
                        }
                    }
                }
                else {
                    Borland.Vcl.Grids.TStringGrid Grid = Grid1;
                    if ((Grid.Row != 0)) {
                        // Only a call from the remove-row action asks for confirmation, so
                        // sbClearClick, which passes its own Sender, deletes rows without
                        // prompting for each.
                        if (object.Equals(Sender, acRemoveRow)) {
                            if ((Borland.Vcl.Dialogs.Unit.MessageDlg(Borland.Vcl.SysUtils.Unit.Format(this.siLangRT1.GetTextOrDefault("STR_48"), new object[] {
                                                Grid.get_Cells(0, Grid.Row)}), Borland.Vcl.Dialogs.TMsgDlgType.mtWarning, YesNoButtons, 0) != Borland.Vcl.Controls.Unit.mrYes)) {
                                return;
                            }
                        }
                        Borland.Vcl.Windows.Unit.LockWindowUpdate(Grid.Handle);
                        try {
                            if (FFilter != 0) {
                                ApplyFilter(0);
                            }
                            // The extended item named in column 0 is freed when one exists.
                            raltaLia.TsiExtendedItem It = FComp.ExtendedTranslations.Find(Grid.get_Cells(0, Grid.Row));
                            if ((It != null)) {
                                It.Free();
                            }
                            // The property goes back into tvExtended under the parent node
                            // matching its path and the children are re-sorted; with no parent
                            // found it is not re-added.
                            Borland.Vcl.ComCtrls.TTreeNode PNode = FindParentNode(Grid.get_Cells(0, Grid.Row), null);
                            if ((PNode != null)) {
                                tvExtended.Items.AddChild(PNode, GetPropertyName(Grid.get_Cells(0, Grid.Row)));
                                PNode.AlphaSort(false);
                            }
                            if (((Grid.Row == 1) 
                                        && (Grid.RowCount == 2))) {
                                Grid.get_Rows(1).Clear();
                                WasChanged = true;
                                // When the last row was cleared, the component is updated and the
                                // grid rebuilt.
                                UpdateProperty(FCurrentProperty, true);
                                BuildGrid(FCurrentProperty, true);
                                return;
                            }
                            for (ACol = 0; ACol <= Grid.ColCount - 1; ACol++) {
                                for (Row = Grid.Row; Row <= Grid.RowCount - 2; Row++) {
                                    Grid.set_Cells(ACol, Row, Grid.get_Cells(ACol, (Row + 1)));
                                }
                            }
                            Grid.get_Rows(Grid.RowCount - 1).Clear();
                            --Grid.RowCount;
                            AdjustRows();
                            WasChanged = true;
                            if (FFilter != 0) {
                                ApplyFilter(FFilter);
                            }
                        }
                        finally {
                            Borland.Vcl.Windows.Unit.LockWindowUpdate(0);
                        }
                    }
                }
            }
        }
        
        public void sbClearClick(System.Object Sender) {
            // Clears all translations of the current view after a single confirmation.
            if ((Borland.Vcl.Dialogs.Unit.MessageDlg(this.siLangRT1.GetTextOrDefault("STR_49"), Borland.Vcl.Dialogs.TMsgDlgType.mtWarning, YesNoButtons, 0) == Borland.Vcl.Controls.Unit.mrYes)) {
                WasChanged = true;
                ApplyFilter(0);
                if (!(tvExtended.Visible)) {
                    // In the plain view every data row is cleared and the grid shrinks to the
                    // header plus one empty row.
                    for (int I = 1; I <= Grid1.RowCount - 1; I++) {
                        Grid1.get_Rows(I).Clear();
                    }
                    Grid1.RowCount = 2;
                }
                else {
                    // In the extended view row 1 is deleted repeatedly through sbDelClick, so each
                    // item is freed and its node returned to the tree; the one-row case leaves row
                    // 1 cleared, which ends the loop.
                    while (((Grid1.get_Cells(0, 1) ?? "") != Borland.Vcl.SysUtils.Unit.EmptyStr)) {
                        Grid1.Row = 1;
                        sbDelClick(Sender);
                    }
                }
                UpdateProperty(FCurrentProperty, tvExtended.Visible);
                BuildGrid(FCurrentProperty, tvExtended.Visible);
                CallDummyOnSelectCell();
                CheckActions();
            }
        }
        
        public void sbDictManClick(System.Object Sender) {
        }
        
        public void sbDictAddClick(System.Object Sender) {
        }
        
        public void sbDictAddAllClick(System.Object Sender) {
        }
        
        public void sbDictFindClick(System.Object Sender) {
        }
        
        public void sbDictSuggestClick(System.Object Sender) {
        }
        
        public void sbDictAutoClick(System.Object Sender) {
        }
        
        public void TreeViewChanging(System.Object Sender, Borland.Vcl.ComCtrls.TTreeNode Node, ref bool AllowChange) {
            // Nodes with StateIndex -1 carry no property type and need no check before the
            // selection moves.
            if (((TreeView.Selected != null) 
                        && (TreeView.Selected.StateIndex > -1))) {
                raltaLia.TStringsType TheType = ((raltaLia.TStringsType)(TreeView.Selected.StateIndex));
                if ((TheType == raltaLia.TStringsType.stStrings)) {
                    // For stStrings, CheckStringIDs decides whether the selection may leave the
                    // node; a false result keeps it there and skips the update.
                    AllowChange = CheckStringIDs();
                }
                if (AllowChange) {
                    // The property of the node being left is written back with UpdateProperty in
                    // the plain view.
                    UpdateProperty(TheType, false);
                }
            }
        }
        
        /// <summary>
        /// Clears the combo box that opened popInplace, sets no item selected, and runs
        /// InplaceComboChange on it directly.
        /// </summary>
        public void Clearfield1Click(System.Object Sender) {
            ((popInplace.PopupComponent as Borland.Vcl.StdCtrls.TComboBox)).Text = Borland.Vcl.SysUtils.Unit.EmptyStr;
            ((popInplace.PopupComponent as Borland.Vcl.StdCtrls.TComboBox)).ItemIndex = -1;
            InplaceComboChange((popInplace.PopupComponent as Borland.Vcl.StdCtrls.TComboBox));
        }
        
        public void pmiExcludeClick(System.Object Sender) {
            // The exclusion dialog is created once with this form as owner and reused afterwards.
            if ((ExclActionForm == null)) {
                ExclActionForm = new TExclActionForm(this);
            }
            int MaxAction;
            // MaxAction is 2 for stOtherStrings and 0 otherwise, and is passed to the dialog
            // together with the names set by popGridPopup.
            if ((FCurrentProperty == raltaLia.TStringsType.stOtherStrings)) {
                MaxAction = 2;
            }
            else {
                MaxAction = 0;
            }
            Borland.Vcl.Windows.Unit.LockWindowUpdate(Grid1.Handle);
            try {
                UpdateProperty(FCurrentProperty, tvExtended.Visible);
                // eaOnlyProperty adds "Comp.Prop" to SmartExcludeProps, eaNotTranslate adds the
                // component to DoNotTranslate and eaAll adds the property to ExcludedProperties;
                // in the extended view the lists are left as they are and only the Check call
                // runs.
                switch (ExclActionForm.Dialog(FCompName, FPropName, MaxAction)) {
                    case TExclActionResult.eaOnlyProperty: 
                        if (!(tvExtended.Visible)) {
                            FComp.SmartExcludeProps.Add(string.Concat(FCompName, ".", FPropName));
                        }
                        CheckSmartExcludes(FCompName, FPropName);
                        break;
                    case TExclActionResult.eaNotTranslate: 
                        if (!(tvExtended.Visible)) {
                            FComp.DoNotTranslate.Add(FCompName);
                        }
                        CheckDontTranslate(FCompName);
                        break;
                    case TExclActionResult.eaAll: 
                        if (!(tvExtended.Visible)) {
                            FComp.ExcludedProperties.Add(FPropName);
                        }
                        CheckExcludedProps();
                        break;
                    // Any other result returns without rebuilding or setting WasChanged; the
                    // finally still unlocks redraw.
                    default: 
                        return;
                }
                if (tvExtended.Visible) {
                    BuildExtendedTree(FSourceLang);
                }
                BuildGrid(FCurrentProperty, tvExtended.Visible);
                WasChanged = true;
                if (FFilter != 0) {
                    ApplyFilter(FFilter);
                }
                CallDummyOnSelectCell();
            }
            finally {
                Borland.Vcl.Windows.Unit.LockWindowUpdate(0);
            }
        }
        
        public void popGridPopup(System.Object Sender) {
            int ACol = default(int);
            int Row = default(int);
            int DotPos;
            Borland.Vcl.Types.TPoint P;
            // Finds the cell under the mouse cursor by converting its screen position to grid
            // coordinates.
            Borland.Vcl.Windows.Unit.GetCursorPos(out P);
            P = Grid1.ScreenToClient(P);
            Grid1.MouseToCell(P.X, P.Y, ref ACol, ref Row);
            // Cut, Copy and Delete are enabled only over a non-fixed cell; Paste also needs
            // clipboard format 1 to be present.
            pmiCut.Enabled = ((Row > (Grid1.FixedRows - 1)) 
                        && (ACol > (Grid1.FixedCols - 1)));
            pmiCopy.Enabled = pmiCut.Enabled;
            pmiPaste.Enabled = (pmiCut.Enabled 
                        && Borland.Vcl.Clipbrd.Unit.Clipboard().HasFormat(((System.UInt16)(1))));
            pmiDelete.Enabled = pmiCut.Enabled;
            // Undo is offered only while the in-place editor is active and answers the Perform
            // call with a non-zero result.
            pmiUndo.Enabled = (Grid1.EditorMode 
                        && ((Grid1 as THackGrid).InplaceEditor.Perform(198, 0, 0) != 0));
            if (pmiCut.Enabled) {
                // The clicked cell becomes current, so the menu commands act on it.
                Grid1.Row = Row;
                Grid1.Col = ACol;
            }
            // Exclusion is offered only when Flags lacks sfRunTime.
            if (((Flags & TShowFlags.sfRunTime) == 0)) {
                pmiExclude.Enabled = (Row > 0);
                if (tvExtended.Visible) {
                    pmiExclude.Caption = this.siLangRT1.GetTextOrDefault("IDS_42");
                }
                else {
                    pmiExclude.Caption = this.siLangRT1.GetTextOrDefault("IDS_43");
                }
                if ((Row > 0)) {
                    string S = Grid1.get_Cells(0, Row);
                    if ((FCurrentProperty != raltaLia.TStringsType.stCollections)) {
                        // Column 0 is split at the first dot: "Button1.Caption" gives DotPos 8,
                        // component "Button1" and property "Caption", since copy stops at the end
                        // of the string.
                        DotPos = Borland.Delphi.System.Unit.Pos(".", S);
                        if ((DotPos != 0)) {
                            FCompName = Borland.Delphi.System.Unit.copy(S, 1, (DotPos - 1));
                            FPropName = Borland.Delphi.System.Unit.copy(S, (DotPos + 1), (S.Length - DotPos) + 1);
                        }
                        else {
                            FCompName = S;
                            // With no dot, the whole cell is the component and the property is the
                            // enum name without its first two characters and its last one:
                            // "stStrings" becomes copy(S, 3, 6), "String".
                            S = Borland.Vcl.TypInfo.Unit.GetEnumName(typeof(raltaLia.TStringsType), ((int)(FCurrentProperty)));
                            FPropName = Borland.Delphi.System.Unit.copy(S, 3, (S.Length - 3));
                        }
                    }
                    else {
                        // Collection rows take the component before the first dot and the property
                        // between that dot and "[": "ListBox1.Items[0].Caption" gives "ListBox1"
                        // and "Items"; with no "[" the property is empty.
                        DotPos = Borland.Delphi.System.Unit.Pos(".", S);
                        FCompName = Borland.Delphi.System.Unit.copy(S, 1, (DotPos - 1));
                        Borland.Delphi.System.Unit.delete(ref S, 1, DotPos);
                        DotPos = Borland.Delphi.System.Unit.Pos("[", S);
                        FPropName = Borland.Delphi.System.Unit.copy(S, 1, (DotPos - 1));
                    }
                    // Enabled when both names are non-blank and the type is either below
                    // stCollections, or at or after stRecords and neither stLocales nor
                    // stListView_TreeView_Items.
                    pmiExclude.Enabled = ((System.String.Compare(Borland.Vcl.SysUtils.Unit.Trim(FCompName), Borland.Vcl.SysUtils.Unit.EmptyStr) != 0) 
                                && (System.String.Compare(Borland.Vcl.SysUtils.Unit.Trim(FPropName), Borland.Vcl.SysUtils.Unit.EmptyStr) != 0) 
                                && ((((byte)(FCurrentProperty)) < ((byte)(raltaLia.TStringsType.stCollections))) 
                                || (((byte)(FCurrentProperty)) >= ((byte)(raltaLia.TStringsType.stRecords))) 
                                && (FCurrentProperty != raltaLia.TStringsType.stLocales) 
                                && (FCurrentProperty != raltaLia.TStringsType.stListView_TreeView_Items)));
                }
            }
        }
        
        public void miExcludeBlanksClick(System.Object Sender) {
            // Works only in the plain view and after confirmation.
            if (!(tvExtended.Visible) 
                        && (Borland.Vcl.Dialogs.Unit.MessageDlg(this.siLangRT1.GetTextOrDefault("STR_56"), Borland.Vcl.Dialogs.TMsgDlgType.mtWarning, YesNoButtons, 0) == Borland.Vcl.Controls.Unit.mrYes)) {
                int ACol;
                int Row;
                Borland.Vcl.Grids.TStringGrid Grid = Grid1;
                Borland.Vcl.Windows.Unit.LockWindowUpdate(Grid.Handle);
                try {
                    UpdateProperty(FCurrentProperty, tvExtended.Visible);
                    // Rows are scanned bottom-up; a row counts as blank when every translation
                    // column 1 to ColCount-1 trims to empty, whatever column 0 holds.
                    for (Row = Grid.RowCount - 1; Row >= 1; Row--) {
                        bool Del = true;
                        for (ACol = 1; ACol <= Grid.ColCount - 1; ACol++) {
                            if ((System.String.Compare(Borland.Vcl.SysUtils.Unit.Trim(Grid.get_Cells(ACol, Row)), Borland.Vcl.SysUtils.Unit.EmptyStr) != 0)) {
                                Del = false;
                                break;
                            }
                        }
                        if (Del) {
                            if ((FCurrentProperty == raltaLia.TStringsType.stOtherStrings)) {
                                // stOtherStrings rows already hold "Comp.Prop", which is added as
                                // is and split at the first dot for CheckSmartExcludes; copy with
                                // 65535 takes the rest of the text.
                                FComp.SmartExcludeProps.Add(Grid.get_Cells(0, Row));
                                int P = Borland.Vcl.SysUtils.Unit.AnsiPos(".", Grid.get_Cells(0, Row));
                                if ((P > 0)) {
                                    string CName = Borland.Delphi.System.Unit.copy(Grid.get_Cells(0, Row), 1, (P - 1));
                                    string AProp = Borland.Delphi.System.Unit.copy(Grid.get_Cells(0, Row), (P + 1), 65535);
                                    CheckSmartExcludes(CName, AProp);
                                }
                            }
                            else {
                                // For other types column 0 is the component, and the property is
                                // the IniNames entry minus its last character, e.g. an entry
                                // "Abcs" gives "Abc".
                                string AProp = raltaLia.Unit.IniNames[((byte)(FCurrentProperty))];
                                AProp = AProp.Substring(0, AProp.Length - 1);
                                FComp.SmartExcludeProps.Add(string.Concat(Grid.get_Cells(0, Row), ".", AProp));
                                CheckSmartExcludes(Grid.get_Cells(0, Row), AProp);
                            }
                            WasChanged = true;
                        }
                    }
                    // The grid itself is left unchanged inside the loop; it is rebuilt afterwards,
                    // and the filter is reapplied if one is active.
                    BuildGrid(FCurrentProperty, false);
                    if (FFilter != 0) {
                        ApplyFilter(FFilter);
                    }
                }
                finally {
                    Borland.Vcl.Windows.Unit.LockWindowUpdate(0);
                }
            }
        }
        
        public void ApplyFilterExecute(System.Object Sender) {
            // The menu item's Tag is the filter number, where 0 means no filter; choosing the
            // active filter again does nothing.
            int AFilter = System.Convert.ToInt32((Sender as Borland.Vcl.Menus.TMenuItem).Tag);
            if ((AFilter != FFilter)) {
                try {
                    Borland.Vcl.Windows.Unit.LockWindowUpdate(Grid1.Handle);
                    // The old filter is undone before the new one is applied, so filters do not
                    // stack; the chosen menu item is then checked.
                    if ((FFilter != 0)) {
                        ApplyFilter(0);
                    }
                    FFilter = AFilter;
                    ApplyFilter(FFilter);
                    (Sender as Borland.Vcl.Menus.TMenuItem).Checked = true;
                }
                finally {
                    Borland.Vcl.Windows.Unit.LockWindowUpdate(0);
                }
            }
        }
    }
}
