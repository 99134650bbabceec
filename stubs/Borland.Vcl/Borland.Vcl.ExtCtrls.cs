// Stand-in for VCL.NET's Borland.Vcl.ExtCtrls unit, written from this project's callers: an image
// control holding a picture, a panel with a caption, a bevel and a splitter as value holders.
using System.ComponentModel;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;

namespace Borland.Vcl.ExtCtrls
{
	public static partial class Unit
	{
		/// <summary>Draws a 3D frame of Width inside Rect (nothing is drawn) and shrinks Rect by it.</summary>
		public static void Frame3D(TCanvas Canvas, ref Borland.Vcl.Types.TRect Rect, TColor TopColor, TColor BottomColor, int Width)
		{
			Windows.Unit.InflateRect(ref Rect, -Width, -Width);
		}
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
			ControlStyle |= TControlStyle.csAcceptsControls;
		}

		public new string Caption { get => base.Caption; set => base.Caption = value; }

		public new TFont Font { get => base.Font; set => base.Font = value; }

		public TBevelCut BevelOuter { get; set; } = TBevelCut.bvRaised;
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

	/// <summary>A splitter between two aligned controls; OnMoved runs when the user has dragged it.</summary>
	public class TSplitter : TControl
	{
		public TSplitter(Component AOwner) : base(AOwner)
		{
		}

		public bool AutoSnap { get; set; } = true;

		public TNotifyEvent OnMoved { get; set; }
	}

	/// <summary>A group of radio buttons, one per item; ItemIndex is the checked one.</summary>
	public class TRadioGroup : TWinControl
	{
		readonly TStringList FItems = new TStringList();

		public TRadioGroup(Component AOwner) : base(AOwner)
		{
		}

		public new string Caption { get => base.Caption; set => base.Caption = value; }

		public TStrings Items { get => FItems; set => FItems.Assign(value); }

		public int ItemIndex { get; set; } = -1;
	}
}
