// Stand-in for VCL.NET's Borland.Vcl.ShlObj unit, written from this project's callers: the folder
// browser. An item id list names a file system path (the path held in task memory; "" names a
// folder with no path, as the desktop's root here); the special folders are this machine's
// (Environment.GetFolderPath, whose SpecialFolder values are the CSIDL numbers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Borland.Vcl.ShlObj
{
	public delegate int BFFCALLBACK(IntPtr Wnd, uint uMsg, IntPtr lParam, IntPtr lpData);

	/// <summary>What SHBrowseForFolder shows: the root, the BIF_ flags, the callback and its data.</summary>
	public struct TBrowseInfo
	{
		public IntPtr pidlRoot;
		public uint ulFlags;
		public BFFCALLBACK lpfn;
		public IntPtr lParam;
	}

	public static partial class Unit
	{
		public const uint BIF_EDITBOX = 0x10;
		public const uint BIF_VALIDATE = 0x20;
		public const uint BFFM_INITIALIZED = 1;
		public const uint BFFM_SELCHANGED = 2;
		public const uint BFFM_VALIDATEFAILED = 3;
		/// <summary>Sent to the browser's window: selects the folder whose path is LParam (WParam 1).</summary>
		public const uint BFFM_SETSELECTION = 0x0467;
		/// <summary>The browser's items: the edit box (BIF_EDITBOX) besides IDOK and IDCANCEL.</summary>
		public const int IDD_EDIT = 0x3744;

		class TBrowser
		{
			public TBrowseInfo Info;
			public string Selection;
		}

		static readonly Dictionary<IntPtr, TBrowser> Browsers = new Dictionary<IntPtr, TBrowser>();

		/// <summary>The path the item id list names: false (and "") for none.</summary>
		public static bool SHGetPathFromIDList(IntPtr pidl, out string Path)
		{
			Path = pidl == IntPtr.Zero ? "" : Marshal.PtrToStringUni(pidl);
			return Path != "";
		}

		/// <summary>The item id list of the special folder nFolder (a CSIDL): its folder on this machine where one exists. Free it with CoTaskMemFree.</summary>
		public static int SHGetSpecialFolderLocation(IntPtr hwndOwner, int nFolder, out IntPtr ppidl)
		{
			string Path = Enum.IsDefined(typeof(Environment.SpecialFolder), nFolder) ? Environment.GetFolderPath((Environment.SpecialFolder)nFolder) : "";
			ppidl = Marshal.StringToCoTaskMemUni(Directory.Exists(Path) ? Path : "");
			return 0;
		}

		/// <summary>
		/// The folder browser: opens its window (OK, Cancel, the edit box), calls lpfn with
		/// BFFM_INITIALIZED, selects the root (BFFM_SELCHANGED), then waits on
		/// Application.HandleMessage as a common dialog does until the window gets a result from
		/// EndDialog (the user, acting in OnIdle; BFFM_SETSELECTION selects a folder); with no OnIdle
		/// handler it ends cancelled. On OK with BIF_EDITBOX a typed folder (relative to the
		/// selection) is chosen when it exists; else with BIF_VALIDATE lpfn gets BFFM_VALIDATEFAILED
		/// with the typed text, and a nonzero answer keeps the window open. Returns the chosen
		/// folder's item id list (free it with CoTaskMemFree), 0 when cancelled.
		/// </summary>
		public static IntPtr SHBrowseForFolder(ref TBrowseInfo lpbi)
		{
			IntPtr H = Windows.Unit.CreateDialog(IntPtr.Zero, "Browse for Folder", 1, "OK", 2, "Cancel");
			TBrowser B = Browsers[H] = new TBrowser { Info = lpbi };
			try
			{
				B.Info.lpfn?.Invoke(H, BFFM_INITIALIZED, IntPtr.Zero, B.Info.lParam);
				SHGetPathFromIDList(B.Info.pidlRoot, out string Root);
				Select(H, B, Root);
				while (Windows.Unit.WaitDialog(H, H) == 1)
				{
					string Chosen = B.Selection, Typed = Windows.Unit.GetDlgItemText(H, IDD_EDIT);
					if ((B.Info.ulFlags & BIF_EDITBOX) != 0 && Typed != "")
					{
						if (Directory.Exists(Path.Combine(B.Selection, Typed))) Chosen = Path.Combine(B.Selection, Typed);
						else if ((B.Info.ulFlags & BIF_VALIDATE) != 0)
						{
							IntPtr Text = Marshal.StringToHGlobalAuto(Typed);
							int KeepOpen;
							try { KeepOpen = B.Info.lpfn?.Invoke(H, BFFM_VALIDATEFAILED, Text, B.Info.lParam) ?? 0; }
							finally { Marshal.FreeHGlobal(Text); }
							if (KeepOpen == 0) break;
							Windows.Unit.ResumeDialog(H);
							continue;
						}
					}
					return Marshal.StringToCoTaskMemUni(Chosen);
				}
				return IntPtr.Zero;
			}
			finally
			{
				Browsers.Remove(H);
				Windows.Unit.DestroyWindow(H);
			}
		}

		/// <summary>BFFM_SETSELECTION: an existing folder becomes the browser's selection.</summary>
		internal static void SetSelection(IntPtr Wnd, string Path)
		{
			if (Browsers.TryGetValue(Wnd, out TBrowser B) && Directory.Exists(Path)) Select(Wnd, B, Path);
		}

		static void Select(IntPtr Wnd, TBrowser B, string Path)
		{
			B.Selection = Path;
			IntPtr Pidl = Marshal.StringToCoTaskMemUni(Path);
			try { B.Info.lpfn?.Invoke(Wnd, BFFM_SELCHANGED, Pidl, B.Info.lParam); }
			finally { Marshal.FreeCoTaskMem(Pidl); }
		}
	}
}
