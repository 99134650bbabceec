// Stand-in for VCL.NET's Borland.Vcl.Types unit, written from this project's callers.
namespace Borland.Vcl.Types
{
	public static partial class Unit
	{
	}
}
