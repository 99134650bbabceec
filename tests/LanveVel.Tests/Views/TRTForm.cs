using System.ComponentModel;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using siLangRT;

namespace LanveVel.Tests
{
	/// <summary>A form whose TsiLangRT loads its translations from StorageFile when the form loads.</summary>
	public class TRTForm : TForm
	{
		public TLabel Label1;
		public TsiLangRT siLangRT1;

		public TRTForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
