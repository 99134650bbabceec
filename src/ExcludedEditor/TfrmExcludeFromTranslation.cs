/*
 * Edits three exclusion lists (whole components, property names, and component-qualified
 * "Component.Property" entries), each on its own tab page, and writes them back to FSiLang when
 * the dialog closes with accepted changes. AddComponent fills tvComponents and cbComponents from
 * the component tree rooted at FSiLang's owner. Selecting a component node runs FillProperties,
 * which walks published properties through AddProperties into tvProperties and drops any entry
 * CanAddProperty rejects. Actions, double-clicks and drag-drop then move entries into the list of
 * the active page, found by GetActiveList. Excluded component nodes are marked by raising their
 * ImageIndex by 7, and every edit sets WasChanged. A sorted default property list and the two
 * panel sizes persist in the registry.
 */
using System.ComponentModel;
using Borland.Delphi.System;
using Borland.Vcl.ActnList;
using Borland.Vcl.Classes;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Controls;
using Borland.Vcl.Dialogs;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
using Borland.Vcl.Menus;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.TypInfo;
using Borland.Vcl.Types;
using static Borland.Delphi.System.Unit;
using static Borland.Vcl.SysUtils.Unit;
using static Borland.Vcl.Dialogs.Unit;
using static Borland.Vcl.StrUtils.Unit;
using static Borland.Vcl.Windows.Unit;
using static Borland.Vcl.TypInfo.Unit;

namespace ExcludedEditor
{
    public partial class TfrmExcludeFromTranslation : TForm
    {
        public TPanel Panel1;
        public TPanel pnLeftPanel;
        public TLabel Label1;
        public TSplitter Splitter1;
        public TPanel Panel3;
        public TLabel Label2;
        public TImageList ImageList1;
        public TImageList ComponentsImages;
        public TPanel pnPropertiesPanel;
        public TSplitter Splitter2;
        public TLabel Label3;
        public TButton btOK;
        public TButton btCancel;
        public TButton btHelp;
        public TImageList ListItemImages;
        public TActionList ActionList1;
        public TAction acAddComponent;
        public TAction acDeleteFromList;
        public TAction acClearList;
        public TAction acClearAll;
        public TAction acAddAllByComponent;
        public TAction acAddCompChilds;
        public TAction acDefaults;
        public TPopupMenu pmComponentsTree;
        public TMenuItem AddAll1;
        public TMenuItem AddAll2;
        public TAction acAddAllWithProperty;
        public TMenuItem Addallhaving1;
        public TAction acAddProperty;
        public TAction acAddPropertyByType;
        public TAction acAddPropertyAsSelectedType;
        public TAction acAddPropertyByName;
        public TPopupMenu pmDropDownComponents;
        public TMenuItem MenuItem1;
        public TMenuItem MenuItem2;
        public TMenuItem MenuItem3;
        public TPopupMenu pmDropDownProperties;
        public TMenuItem acAddProperty1;
        public TMenuItem acAddPropertyAsSelectedType1;
        public TMenuItem acAddPropertyByType1;
        public TMenuItem acAddPropertyByName1;
        public TTreeView tvProperties;
        public TMenuItem N1;
        public TMenuItem Add1;
        public TToolBar ToolBar2;
        public TToolButton ToolButton4;
        public TToolButton ToolButton10;
        public TToolBar ToolBar1;
        public TToolButton ToolButton1;
        public TToolButton tbDropDownMenu;
        public TToolBar ToolBar3;
        public TToolButton ToolButton14;
        public TToolButton ToolButton15;
        public TToolButton ToolButton16;
        public TToolButton ToolButton17;
        public TToolButton ToolButton18;
        public TToolButton ToolButton2;
        public TToolButton ToolButton3;
        public TToolButton ToolButton5;
        public TToolButton ToolButton6;
        public TAction acSortList;
        public TToolButton ToolButton7;
        public TToolButton ToolButton8;
        public TToolButton ToolButton9;
        public TAction acAddToDefaults;
        public TAction acClearDefaults;
        public TPopupMenu pmDefaults;
        public TMenuItem AddtoDefaultList1;
        public TMenuItem N2;
        public TMenuItem InsertfromDefaultList1;
        public TMenuItem N3;
        public TMenuItem DeletefromDefaultList1;
        public TMenuItem N4;
        public TAction acAutoSaveDefaults;
        public TMenuItem AutosaveDefaultList1;
        public TAction acSaveDefaults;
        public TMenuItem SaveDefaultList1;
        public TMenuItem N5;
        public TAction acInsertAllDefaults;
        public TMenuItem InsertAllfromDefaultList1;
        public TMenuItem N6;
        public TMenuItem Clear1;
        public TMenuItem N7;
        public TPopupMenu pmLists;
        public TMenuItem Delete1;
        public TMenuItem Clear2;
        public TMenuItem N8;
        public TMenuItem ClearAll1;
        public TMenuItem N9;
        public TMenuItem Default1;
        public TMenuItem N10;
        public TMenuItem Sort1;
        public TPanel Panel2;
        public TTreeView tvComponents;
        public TPanel pnComponents;
        public TComboBox cbComponents;
        public TPageControl pcExcluded;
        public TTabSheet TabSheet1;
        public TTabSheet TabSheet2;
        public TTabSheet TabSheet3;
        public TListBox lbExclComponents;
        public TListBox lbExclProperties;
        public TListBox lbExclCompProps;
        public TBevel Bevel1;
        /// <summary>
        /// Created in FormCreate and freed in FormDestroy. It is sorted, case-insensitive and
        /// ignores duplicates, so adding "Caption" when "caption" is already present leaves a
        /// single entry.
        /// </summary>
        internal TStringList DefaultList;
        /// <summary>
        /// Set by every edit to the three lists and by toggling sorting. FormCloseQuery reads it to
        /// decide whether OK saves anything and whether closing asks a question.
        /// </summary>
        internal bool WasChanged;
        /// <summary>
        /// Backing field of LeftPanelWidth. It is seeded from the designed panel width and replaced
        /// by the stored value if the registry has one.
        /// </summary>
        internal int FLeftPanelWidth;
        internal int FPropertiesPanelHeight;
        /// <summary>
        /// Only a node without a parent is refused, so the top-level node stays expanded while
        /// every nested node can still collapse.
        /// </summary>
        public void tvComponentsCollapsing(object Sender, TTreeNode Node, ref bool AllowCollapse)
        {
            AllowCollapse = Node.Parent != null;
        }
        
        public void btHelpClick(object Sender)
        {
            raltaLia.Unit.DisplayHelpTopic(Handle, HelpContext);
        }
        
        /// <summary>
        /// Rebuilds the property tree for the newly selected component and selects its first
        /// property, so the property actions have a target at once. It then moves the combo box to
        /// the entry holding the same object; IndexOfObject gives -1 when there is no such entry,
        /// which clears the combo selection.
        /// </summary>
        public void tvComponentsChange(object Sender, TTreeNode Node)
        {
            if (tvComponents.Selected != null)
            {
                FillProperties(tvComponents.Selected.Data as Component, tvComponents.Selected.Text);
                if (tvProperties.Items.Count > 0) tvProperties.Selected = tvProperties.Items[0];
                cbComponents.ItemIndex = cbComponents.Items.IndexOfObject(tvComponents.Selected.Data);
            }
        }
        
        /// <summary>
        /// The default list is configured before the registry is read, so a CommaText loaded into
        /// it is sorted and deduplicated straight away.
        /// </summary>
        public void FormCreate(object Sender)
        {
            Splitter1.AutoSnap = true;
            Splitter2.AutoSnap = true;
            pmDefaults.AutoHotkeys = TMenuAutoFlag.maManual;
            pcExcluded.ActivePage = TabSheet1;
            DefaultList = new TStringList();
            DefaultList.Duplicates = TDuplicates.dupIgnore;
            DefaultList.CaseSensitive = false;
            DefaultList.Sorted = true;
            // The panel sizes start from the designed values and change only when a stored value
            // exists.
            FLeftPanelWidth = pnLeftPanel.Width;
            FPropertiesPanelHeight = pnPropertiesPanel.Height;
            var Reg = new Borland.Vcl.Registry.TRegistry();
            try
            {
                // The first key is opened without being created. Its value is loaded and then
                // deleted, so on later runs only the second key supplies it. If both keys hold a
                // value, the second one wins because it is read afterwards.
                if (Reg.OpenKey(@"\Software\Borland\TsiLang", false))
                {
                    if (Reg.ValueExists("DefaultExclProps"))
                        DefaultList.CommaText = Reg.ReadString("DefaultExclProps");
                    Reg.DeleteValue("DefaultExclProps");
                }
                // The same key is opened with creation allowed by SaveDefaults, the auto-save
                // toggle and the panel-size setters, so everything they write is read back here.
                if (Reg.OpenKey(@"\Software\LanveVel\TsiLang\ExcludeEditor", false))
                {
                    if (Reg.ValueExists("DefaultExclProps"))
                        DefaultList.CommaText = Reg.ReadString("DefaultExclProps");
                    if (Reg.ValueExists("AutoSaveDefaults"))
                        acAutoSaveDefaults.Checked = Reg.ReadBool("AutoSaveDefaults");
                    if (Reg.ValueExists("LeftPanelWidth"))
                        FLeftPanelWidth = Reg.ReadInteger("LeftPanelWidth");
                    if (Reg.ValueExists("PropertiesPanelHeight"))
                        FPropertiesPanelHeight = Reg.ReadInteger("PropertiesPanelHeight");
                }
            }
            finally
            {
                Reg.Free();
            }
            // Starts out unchanged, so pressing OK without any edit is turned into a cancel by
            // FormCloseQuery.
            WasChanged = false;
        }
        
        /// <summary>
        /// Adds the dragged property name unless it is already listed, then frees its tree node so
        /// the same property cannot be dropped a second time. The drop always targets
        /// lbExclProperties, whatever page is active.
        /// </summary>
        public void lbExclPropertiesDragDrop(object Sender, object Source, int X, int Y)
        {
            if (tvProperties.Selected != null && lbExclProperties.Items.IndexOf(tvProperties.Selected.Text) == -1)
            {
                lbExclProperties.Items.Add(tvProperties.Selected.Text);
                tvProperties.Selected.Free();
                WasChanged = true;
            }
        }
        
        /// <summary>
        /// Accepts any drag that starts in the property tree; the duplicate check is left to the
        /// drop handler.
        /// </summary>
        public void lbExclPropertiesDragOver(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept)
        {
            Accept = Source == tvProperties;
        }
        
        /// <summary>
        /// Refuses the drag while the selected component's name is already listed, so a duplicate
        /// drop shows the no-drop cursor instead of doing nothing.
        /// </summary>
        public void lbExclComponentsDragOver(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept)
        {
            Accept = Source == tvComponents && tvComponents.Selected != null && 
                lbExclComponents.Items.IndexOf(tvComponents.Selected.Text) == -1;
        }
        
        public void lbExclComponentsDragDrop(object Sender, object Source, int X, int Y)
        {
            if (tvComponents.Selected != null) ExcludeSelectedComponent(tvComponents.Selected);
        }
        
        /// <summary>
        /// Only nodes below image index 7 (not yet excluded) react. The change handler runs again
        /// afterwards because CanAddProperty now rejects every property of the excluded component,
        /// which leaves its property tree empty.
        /// </summary>
        public void tvComponentsDblClick(object Sender)
        {
            if ((tvComponents.Selected != null) && (tvComponents.Selected.ImageIndex < 7))
            {
                ExcludeSelectedComponent(tvComponents.Selected);
                tvComponentsChange(tvComponents, tvComponents.Selected);
            }
        }
        
        /// <summary>
        /// Enabled only while the page at index 1 is active, and pmListsPopup copies this state
        /// onto its Default submenu.
        /// </summary>
        public void acDefaultsUpdate(object Sender)
        {
            ((TAction)Sender).Enabled = pcExcluded.ActivePage == pcExcluded.get_Pages(1);
        }
        
        /// <summary>
        /// The caption follows the selected component's class, for example "All TButton Components"
        /// when a TButton node is selected. The hint mirrors the caption.
        /// </summary>
        public void acAddAllByComponentUpdate(object Sender)
        {
            ((TAction)Sender).Enabled = tvComponents.Selected != null;
            if (((TAction)Sender).Enabled)
                ((TAction)Sender).Caption = Format("All %s Components", new [] {TObjectHelper.ClassName(TObjectHelper.ClassType(tvComponents.Selected.Data as Component))});
            else
                ((TAction)Sender).Caption = "All <> Components";
            ((TAction)Sender).Hint = ((TAction)Sender).Caption;
        }
        
        /// <summary>
        /// Compares exact class types, so subclasses of the selected class do not match. Every
        /// matching node, the selected one included, goes through ExcludeSelectedComponent, which
        /// skips names already listed. This relies on the Update handler having disabled the action
        /// when nothing is selected.
        /// </summary>
        public void acAddAllByComponentExecute(object Sender)
        {
            int i;
            ClassReference FilterClass = TObjectHelper.ClassType(tvComponents.Selected.Data as Component);
            for (i = 0; i <= tvComponents.Items.Count - 1; i++)
                if (object.Equals(TObjectHelper.ClassType(tvComponents.Items[i].Data as Component), FilterClass)) ExcludeSelectedComponent(tvComponents.Items[i]);
        }
        
        public void acAddCompChildsUpdate(object Sender)
        {
            ((TAction)Sender).Enabled = (tvComponents.Selected != null) && tvComponents.Selected.HasChildren;
        }
        
        /// <summary>
        /// Excludes every descendant of the selected node, but not the node itself.
        /// </summary>
        public void acAddCompChildsExecute(object Sender)
        {
            ExcludeChildComponents(this, tvComponents.Selected);
        }
        
        /// <summary>
        /// Enabled when the selected component is not yet excluded, or when a property is selected.
        /// </summary>
        public void acAddComponentUpdate(object Sender)
        {
            ((TAction)Sender).Enabled = (tvComponents.Selected != null) && 
                ((tvComponents.Selected.ImageIndex < 7) || (tvProperties.Selected != null));
        }
        
        /// <summary>
        /// For a collection item node, whose text looks like "0 - TSomeItem" (built in
        /// AddProperties), the parent's text is used instead, because that parent is the actual
        /// property name.
        /// </summary>
        public void acAddAllWithPropertyUpdate(object Sender)
        {
            ((TAction)Sender).Enabled = (tvProperties.Items.Count > 0) && (tvProperties.Selected != null);
            if (((TAction)Sender).Enabled)
            {
                string S = tvProperties.Selected.Text;
                if (Pos(" - ", S) > 0) S = tvProperties.Selected.Parent.Text;
                ((TAction)Sender).Caption = Format("All having <%s>", new [] {S});
            }
            else
                ((TAction)Sender).Caption = "All having <>";
            ((TAction)Sender).Hint = ((TAction)Sender).Caption;
        }
        
        /// <summary>
        /// Excludes each component in the tree for which CompHasProperty finds the name as a
        /// published property. Because only the component itself is checked, a nested name such as
        /// a font's sub-property matches only components that publish a top-level property of that
        /// name.
        /// </summary>
        public void acAddAllWithPropertyExecute(object Sender)
        {
            if (tvProperties.Selected != null)
            {
                int i;
                string FS = tvProperties.Selected.Text;
                if (Pos(" - ", FS) > 0) FS = tvProperties.Selected.Parent.Text;
                for (i = 0; i <= tvComponents.Items.Count - 1; i++)
                    if (CompHasProperty(tvComponents.Items[i].Data as Component, FS)) ExcludeSelectedComponent(tvComponents.Items[i]);
            }
        }
        
        /// <summary>
        /// UpdateActions runs first so every action's caption and enabled state is current. Item 0
        /// is left untouched and made the default item, and separators are skipped. Each other item
        /// re-links to its own action, which picks up the refreshed caption, and only then gets the
        /// "Add " prefix, so repeated popups do not stack prefixes.
        /// </summary>
        public void pmComponentsTreePopup(object Sender)
        {
            UpdateActions();
            int i;
            for (i = 0; i <= pmComponentsTree.Items.Count - 1; i++)
            {
                if ((i != 0) && (pmComponentsTree.Items.get_Items(i).Caption != "-"))
                {
                    pmComponentsTree.Items.get_Items(i).Action.Update();
                    pmComponentsTree.Items.get_Items(i).Action = pmComponentsTree.Items.get_Items(i).Action;
                    pmComponentsTree.Items.get_Items(i).Caption = "Add " + (pmComponentsTree.Items.get_Items(i).Action as TAction).Caption;
                }
                pmComponentsTree.Items.get_Items(i).Default = i == 0;
            }
        }
        
        /// <summary>
        /// The caption is reset to the placeholder on every update and receives the selected
        /// property's TypeName only when enabled. It is disabled on the first page, with no
        /// selection, and on collection item nodes.
        /// </summary>
        public void acAddPropertyAsSelectedTypeUpdate(object Sender)
        {
            ((TAction)Sender).Caption = "Add all <> properties";
            ((TAction)Sender).Enabled = (pcExcluded.ActivePage != TabSheet1) && (tvProperties.Selected != null) && 
                (tvProperties.Selected.Data != null) && 
                ((TPropertyData)tvProperties.Selected.Data).PropertyDescription != TPropertyDescription.pdCollectionItem;
            ((TAction)Sender).Hint = ((TAction)Sender).Caption;
            if (((TAction)Sender).Enabled)
            {
                ((TAction)Sender).Caption = Format("Add all <%s> properties", new [] {((TPropertyData)tvProperties.Selected.Data).TypeName});
                ((TAction)Sender).Hint = ((TAction)Sender).Caption;
            }
        }
        
        public void pmDropDownComponentsPopup(object Sender)
        {
            UpdateActions();
        }
        
        /// <summary>
        /// A property can be added only away from the first page, and only when CanAddProperty
        /// accepts the property and component names.
        /// </summary>
        public void acAddPropertyUpdate(object Sender)
        {
            ((TAction)Sender).Enabled = (tvProperties.Selected != null) && (pcExcluded.ActivePage != TabSheet1) && 
                CanAddProperty(tvProperties.Selected.Text, tvComponents.Selected.Text);
        }
        
        /// <summary>
        /// On the property-name page, a name found in Unit.RedArray (matched case-insensitively by
        /// AnsiIndexText) triggers a warning naming the entry at the same index in
        /// Unit.RedArrayNames. Any answer other than mrYes returns without adding.
        /// </summary>
        public void acAddPropertyExecute(object Sender)
        {
            if (CanAddProperty(tvProperties.Selected.Text, tvComponents.Selected.Text))
            {
                var N = AnsiIndexText(tvProperties.Selected.Text, Unit.RedArray);
                if (pcExcluded.ActivePage == TabSheet2 && N > - 1)
                {
                    if (MessageDlg( Format("Adding this property will clear \"%s\" property! Continue?", new [] {Unit.RedArrayNames[N]}), TMsgDlgType.mtWarning, TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0) != Borland.Vcl.Controls.Unit.mrYes)
                    {
                        return;
                    }
                }
                // AddPropertyToList rebuilds the property tree afterwards, so the property just
                // added disappears from it.
                AddPropertyToList(TAddbyProperty.apSelected, null, "");
            }
        }
        
        public void tvPropertiesDblClick(object Sender)
        {
            // Goes through the action so its confirmation and CanAddProperty check also apply to
            // double-clicks.
            acAddProperty.Execute();
        }
        
        /// <summary>
        /// Each row is the height of "H" plus 4 pixels, which leaves room for the 2-pixel offset
        /// used when drawing.
        /// </summary>
        public void lbExclPropertiesMeasureItem(TWinControl Control, int Index, ref int Height)
        {
            Height = ((Borland.Vcl.StdCtrls.TListBox)Control).Canvas.TextHeight("H") + 4;
        }
        
        /// <summary>
        /// Entries found in Unit.RedArray are drawn bold, and red unless the row is selected;
        /// selected rows keep the canvas's current font color. All other entries reset the style to
        /// plain.
        /// </summary>
        public void lbExclPropertiesDrawItem(TWinControl Control, int Index, TRect Rect, Borland.Vcl.StdCtrls.TOwnerDrawState State)
        {
            ((Borland.Vcl.StdCtrls.TListBox)Control).Canvas.FillRect(Rect);
            if (AnsiIndexText(((Borland.Vcl.StdCtrls.TListBox)Control).Items.get_Strings(Index), Unit.RedArray) > - 1)
            {
                ((Borland.Vcl.StdCtrls.TListBox)Control).Canvas.Font.Style = TFontStyles.fsBold;
                if ((State & Borland.Vcl.StdCtrls.TOwnerDrawState.odSelected) == 0) ((Borland.Vcl.StdCtrls.TListBox)Control).Canvas.Font.Color = Borland.Vcl.Graphics.Unit.clRed;
            }
            else
                ((Borland.Vcl.StdCtrls.TListBox)Control).Canvas.Font.Style = default(TFontStyles);
            ((Borland.Vcl.StdCtrls.TListBox)Control).Canvas.TextOut(Rect.Left + 2, Rect.Top + 2, ((Borland.Vcl.StdCtrls.TListBox)Control).Items.get_Strings(Index));
        }
        
        /// <summary>
        /// The item that adds only the selected property is shown only when the menu is opened from
        /// the property tree. The other items stay visible for every caller.
        /// </summary>
        public void pmDropDownPropertiesPopup(object Sender)
        {
            acAddProperty1.Visible = pmDropDownProperties.PopupComponent == tvProperties;
        }
        
        /// <summary>
        /// An empty or cancelled input ends here. The text is upper-cased because AddPropertyToList
        /// does a substring match with Pos against upper-cased type names; for example, "str"
        /// becomes "STR" and matches the type name "TStrings".
        /// </summary>
        public void acAddPropertyByTypeExecute(object Sender)
        {
            string S = null;
            S = InputBox("Exclude properties by type name", "Type the full or partial property type name to exclude:", S);
            if (!string.IsNullOrEmpty(S) && MessageDlg("This will iterate through all components and add properties" +
                    " that apply to specified criterion and might take some time! Continue?", TMsgDlgType.mtWarning, 
                TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0) == 6)
            {
                // Freezes drawing of the form while every component is selected in turn. The
                // finally block releases the lock even if the walk throws.
                LockWindowUpdate(Handle);
                try
                {
                    AddPropertyToList(TAddbyProperty.apByTypeName, null, AnsiUpperCase(S));
                }
                finally
                {
                    LockWindowUpdate(0);
                }
            }
        }
        
        /// <summary>
        /// Matches the exact TypeName stored in the selected node's TPropertyData. The Update
        /// handler keeps this action disabled for collection item nodes.
        /// </summary>
        public void acAddPropertyAsSelectedTypeExecute(object Sender)
        {
            if (MessageDlg("This will iterate through all components and add properties with" +
                    " type equal as selected and might take some time! Continue?", TMsgDlgType.mtWarning, 
                TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0) == 6)
            {
                LockWindowUpdate(Handle);
                try
                {
                    AddPropertyToList(TAddbyProperty.apByType, (TPropertyData)tvProperties.Selected.Data, "");
                }
                finally
                {
                    LockWindowUpdate(0);
                }
            }
        }
        
        /// <summary>
        /// The search text is matched against upper-cased property node texts, so "color" matches
        /// "Color" and also "ParentColor".
        /// </summary>
        public void acAddPropertyByNameExecute(object Sender)
        {
            string S = null;
            S = InputBox("Exclude properties by name", "Type the full or partial property name to exclude:", S);
            if (!string.IsNullOrEmpty(S) && MessageDlg("This will iterate through all components and add" +
                    " properties that apply to specified criterion and might take some time! Continue?", 
                TMsgDlgType.mtWarning, TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0) == 6)
            {
                LockWindowUpdate(Handle);
                try
                {
                    AddPropertyToList(TAddbyProperty.apByName, null, AnsiUpperCase(S));
                }
                finally
                {
                    LockWindowUpdate(0);
                }
            }
        }
        
        public void acAddPropertyByTypeUpdate(object Sender)
        {
            ((TAction)Sender).Enabled = pcExcluded.ActivePage != TabSheet1;
        }
        
        public void acDeleteFromListUpdate(object Sender)
        {
            ((TAction)Sender).Enabled = GetActiveList().SelCount > 0;
        }
        
        /// <summary>
        /// Only the result 6 from the dialog deletes anything.
        /// </summary>
        public void acDeleteFromListExecute(object Sender)
        {
            if (MessageDlg("Delete selected item(s) from list?", TMsgDlgType.mtWarning, 
                    TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0) == 6) DeleteSelectedFromList();
        }
        
        public void lbExclComponentsDblClick(object Sender)
        {
            // Double-clicking a component entry removes it through the same confirmed action.
            acDeleteFromList.Execute();
        }
        
        /// <summary>
        /// Selects every item and then reuses DeleteSelectedFromList, so clearing the component
        /// list also restores the tree icons.
        /// </summary>
        public void acClearListExecute(object Sender)
        {
            int i;
            if (MessageDlg("Delete all items from list?", TMsgDlgType.mtWarning, 
                    TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0) == 6)
            {
                for (i = 0; i <= GetActiveList().Items.Count - 1; i++) GetActiveList().set_Selected(i, true);
                DeleteSelectedFromList();
            }
        }
        
        public void acClearListUpdate(object Sender)
        {
            ((TAction)Sender).Enabled = GetActiveList().Items.Count > 0;
        }
        
        public void acClearAllUpdate(object Sender)
        {
            ((TAction)Sender).Enabled = (lbExclComponents.Items.Count > 0) || (lbExclProperties.Items.Count > 0) || 
                (lbExclCompProps.Items.Count > 0);
        }
        
        /// <summary>
        /// GetActiveList and DeleteSelectedFromList both work on the active page, so each page is
        /// made active in turn. The page the user was on is restored at the end.
        /// </summary>
        public void acClearAllExecute(object Sender)
        {
            int i;
            int j;
            if (MessageDlg("Delete all items from all lists?", TMsgDlgType.mtWarning, 
                    TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0) == 6)
            {
                var FActivePage = pcExcluded.ActivePage;
                for (j = 0; j <= pcExcluded.PageCount - 1; j++)
                {
                    pcExcluded.ActivePage = pcExcluded.get_Pages(j);
                    for (i = 0; i <= GetActiveList().Items.Count - 1; i++) GetActiveList().set_Selected(i, true);
                    DeleteSelectedFromList();
                }
                pcExcluded.ActivePage = FActivePage;
            }
        }
        
        public void acSortListUpdate(object Sender)
        {
            ((TAction)Sender).Checked = GetActiveList().Sorted;
        }
        
        /// <summary>
        /// Toggles sorting of the active list only; the other two lists keep their own setting.
        /// </summary>
        public void acSortListExecute(object Sender)
        {
            GetActiveList().Sorted = !GetActiveList().Sorted;
            WasChanged = true;
        }
        
        public void acClearDefaultsUpdate(object Sender)
        {
            ((TAction)Sender).Enabled = DefaultList.Count > 0;
        }
        
        public void FormDestroy(object Sender)
        {
            DefaultList.Free();
        }
        
        public void acAddToDefaultsUpdate(object Sender)
        {
            ((TAction)Sender).Enabled = GetActiveList().SelCount > 0;
        }
        
        /// <summary>
        /// The check is flipped by hand and then stored under the editor key, creating the key if
        /// it is missing. Switching auto-save on also saves the current default list at once.
        /// </summary>
        public void acAutoSaveDefaultsExecute(object Sender)
        {
            acAutoSaveDefaults.Checked = !acAutoSaveDefaults.Checked;
            // write new value to registry
            var Reg = new Borland.Vcl.Registry.TRegistry();
            try
            {
                if (Reg.OpenKey(@"\Software\LanveVel\TsiLang\ExcludeEditor", true))
                    Reg.WriteBool("AutoSaveDefaults", acAutoSaveDefaults.Checked);
            }
            finally
            {
                Reg.Free();
            }
            if (acAutoSaveDefaults.Checked) SaveDefaults();
        }
        
        /// <summary>
        /// Copies the selected names from the property-name list into DefaultList, whose dupIgnore
        /// setting drops any repeats.
        /// </summary>
        public void acAddToDefaultsExecute(object Sender)
        {
            int i;
            for (i = 0; i <= lbExclProperties.Items.Count - 1; i++)
                if (lbExclProperties.get_Selected(i)) DefaultList.Add(lbExclProperties.Items.get_Strings(i));
            if (acAutoSaveDefaults.Checked) SaveDefaults();
        }
        
        /// <summary>
        /// Each of the two submenus keeps its first two fixed items and has the rest rebuilt, one
        /// item per default entry, in DefaultList's sorted order. Insert items are wired to
        /// miInsertDefaultClick and delete items to miDeleteDefaultClick.
        /// </summary>
        public void pmDefaultsPopup(object Sender)
        {
            while (InsertfromDefaultList1.Count > 2) InsertfromDefaultList1.Delete(2);
            while (DeletefromDefaultList1.Count > 2) DeletefromDefaultList1.Delete(2);
            int i;
            TMenuItem FItem;
            TMenuItem FItem1;
            for (i = 0; i <= DefaultList.Count - 1; i++)
            {
                FItem = new TMenuItem(this);
                FItem1 = new TMenuItem(this);
                FItem.Caption = DefaultList.get_Strings(i);
                FItem1.Caption = DefaultList.get_Strings(i);
                FItem.OnClick = miInsertDefaultClick;
                FItem1.OnClick = miDeleteDefaultClick;
                InsertfromDefaultList1.Add(FItem);
                DeletefromDefaultList1.Add(FItem1);
            }
        }
        
        /// <summary>
        /// Adds the name to the active list only if it is missing, but marks the data as changed in
        /// either case.
        /// </summary>
        public void miInsertDefaultClick(object Sender)
        {
            if (GetActiveList().Items.IndexOf(((TMenuItem)Sender).Caption) == -1)
                GetActiveList().Items.Add(((TMenuItem)Sender).Caption);
            WasChanged = true;
        }
        
        public void miDeleteDefaultClick(object Sender)
        {
            // DefaultList is case-insensitive, so the entry is found whatever its case. A missing
            // entry gives -1 and nothing is deleted.
            var I = DefaultList.IndexOf(((TMenuItem)Sender).Caption);
            if (I > - 1) DefaultList.Delete(I);
            if (acAutoSaveDefaults.Checked) SaveDefaults();
        }
        
        public void acSaveDefaultsExecute(object Sender)
        {
            SaveDefaults();
        }
        
        /// <summary>
        /// Starts at index 2 to skip the two fixed items. Each click runs miInsertDefaultClick, so
        /// this works from the submenu as pmDefaultsPopup last built it.
        /// </summary>
        public void acInsertAllDefaultsExecute(object Sender)
        {
            int i;
            for (i = 2; i <= InsertfromDefaultList1.Count - 1; i++) InsertfromDefaultList1.get_Items(i).Click();
        }
        
        public void acClearDefaultsExecute(object Sender)
        {
            if (MessageDlg("This will clear default list of properties! Continue?", TMsgDlgType.mtWarning, 
                    TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0) == 6)
            {
                DefaultList.Clear();
                if (acAutoSaveDefaults.Checked) SaveDefaults();
            }
        }
        
        /// <summary>
        /// Rebuilds the Default submenu as a copy of pmDefaults. It frees the old children,
        /// refreshes the dynamic default items, then deep-copies each top-level item with
        /// CopyMenuItem.
        /// </summary>
        public void pmListsPopup(object Sender)
        {
            Default1.Enabled = acDefaults.Enabled;
            while (Default1.Count > 0) Default1.get_Items(0).Free();
            pmDefaultsPopup(pmDefaults);
            int i;
            for (i = 0; i <= pmDefaults.Items.Count - 1; i++)
                CopyMenuItem(this, Default1, pmDefaults.Items.get_Items(i));
        }
        
        /// <summary>
        /// No changes and OK: the result is turned into a cancel, so the caller has nothing to
        /// apply. Changes and OK: the three lists are copied to FSiLang. Changes and any other
        /// close: the user is asked; result 7 closes without saving, 6 saves and turns the result
        /// into OK, and any other result keeps the form open.
        /// </summary>
        public void FormCloseQuery(object Sender, ref bool CanClose)
        {
            if ((!WasChanged) && (ModalResult == (int)TModalResult.mrOk))
                ModalResult = (int)TModalResult.mrCancel;
            else if (WasChanged)
            {
                if (ModalResult != (int)TModalResult.mrOk)
                    switch (MessageDlg("Properties data was changed! Save changes?", 
                            TMsgDlgType.mtWarning, TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo | TMsgDlgButtons.mbCancel, 0))
                    {
                        case 7:
                            return;
                        case 6:
                            FSiLang.DoNotTranslate = lbExclComponents.Items;
                            FSiLang.ExcludedProperties = lbExclProperties.Items;
                            FSiLang.SmartExcludeProps = lbExclCompProps.Items;
                            ModalResult = (int)TModalResult.mrOk;
                            break;
                        default:
                            CanClose = false;
                            break;
                    }
                else
                {
                    FSiLang.DoNotTranslate = lbExclComponents.Items;
                    FSiLang.ExcludedProperties = lbExclProperties.Items;
                    FSiLang.SmartExcludeProps = lbExclCompProps.Items;
                }
            }
        }
        
        /// <summary>
        /// Stores the size through the property setter, which writes it to the registry on every
        /// move.
        /// </summary>
        public void Splitter2Moved(object Sender)
        {
            PropertiesPanelHeight = pnPropertiesPanel.Height;
        }
        
        public void Splitter1Moved(object Sender)
        {
            LeftPanelWidth = pnLeftPanel.Width;
        }
        
        /// <summary>
        /// Assumes the component tree already has at least one node; the first node is selected and
        /// given focus.
        /// </summary>
        public void FormShow(object Sender)
        {
            pnComponents.Height = cbComponents.Height;
            tvComponents.Selected = tvComponents.Items[0];
            tvComponents.SetFocus();
        }
        
        /// <summary>
        /// Finds the tree node whose Data is the very object stored with the chosen combo entry,
        /// and stops at the first match.
        /// </summary>
        public void cbComponentsChange(object Sender)
        {
            int i;
            for (i = 0; i <= tvComponents.Items.Count - 1; i++)
                if (tvComponents.Items[i].Data == cbComponents.Items.get_Objects(cbComponents.ItemIndex))
                {
                    tvComponents.Selected = tvComponents.Items[i];
                    tvComponents.SetFocus();
                    break;
                }
        }
        
        public void pcExcludedChange(object Sender)
        {
            // With a page captioned "Properties", for example, the label reads " Properties to
            // Exclude:".
            Label2.Caption = Format(" %s to Exclude:", new [] {pcExcluded.ActivePage.Caption});
        }
        
        public void cbComponentsMeasureItem(TWinControl Control, int Index, ref int Height)
        {
        }
        
        public void cbComponentsDrawItem(TWinControl Control, int Index, TRect Rect, Borland.Vcl.StdCtrls.TOwnerDrawState State)
        {
        }
        
        /// <summary>
        /// Keeps the combo box filling its host panel.
        /// </summary>
        public void pnComponentsResize(object Sender)
        {
            cbComponents.Width = pnComponents.Width;
            cbComponents.Height = pnComponents.Height;
        }
        
        /// <summary>
        /// Recursive. FSiLang itself and any TsiLangDispatcher are skipped together with their
        /// children. The owner of FSiLang is shown by its class name and every other component by
        /// its Name.
        /// </summary>
        internal void AddComponent(TTreeNode ANode, Component AComponent)
        {
            int i;
            TTreeNode Node;
            if ((AComponent != FSiLang) && !(AComponent is raltaLia.TsiLangDispatcher))
            {
                string S;

                if (AComponent == TComponentHelper.get_Owner(FSiLang))
                    S = TObjectHelper.ClassName(TObjectHelper.ClassType(AComponent));
                else
                    S = TComponentHelper.get_Name(AComponent);
                // Only FSiLang's owner and components sharing that owner get a node and a combo
                // entry. Any other component gets no node of its own, and its children are
                // attached to the first tree node instead.
                if (TComponentHelper.get_Owner(AComponent) == TComponentHelper.get_Owner(FSiLang) || 
                    AComponent == TComponentHelper.get_Owner(FSiLang))
                {
                    if (AComponent == TComponentHelper.get_Owner(FSiLang))
                        cbComponents.Items.AddObject(S, AComponent);
                    else
                        cbComponents.Items.AddObject(Format("%s: %s", new [] {
                         S,
                         TObjectHelper.ClassName(TObjectHelper.ClassType(AComponent)) }), AComponent);
                    // add to TreeView
                    Node = Unit.frmExcludeFromTranslation.tvComponents.Items.AddChildObject(ANode, S, AComponent);
                    // Images: 0 for the owner, 4 for controls that accept child controls, 3 for
                    // other windowed controls, 2 for other controls and 1 for non-visual
                    // components. Adding 7 later selects the excluded variant of each.
                    if (AComponent == TComponentHelper.get_Owner(FSiLang))
                        Node.ImageIndex = 0;
                    else if (AComponent is TControl && (((TControl)AComponent).ControlStyle & TControlStyle.csAcceptsControls) != 0)
                        Node.ImageIndex = 4;
                    else if (AComponent is TWinControl)
                        Node.ImageIndex = 3;
                    else if (AComponent is TControl)
                        Node.ImageIndex = 2;
                    else
                        Node.ImageIndex = 1;
                    // -1 means no state image. The selected image is kept equal to the normal one
                    // so selection does not change the icon.
                    Node.StateIndex = -1;
                    Node.SelectedIndex = Node.ImageIndex;
                }
                else
                    Node = tvComponents.Items[0];

                // For the owner, non-visual components are added along with only those controls
                // whose Parent is the owner itself. Nested controls are reached through their
                // parent's Controls, so the tree follows the visual parent chain.
                if (AComponent == TComponentHelper.get_Owner(FSiLang))
                {
                    for (i = 0; i <= TComponentHelper.get_ComponentCount(AComponent) - 1; i++)
                        if (!(TComponentHelper.get_Components(AComponent, i) is TControl))
                            AddComponent(Node, TComponentHelper.get_Components(AComponent, i));
                        else if (((TControl)TComponentHelper.get_Components(AComponent, i)).Parent == AComponent)
                            AddComponent(Node, TComponentHelper.get_Components(AComponent, i));
                }
                else if (AComponent is TControl)
                    if (AComponent is TWinControl)
                        for (i = 0; i <= ((TWinControl)AComponent).ControlCount - 1; i++)
                            AddComponent(Node, ((TWinControl)AComponent).get_Controls(i));
            }
        }
        
        /// <summary>
        /// Marks the tree nodes for names already present in the component list. Unknown names give
        /// null and are skipped, and nodes already at 7 or above are left alone, so a second call
        /// cannot push an index to 14 or more.
        /// </summary>
        internal void SyncExcluded()
        {
            int i;
            TTreeNode FNode = null;
            for (i = 0; i <= lbExclComponents.Items.Count - 1; i++)
            {
                FNode = FindComponentNode(lbExclComponents.Items.get_Strings(i));
                if (FNode != null && FNode.ImageIndex < 7)
                {
                    FNode.ImageIndex = FNode.ImageIndex + 7;
                    FNode.SelectedIndex = FNode.ImageIndex;
                }
            }
        }
        
        /// <summary>
        /// Rejects "Name", every property of a component already in the component list, names in
        /// the property list, and listed pairs. For example, Caption on Button1 is refused if
        /// "Caption" or "Button1.Caption" is listed. Nested properties are checked too, so a Name
        /// property inside a font is also refused.
        /// </summary>
        internal bool CanAddProperty(string PropertyName, string ComponentName)
        {
            return !(PropertyName == "Name" || lbExclComponents.Items.IndexOf(ComponentName) != - 1 || lbExclProperties.Items.IndexOf(PropertyName) != - 1 || lbExclCompProps.Items.IndexOf(ComponentName + "." + PropertyName) != - 1);
        }
        
        /// <summary>
        /// Walks the nodes in GetNext order, which is depth-first, and compares text
        /// case-insensitively. It returns the first match, or null when the walk runs off the end.
        /// </summary>
        internal TTreeNode FindComponentNode(string S)
        {
            TTreeNode Result = tvComponents.Items[0];
            while (AnsiCompareText(Result.Text, S) != 0)
            {
                Result = Result.GetNext();
                if (Result == null) break;
            }
            return Result;
        }
        
        /// <summary>
        /// The TPropertyData objects hang on node Data, so they are freed before the nodes are
        /// cleared. FORec carries the component name, so nested properties are checked against that
        /// component in CanAddProperty.
        /// </summary>
        internal void FillProperties(Component AComponent, string AName)
        {
            int i;
            // free PropertiesData
            for (i = 0; i <= tvProperties.Items.Count - 1; i++)
                if (tvProperties.Items[i].Data != null) TObjectHelper.Free(tvProperties.Items[i].Data);
            // erase properties
            tvProperties.Items.Clear();
            // read new properties
            PropertyName2 FORec = new PropertyName2();
            FORec.AName = AName;
            AddProperties(ref FORec, this, AComponent, null);
        }
        
        /// <summary>
        /// Lists the name only once and raises the icon by 7 only once, but sets WasChanged even
        /// when the component was already excluded.
        /// </summary>
        internal void ExcludeSelectedComponent(TTreeNode Node)
        {
            if (lbExclComponents.Items.IndexOf(Node.Text) == -1) lbExclComponents.Items.Add(Node.Text);
            if (Node.ImageIndex < 7)
            {
                Node.ImageIndex = Node.ImageIndex + 7;
                Node.SelectedIndex = Node.ImageIndex;
            }
            WasChanged = true;
        }
        
        internal bool CompHasProperty(Component AComponent, string PropertyName)
        {
            return IsPublishedProp(AComponent, PropertyName);
        }
        
        /// <summary>
        /// Does nothing on the first page. LB is the property-name list on page two and the
        /// component-qualified list on page three, where entries look like "Button1.Caption".
        /// </summary>
        internal void AddPropertyToList(TAddbyProperty AddType, TPropertyData PropData, string TypeOrPropName)
        {
            if (pcExcluded.ActivePage != TabSheet1)
            {
                int i;
                TListBox LB = null;
                if (pcExcluded.ActivePage == TabSheet2)
                    LB = lbExclProperties;
                else if (pcExcluded.ActivePage == TabSheet3) LB = lbExclCompProps;
                switch (AddType)
                {
                    // No duplicate check is made here; callers use CanAddProperty first.
                    // Rebuilding the property tree afterwards removes the newly listed property
                    // from it.
                    case TAddbyProperty.apSelected:
                        if (tvProperties.Selected == null) return;
                        string S = "";
                        if (pcExcluded.ActivePage == TabSheet2)
                            S = tvProperties.Selected.Text;
                        else if (pcExcluded.ActivePage == TabSheet3)
                            S = tvComponents.Selected.Text + "." + tvProperties.Selected.Text;
                        LB.Items.Add(S);
                        FillProperties(tvComponents.Selected.Data as Component, tvComponents.Selected.Text);
                        break;
                    // Selects every tree node in turn and relies on each selection refilling
                    // tvProperties through the tree's change handler. It then restores the user's
                    // selection. Every node built by AddProperties carries TPropertyData, so the
                    // cast holds.
                    case TAddbyProperty.apByType:
                        TTreeNode FSelected = tvProperties.Selected;
                        if (FSelected == null) return;
                        TTreeNode FSelect = tvComponents.Selected;
                        S = "";
                        for (i = 0; i <= tvComponents.Items.Count - 1; i++)
                        {
                            tvComponents.Selected = tvComponents.Items[i];
                            int J;
                            for (J = 0; J <= tvProperties.Items.Count - 1; J++)
                                if (PropData.TypeName == ((TPropertyData)tvProperties.Items[J].Data).TypeName)
                                {
                                    if (pcExcluded.ActivePage == TabSheet2)
                                        S = tvProperties.Items[J].Text;
                                    else if (pcExcluded.ActivePage == TabSheet3)
                                        S = tvComponents.Selected.Text + "." + tvProperties.Items[J].Text;
                                    if (LB.Items.IndexOf(S) == -1) LB.Items.Add(S);
                                }
                        }
                        tvComponents.Selected = FSelect;
                        break;
                    case TAddbyProperty.apByTypeName:
                        FSelected = tvProperties.Selected;
                        if (FSelected == null) return;
                        FSelect = tvComponents.Selected;
                        S = "";
                        for (i = 0; i <= tvComponents.Items.Count - 1; i++)
                        {
                            tvComponents.Selected = tvComponents.Items[i];
                            int J;
                            for (J = 0; J <= tvProperties.Items.Count - 1; J++)
                                if (Pos(TypeOrPropName, AnsiUpperCase(((TPropertyData)tvProperties.Items[J].Data).TypeName)) > 0)
                                {
                                    if (pcExcluded.ActivePage == TabSheet2)
                                        S = tvProperties.Items[J].Text;
                                    else if (pcExcluded.ActivePage == TabSheet3)
                                        S = tvComponents.Selected.Text + "." + tvProperties.Items[J].Text;
                                    if (LB.Items.IndexOf(S) == -1) LB.Items.Add(S);
                                }
                        }
                        tvComponents.Selected = FSelect;
                        break;
                    case TAddbyProperty.apByName:
                        FSelected = tvProperties.Selected;
                        if (FSelected == null) return;
                        FSelect = tvComponents.Selected;
                        S = "";
                        for (i = 0; i <= tvComponents.Items.Count - 1; i++)
                        {
                            tvComponents.Selected = tvComponents.Items[i];
                            int J;
                            for (J = 0; J <= tvProperties.Items.Count - 1; J++)
                                if (Pos(TypeOrPropName, AnsiUpperCase(tvProperties.Items[J].Text)) > 0)
                                {
                                    if (pcExcluded.ActivePage == TabSheet2)
                                        S = tvProperties.Items[J].Text;
                                    else if (pcExcluded.ActivePage == TabSheet3)
                                        S = tvComponents.Selected.Text + "." + tvProperties.Items[J].Text;
                                    if (LB.Items.IndexOf(S) == -1) LB.Items.Add(S);
                                }
                        }
                        tvComponents.Selected = FSelect;
                        break;
                }
                WasChanged = true;
            }
        }
        
        /// <summary>
        /// Any page other than the first two maps to the component-qualified list.
        /// </summary>
        internal TListBox GetActiveList()
        {
            if (pcExcluded.ActivePage == TabSheet1)
                return lbExclComponents;
            else if (pcExcluded.ActivePage == TabSheet2)
                return lbExclProperties;
            else
                return lbExclCompProps;
        }
        
        /// <summary>
        /// Items are deleted from the end backwards so the indexes still to be visited stay valid.
        /// On the property pages the property tree is rebuilt afterwards so the removed names
        /// appear in it again.
        /// </summary>
        internal void DeleteSelectedFromList()
        {
            int i;
            if (pcExcluded.ActivePage != TabSheet1)
            {
                for (i = GetActiveList().Items.Count - 1; i >= 0; i--)
                    if (GetActiveList().get_Selected(i)) GetActiveList().Items.Delete(i);
                if (tvComponents.Selected != null)
                    FillProperties(tvComponents.Selected.Data as Component, tvComponents.Selected.Text);
            }
            else
            {
                // Runs before the deletions because the list strings are needed to find the nodes,
                // which are lowered by 7 back to their normal icon.
                for (i = 0; i <= lbExclComponents.Items.Count - 1; i++)
                    if (lbExclComponents.get_Selected(i))
                    {
                        var Node = FindComponentNode(lbExclComponents.Items.get_Strings(i));
                        if (Node != null && Node.ImageIndex >= 7)
                        {
                            Node.ImageIndex = Node.ImageIndex - 7;
                            Node.SelectedIndex = Node.ImageIndex;
                        }
                    }
                for (i = GetActiveList().Items.Count - 1; i >= 0; i--)
                    if (GetActiveList().get_Selected(i)) GetActiveList().Items.Delete(i);
            }
            WasChanged = true;
        }
        
        /// <summary>
        /// Stores the list as CommaText; a list holding Caption and Hint is saved as
        /// "Caption,Hint". The editor key is created if it is missing.
        /// </summary>
        internal void SaveDefaults()
        {
            // write to registry
            var Reg = new Borland.Vcl.Registry.TRegistry();
            try
            {
                if (Reg.OpenKey(@"\Software\LanveVel\TsiLang\ExcludeEditor", true))
                    Reg.WriteString("DefaultExclProps", DefaultList.CommaText);
            }
            finally
            {
                Reg.Free();
            }
        }

        /// <summary>
        /// Every assignment, including each splitter move, writes the value to the registry at
        /// once.
        /// </summary>
        internal void SetLeftPanelWidth(int Value)
        {
            FLeftPanelWidth = Value;
            var Reg = new Borland.Vcl.Registry.TRegistry();
            try
            {
                if (Reg.OpenKey(@"\Software\LanveVel\TsiLang\ExcludeEditor", true))
                    Reg.WriteInteger("LeftPanelWidth", FLeftPanelWidth);
            }
            finally
            {
                Reg.Free();
            }
        }

        internal void SetPropertiesPanelHeight(int Value)
        {
            FPropertiesPanelHeight = Value;
            var Reg = new Borland.Vcl.Registry.TRegistry();
            try
            {
                if (Reg.OpenKey(@"\Software\LanveVel\TsiLang\ExcludeEditor", true))
                    Reg.WriteInteger("PropertiesPanelHeight", FPropertiesPanelHeight);
            }
            finally
            {
                Reg.Free();
            }
        }

        /// <summary>
        /// Hidden from property browsers under the standard System.ComponentModel attribute.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int LeftPanelWidth
        {
            get
            {
                return FLeftPanelWidth;
            }
            set
            {
                SetLeftPanelWidth(value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int PropertiesPanelHeight
        {
            get
            {
                return FPropertiesPanelHeight;
            }
            set
            {
                SetPropertiesPanelHeight(value);
            }
        }

        public TfrmExcludeFromTranslation(Component AOwner) : base(AOwner)
        {
        }

        public TfrmExcludeFromTranslation(Component AOwner, int Dummy, FormCreateOptions Options) : base(AOwner, Dummy, Options)
        {
        }

        /// <summary>
        /// Recursive walk that adds one tree node per accepted property of AObject under Node,
        /// starting at the root when Node is null. A missing property list is treated as zero
        /// properties.
        /// </summary>
        private static void AddProperties(ref PropertyName2 FORec, TfrmExcludeFromTranslation Self, object AObject, TTreeNode Node)
        {
            if (AObject != null)
            {
                TTreeNode FNode;
                int i;
                object PropObj;
                TCollection FCollection;
                int J;
                TTreeNode FNode1;
                var PropList = GetPropList(TObjectHelper.ClassInfo(TObjectHelper.ClassType(AObject)), tkProperties, true);
                var PropCount = PropList != null ? PropList.Length : 0;
                try
                {
                    for (i = 0; i <= PropCount - 1; i++)
                    {
                        TTypeKind Kind = TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PropList[i]));
                        // The byte check keeps the shift inside an int. A kind passes when it is
                        // tkClass or belongs to the raltaLia.Unit.tkStrings mask, and the name
                        // must also pass CanAddProperty for the component named in FORec.
                        if ((byte)Kind < 32 && (((int)raltaLia.Unit.tkStrings | (1 << (int)TTypeKind.tkClass)) & (1 << (byte)Kind)) != 0 && Self.CanAddProperty(PropList[i].Name, FORec.AName))
                            if (Kind != TTypeKind.tkClass)
                            {
                                // Leaf node for a non-class property. Its TypeName is the
                                // TTypeKind name with its first two characters removed, so tkXxx
                                // becomes "Xxx".
                                FNode = Self.tvProperties.Items.AddChild(Node, PropList[i].Name);
                                FNode.ImageIndex = 1;
                                FNode.SelectedIndex = 1;
                                FNode.Data = new TPropertyData(Self);
                                ((TPropertyData)FNode.Data).TypeKind = Kind;
                                ((TPropertyData)FNode.Data).PropertyDescription = TPropertyDescription.pdOrdinal;
                                ((TPropertyData)FNode.Data).TypeName = GetEnumName(typeof(TTypeKind), (int) (sbyte) ((byte)Kind)).Substring(2);
                            }
                            else
                            {
                                PropObj = raltaLia.Unit.siGetObjectProp(AObject, PropList[i]);
                                // Component-valued properties are followed only when the component
                                // is owned by the object being walked, which stops the walk from
                                // going into references to other components.
                                if (PropObj != null && (!(PropObj is Component) || TComponentHelper.get_Owner(PropObj as Component) == AObject))
                                {
                                    FNode = Self.tvProperties.Items.AddChild(Node, PropList[i].Name);
                                    FNode.ImageIndex = 6;
                                    FNode.SelectedIndex = 6;
                                    FNode.Data = new TPropertyData(Self);
                                    ((TPropertyData)FNode.Data).TypeKind = TTypeKind.tkClass;
                                    // TStrings values get the fixed TypeName "TStrings", while
                                    // collections and other objects use their runtime class name.
                                    // TypeName is what the by-type actions match against.
                                    if (PropObj is TStrings)
                                    {
                                        ((TPropertyData)FNode.Data).PropertyDescription = TPropertyDescription.pdTStrings;
                                        ((TPropertyData)FNode.Data).TypeName = "TStrings";
                                    }
                                    else if (PropObj is TCollection)
                                    {
                                        ((TPropertyData)FNode.Data).PropertyDescription = TPropertyDescription.pdCollection;
                                        ((TPropertyData)FNode.Data).TypeName = TObjectHelper.ClassName(TObjectHelper.ClassType(PropObj));
                                    }
                                    else
                                    {
                                        ((TPropertyData)FNode.Data).PropertyDescription = TPropertyDescription.pdPersistent;
                                        ((TPropertyData)FNode.Data).TypeName = TObjectHelper.ClassName(TObjectHelper.ClassType(PropObj));
                                    }
                                    // Descends into the object's own properties under the new
                                    // node, so nested names appear as children.
                                    AddProperties(ref FORec, Self, PropObj, FNode);
                                    // Each collection item gets a node such as "0 - TSomeItem"
                                    // marked pdCollectionItem, and its own properties are walked
                                    // below it. The " - " in that text is what the "All having"
                                    // action looks for before using the parent name.
                                    if (PropObj is TCollection)
                                    {
                                        FCollection = (PropObj as Borland.Vcl.Classes.TCollection);
                                        for (J = 0; J <= FCollection.Count - 1; J++)
                                        {
                                            FNode1 = Self.tvProperties.Items.AddChild(FNode, Format("%d - %s", new object[] {
                                         J,
                                         TCollectionItem.ClassName(FCollection.ItemClass)
}));
                                            FNode1.ImageIndex = 6;
                                            FNode1.SelectedIndex = 6;
                                            FNode1.Data = new TPropertyData(Self);
                                            ((TPropertyData)FNode1.Data).TypeKind = TTypeKind.tkClass;
                                            ((TPropertyData)FNode1.Data).PropertyDescription = TPropertyDescription.pdCollectionItem;
                                            ((TPropertyData)FNode1.Data).TypeName = TCollectionItem.ClassName(FCollection.ItemClass);
                                            AddProperties(ref FORec, Self, FCollection.get_Items(J), FNode1);
                                        }
                                    }
                                    // Class nodes that end up with no children are removed, except
                                    // for TFont values and TStrings properties, which stay even
                                    // when empty.
                                    if (FNode.Count == 0 && !(PropObj is TFont) && (((TPropertyData)FNode.Data).PropertyDescription != TPropertyDescription.pdTStrings)) FNode.Free();
                                }
                            }
                    }
                }
                finally
                {
                }
            }
        }
        /// <summary>
        /// Depth-first, so every descendant at every level is excluded, but the starting node is
        /// not.
        /// </summary>
        private static void ExcludeChildComponents(TfrmExcludeFromTranslation Self, TTreeNode Node)
        {
            int i;
            for (i = 0; i <= Node.Count - 1; i++)
            {
                Self.ExcludeSelectedComponent(Node[i]);
                if (Node[i].HasChildren) ExcludeChildComponents(Self, Node[i]);
            }
        }
        /// <summary>
        /// Each copy is owned by Self and shares the source's Caption, OnClick and Action. Children
        /// are copied recursively under the copy just added, which is always the last item of
        /// ToItem.
        /// </summary>
        private static void CopyMenuItem(TfrmExcludeFromTranslation Self, TMenuItem ToItem, TMenuItem Item)
        {
            int i;
            TMenuItem FItem = new TMenuItem(Self);
            FItem.Caption = Item.Caption;
            FItem.OnClick = Item.OnClick;
            FItem.Action = Item.Action;
            ToItem.Add(FItem);
            for (i = 0; i <= Item.Count - 1; i++)
                CopyMenuItem(Self, ToItem.get_Items(ToItem.Count - 1), Item.get_Items(i));
        }
    }
}
