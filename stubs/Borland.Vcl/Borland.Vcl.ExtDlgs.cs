// Stand-in for VCL.NET's Borland.Vcl.ExtDlgs unit, written from this project's callers: the picture
// file dialogs, owning the "PictureLabel", "PaintPanel" and "PreviewButton" of their preview pane.
using System.ComponentModel;
using Borland.Vcl.Buttons;
using Borland.Vcl.Dialogs;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.StdCtrls;

namespace Borland.Vcl.ExtDlgs
{
	public static partial class Unit
	{
	}

	public class TOpenPictureDialog : TOpenDialog
	{
		public TOpenPictureDialog(Component AOwner) : base(AOwner)
		{
			new TLabel(this) { Name = "PictureLabel", Caption = "Picture:" };
			new TPanel(this) { Name = "PaintPanel", Caption = "(None)" };
			new TSpeedButton(this) { Name = "PreviewButton" };
		}
	}

	public class TSavePictureDialog : TOpenPictureDialog
	{
		public TSavePictureDialog(Component AOwner) : base(AOwner)
		{
		}

		internal override bool Saves => true;
	}
}
