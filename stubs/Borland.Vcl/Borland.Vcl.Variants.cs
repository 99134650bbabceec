// Stand-in for VCL.NET's Borland.Vcl.Variants unit, written from this project's callers.
namespace Borland.Vcl.Variants
{
	public static partial class Unit
	{
	}
}
