// Stand-in for VCL.NET's Borland.Vcl.StdCtrls unit, written from this project's callers: labels,
// buttons, edits, memos and combo boxes as value holders; a button's Click closes its modal form,
// setting an edit's Text fires OnChange, picking a combo box item runs Click and Select.
using System;
using System.ComponentModel;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Menus;
using Borland.Vcl.Types;

namespace Borland.Vcl.StdCtrls
{
	public static partial class Unit
	{
	}

	/// <summary>Text alignment (VCL declares it in Classes, where it is still missing).</summary>
	public enum TAlignment { taLeftJustify, taRightJustify, taCenter }

	public enum TTextLayout { tlTop, tlCenter, tlBottom }

	/// <summary>A label. With AutoSize it takes the size of its text (wrapped at Constraints.MaxWidth when WordWrap).</summary>
	public class TLabel : TControl
	{
		bool FAutoSize = true, FWordWrap;

		public TLabel(Component AOwner) : base(AOwner)
		{
		}

		public new string Caption { get => base.Caption; set => base.Caption = value; }

		public new TFont Font { get => base.Font; set => base.Font = value; }

		public new bool ParentFont { get => base.ParentFont; set => base.ParentFont = value; }

		public new TColor Color { get => base.Color; set => base.Color = value; }

		public TAlignment Alignment { get; set; }

		public TTextLayout Layout { get; set; }

		public bool Transparent { get; set; }

		public bool ShowAccelChar { get; set; } = true;

		public bool AutoSize { get => FAutoSize; set { FAutoSize = value; AdjustBounds(); } }

		public bool WordWrap { get => FWordWrap; set { FWordWrap = value; AdjustBounds(); } }

		protected override void TextChanged() => AdjustBounds();

		protected override void FontChanged() => AdjustBounds();

		void AdjustBounds()
		{
			if (!FAutoSize) return;
			TCanvas C = Canvas;
			C.Font = Font;
			int W = C.TextWidth(Caption), H = C.TextHeight(Caption);
			int Max = Constraints.MaxWidth;
			if (FWordWrap && Max > 0 && W > Max)
			{
				H *= (W + Max - 1) / Max;
				W = Max;
			}
			Width = W;
			Height = H;
		}
	}

	/// <summary>A push button: Click hands its ModalResult to the parent form, then fires OnClick.</summary>
	public class TButton : TWinControl
	{
		public TButton(Component AOwner) : base(AOwner)
		{
		}

		public new string Caption { get => base.Caption; set => base.Caption = value; }

		public new TFont Font { get => base.Font; set => base.Font = value; }

		public new bool ParentFont { get => base.ParentFont; set => base.ParentFont = value; }

		public int ModalResult { get; set; }

		public bool Default { get; set; }

		public bool Cancel { get; set; }

		public TNotifyEvent OnClick { get; set; }

		public virtual void Click()
		{
			Forms.TCustomForm Form = Forms.Unit.GetParentForm(this);
			if (Form != null && ModalResult != 0) Form.ModalResult = ModalResult;
			OnClick?.Invoke(this);
		}
	}

	/// <summary>A one-line edit. Setting Text fires OnChange (not while the component is loading).</summary>
	public class TEdit : TWinControl
	{
		public TEdit(Component AOwner) : base(AOwner)
		{
			base.Color = Graphics.Unit.clWindow;
		}

		public new string Text { get => base.Text; set => base.Text = value; }

		public new TFont Font { get => base.Font; set => base.Font = value; }

		public new bool ParentFont { get => base.ParentFont; set => base.ParentFont = value; }

		public new TColor Color { get => base.Color; set => base.Color = value; }

		public int MaxLength { get; set; }

		public char PasswordChar { get; set; }

		public TNotifyEvent OnChange { get; set; }

		protected override void TextChanged()
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) OnChange?.Invoke(this);
		}

		/// <summary>Selects the whole text; nothing shows a selection here.</summary>
		public void SelectAll()
		{
		}
	}

	/// <summary>A multi-line edit: its text is Lines.</summary>
	public class TMemo : TWinControl
	{
		readonly TStringList FLines = new TStringList();

		public TMemo(Component AOwner) : base(AOwner)
		{
			base.Color = Graphics.Unit.clWindow;
		}

		public TStrings Lines { get => FLines; set => FLines.Assign(value); }

		/// <summary>The lines as one text, without a line break after the last line.</summary>
		public new string Text
		{
			get { string T = FLines.Text; return T.EndsWith("\r\n") ? T.Substring(0, T.Length - 2) : T; }
			set { FLines.Text = value; OnChange?.Invoke(this); }
		}

		public TNotifyEvent OnChange { get; set; }

		public TKeyPressEvent OnKeyPress { get; set; }

		public new TFont Font { get => base.Font; set => base.Font = value; }

		public new bool ParentFont { get => base.ParentFont; set => base.ParentFont = value; }

		public new TColor Color { get => base.Color; set => base.Color = value; }

		public bool WordWrap { get; set; } = true;
	}

	public enum TEditCharCase { ecNormal, ecUpperCase, ecLowerCase }

	public enum TComboBoxStyle { csDropDown, csSimple, csDropDownList, csOwnerDrawFixed, csOwnerDrawVariable }

	/// <summary>The state of an item being drawn: bit 1 &lt;&lt; ordinal, in VCL's order.</summary>
	[Flags]
	public enum TOwnerDrawState { odSelected = 1, odGrayed = 2, odDisabled = 4, odChecked = 8, odFocused = 16 }

	public delegate void TDrawItemEvent(TWinControl Control, int Index, TRect Rect, TOwnerDrawState State);

	public delegate void TMeasureItemEvent(TWinControl Control, int Index, ref int Height);

	/// <summary>
	/// A combo box: its Items, the selected ItemIndex (setting it fires nothing, as in VCL) and the
	/// values a descendant republishes. SelectItem is the user picking an item from the list.
	/// </summary>
	public class TCustomComboBox : TCustomListControl
	{
		readonly TStringList FItems = new TStringList();

		public TCustomComboBox(Component AOwner) : base(AOwner)
		{
			base.Color = Graphics.Unit.clWindow;
		}

		public TStrings Items { get => FItems; set => FItems.Assign(value); }

		public bool Sorted { get => FItems.Sorted; set => FItems.Sorted = value; }

		public TComboBoxStyle Style { get; set; }

		/// <summary>
		/// The user picks item Index: as on CBN_SELCHANGE, ItemIndex and Text follow the item, then
		/// Click and Select run (Select runs OnSelect, else Change).
		/// </summary>
		public void SelectItem(int Index)
		{
			ItemIndex = Index;
			base.Text = Index >= 0 && Index < FItems.Count ? FItems[Index] : "";
			Click();
			Select();
		}

		protected virtual void Click() => OnClick?.Invoke(this);

		protected virtual void Select()
		{
			if (OnSelect != null) OnSelect(this); else Change();
		}

		protected virtual void Change() => OnChange?.Invoke(this);

		protected internal virtual void DrawItem(int Index, TRect Rect, TOwnerDrawState State) => OnDrawItem?.Invoke(this, Index, Rect, State);

		protected internal virtual void MeasureItem(int Index, ref int Height) => OnMeasureItem?.Invoke(this, Index, ref Height);

		protected bool AutoComplete { get; set; } = true;

		protected bool AutoDropDown { get; set; }

		protected TAnchors Anchors { get; set; } = TAnchors.akLeft | TAnchors.akTop;

		protected bool stored_Anchors() => Anchors != (TAnchors.akLeft | TAnchors.akTop);

		protected TBevelEdges BevelEdges { get; set; } = TBevelEdges.beLeft | TBevelEdges.beTop | TBevelEdges.beRight | TBevelEdges.beBottom;

		protected TBevelCut BevelInner { get; set; } = TBevelCut.bvRaised;

		protected TBevelCut BevelOuter { get; set; } = TBevelCut.bvLowered;

		protected TBevelKind BevelKind { get; set; }

		protected bool ParentBiDiMode { get; set; } = true;

		protected bool stored_BiDiMode() => !ParentBiDiMode;

		protected TEditCharCase CharCase { get; set; }

		protected TDragKind DragKind { get; set; }

		protected TCursor DragCursor { get; set; } = (TCursor)(-12);

		protected TDragMode DragMode { get; set; }

		protected new TColor Color { get => base.Color; set => base.Color = value; }

		protected bool ParentColor { get; set; }

		protected bool stored_Color() => !ParentColor;

		protected bool Ctl3D { get; set; } = true;

		protected bool ParentCtl3D { get; set; } = true;

		protected bool stored_Ctl3D() => !ParentCtl3D;

		protected int DropDownCount { get; set; } = 8;

		protected bool stored_Enabled() => true;

		protected new TFont Font { get => base.Font; set => base.Font = value; }

		protected new bool ParentFont { get => base.ParentFont; set => base.ParentFont = value; }

		protected bool stored_Font() => !ParentFont;

		protected TImeMode ImeMode { get; set; } = TImeMode.imDontCare;

		protected string ImeName { get; set; } = "";

		protected int ItemHeight { get; set; } = 16;

		protected int MaxLength { get; set; }

		protected bool ShowHint { get; set; }

		protected bool ParentShowHint { get; set; } = true;

		protected bool stored_ShowHint() => !ParentShowHint;

		protected TPopupMenu PopupMenu { get; set; }

		protected TTabOrder TabOrder { get; set; } = -1;

		protected bool TabStop { get; set; } = true;

		protected bool stored_Visible() => true;

		protected TNotifyEvent OnChange { get; set; }

		protected TNotifyEvent OnClick { get; set; }

		protected bool stored_OnClick() => true;

		protected TNotifyEvent OnSelect { get; set; }

		protected TNotifyEvent OnCloseUp { get; set; }

		protected TNotifyEvent OnDropDown { get; set; }

		protected TNotifyEvent OnDblClick { get; set; }

		protected TNotifyEvent OnEnter { get; set; }

		protected TNotifyEvent OnExit { get; set; }

		protected TContextPopupEvent OnContextPopup { get; set; }

		protected TDragDropEvent OnDragDrop { get; set; }

		protected TDragOverEvent OnDragOver { get; set; }

		protected TEndDragEvent OnEndDock { get; set; }

		protected TEndDragEvent OnEndDrag { get; set; }

		protected TStartDockEvent OnStartDock { get; set; }

		protected TStartDragEvent OnStartDrag { get; set; }

		protected TDrawItemEvent OnDrawItem { get; set; }

		protected TMeasureItemEvent OnMeasureItem { get; set; }

		protected TKeyEvent OnKeyDown { get; set; }

		protected TKeyPressEvent OnKeyPress { get; set; }

		protected TKeyEvent OnKeyUp { get; set; }
	}

	/// <summary>
	/// A combo box as a form places it: the published values. Setting ItemIndex shows that item's
	/// text (nothing for -1) and fires nothing, as in VCL.
	/// </summary>
	public class TComboBox : TCustomComboBox
	{
		public TComboBox(Component AOwner) : base(AOwner)
		{
		}

		public override int ItemIndex
		{
			get => base.ItemIndex;
			set
			{
				base.ItemIndex = value;
				base.Text = value >= 0 && value < Items.Count ? Items[value] : "";
			}
		}

		public new string Text { get => base.Text; set => base.Text = value; }

		public new TNotifyEvent OnChange { get => base.OnChange; set => base.OnChange = value; }

		public new TNotifyEvent OnClick { get => base.OnClick; set => base.OnClick = value; }

		public new TDrawItemEvent OnDrawItem { get => base.OnDrawItem; set => base.OnDrawItem = value; }

		public new TNotifyEvent OnExit { get => base.OnExit; set => base.OnExit = value; }

		public new TKeyEvent OnKeyDown { get => base.OnKeyDown; set => base.OnKeyDown = value; }

		public new Menus.TPopupMenu PopupMenu { get => base.PopupMenu; set => base.PopupMenu = value; }

		public new int ItemHeight { get => base.ItemHeight; set => base.ItemHeight = value; }

		/// <summary>The list is dropped down; nothing draws it.</summary>
		public bool DroppedDown { get; set; }

		public new TMeasureItemEvent OnMeasureItem { get => base.OnMeasureItem; set => base.OnMeasureItem = value; }
	}

	/// <summary>A group box: a captioned frame holding controls.</summary>
	public class TGroupBox : TWinControl
	{
		public TGroupBox(Component AOwner) : base(AOwner)
		{
			ControlStyle |= TControlStyle.csAcceptsControls;
		}

		public new string Caption { get => base.Caption; set => base.Caption = value; }
	}

	public enum TListBoxStyle { lbStandard, lbOwnerDrawFixed, lbOwnerDrawVariable, lbVirtual, lbVirtualOwnerDraw }

	/// <summary>
	/// A list box: its Items and the selected ItemIndex; SelectItem is the user clicking an item.
	/// With MultiSelect each item has its own selected state, which goes with the item when items
	/// are added or deleted before it.
	/// </summary>
	public class TListBox : TCustomListControl
	{
		/// <summary>The items with their selected states.</summary>
		class TListBoxStrings : TStringList
		{
			internal readonly System.Collections.Generic.List<bool> FSelected = new System.Collections.Generic.List<bool>();

			protected override void InsertItem(int Index, string S, object O)
			{
				base.InsertItem(Index, S, O);
				FSelected.Insert(Index, false);
			}

			public override void Delete(int Index)
			{
				base.Delete(Index);
				FSelected.RemoveAt(Index);
			}

			public override void Clear()
			{
				base.Clear();
				FSelected.Clear();
			}
		}

		readonly TListBoxStrings FItems = new TListBoxStrings();

		public TListBox(Component AOwner) : base(AOwner)
		{
			base.Color = Graphics.Unit.clWindow;
		}

		public TStrings Items { get => FItems; set => FItems.Assign(value); }

		public TListBoxStyle Style { get; set; }

		public int ItemHeight { get; set; } = 13;

		public new TColor Color { get => base.Color; set => base.Color = value; }

		public bool MultiSelect { get; set; }

		public bool Sorted { get => FItems.Sorted; set => FItems.Sorted = value; }

		/// <summary>Whether item Index is selected: its own state with MultiSelect, else whether it is ItemIndex.</summary>
		public bool get_Selected(int Index)
		{
			if (Index < 0 || Index >= FItems.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
			return MultiSelect ? FItems.FSelected[Index] : Index == ItemIndex;
		}

		public void set_Selected(int Index, bool Value)
		{
			if (Index < 0 || Index >= FItems.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
			if (MultiSelect) FItems.FSelected[Index] = Value;
			else if (Value) ItemIndex = Index;
			else if (Index == ItemIndex) ItemIndex = -1;
		}

		/// <summary>How many items are selected with MultiSelect; -1 without, as Windows answers.</summary>
		public int SelCount => MultiSelect ? FItems.FSelected.FindAll(B => B).Count : -1;

		public TNotifyEvent OnDblClick { get; set; }

		/// <summary>The user double-clicks the list: OnDblClick runs.</summary>
		public void DblClick() => OnDblClick?.Invoke(this);

		public TNotifyEvent OnClick { get; set; }

		public TDrawItemEvent OnDrawItem { get; set; }

		public TMeasureItemEvent OnMeasureItem { get; set; }

		/// <summary>The user clicks item Index: it becomes ItemIndex, then OnClick runs.</summary>
		public void SelectItem(int Index)
		{
			ItemIndex = Index;
			OnClick?.Invoke(this);
		}
	}

	/// <summary>A check box: its caption and whether it is checked.</summary>
	public class TCheckBox : TWinControl
	{
		public TCheckBox(Component AOwner) : base(AOwner)
		{
		}

		public new string Caption { get => base.Caption; set => base.Caption = value; }

		public bool Checked { get; set; }
	}

	/// <summary>A radio button: its caption and whether it is checked.</summary>
	public class TRadioButton : TWinControl
	{
		public TRadioButton(Component AOwner) : base(AOwner)
		{
		}

		public new string Caption { get => base.Caption; set => base.Caption = value; }

		public bool Checked { get; set; }
	}
}
