using System.ComponentModel;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Forms;
using siLngTLV;

namespace LanveVel.Tests
{
	/// <summary>A form with a tree view and a list view whose items FormCreate adds, translated by a TsiLangTLV.</summary>
	public class TTLVForm : TForm
	{
		public TTreeView TreeView1;
		public TListView ListView1;
		public TsiLangTLV siLangTLV1;

		public TTLVForm(Component AOwner) : base(AOwner)
		{
		}

		public void FormCreate(object Sender)
		{
			TreeView1.Items.Add(null, "Root");
			TreeView1.Items.Add(null, "Leaf");
			ListView1.Items.Add().Caption = "Item";
		}
	}
}
