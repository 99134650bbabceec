// Stand-in for VCL.NET's Borland.Vcl.ExtCtrls unit, written from this project's callers: an image
// control holding a picture, a panel with a caption.
using System.ComponentModel;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;

namespace Borland.Vcl.ExtCtrls
{
	public static partial class Unit
	{
	}

	public class TImage : TControl
	{
		public TImage(Component AOwner) : base(AOwner)
		{
		}

		public TPicture Picture { get; } = new TPicture();
	}

	public class TPanel : TWinControl
	{
		public TPanel(Component AOwner) : base(AOwner)
		{
		}

		public new string Caption { get => base.Caption; set => base.Caption = value; }

		public new TFont Font { get => base.Font; set => base.Font = value; }
	}

	public enum TBevelShape { bsBox, bsFrame, bsTopLine, bsBottomLine, bsLeftLine, bsRightLine, bsSpacer }

	public enum TBevelStyle { bsLowered, bsRaised }

	/// <summary>A bevel: a line or frame that only draws.</summary>
	public class TBevel : TControl
	{
		public TBevel(Component AOwner) : base(AOwner)
		{
		}

		public TBevelShape Shape { get; set; }

		public TBevelStyle Style { get; set; }
	}
}
