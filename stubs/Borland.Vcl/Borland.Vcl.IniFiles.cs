// Stand-in for VCL.NET's Borland.Vcl.IniFiles unit, written from this project's callers.
namespace Borland.Vcl.IniFiles
{
	public static partial class Unit
	{
	}
}
