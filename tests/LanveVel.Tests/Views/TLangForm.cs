using System.ComponentModel;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using raltaLia;

namespace LanveVel.Tests
{
	/// <summary>A form as an application writes one: its controls and TsiLang come from TLangForm.dfm.</summary>
	public class TLangForm : TForm
	{
		public TLabel Label1;
		public TButton Button1;
		public TEdit Edit1;
		public TsiLang siLang1;
		public int Clicks;

		public TLangForm(Component AOwner) : base(AOwner)
		{
		}

		public void Button1Click(object Sender) => Clicks++;
	}
}
