// Stand-in for VCL.NET's Borland.Vcl.TypInfo unit, written from this project's callers.
namespace Borland.Vcl.TypInfo
{
	public static partial class Unit
	{
	}
}
