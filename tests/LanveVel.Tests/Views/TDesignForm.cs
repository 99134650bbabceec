using System.ComponentModel;
using Borland.Vcl.Forms;

namespace LanveVel.Tests
{
	/// <summary>A form as the IDE's designer has it: created empty, put in design state, then its view read.</summary>
	public class TDesignForm : TForm
	{
		public TDesignForm(Component AOwner, int Dummy, FormCreateOptions Options) : base(AOwner, Dummy, Options)
		{
		}
	}
}
