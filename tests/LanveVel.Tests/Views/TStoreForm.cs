using System.ComponentModel;
using Borland.Vcl.Forms;
using raltaLia;

namespace LanveVel.Tests
{
	/// <summary>A form that keeps its place: its TsiFormStorage (TStoreForm.dfm) saves it under HKCU.</summary>
	public class TStoreForm : TForm
	{
		public TsiFormStorage siFormStorage1;

		public TStoreForm(Component AOwner) : base(AOwner)
		{
		}
	}
}
