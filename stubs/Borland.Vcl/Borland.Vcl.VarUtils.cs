// Stand-in for VCL.NET's Borland.Vcl.VarUtils unit, written from this project's callers.
namespace Borland.Vcl.VarUtils
{
	public static partial class Unit
	{
	}
}
