// Stand-in for VCL.NET's Borland.Vcl.StdCtrls unit, written from this project's callers: labels,
// buttons, edits and memos as value holders; a button's Click closes its modal form, setting an
// edit's Text fires OnChange.
using System.ComponentModel;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;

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

		public new TFont Font { get => base.Font; set => base.Font = value; }

		public new bool ParentFont { get => base.ParentFont; set => base.ParentFont = value; }

		public new TColor Color { get => base.Color; set => base.Color = value; }

		public bool WordWrap { get; set; } = true;
	}
}
