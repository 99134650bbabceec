using System.ComponentModel;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using raltaLia;

namespace LanveVel.Tests
{
	/// <summary>
	/// A form whose translation lists the exclusions dialog edits: a panel holding a button and a
	/// label, an edit, a list view with two columns, and siLang1 with lists already excluded.
	/// </summary>
	public class TExclForm : TForm
	{
		public TPanel Panel1;
		public TButton Button1;
		public TLabel Label1;
		public TEdit Edit1;
		public TListView ListView1;
		public TsiLang siLang1;

		public TExclForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
