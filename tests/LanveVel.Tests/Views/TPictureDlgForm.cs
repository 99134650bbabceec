using System.ComponentModel;
using Borland.Vcl.Forms;
using raltaLia;
using siDialog;

namespace LanveVel.Tests
{
	/// <summary>A form with translated picture dialogs: the open one Explorer style, the save one old style.</summary>
	public class TPictureDlgForm : TForm
	{
		public TsiLang siLang1;
		public TsiOpenPictureDialog OpenPictureDialog1;
		public TsiSavePictureDialog SavePictureDialog1;

		public TPictureDlgForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
