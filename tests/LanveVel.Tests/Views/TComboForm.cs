using System.ComponentModel;
using Borland.Vcl.Forms;
using raltaLia;
using siLangCombo;

namespace LanveVel.Tests
{
	/// <summary>
	/// Two language combos: DispCombo on the dispatcher, which siLang1 is linked to; LangCombo on
	/// siLang1, with a LanguageInfos name for the second language.
	/// </summary>
	public class TComboForm : TForm
	{
		public TsiLangDispatcher siLangDispatcher1;
		public TsiLang siLang1;
		public TsiLangCombo DispCombo;
		public TsiLangCombo LangCombo;

		public TComboForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
