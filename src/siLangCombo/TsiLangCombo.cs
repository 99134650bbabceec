/*
 * Owner-drawn combo box that lists the languages of a linked dispatcher or, when none is set, a
 * linked language component, and lets the user change the active language. UpdateInfo rebuilds the
 * items from the linked LangNames and resizes the LanguageInfos collection to the same count. Each
 * entry's own LanguageName is preferred over the linked name. DrawItem paints each row with its
 * entry's flag image, font name and charset, and MeasureItem sets a minimum row height. Loaded
 * selects the item for the active language and Change writes the selection back; item index and
 * language number differ by one, and the dispatcher takes precedence at every step. Most members
 * only republish inherited properties and events, forwarding to base.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Vcl.Types;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Windows;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Menus;
using raltaLia;

namespace siLangCombo
{
    public partial class TsiLangCombo : TCustomComboBox
    {

        /// <summary>
        /// Republishes the inherited property as browsable. Get and set pass straight to the base
        /// control, as they do for the other plain properties below.
        /// </summary>
        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool AutoComplete
        {
            get { return base.AutoComplete; }
            set { base.AutoComplete = value; }
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool AutoDropDown
        {
            get { return base.AutoDropDown; }
            set { base.AutoDropDown = value; }
        }

        public TNotifyEvent OnCloseUp
        {
            // Synchronized makes each event accessor hold the lock on this instance while it runs;
            // the other event properties below do the same.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnCloseUp; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnCloseUp = value; }
        }

        public TNotifyEvent OnSelect
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnSelect; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnSelect = value; }
        }

        public TContextPopupEvent OnContextPopup
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnContextPopup; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnContextPopup = value; }
        }

        public TAnchors Anchors
        {
            get { return base.Anchors; }
            set { base.Anchors = value; }
        }
        /// <summary>
        /// Forwards the inherited stored_ test for Anchors unchanged; every stored_ method in this
        /// class does the same for its own property.
        /// </summary>
        public bool stored_Anchors()
        {
            return base.stored_Anchors();
        }

        [Browsable(true)]
        [DefaultValue((short)15)]
        public TBevelEdges BevelEdges
        {
            get { return base.BevelEdges; }
            [param: In]
            set { base.BevelEdges = value; }
        }

        [DefaultValue((short)2)]
        [Browsable(true)]
        public TBevelCut BevelInner
        {
            get { return base.BevelInner; }
            [param: In]
            set { base.BevelInner = value; }
        }

        [DefaultValue((short)0)]
        [Browsable(true)]
        public TBevelKind BevelKind
        {
            get { return base.BevelKind; }
            [param: In]
            set { base.BevelKind = value; }
        }

        [Browsable(true)]
        [DefaultValue((short)1)]
        public TBevelCut BevelOuter
        {
            get { return base.BevelOuter; }
            [param: In]
            set { base.BevelOuter = value; }
        }

        public TBiDiMode BiDiMode
        {
            get { return base.BiDiMode; }
            set { base.BiDiMode = value; }
        }
        public bool stored_BiDiMode()
        {
            return base.stored_BiDiMode();
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public TEditCharCase CharCase
        {
            get { return base.CharCase; }
            set { base.CharCase = value; }
        }

        [Browsable(true)]
        public TSizeConstraints Constraints
        {
            get { return base.Constraints; }
            [param: In]
            set { base.Constraints = value; }
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public TDragKind DragKind
        {
            get { return base.DragKind; }
            set { base.DragKind = value; }
        }

        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool ParentBiDiMode
        {
            get { return base.ParentBiDiMode; }
            set { base.ParentBiDiMode = value; }
        }

        public TEndDragEvent OnEndDock
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnEndDock; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnEndDock = value; }
        }

        public TStartDockEvent OnStartDock
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnStartDock; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnStartDock = value; }
        }

        public TColor Color
        {
            get { return base.Color; }
            set { base.Color = value; }
        }
        public bool stored_Color()
        {
            return base.stored_Color();
        }

        public bool Ctl3D
        {
            get { return base.Ctl3D; }
            set { base.Ctl3D = value; }
        }
        public bool stored_Ctl3D()
        {
            return base.stored_Ctl3D();
        }

        [Browsable(true)]
        [DefaultValue((short)(-12))]
        public TCursor DragCursor
        {
            get { return base.DragCursor; }
            set { base.DragCursor = value; }
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public TDragMode DragMode
        {
            get { return base.DragMode; }
            set { base.DragMode = value; }
        }

        [DefaultValue(8)]
        [Browsable(true)]
        public int DropDownCount
        {
            get { return base.DropDownCount; }
            [param: In]
            set { base.DropDownCount = value; }
        }

        public bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }
        public bool stored_Enabled()
        {
            return base.stored_Enabled();
        }

        public TFont Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }
        public bool stored_Font()
        {
            return base.stored_Font();
        }

        [Browsable(true)]
        [DefaultValue((short)3)]
        public TImeMode ImeMode
        {
            get { return base.ImeMode; }
            set { base.ImeMode = value; }
        }

        [Browsable(true)]
        [TImeName]
        public string ImeName
        {
            [return: TImeName]
            get { return base.ImeName; }
            [param: TImeName]
            set { base.ImeName = value; }
        }

        [Browsable(true)]
        public int ItemHeight
        {
            get { return base.ItemHeight; }
            set { base.ItemHeight = value; }
        }

        [Browsable(true)]
        [DefaultValue(0)]
        public int MaxLength
        {
            get { return base.MaxLength; }
            set { base.MaxLength = value; }
        }

        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool ParentColor
        {
            get { return base.ParentColor; }
            set { base.ParentColor = value; }
        }

        [DefaultValue((short)(-1))]
        [Browsable(true)]
        public bool ParentCtl3D
        {
            get { return base.ParentCtl3D; }
            set { base.ParentCtl3D = value; }
        }

        [DefaultValue((short)(-1))]
        [Browsable(true)]
        public bool ParentFont
        {
            get { return base.ParentFont; }
            set { base.ParentFont = value; }
        }

        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool ParentShowHint
        {
            get { return base.ParentShowHint; }
            set { base.ParentShowHint = value; }
        }

        [Browsable(true)]
        public TPopupMenu PopupMenu
        {
            get { return base.PopupMenu; }
            set { base.PopupMenu = value; }
        }

        public bool ShowHint
        {
            get { return base.ShowHint; }
            set { base.ShowHint = value; }
        }
        public bool stored_ShowHint()
        {
            return base.stored_ShowHint();
        }

        [DefaultValue((short)(-1))]
        [Browsable(true)]
        public TTabOrder TabOrder
        {
            get { return base.TabOrder; }
            set { base.TabOrder = value; }
        }

        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool TabStop
        {
            get { return base.TabStop; }
            set { base.TabStop = value; }
        }

        public bool Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }
        public bool stored_Visible()
        {
            return base.stored_Visible();
        }

        public TNotifyEvent OnChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnChange; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnChange = value; }
        }

        public TNotifyEvent OnClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnClick; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnClick = value; }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool stored_OnClick()
        {
            return base.stored_OnClick();
        }

        public TNotifyEvent OnDblClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnDblClick; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnDblClick = value; }
        }

        public TDragDropEvent OnDragDrop
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnDragDrop; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnDragDrop = value; }
        }

        public TDragOverEvent OnDragOver
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnDragOver; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnDragOver = value; }
        }

        public TDrawItemEvent OnDrawItem
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnDrawItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnDrawItem = value; }
        }

        public TNotifyEvent OnDropDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnDropDown; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnDropDown = value; }
        }

        public TEndDragEvent OnEndDrag
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnEndDrag; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnEndDrag = value; }
        }

        public TNotifyEvent OnEnter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnEnter; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnEnter = value; }
        }

        public TNotifyEvent OnExit
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnExit; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnExit = value; }
        }

        public TKeyEvent OnKeyDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnKeyDown; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnKeyDown = value; }
        }

        public TKeyPressEvent OnKeyPress
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnKeyPress; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnKeyPress = value; }
        }

        public TKeyEvent OnKeyUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnKeyUp; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnKeyUp = value; }
        }

        public TMeasureItemEvent OnMeasureItem
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnMeasureItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnMeasureItem = value; }
        }

        public TStartDragEvent OnStartDrag
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return base.OnStartDrag; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { base.OnStartDrag = value; }
        }

        /// <summary>
        /// Assigning goes through SetsiLang, so linking a component immediately rebuilds the item
        /// list.
        /// </summary>
        [Browsable(true)]
        public raltaLia.TsiCustomLang siLang
        {
            get { return FsiLang; }
            [param: In]
            set { SetsiLang(value); }
        }

        /// <summary>
        /// Assigning goes through SetsiLangDispatcher, so linking a dispatcher rebuilds the items,
        /// and from then on its names override those of siLang.
        /// </summary>
        [Browsable(true)]
        public raltaLia.TsiLangDispatcher siLangDispatcher
        {
            get { return FsiLangDispatcher; }
            [param: In]
            set { SetsiLangDispatcher(value); }
        }

        /// <summary>
        /// Per-language display data whose positions line up with the combo items: entry i supplies
        /// the flag, font and optional name for item i.
        /// </summary>
        [Browsable(true)]
        public TLanguageInfos LanguageInfos
        {
            get { return FLanguageInfos; }
            [param: In]
            set { SetLanguageInfos(value); }
        }
        /// <summary>
        /// Stores the link and rebuilds the items at once. If a dispatcher is also linked,
        /// UpdateInfo still reads the dispatcher's names, so the new link only shows once the
        /// dispatcher is cleared.
        /// </summary>
        internal void SetsiLang([In] raltaLia.TsiCustomLang Value)
        {
            FsiLang = Value;
            UpdateInfo();
        }

        internal void SetsiLangDispatcher([In] raltaLia.TsiLangDispatcher Value)
        {
            FsiLangDispatcher = Value;
            UpdateInfo();
        }

        /// <summary>
        /// Only swaps the collection reference; the items are not rebuilt here, so the visible
        /// names stay stale until UpdateInfo runs again. Destroy frees whichever collection is held
        /// at that time.
        /// </summary>
        internal void SetLanguageInfos([In] TLanguageInfos Value)
        {
            FLanguageInfos = Value;
        }

        /// <summary>
        /// Drops the reference to a linked dispatcher or component that is being removed, so later
        /// drawing, loading or Change calls do not touch it. The existing items are left as they
        /// are.
        /// </summary>
        protected internal override void Notification(Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            if (Operation == TOperation.opRemove)
                if (Object.Equals(AComponent, FsiLang))
                    FsiLang = null;
                else if (Object.Equals(AComponent, FsiLangDispatcher))
                    FsiLangDispatcher = null;
        }

        protected internal override void DrawItem(int Index, TRect Rect, TOwnerDrawState State)
        {
            ((TControlCanvas)Canvas).UpdateTextFlags();
            // An assigned OnDrawItem handler takes over the whole row, including the background,
            // flag and text.
            if (OnDrawItem != null)
                OnDrawItem(this, Index, Rect, State);
            else
            {
                TCanvas ItemCanvas = Canvas;
                // Clears the row first, so an index with no LanguageInfos entry still ends up as a
                // blank row.
                ItemCanvas.FillRect(Rect);
                // Guards the lookup: with an empty collection, Count - 1 is -1 and nothing beyond
                // the background is drawn.
                if (Index <= LanguageInfos.Count - 1)
                {
                    TLanguageInfo LanguageInfo = LanguageInfos[Index];
                    // Uses the entry's font name and charset so each language name can render in
                    // its own script; this changes the shared canvas font for this row only until
                    // the next row resets it.
                    ItemCanvas.Font.Name = LanguageInfo.FontName;
                    ItemCanvas.Font.Charset = LanguageInfo.FontCharset;
                    // The flag sits 1 pixel in from the left and 2 pixels down from the top of the
                    // row rectangle.
                    ItemCanvas.Draw(Rect.Left + 1, Rect.Top + 2, LanguageInfo.FlagImage);

                    string S = LanguageInfo.LanguageName;
                    // Same fallback order as UpdateInfo: the dispatcher's name at this index
                    // first, then the linked component's. If neither is linked the text stays
                    // empty.
                    if (String.IsNullOrEmpty(S))
                        if (FsiLangDispatcher != null)
                            S = FsiLangDispatcher.LangNames[Index];
                        else
                            if (FsiLang != null)
                                S = FsiLang.LangNames[Index];

                    // Selected or focused rows use the highlight text color; all other rows use
                    // the control's own font color, not the per-language font set above.
                    if ((State & (TOwnerDrawState.odSelected | TOwnerDrawState.odFocused)) != 0)
                        ItemCanvas.Font.Color = Borland.Vcl.Graphics.Unit.clHighlightText;
                    else
                        ItemCanvas.Font.Color = base.Font.Color;
                    // Text starts 23 pixels (19 + 4) right of the row's left edge, clear of the
                    // flag. For example, with Rect.Left = 0 the flag is at x = 1 and the text at x
                    // = 23.
                    ItemCanvas.TextOut(Rect.Left + 19 + 4, Rect.Top + 1, S);
                }
            }
        }

        protected internal override void MeasureItem(int Index, ref int Height)
        {
            // A user handler fully decides the height; the default rule below is skipped.
            if (OnMeasureItem != null)
                OnMeasureItem(this, Index, ref Height);
            else
            {
                // The default only raises the height, never lowers it. For example, a TextHeight
                // of 13 gives 16: a proposed height of 12 becomes 16, while 18 stays 18.
                int H = Canvas.TextHeight("H") + 3;
                if (H > Height)
                    Height = H;
            }
        }

        protected internal void UpdateInfo()
        {
            // BeginUpdate is paired with EndUpdate in the finally block, so the early return below
            // still ends the update.
            Items.BeginUpdate();
            try
            {
                // The items are cleared before the source is looked up, so with no dispatcher and
                // no component the combo is left empty.
                Items.Clear();
                TStrings Strings = null;
                if (FsiLangDispatcher != null) Strings = FsiLangDispatcher.LangNames;
                else if (FsiLang != null) Strings = FsiLang.LangNames;

                // With no linked source, LanguageInfos keeps its current size and contents.
                if (Strings == null) return;

                // Trims from the end until the counts match. This relies on Free removing the
                // entry from the collection so that Count drops. For example, 5 entries with 3
                // names frees indexes 4 and then 3.
                while (LanguageInfos.Count > Strings.Count)
                    LanguageInfos[LanguageInfos.Count - 1].Free();
                // Appends blank entries for languages that have none. For example, 2 entries with
                // 3 names adds one entry at index 2.
                while (LanguageInfos.Count < Strings.Count)
                    LanguageInfos.Add();

                // Builds one item per language in language order. An entry with a non-empty
                // LanguageName overrides the name taken from the source.
                for (int iCount = 0, LastIndex = LanguageInfos.Count - 1; iCount <= LastIndex; iCount++)
                    if (!String.IsNullOrEmpty(LanguageInfos[iCount].LanguageName))
                        Items.Add(LanguageInfos[iCount].LanguageName);
                    else
                        Items.Add(Strings[iCount]);
            }
            finally
            {
                Items.EndUpdate();
            }

            // Repaint is skipped while the component is still streaming, because the setters can
            // call this during loading; Loaded runs UpdateInfo again afterwards.
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) Repaint();
        }

        protected internal override void Loaded()
        {
            // The base Loaded runs first, then the items are rebuilt from the now-complete links
            // before a selection is made.
            base.Loaded();
            UpdateInfo();

            // Languages are numbered from 1 and items from 0. For example, ActiveLanguage 1
            // selects item 0 and ActiveLanguage 3 selects item 2. With no link, the selection is
            // left untouched.
            if (FsiLangDispatcher != null) ItemIndex = FsiLangDispatcher.ActiveLanguage - 1;
            else if (FsiLang != null) ItemIndex = FsiLang.ActiveLanguage - 1;
        }

        /// <summary>
        /// Choosing an item switches the dispatcher, else the linked component, to that language:
        /// the inverse of Loaded, item 0 is language 1.
        /// </summary>
        protected override void Change()
        {
            // The inherited change handling runs before the language is switched.
            base.Change();
            // The reverse of Loaded: item 2 sets language 3. With nothing selected ItemIndex is
            // -1, so the value written is 0.
            if (FsiLangDispatcher != null) FsiLangDispatcher.ActiveLanguage = ItemIndex + 1;
            else if (FsiLang != null) FsiLang.ActiveLanguage = ItemIndex + 1;
        }


        public TsiLangCombo(Component AOwner) : base(AOwner)
        {
            // The items must keep source order, because DrawItem, Loaded and Change all map item
            // positions directly to language numbers.
            Sorted = false;
            FsiLang = null;
            FsiLangDispatcher = null;

            // Variable owner-draw style makes the control call DrawItem and MeasureItem for each
            // row instead of painting plain strings.
            Style = TComboBoxStyle.csOwnerDrawVariable;
            // The collection is created with the factory singleton and this control as owner, and
            // it starts empty until UpdateInfo sizes it.
            FLanguageInfos = new TLanguageInfos(TLanguageInfo.LanguageInfoFactory.languageInfoSingleton, this);
        }

        public override void Destroy()
        {
            // The Disposed_ flag makes repeated Destroy calls no-ops, so the collection is freed
            // only once.
            if (!Disposed_)
            {
                // The collection is freed before the inherited destruction runs.
                FLanguageInfos.Free();
                base.Destroy();
                Disposed_ = true;
            }
        }

        static TsiLangCombo()
        {
            // Forces the static constructor of Unit to run before this class is first used.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
