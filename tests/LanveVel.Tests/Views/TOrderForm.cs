using System.ComponentModel;
using Borland.Vcl.Forms;
using raltaLia;

namespace LanveVel.Tests
{
	/// <summary>A form whose TsiLang holds the dialog captions that TDetailForm's linked component names in its view.</summary>
	public class TOrderForm : TForm
	{
		public TsiLang siLang1;

		public TOrderForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
