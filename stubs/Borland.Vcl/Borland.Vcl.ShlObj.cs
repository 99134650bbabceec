// Stand-in for VCL.NET's Borland.Vcl.ShlObj unit, written from this project's callers: there is no
// shell namespace, so an item id list names no path.
using System;

namespace Borland.Vcl.ShlObj
{
	public static partial class Unit
	{
		/// <summary>No item id list names a file system path here: Path is empty, the result false.</summary>
		public static bool SHGetPathFromIDList(IntPtr pidl, out string Path)
		{
			Path = "";
			return false;
		}
	}
}
