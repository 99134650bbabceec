using System.ComponentModel;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using raltaLia;

namespace RuntimeDemo
{
	/// <summary>The demo's form: its labels, buttons and TsiLangRT come from TDemoForm.dfm.</summary>
	public class TDemoForm : TForm
	{
		public TLabel lblGreeting;
		public TLabel lblQuestion;
		public TButton btnYes;
		public TButton btnNo;
		public siLangRT.TsiLangRT siLang1;

		public TDemoForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
