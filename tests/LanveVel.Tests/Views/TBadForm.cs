using System.ComponentModel;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;

namespace LanveVel.Tests
{
	/// <summary>A form whose view binds a button to a method the form lacks.</summary>
	public class TBadForm : TForm
	{
		public TButton Button1;

		public TBadForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
