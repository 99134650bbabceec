// Stand-in for VCL.NET's Borland.Vcl.Printers unit, written from this project's callers (no member is called yet).
namespace Borland.Vcl.Printers
{
	public static partial class Unit
	{
	}
}
