// Stand-in for VCL.NET's Borland.Vcl.Mask unit, written from this project's callers (no member is called yet).
namespace Borland.Vcl.Mask
{
	public static partial class Unit
	{
	}
}
