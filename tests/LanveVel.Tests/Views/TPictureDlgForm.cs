using System.ComponentModel;
using Borland.Vcl.Forms;
using raltaLia;
using siDialog;

namespace LanveVel.Tests
{
	/// <summary>
	/// A form with translated dialogs: the picture ones (the open one Explorer style, the save one
	/// old style), a font, a find and a replace dialog, and a folder browser with an edit box that
	/// validates, from the user's own folder.
	/// </summary>
	public class TPictureDlgForm : TForm
	{
		public TsiLang siLang1;
		public TsiOpenPictureDialog OpenPictureDialog1;
		public TsiSavePictureDialog SavePictureDialog1;
		public TsiFontDialog FontDialog1;
		public TsiFindDialog FindDialog1;
		public TsiReplaceDialog ReplaceDialog1;
		public TsiBrowseForFolder BrowseForFolder1;

		public TPictureDlgForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
