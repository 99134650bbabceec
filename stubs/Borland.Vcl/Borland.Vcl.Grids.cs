// Stand-in for VCL.NET's Borland.Vcl.Grids unit, written from this project's callers (no member is called yet).
namespace Borland.Vcl.Grids
{
	public static partial class Unit
	{
	}
}
