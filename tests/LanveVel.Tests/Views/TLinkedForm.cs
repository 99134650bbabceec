using System.ComponentModel;
using Borland.Vcl.Forms;
using siLngLnk;

namespace LanveVel.Tests
{
	/// <summary>A form whose TsiLangLinked (delimited by #2) takes its dialog captions and locales from another form's TsiLang.</summary>
	public class TLinkedForm : TForm
	{
		public TsiLangLinked siLangLinked1;

		public TLinkedForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
