/*
 * A dialog with two list boxes that moves names between lbComps and lbSelected, one selection or
 * all at once, and keeps the four move buttons enabled to match the lists. On close it writes its
 * size, position and left panel width to a registry key, and on show it reads back whichever of
 * those values exist. FFormName is kept at the top of whichever list holds it after a full move.
 */
using System.ComponentModel;
using Borland.Vcl.Buttons;
using Borland.Vcl.Classes;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Forms;
using Borland.Vcl.Messages;
using Borland.Vcl.Registry;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Windows;

namespace dntcedit
{
	public class TfrmNotTranslate : TForm
	{
		public TPanel Panel1;
		public TLabel Label1;
		public TPanel Panel2;
		public TBevel Bevel1;
		public TButton btOK;
		public TButton btCancel;
		public TPanel Panel3;
		public TPanel Panel4;
		public TListBox lbComps;
		public TLabel Label2;
		public TSplitter Splitter1;
		public TPanel Panel5;
		public TPanel Panel6;
		public TSpeedButton sbAdd;
		public TSpeedButton sbAddAll;
		public TSpeedButton sbRemove;
		public TSpeedButton sbRemoveAll;
		public TPanel Panel7;
		public TLabel Label3;
		public TListBox lbSelected;

		internal string FFormName;

		public void sbAddAllClick(object Sender)
		{
			MoveAll(lbComps.Items, lbSelected.Items);
		}

		public void sbRemoveAllClick(object Sender)
		{
			MoveAll(lbSelected.Items, lbComps.Items);
		}

		public void sbAddClick(object Sender)
		{
			MoveSelection(lbComps, lbSelected);
		}

		public void sbRemoveClick(object Sender)
		{
			MoveSelection(lbSelected, lbComps);
		}

		/// <summary>
		/// Every move and FormShow call this, so button state is derived in one place from the
		/// selections and item counts.
		/// </summary>
		public void lbCompsClick(object Sender)
		{
			sbAdd.Enabled = lbComps.SelCount > 0;
			sbRemove.Enabled = lbSelected.SelCount > 0;
			sbAddAll.Enabled = lbComps.Items.Count > 0;
			sbRemoveAll.Enabled = lbSelected.Items.Count > 0;
		}

		public void FormClose(object Sender, ref TCloseAction Action)
		{
			TRegistry Reg = new TRegistry();
			try
			{
				// Passing true creates the key if it is missing, so the first close always has
				// somewhere to write.
				Reg.OpenKey("\\Software\\LanveVel\\TsiLang\\ExcludeComponents", true);
				Reg.WriteInteger("Width", Width);
				Reg.WriteInteger("Height", Height);
				Reg.WriteInteger("Top", Top);
				Reg.WriteInteger("Left", Left);
				Reg.WriteInteger("LeftWidth", Panel4.Width);
			}
			finally
			{
				Reg.Free();
			}
		}

		public void FormShow(object Sender)
		{
			TRegistry Reg = new TRegistry();
			try
			{
				if (!Reg.OpenKey("\\Software\\LanveVel\\TsiLang\\ExcludeComponents", false))
					return;
				if (Reg.ValueExists("Width"))
					Width = Reg.ReadInteger("Width");
				if (Reg.ValueExists("Height"))
					Height = Reg.ReadInteger("Height");
				if (Reg.ValueExists("Top"))
					Top = Reg.ReadInteger("Top");
				if (Reg.ValueExists("Left"))
					Left = Reg.ReadInteger("Left");
				if (Reg.ValueExists("LeftWidth"))
					Panel4.Width = Reg.ReadInteger("LeftWidth");
			}
			finally
			{
				Reg.Free();
			}
			lbCompsClick(lbComps);
		}

		public void FormResize(object Sender)
		{
			// Centres the two buttons with a 16-pixel gap: with Panel2 400 wide and btOK 75 wide,
			// btOK.Left is 117 and btCancel.Left is 208.
			btOK.Left = Panel2.Width / 2 - btOK.Width - 8;
			btCancel.Left = Panel2.Width / 2 + 8;
		}

		internal void MoveAll(TStrings SrcList, TStrings DestList)
		{
			// Moved names land in sorted order; sorting is then switched off so the form name can
			// be moved to index 0 out of alphabetical order.
			lbComps.Sorted = true;
			lbSelected.Sorted = true;
			while (SrcList.Count > 0)
			{
				DestList.Add(SrcList[0]);
				SrcList.Delete(0);
			}
			lbCompsClick(this);
			lbComps.Sorted = false;
			lbSelected.Sorted = false;
			/* Then we force the form to be the first in the list */
			int index = lbComps.Items.IndexOf(FFormName);
			// Index 0 is already at the top, and -1 in both lists leaves both unchanged.
			if (index >= 0)
			{
				if (index > 0)
					lbComps.Items.Move(index, 0);
			}
			else
			{
				index = lbSelected.Items.IndexOf(FFormName);
				if (index > 0)
					lbSelected.Items.Move(index, 0);
			}
		}

		internal void MoveSelection(TListBox SrcLB, TListBox DestLB)
		{
			for (int I = 0; I <= SrcLB.Items.Count - 1; I++)
			{
				if (SrcLB.get_Selected(I))
				{
					DestLB.Items.Add(SrcLB.Items[I]);
					SrcLB.Items.Delete(I);
					I--;
				}
			}
			lbCompsClick(this);
		}

		[Borland.Delphi.System.MessageMethod(0x0024)]
		public virtual void WMGetMinMaxInfo(ref TWMGetMinMaxInfo Message)
		{
			base.WMGetMinMaxInfo(ref Message);
			tagMINMAXINFO info = Message.MinMaxInfo;
			// The window cannot be dragged smaller than 387 by 353 pixels; info is written back to
			// Message so the change takes effect.
			info.ptMinTrackSize.X = 387;
			info.ptMinTrackSize.Y = 353;
			Message.MinMaxInfo = info;
		}

		public TfrmNotTranslate(Component AOwner) : base(AOwner)
		{
		}

		public TfrmNotTranslate(Component AOwner, int Dummy = 0, FormCreateOptions CreateOptions = default(FormCreateOptions)) : base(AOwner, Dummy, CreateOptions)
		{
		}
	}
}
