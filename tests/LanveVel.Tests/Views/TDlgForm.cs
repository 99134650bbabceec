using System.ComponentModel;
using Borland.Vcl.Forms;
using raltaLia;

namespace LanveVel.Tests
{
	/// <summary>A form whose TsiLang (TDlgForm.dfm) translates the message dialogs' captions.</summary>
	public class TDlgForm : TForm
	{
		public TsiLang siLang1;

		public TDlgForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
