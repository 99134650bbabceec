using System.ComponentModel;
using Borland.Vcl.Forms;
using raltaLia;
using siActns;

namespace LanveVel.Tests
{
	/// <summary>A form with a TsiLang and an action that switches to the second language.</summary>
	public class TActionForm : TForm
	{
		public TsiLang siLang1;
		public TsiLangChangeLanguage ChangeToGerman;

		public TActionForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
