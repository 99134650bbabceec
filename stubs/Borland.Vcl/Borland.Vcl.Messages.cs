// Stand-in for VCL.NET's Borland.Vcl.Messages unit, written from this project's callers: a text
// message to a dialog window; CDM_SETCONTROLTEXT sets the text of one of its items, as the
// Explorer-style file dialog does, BFFM_SETSELECTION selects the folder browser's folder; the
// WM_GETMINMAXINFO record.
using System;

namespace Borland.Vcl.Messages
{
	public static partial class Unit
	{
		public const uint WM_SETFONT = 0x0030;
		public const uint CDM_SETCONTROLTEXT = 0x0468;
		public const uint WM_UNDO = 0x0304;

		/// <summary>Handles the message as its window would: CDM_SETCONTROLTEXT sets the item WParam's text, BFFM_SETSELECTION selects the path; others do nothing. Returns 0.</summary>
		public static int SendTextMessage(IntPtr Handle, uint Msg, int WParam, string LParam)
		{
			if (Msg == CDM_SETCONTROLTEXT) Windows.Unit.SetDlgItemText(Handle, WParam, LParam);
			else if (Msg == ShlObj.Unit.BFFM_SETSELECTION) ShlObj.Unit.SetSelection(Handle, LParam);
			return 0;
		}
	}

	/// <summary>WM_GETMINMAXINFO (0x0024): the size limits the window fills in.</summary>
	public struct TWMGetMinMaxInfo
	{
		public uint Msg;
		public Windows.tagMINMAXINFO MinMaxInfo { get; set; }
		public int Result;
	}

	/// <summary>WM_SHOWWINDOW (0x0018): the window is being shown or hidden.</summary>
	public struct TWMShowWindow
	{
		public uint Msg;
		public bool Show;
		public int Status;
		public int Result;
	}
}
