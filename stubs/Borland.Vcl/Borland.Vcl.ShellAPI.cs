// Stand-in for VCL.NET's Borland.Vcl.ShellAPI unit, written from this project's callers: the
// shell opens nothing here.
using System;

namespace Borland.Vcl.ShellAPI
{
	public static partial class Unit
	{
		/// <summary>SE_ERR_NOASSOC: no application is associated with the file or address.</summary>
		const int NoAssociation = 31;

		/// <summary>Files dropped on the window would reach it as WM_DROPFILES; nothing is dropped here.</summary>
		public static void DragAcceptFiles(IntPtr Wnd, bool Accept)
		{
		}

		/// <summary>Opens nothing; returns an error code (at most 32), as the shell does when it fails.</summary>
		public static IntPtr ShellExecute(IntPtr hWnd, string Operation, string FileName, string Parameters, string Directory, int ShowCmd) =>
			new IntPtr(NoAssociation);
	}
}
