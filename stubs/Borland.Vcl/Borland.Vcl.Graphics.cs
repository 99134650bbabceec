// Stand-in for VCL.NET's Borland.Vcl.Graphics unit, written from this project's callers.
namespace Borland.Vcl.Graphics
{
	public static partial class Unit
	{
	}
}
