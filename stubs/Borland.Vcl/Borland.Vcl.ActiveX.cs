// Stand-in for VCL.NET's Borland.Vcl.ActiveX unit, written from this project's callers: freeing
// task memory (the item id lists of ShlObj).
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl.ActiveX
{
	public static partial class Unit
	{
		public static void CoTaskMemFree(IntPtr pv) => Marshal.FreeCoTaskMem(pv);
	}
}
