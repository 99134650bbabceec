using System.ComponentModel;
using Borland.Vcl.Forms;
using siLngLnk;

namespace LanveVel.Tests
{
	/// <summary>A form whose TsiLangLinked names its container on another form in its view (OrderForm.siLang1).</summary>
	public class TDetailForm : TForm
	{
		public TsiLangLinked siLangLinked1;

		public TDetailForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
