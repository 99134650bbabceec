/*
 * Event handlers for a grid-based translation editor form. Row 0 of Grid1 holds language names,
 * column 0 holds string IDs and column 1 holds the base text. Handlers that edit cells set
 * WasChanged, and several of them repaint the grid or resize the row. Action Update handlers
 * enable or relabel actions from the Flags bits and from whether TreeView or tvExtended is
 * showing. UpdateProperty is called before statistics, tab switches and SetProperties so that
 * pending grid edits reach FComp first. RestoreSettings, SaveSettings and SaveHistory keep layout,
 * options and per-owner grid position under the current user's registry hive.
 */
using System;
using Borland.Vcl.ActnList;
using Borland.Vcl.Classes;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Controls;
using Borland.Vcl.Dialogs;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
using Borland.Vcl.Registry;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Types;
using raltaLia;
using SysUtils = Borland.Vcl.SysUtils;
using Graphics = Borland.Vcl.Graphics;
using Forms = Borland.Vcl.Forms;
using Dialogs = Borland.Vcl.Dialogs;

namespace siTransEditor {
    /// <summary>
    /// Form for editing translation strings
    /// </summary>
    public partial class TsiTransEditFrm : TForm {

        public void UndoExecute(object Sender) {
            // Runs only while the in-place editor is active; the undo message goes to that editor
            // control, reached by casting Grid1 to THackGrid.
            if (Grid1.EditorMode) ((object)Grid1 as THackGrid).InplaceEditor.Perform(0x0304, 0, 0); // WM_UNDO
        }

        public void miFindClick(object Sender) {
            // Shows the find dialog; the search itself runs in fdOnGridFind with the dialog's text
            // and options.
            fdOnGrid.Execute();
        }

        /// <summary>
        /// Options are tested as bits: with Options = 33, 33 &amp; 1 = 1 and 33 &amp; 32 = 32, so
        /// DoFind gets down = true and matchCase = true.
        /// </summary>
        public void fdOnGridFind(object Sender) {
            // bit 0 = frDown, bit 5 = frMatchCase
            DoFind(fdOnGrid.FindText, ((int)fdOnGrid.Options & 1) != 0, ((int)fdOnGrid.Options & 32) != 0);
        }

        public void miFontClick(object Sender) {
            // The grid is repainted only when the fonts dialog returns OK.
            if (_deffonts.Unit.DefFontsDlg(_deffonts.Unit.DefFontsList) == TModalResult.mrOk) Grid1.Repaint();
        }

        public void miLanguagesClick(object Sender) {
            TStringList Languages = new TStringList();
            try {
                Languages.Assign(Grid1.get_Rows(0));
                Languages.Delete(0);
                // Any result other than 1 (mrOk) leaves both the grid and FComp untouched.
                if (_langnames.Unit.ChangeLanguagesDlg(Languages) != 1) return; // mrOk
                for (Int32 I = 0, LastIdx = Languages.Count - 1; I <= LastIdx; I++) {
                    Grid1.set_Cells(I + 1, 0, Languages.get_Strings(I));
                }
                // FComp.LangNames is rebuilt from the updated header row, again without its first
                // entry, so the component and the grid keep the same order.
                FComp.LangNames.Assign(Grid1.get_Rows(0));
                FComp.LangNames.Delete(0);
                Grid1.Repaint();
                WasChanged = true;
            } finally { Languages.Free(); }
        }

        public void miMultilineClick(object Sender) {
            TMemoReturnText ReturnText;
            // Locale lists come back from the editor as comma text; every other property type
            // comes back as plain text.
            if (FCurrentProperty == TStringsType.stLocales) ReturnText = TMemoReturnText.mrtCommaText;
            else ReturnText = TMemoReturnText.mrtText;
            String Text = Grid1.get_Cells(Grid1.Col, Grid1.Row);
            String FontName = null;
            Byte FontCharset = 0;
            // The cell's font name and charset are looked up so the multiline editor shows the
            // text in that cell's font.
            GetFontSettings(Grid1.Col, Grid1.Row, ref FontName, ref FontCharset);
            // The row ID in column 0 is passed as the editor title. Text is both input and output;
            // the cell, WasChanged and the row height change only when the editor returns true.
            if (ShowMultilineEditor(Text, Grid1.get_Cells(0, Grid1.Row), ReturnText, FontName, FontCharset, ref Text)) {
                Grid1.set_Cells(Grid1.Col, Grid1.Row, Text);
                WasChanged = true;
                // New multiline text can need a taller row.
                AdjustRowHeight(Grid1.Row);
            }
        }

        public void miCloseClick(object Sender) {
            Close();
        }

        public void miHelpTopicsClick(object Sender) {
            // At design time help is shown through DisplayHelpTopic with the form's window handle;
            // otherwise it goes through the Application help system.
            if ((Flags & TShowFlags.sfDesignTime) != 0) raltaLia.Unit.DisplayHelpTopic(Handle, HelpContext);
            else Forms.Unit.Application.HelpContext(HelpContext);
        }

        public void VSplitterMoved(object Sender) {
            // After the splitter moves, the shared pCombos box is laid out again. Without it, and
            // only in the extended view, the grid's first owned component is laid out if it is a
            // TComboBox.
            if (Unit.pCombos != null) SetupCombos(Unit.pCombos);
            else if (tvExtended.Visible && TComponentHelper.get_ComponentCount(Grid1) > 0 && TComponentHelper.get_Components(Grid1, 0) is TComboBox)
                SetupCombos(TComponentHelper.get_Components(Grid1, 0) as TComboBox);
        }

        public void TreeViewCollapsing(object Sender, TTreeNode Node, ref bool AllowCollapse) {
            // Collapse is always refused, so nodes stay expanded once shown.
            AllowCollapse = false;
        }

        public void popInplacePopup(object Sender) {
            // Propagate is enabled only on row 1, which is the row that gets copied downward.
            Propagate1.Enabled = Grid1.Row == 1;
        }

        public void Propagate1Click(object Sender) {
            // Only font and charset lists can be propagated; for other property types the command
            // does nothing.
            if (FCurrentProperty == TStringsType.stFonts || FCurrentProperty == TStringsType.stCharSets) {
                String PropName;
                if (FCurrentProperty == TStringsType.stFonts) PropName = "Font Name";
                else PropName = "Charset";
                // The property label is formatted into STR_57, and only a Yes answer goes on.
                if (Dialogs.Unit.MessageDlg(SysUtils.Unit.Format(siLangRT1.GetTextOrDefault("STR_57"), new object[] { PropName }),
                        TMsgDlgType.mtWarning, TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0) == Borland.Vcl.Controls.Unit.mrYes) {
                    // Row 1's value in the current column is copied to every row from 2 to the
                    // last; with RowCount 5, rows 2, 3 and 4 are overwritten.
                    for (Int32 I = 2, LastIdx = Grid1.RowCount - 1; I <= LastIdx; I++) {
                        Grid1.set_Cells(Grid1.Col, I, Grid1.get_Cells(Grid1.Col, 1));
                    }
                    WasChanged = true;
                }
            }
        }

        public void miCheckFmtStrClick(object Sender) {
            // Only string lists are checked: each translation column from 2 on is compared with
            // the column 1 base text through siMatchFmtStrings.
            if (FCurrentProperty == TStringsType.stStrings) {
                Boolean Matched = true;
                Boolean HasMismatches = false;
                try {
                    // Hourglass cursor during the scan; the finally block restores the default
                    // cursor on early return or exception too.
                    Forms.Unit.Screen.Cursor = (TCursor)(-11); // crHourGlass
                    for (Int32 Row = 1, LastRow = Grid1.RowCount - 1; Row <= LastRow; Row++) {
                        String BaseText = Grid1.get_Cells(1, Row);
                        for (Int32 Col = 2, LastCol = Grid1.ColCount - 1; Col <= LastCol; Col++) {
                            // Matched accumulates with &&, so one mismatching column marks the
                            // whole row, and once it is false, later calls in that row are skipped
                            // by short-circuit.
                            Matched = Matched && raltaLia.Unit.siMatchFmtStrings(BaseText, Grid1.get_Cells(Col, Row));
                        }
                        if (!Matched) {
                            // The message joins two localized texts around a quoted placeholder;
                            // Format gets the row ID and the base text as its arguments.
                            String Msg = siLangRT1.GetTextOrDefault("STR_68") + "\r\n\r\n" + "\"%s\"" + "\r\n\r\n" + siLangRT1.GetTextOrDefault("STR_70");
                            // Any answer other than Ignore selects the offending row, scrolls it
                            // to the top and ends the check without the summary message.
                            if (siLangRT1.MessageDlg(SysUtils.Unit.Format(Msg, new object[] { Grid1.get_Cells(0, Row), BaseText }),
                                    TMsgDlgType.mtWarning, TMsgDlgButtons.mbAbort | TMsgDlgButtons.mbIgnore, 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel) != Borland.Vcl.Controls.Unit.mrIgnore) {
                                Grid1.Row = Row;
                                Grid1.TopRow = Row;
                                return;
                            }
                            // With Ignore, Matched is reset for the next row and HasMismatches
                            // records the event, which picks the warning summary at the end.
                            Matched = true;
                            HasMismatches = true;
                        }
                    }
                    if (HasMismatches)
                        siLangRT1.MessageDlg(siLangRT1.GetTextOrDefault("STR_71"), TMsgDlgType.mtWarning, TMsgDlgButtons.mbOK, 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel);
                    else
                        siLangRT1.MessageDlg(siLangRT1.GetTextOrDefault("STR_72"), TMsgDlgType.mtInformation, TMsgDlgButtons.mbOK, 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel);
                } finally {
                    Forms.Unit.Screen.Cursor = TCursor.crDefault;
                }
            }
        }

        public void Highlightduplicates1Click(object Sender) {
            // The menu check mark is flipped first and the property takes its new state.
            Highlightduplicates1.Checked = !Highlightduplicates1.Checked;
            HighlightDuplicates = Highlightduplicates1.Checked;
        }

        public void Autousedefaultfonts1Click(object Sender) {
            // Same toggle pattern as duplicate highlighting, for automatic default fonts.
            Autousedefaultfonts1.Checked = !Autousedefaultfonts1.Checked;
            AutoUseDefFonts = Autousedefaultfonts1.Checked;
        }

        public void Statistics1Click(object Sender) {
            // Grid edits are flushed into FComp before statistics are computed from it.
            UpdateProperty(FCurrentProperty, tvExtended.Visible);
            _statistics.Unit.DisplayStatistics(FComp, CompOwnerName);
        }

        public void FormShow(object Sender) {
            // Any exception from focusing or the dummy selection is discarded, so showing the form
            // carries on.
            try {
                if (Grid1.CanFocus()) Grid1.SetFocus();
                CallDummyOnSelectCell();
            } catch (Exception) {
            }
        }

        public void TreeViewCustomDrawItem(TCustomTreeView Sender, TTreeNode Node, TCustomDrawState State, ref bool DefaultDraw) {
            // The style is set for every item: empty by default, bold only for top-level nodes
            // with no parent.
            Sender.Canvas.Font.Style = (TFontStyles)0; // []
            if (Node != null && Node.Parent == null) Sender.Canvas.Font.Style = TFontStyles.fsBold;
        }

        public void ShowSource1Click(object Sender) {
            if (Unit.NavigateToSource != null) {
                // The trimmed ID from column 0 is used; an empty ID does nothing.
                StringIdToShow = SysUtils.Unit.Trim(Grid1.get_Cells(0, Grid1.Row));
                if (!String.IsNullOrEmpty(StringIdToShow)) {
                    // A false result from the callback shows error IDS_45; a true result closes
                    // the form.
                    if (!Unit.NavigateToSource.Invoke(StringIdToShow, false))
                        siLangRT1.MessageDlg(siLangRT1.GetTextOrDefault("IDS_45"), TMsgDlgType.mtError, TMsgDlgButtons.mbOK, 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel);
                    else
                        Close();
                }
            }
        }

        public void tabsTranslationsChange(object Sender) {
            // The shared combo is hidden and cell editing ended before the grid is rebuilt for the
            // other view.
            if (Unit.pCombos != null) Unit.pCombos.Hide();
            if (Grid1.EditorMode) Grid1.EditorMode = false;
            // Tab 0 is the tree view. UpdateProperty's second argument is true here because the
            // extended view is being left, matching the tvExtended.Visible calls elsewhere.
            if (tabsTranslations.TabIndex == 0) {
                UpdateProperty(FCurrentProperty, true);
                TreeView.Visible = true;
                tvExtended.Visible = false;
                // The tree's change handler is called directly to load the grid for the current
                // selection.
                TreeViewChange(TreeView, TreeView.Selected);
            } else {
                UpdateProperty(FCurrentProperty, false);
                tvExtended.Visible = true;
                TreeView.Visible = false;
                BuildGrid(FCurrentProperty, true);
                // The status bar is refreshed here only when FFilter is 0.
                if (FFilter == 0) UpdateStatusBar();
                Caption = SysUtils.Unit.Format(siLangRT1.GetTextOrDefault("STR_1"), new object[] { siLangRT1.GetTextOrDefault("IDS_0") });
                CallDummyOnSelectCell();
            }
            // Action states are rechecked after either branch.
            CheckActions();
        }

        /// <summary>
        /// Enabled unless the sfDisableLoad bit is set in Flags.
        /// </summary>
        public void acGeneralLoadUpdate(object Sender) {
            (Sender as TAction).Enabled = (Flags & TShowFlags.sfDisableLoad) == 0;
        }

        public void acGeneralSaveUpdate(object Sender) {
            (Sender as TAction).Enabled = (Flags & TShowFlags.sfDisableSave) == 0;
        }

        /// <summary>
        /// The caption depends on which view is showing, since adding a row means different things
        /// in each.
        /// </summary>
        public void acAddRowUpdate(object Sender) {
            if (tvExtended.Visible) (Sender as TAction).Caption = siLangRT1.GetTextOrDefault("IDS_47");
            else (Sender as TAction).Caption = siLangRT1.GetTextOrDefault("IDS_48");
        }

        public void acRemoveRowUpdate(object Sender) {
            if (tvExtended.Visible) (Sender as TAction).Caption = siLangRT1.GetTextOrDefault("IDS_49");
            else (Sender as TAction).Caption = siLangRT1.GetTextOrDefault("IDS_50");
        }

        /// <summary>
        /// Find Next needs the extended view and a non-empty previous search term.
        /// </summary>
        public void acExtendedFindNextUpdate(object Sender) {
            (Sender as TAction).Enabled = tvExtended.Visible && !String.IsNullOrEmpty(FSearchedExtended);
        }

        public void acExtendedFindByNameExecute(object Sender) {
            // The old term is kept because InputQuery writes straight into FSearchedExtended.
            String PrevSearched = FSearchedExtended;
            if (siLangRT1.InputQuery(siLangRT1.GetTextOrDefault("IDS_51"), siLangRT1.GetTextOrDefault("IDS_52"), ref FSearchedExtended, '\0')) {
                // An empty accepted answer restores the previous term and skips the search.
                if (String.IsNullOrEmpty(FSearchedExtended)) FSearchedExtended = PrevSearched;
                else {
                    // With nothing selected, the first node is selected and focused before
                    // FindExtendedByString runs.
                    if (tvExtended.Selected == null && tvExtended.Items.Count > 0) {
                        tvExtended.Selected = tvExtended.Items[0];
                        tvExtended.SetFocus();
                    }
                    FindExtendedByString(FSearchedExtended);
                }
            }
        }

        public void acExtendedFindNextExecute(object Sender) {
            FindExtendedByString(FSearchedExtended);
        }

        public void acExtendedAddByNameExecute(object Sender) {
            // Same flow as find-by-name, using FAddedExtended and AddExtendedByString.
            String PrevAdded = FAddedExtended;
            if (siLangRT1.InputQuery(siLangRT1.GetTextOrDefault("IDS_23"), siLangRT1.GetTextOrDefault("IDS_24"), ref FAddedExtended, '\0')) {
                if (String.IsNullOrEmpty(FAddedExtended)) FAddedExtended = PrevAdded;
                else {
                    if (tvExtended.Selected == null && tvExtended.Items.Count > 0) {
                        tvExtended.Selected = tvExtended.Items[0];
                        tvExtended.SetFocus();
                    }
                    AddExtendedByString(FAddedExtended);
                }
            }
        }

        public void tvExtendedChange(object Sender, TTreeNode Node) {
            CheckActions();
        }

        public void tvExtendedDblClick(object Sender) {
            // A double-click in the extended tree acts like the add-row command.
            acAddRow.Execute();
        }

        public void acExtendedFindByNameUpdate(object Sender) {
            (Sender as TAction).Enabled = tvExtended.Visible;
        }

        public void btDropDownClick(object Sender) {
            TPoint Pt = new TPoint();
            // The menu opens at the button's bottom-left corner, converted from form client
            // coordinates to the screen.
            Pt.X = btDropDown.Left;
            Pt.Y = btDropDown.Top + btDropDown.Height;
            Pt = ClientToScreen(Pt);
            pmDropDown.Popup(Pt.X, Pt.Y);
        }

        public void EditasColor1Click(object Sender) {
            // The cell is parsed as an integer color, with 0 if it is not a number; the chosen
            // color is written back as decimal text, so "255" preselects 255.
            ColorDialog1.Color = (TColor)SysUtils.Unit.StrToIntDef(Grid1.get_Cells(Grid1.Col, Grid1.Row), 0);
            if (ColorDialog1.Execute()) {
                Grid1.set_Cells(Grid1.Col, Grid1.Row, SysUtils.Unit.IntToStr((int)ColorDialog1.Color));
                WasChanged = true;
            }
        }

        public void CloseSaved1Click(object Sender) {
            // Cell editing is ended and the width tooltip hidden before any close decision.
            Grid1.EditorMode = false;
            _WidthsTooltip.Unit.HideWidthTooltip();
            // Without changes the form simply closes. With changes, string lists must pass
            // CheckStringIDs. OnCloseQuery is then cleared so it does not run, and mrOk ends the
            // modal form.
            if (!WasChanged) Close();
            else {
                Boolean CanClose = true;
                if (FCurrentProperty == TStringsType.stStrings) CanClose = CheckStringIDs();
                if (CanClose) {
                    OnCloseQuery = null;
                    ModalResult = (int)TModalResult.mrOk;
                }
            }
        }

        public void About1Click(object Sender) {
            // The about box is shown only if a handler was assigned.
            if (Unit.ShowAboutBox != null) Unit.ShowAboutBox.Invoke(Sender);
        }

        public void FormResize(object Sender) {
            // Resizing re-runs the dummy cell selection.
            CallDummyOnSelectCell();
        }

        /// <summary>
        /// Enabled only for string lists in the tree view when the current row has a non-empty ID.
        /// </summary>
        public void acStringsFindInSourceUpdate(object Sender) {
            (Sender as TAction).Enabled = FCurrentProperty == TStringsType.stStrings && TreeView.Visible && !String.IsNullOrEmpty(Grid1.get_Cells(0, Grid1.Row));
        }

        internal void UpdateStatusBar() {
            // When HideCounter > 1 the shown and hidden counts are FItemsCount - HideCounter + 1
            // and HideCounter - 1; with 50 items and HideCounter 6 that gives 45 and 5. Otherwise
            // only the total is shown.
            if (HideCounter > 1)
                StatusBar.Panels.get_Items(1).Text = SysUtils.Unit.Format(siLangRT1.GetTextOrDefault("STR_19"), new object[] { FItemsCount - HideCounter + 1, HideCounter - 1 });
            else
                StatusBar.Panels.get_Items(1).Text = SysUtils.Unit.Format(siLangRT1.GetTextOrDefault("STR_25"), new object[] { FItemsCount });
        }

        internal void SetProperties(TsiCustomLang AComp) {
            // Language names, count and delimiter are always copied; the exclusion lists are
            // copied only at design time.
            AComp.LangNames = FComp.LangNames;
            AComp.NumOfLanguages = FComp.NumOfLanguages;
            AComp.LangDelim = FComp.LangDelim;
            if ((Flags & TShowFlags.sfDesignTime) != 0) {
                AComp.DoNotTranslate.Assign(FComp.DoNotTranslate);
                AComp.SmartExcludeProps.Assign(FComp.SmartExcludeProps);
                AComp.ExcludedProperties.Assign(FComp.ExcludedProperties);
            }
            // Pending grid edits are flushed into FComp before anything is copied from it.
            UpdateProperty(FCurrentProperty, tvExtended.Visible);
            TStrings Source, Dest;
            // With sfFull, every list type from stCaptions up to, but not including, value 12 is
            // copied where both sides have a list, plus the extended translations. Otherwise only
            // the current list, or only the extended translations when NeedExtended is set.
            if ((Flags & TShowFlags.sfFull) != 0) {
                for (TStringsType PropType = TStringsType.stCaptions; PropType != (TStringsType)12; PropType++) {
                    Source = FComp.GetPropListByType(PropType);
                    Dest = AComp.GetPropListByType(PropType);
                    if (Source != null && Dest != null) Dest.Assign(Source);
                }
                AComp.ExtendedTranslations.Assign(FComp.ExtendedTranslations);
            } else if (!NeedExtended) {
                Source = FComp.GetPropListByType(FCurrentProperty);
                Dest = AComp.GetPropListByType(FCurrentProperty);
                if (Source != null && Dest != null) Dest.Assign(Source);
            } else AComp.ExtendedTranslations.Assign(FComp.ExtendedTranslations);
            // At run time the string collections are rebuilt; ChangeLanguage then applies the
            // copied data.
            if ((Flags & TShowFlags.sfRunTime) != 0) AComp.UpdateStrCollections();
            AComp.ChangeLanguage();
        }

        /// <summary>
        /// Restore most recently used values
        /// </summary>
        internal void RestoreSettings() {
            try {
				// The outer catch discards any exception; values applied before the failure stay
				// in effect.
				TRegistry Registry = new TRegistry();
				try {
					// The dictionary actions are disabled when this class-root key cannot be
					// opened; they are then hidden in any case.
					Registry.RootKey = 0x80000000u; // HKEY_CLASSES_ROOT
					if (!Registry.OpenKey("dicmngr.TsiLangDicMngr", false)) { // Check if Dictionary Manager was installed
						Dictionary1.Enabled = false; acDictionaryShow.Enabled = false; acDictionaryAddRow.Enabled = false; acDictionaryAddAll.Enabled = false;
						acDictionaryFindTranslation.Enabled = false; acDictionaryAutoTranslate.Enabled = false; acDictionarySuggest.Enabled = false;
					} else
						Registry.CloseKey();
					// Hide dictionary  menu items for now
					Dictionary1.Enabled = false; Dictionary1.Visible = false; acDictionaryShow.Visible = false; acDictionaryAddRow.Visible = false;
					acDictionaryAddAll.Visible = false; acDictionaryFindTranslation.Visible = false; acDictionaryAutoTranslate.Visible = false; acDictionarySuggest.Visible = false;

					// Each value read below falls back to a default when it is missing;
					// BaseLanguage alone keeps its previous value.
					Registry.RootKey = 0x80000001u; // HKEY_CURRENT_USER
					Registry.OpenKey(@"\Software\LanveVel\TsiLang", true);
					if (Registry.ValueExists("Delimiter")) FDefDelim = Registry.ReadString("Delimiter");
					else FDefDelim = "~!@#";
					
					Registry.CloseKey();
					Registry.OpenKey(@"\Software\LanveVel\TsiLang\EditorForm", true);
					if (Registry.ValueExists("HighlightColor")) FHighlightColor = Graphics.Unit.StringToColor(Registry.ReadString("HighlightColor"));
					else FHighlightColor = (TColor)14745599;
                    if (Registry.ValueExists("BaseLanguage")) BaseLanguage = Registry.ReadString("BaseLanguage"); // else keep previous value
					if (Registry.ValueExists("Left")) Left = Registry.ReadInteger("Left");
					else Left = 0;
					if (Registry.ValueExists("Top")) Top = Registry.ReadInteger("Top");
					else Top = 0;
					if (Registry.ValueExists("Width")) Width = Registry.ReadInteger("Width");
					else Width = 640;
					if (Registry.ValueExists("Height")) Height = Registry.ReadInteger("Height");
					else Height = 480;
					// WindowState is stored as an integer and cast through byte to the enum.
					if (Registry.ValueExists("WindowState")) WindowState = (TWindowState)((byte)Registry.ReadInteger("WindowState"));
					else WindowState = TWindowState.wsNormal;
					if (Registry.ValueExists("TreeViewWidth")) TreeView.Width = Registry.ReadInteger("TreeViewWidth");
					else TreeView.Width = 180;
                    FHighlightDuplicates = true; // initiate the initial value
					if (Registry.ValueExists("HighlightDuplicates")) FHighlightDuplicates = Registry.ReadBool("HighlightDuplicates");
					// The menu check marks are synced with the loaded values.
					Highlightduplicates1.Checked = HighlightDuplicates;
                    FAutoUseDefFonts = false; // initiate the initial value
					if (Registry.ValueExists("AutoUseDefFonts")) FAutoUseDefFonts = Registry.ReadBool("AutoUseDefFonts");
					Autousedefaultfonts1.Checked = AutoUseDefFonts;
					if (Registry.ValueExists("LastIDsWidth")) FLastIDsWidth = Registry.ReadInteger("LastIDsWidth");
					else FLastIDsWidth = 180;
					
					Registry.CloseKey();

				} finally { Registry.Free(); }
			} catch (Exception) {
			}
		}

        /// <summary>
        /// Save most recently used settings
        /// </summary>
        internal void SaveSettings() {
			// There is no catch here, so registry write errors reach the caller.
			TRegistry Registry = new TRegistry();
			try {
				Registry.RootKey = 0x80000001u; // HKEY_CURRENT_USER
				Registry.OpenKey(@"\Software\LanveVel\TsiLang", true);
				Registry.WriteString("Delimiter", FDefDelim);
				Registry.CloseKey();
				Registry.OpenKey(@"\Software\LanveVel\TsiLang\EditorForm", true);
				Registry.WriteString("HighlightColor", Graphics.Unit.ColorToString(FHighlightColor));
				Registry.WriteString("BaseLanguage", BaseLanguage);
				Registry.WriteInteger("WindowState", (int)WindowState);
				Registry.WriteInteger("LastIDsWidth", FLastIDsWidth);
				// Bounds are written only in the normal state, so the stored bounds stay those of
				// the last normal window.
				if (WindowState == TWindowState.wsNormal) {
					Registry.WriteInteger("Left", Left); Registry.WriteInteger("Top", Top);
					Registry.WriteInteger("Width", Width); Registry.WriteInteger("Height", Height);
				}
				Registry.WriteInteger("TreeViewWidth", TreeView.Width);
				Registry.CloseKey();

			} finally { Registry.Free(); }
		}

        /// <summary>
        /// Save most recently used settings
        /// </summary>
        internal void SaveHistory() {
			if (FCompOwner != null) {
                // History is kept in one section per owner class under this key.
                TRegIniFile RegIniFile = new TRegIniFile(@"\Software\LanveVel\TsiLang\EditorForm\History");
                try {
					TStringList SR = new TStringList();
					try { // remove history for forms which were not accessed in the last 30 days
						RegIniFile.ReadSections(SR);
						// Today is a whole day number; a section whose Accessed day is more than
						// 30 days older is erased. With today 45000 and Accessed 44960, 40 > 30
						// erases it, and a missing Accessed reads 0.
						Int32 today = (Int32)Borland.Delphi.System.TDateTime.op_Trunc(SysUtils.Unit.Now());
						for (Int32 I = 0, LastIdx = SR.Count - 1; I <= LastIdx; I++) {
							Int32 dFormAccess = RegIniFile.ReadInteger(SR.get_Strings(I), "Accessed", 0);
							if ((today - dFormAccess) > 30) RegIniFile.EraseSection(SR.get_Strings(I));
						}
					} finally { SR.Free(); }
					// store history
					String CompOwner = Borland.Delphi.System.TObjectHelper.ClassName(FCompOwner);
					// The section is named by the owner's class name, so instances of the same
					// class share one entry.
					RegIniFile.WriteInteger(CompOwner, "LastProperty", (int)FCurrentProperty);
					RegIniFile.WriteInteger(CompOwner, "LastCol", Grid1.Col);
					RegIniFile.WriteInteger(CompOwner, "LastRow", Grid1.Row);
					RegIniFile.WriteInteger(CompOwner, "LastFilter", FFilter);
					RegIniFile.WriteInteger(CompOwner, "LeftCol", Grid1.LeftCol);
					RegIniFile.WriteInteger(CompOwner, "TopRow", Grid1.TopRow);
					// One width is stored for each column from 1 on; column 0's width is not
					// stored here.
					for (int I = 1, LastIdx = Grid1.ColCount - 1; I <= LastIdx; I++) {
						RegIniFile.WriteInteger(CompOwner, "ColumnWidth" + SysUtils.Unit.IntToStr(I), Grid1.get_ColWidths(I));
					}
				} finally { RegIniFile.Free(); }
			}
		}
	}
}
