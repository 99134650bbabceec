using System.ComponentModel;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using raltaLia;

namespace LanveVel.Tests
{
	/// <summary>A second form class, so that one translation file holds two forms.</summary>
	public class TOtherForm : TForm
	{
		public TLabel Title;
		public TsiLang siLang1;

		public TOtherForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
