// Stand-in for VCL.NET's Borland.Vcl.Buttons unit, written from this project's callers (no member is called yet).
namespace Borland.Vcl.Buttons
{
	public static partial class Unit
	{
	}
}
