// Stand-in for VCL.NET's Borland.Vcl.ToolWin unit, written from this project's callers (no member is called yet).
namespace Borland.Vcl.ToolWin
{
	public static partial class Unit
	{
	}
}
