using System.ComponentModel;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using raltaLia;

namespace LanveVel.Tests
{
	/// <summary>A second form of the application: its TsiLang is linked to the dispatcher that sits on it (TDispForm.dfm).</summary>
	public class TDispForm : TForm
	{
		public TLabel Label1;
		public TsiLangDispatcher siLangDispatcher1;
		public TsiLang siLang1;

		public TDispForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
