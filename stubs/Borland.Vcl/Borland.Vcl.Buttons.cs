// Stand-in for VCL.NET's Borland.Vcl.Buttons unit, written from this project's callers: a speed
// button that the user clicks.
using System.ComponentModel;
using Borland.Vcl.Controls;

namespace Borland.Vcl.Buttons
{
	public static partial class Unit
	{
	}

	public class TSpeedButton : TControl
	{
		public TSpeedButton(Component AOwner) : base(AOwner)
		{
		}

		public new string Caption { get => base.Caption; set => base.Caption = value; }

		public Classes.TNotifyEvent OnClick { get; set; }

		/// <summary>The user clicks the button: OnClick runs when it is enabled.</summary>
		public void Click()
		{
			if (Enabled) OnClick?.Invoke(this);
		}
	}

	/// <summary>A button with a glyph: the glyph only draws.</summary>
	public class TBitBtn : StdCtrls.TButton
	{
		public TBitBtn(Component AOwner) : base(AOwner)
		{
		}
	}
}
