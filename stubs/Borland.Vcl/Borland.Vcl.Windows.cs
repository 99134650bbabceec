// Stand-in for VCL.NET's Borland.Vcl.Windows unit, written from this project's callers: MulDiv
// and the global atom table are real; handles are plain values and drawing records nothing, so
// DrawText only measures, as the canvas does (a fixed formula on the font size).
using System;
using System.Collections.Generic;
using Borland.Vcl.Graphics;
using Borland.Vcl.Types;

namespace Borland.Vcl.Windows
{
	public static partial class Unit
	{
		public const int DEFAULT_CHARSET = 1;
		public const uint HKEY_CURRENT_USER = 0x80000001;
		public const int SW_SHOWNORMAL = 1;
		public const int SW_SHOWNOACTIVATE = 4;
		public const int SM_CXICON = 11;
		public const int SM_CYICON = 12;
		public const int DT_LEFT = 0x0;
		public const int DT_WORDBREAK = 0x10;
		public const int DT_SINGLELINE = 0x20;
		public const int DT_EXPANDTABS = 0x40;
		public const int DT_CALCRECT = 0x400;
		public const ushort VK_TAB = 9;

		public static bool InflateRect(ref TRect R, int DX, int DY)
		{
			R.Left -= DX;
			R.Top -= DY;
			R.Right += DX;
			R.Bottom += DY;
			return true;
		}

		/// <summary>Shows a form's window; with SW_SHOWNOACTIVATE the form setting Visible next does not become the active one.</summary>
		public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
		{
			for (int I = 0; I < Forms.Unit.Screen.FormCount; I++)
				if (Forms.Unit.Screen.get_Forms(I) is Forms.TCustomForm F && F.Handle == hWnd) F.FNoActivate = nCmdShow == SW_SHOWNOACTIVATE;
			return true;
		}

		static TPoint FCursorPos;

		/// <summary>There is no mouse: the cursor stays where SetCursorPos put it (the screen's origin at first).</summary>
		public static bool GetCursorPos(out TPoint Point)
		{
			Point = FCursorPos;
			return true;
		}

		public static bool SetCursorPos(int X, int Y)
		{
			FCursorPos.X = X;
			FCursorPos.Y = Y;
			return true;
		}

		/// <summary>Number * Numerator / Denominator with a 64-bit product, rounded half away from zero;
		/// -1 when Denominator is 0 or the result does not fit.</summary>
		public static int MulDiv(int Number, int Numerator, int Denominator)
		{
			if (Denominator == 0) return -1;
			long P = (long)Number * Numerator;
			long Q = (Math.Abs(P) + Math.Abs((long)Denominator) / 2) / Math.Abs((long)Denominator);
			if ((P < 0) != (Denominator < 0)) Q = -Q;
			return Q > int.MaxValue || Q < int.MinValue ? -1 : (int)Q;
		}

		public static bool SetRect(out TRect R, int ALeft, int ATop, int ARight, int ABottom)
		{
			R = Types.Unit.Rect(ALeft, ATop, ARight, ABottom);
			return true;
		}

		// The process-wide atom table: string atoms from 0xC000 up, names compared in any case, each
		// with a reference count.
		static readonly Dictionary<string, ushort> Atoms = new Dictionary<string, ushort>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<ushort, int> AtomRefs = new Dictionary<ushort, int>();
		static ushort NextAtom = 0xC000;

		/// <summary>"#n" names the integer atom n (1..0xBFFF).</summary>
		static ushort IntegerAtom(string Name) =>
			Name != null && Name.StartsWith("#") && ushort.TryParse(Name.Substring(1), out ushort N) && N < 0xC000 ? N : (ushort)0;

		/// <summary>Adds the name (or a reference to it) to the table; returns its atom, 0 on failure.</summary>
		public static ushort GlobalAddAtom(string AString)
		{
			if (string.IsNullOrEmpty(AString) || AString.Length > 255) return 0;
			if (AString.StartsWith("#")) return IntegerAtom(AString);
			lock (Atoms)
			{
				if (Atoms.TryGetValue(AString, out ushort A)) { AtomRefs[A]++; return A; }
				if (NextAtom == 0) return 0;
				A = NextAtom++;
				Atoms[AString] = A;
				AtomRefs[A] = 1;
				return A;
			}
		}

		/// <summary>The atom of the name, 0 when it is not in the table.</summary>
		public static ushort GlobalFindAtom(string AString)
		{
			if (string.IsNullOrEmpty(AString)) return 0;
			if (AString.StartsWith("#")) return IntegerAtom(AString);
			lock (Atoms)
				return Atoms.TryGetValue(AString, out ushort A) ? A : (ushort)0;
		}

		/// <summary>Drops one reference; the name leaves the table with the last. Returns 0 on success,
		/// the atom itself when it is not in the table.</summary>
		public static ushort GlobalDeleteAtom(ushort nAtom)
		{
			if (nAtom != 0 && nAtom < 0xC000) return 0;
			lock (Atoms)
			{
				if (!AtomRefs.TryGetValue(nAtom, out int Refs)) return nAtom;
				if (Refs > 1) { AtomRefs[nAtom] = Refs - 1; return 0; }
				AtomRefs.Remove(nAtom);
				foreach (KeyValuePair<string, ushort> E in Atoms)
					if (E.Value == nAtom) { Atoms.Remove(E.Key); break; }
				return 0;
			}
		}

		// Dialog windows: a handle from CreateDialog names a window with its parent, its caption, the
		// texts and fonts of its items by id, and the result EndDialog gave it.
		class TDialogWindow
		{
			public IntPtr Parent;
			public string Caption = "";
			public readonly Dictionary<int, string> Texts = new Dictionary<int, string>();
			public readonly Dictionary<int, int> Fonts = new Dictionary<int, int>();
			public int? Result;
		}

		static readonly Dictionary<IntPtr, TDialogWindow> Dialogs = new Dictionary<IntPtr, TDialogWindow>();
		static int NextWindow = 0x20000;

		/// <summary>Opens a dialog window (a child of hWndParent when that is not 0); returns its handle.</summary>
		public static IntPtr CreateDialog(IntPtr hWndParent)
		{
			IntPtr H = new IntPtr(NextWindow += 0x10);
			Dialogs[H] = new TDialogWindow { Parent = hWndParent };
			return H;
		}

		/// <summary>Opens a dialog window as a Windows dialog template gives it: its caption, then each item's id and text.</summary>
		internal static IntPtr CreateDialog(IntPtr hWndParent, string Caption, params object[] Items)
		{
			IntPtr H = CreateDialog(hWndParent);
			Dialogs[H].Caption = Caption;
			for (int I = 0; I < Items.Length; I += 2) SetDlgItemText(H, (int)Items[I], (string)Items[I + 1]);
			return H;
		}

		/// <summary>Closes the window and its children.</summary>
		public static bool DestroyWindow(IntPtr hWnd)
		{
			foreach (KeyValuePair<IntPtr, TDialogWindow> W in new List<KeyValuePair<IntPtr, TDialogWindow>>(Dialogs))
				if (W.Value.Parent == hWnd) DestroyWindow(W.Key);
			return Dialogs.Remove(hWnd);
		}

		public static IntPtr GetParent(IntPtr hWnd) => Dialogs.TryGetValue(hWnd, out TDialogWindow W) ? W.Parent : IntPtr.Zero;

		public static bool SetWindowText(IntPtr hWnd, string lpString)
		{
			if (!Dialogs.TryGetValue(hWnd, out TDialogWindow W)) return false;
			W.Caption = lpString ?? "";
			return true;
		}

		/// <summary>The window's caption; "" for a window that is not open.</summary>
		public static string GetWindowText(IntPtr hWnd) => Dialogs.TryGetValue(hWnd, out TDialogWindow W) ? W.Caption : "";

		public static bool SetDlgItemText(IntPtr hDlg, int nIDDlgItem, string lpString)
		{
			if (!Dialogs.TryGetValue(hDlg, out TDialogWindow W)) return false;
			W.Texts[nIDDlgItem] = lpString ?? "";
			return true;
		}

		/// <summary>The item's text; "" for an item never set or a window that is not open.</summary>
		public static string GetDlgItemText(IntPtr hDlg, int nIDDlgItem) =>
			Dialogs.TryGetValue(hDlg, out TDialogWindow W) && W.Texts.TryGetValue(nIDDlgItem, out string S) ? S : "";

		/// <summary>WM_SETFONT (0x30) records the item's font handle; other messages do nothing. Returns 0.</summary>
		public static int SendDlgItemMessage(IntPtr hDlg, int nIDDlgItem, uint Msg, int wParam, int lParam)
		{
			if (Msg == 0x0030 && Dialogs.TryGetValue(hDlg, out TDialogWindow W)) W.Fonts[nIDDlgItem] = wParam;
			return 0;
		}

		/// <summary>Closes a modal dialog with the result: the dialog's wait ends.</summary>
		public static bool EndDialog(IntPtr hDlg, int nResult)
		{
			if (!Dialogs.TryGetValue(hDlg, out TDialogWindow W)) return false;
			W.Result = nResult;
			return true;
		}

		/// <summary>The result EndDialog gave the window, null while it is open.</summary>
		internal static int? DialogResult(IntPtr hDlg) => Dialogs.TryGetValue(hDlg, out TDialogWindow W) ? W.Result : null;

		const int IdleLimit = 10000;

		/// <summary>
		/// A shown dialog waits on Application.HandleMessage until EndDialog gives it (or its top
		/// window) a result: the user, acting in OnIdle. With no OnIdle handler nobody is there and
		/// the result is null, as when the window is closed.
		/// </summary>
		internal static int? WaitDialog(IntPtr hDlg, IntPtr Top)
		{
			int? Result = null;
			for (int Idle = 0; Result == null && Forms.Unit.Application.OnIdle != null && Idle < IdleLimit; Idle++)
			{
				Forms.Unit.Application.HandleMessage();
				Result = DialogResult(hDlg) ?? DialogResult(Top);
			}
			return Result;
		}

		/// <summary>The dialog refused to end (its owner kept it open): it waits again.</summary>
		internal static void ResumeDialog(IntPtr hDlg)
		{
			if (Dialogs.TryGetValue(hDlg, out TDialogWindow W)) W.Result = null;
		}

		/// <summary>Window and device handles are plain values.</summary>
		public static IntPtr GetDesktopWindow() => new IntPtr(0x10010);

		/// <summary>Nothing is painted, so there is nothing to hold back: always true.</summary>
		public static bool LockWindowUpdate(object hWndLock) => true;

		public static IntPtr GetDC(object hWnd) => new IntPtr(0x2000);

		public static int ReleaseDC(object hWnd, IntPtr hDC) => 1;

		/// <summary>The handle of a system icon is the icon's id.</summary>
		public static IntPtr LoadIcon(int hInstance, int lpIconName) => new IntPtr(lpIconName);

		/// <summary>Icons are 32 x 32; other metrics are 0.</summary>
		public static int GetSystemMetrics(int nIndex) => nIndex == SM_CXICON || nIndex == SM_CYICON ? 32 : 0;

		/// <summary>Draws nothing; measures the text as the canvas owning hDC does (a fixed formula on its
		/// font's size; a default canvas for other handles). Count -1 (or beyond the end) takes the
		/// whole string. Lines break at line breaks unless DT_SINGLELINE, and with DT_WORDBREAK at
		/// spaces to fit the rectangle's width; tabs count 8 characters with DT_EXPANDTABS. With
		/// DT_CALCRECT the rectangle's right and bottom are set to bound the text. Returns the text's
		/// height.</summary>
		public static int DrawText(object hDC, string Text, int Count, ref TRect Rect, uint Format)
		{
			TCanvas Canvas = TCanvas.FromHandle(hDC) ?? new TCanvas();
			int CharWidth = Math.Max(1, Canvas.TextWidth("x"));
			string S = Text ?? "";
			if (Count >= 0 && Count < S.Length) S = S.Substring(0, Count);
			if ((Format & DT_EXPANDTABS) != 0) S = S.Replace("\t", "        ");
			var Lines = new List<string>();
			if ((Format & DT_SINGLELINE) != 0) Lines.Add(S);
			else
			{
				int MaxChars = (Format & DT_WORDBREAK) != 0 && Rect.Right > Rect.Left ? Math.Max(1, (Rect.Right - Rect.Left) / CharWidth) : int.MaxValue;
				foreach (string Para in S.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
				{
					string Line = Para;
					while (Line.Length > MaxChars)
					{
						int Break = Line.LastIndexOf(' ', MaxChars);
						if (Break <= 0) Break = Line.IndexOf(' ', MaxChars);
						if (Break <= 0) break;
						Lines.Add(Line.Substring(0, Break));
						Line = Line.Substring(Break + 1);
					}
					Lines.Add(Line);
				}
			}
			int Width = 0;
			int Height = 0;
			foreach (string L in Lines)
			{
				Width = Math.Max(Width, Canvas.TextWidth(L));
				Height += Canvas.TextHeight(L);
			}
			if ((Format & DT_CALCRECT) != 0)
			{
				Rect.Right = Rect.Left + Width;
				Rect.Bottom = Rect.Top + Height;
			}
			return Height;
		}
	}

	/// <summary>A window's size limits, as WM_GETMINMAXINFO asks for them.</summary>
	public struct tagMINMAXINFO
	{
		public TPoint ptReserved;
		public TPoint ptMaxSize;
		public TPoint ptMaxPosition;
		public TPoint ptMinTrackSize;
		public TPoint ptMaxTrackSize;
	}
}
