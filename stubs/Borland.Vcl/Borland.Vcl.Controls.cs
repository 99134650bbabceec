// Stand-in for VCL.NET's Borland.Vcl.Controls unit, written from this project's callers.
namespace Borland.Vcl.Controls
{
	public static partial class Unit
	{
	}
}
