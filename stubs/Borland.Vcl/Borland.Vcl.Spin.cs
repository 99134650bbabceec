// Stand-in for VCL.NET's Borland.Vcl.Spin unit, written from this project's callers.
namespace Borland.Vcl.Spin
{
	public static partial class Unit
	{
	}
}
