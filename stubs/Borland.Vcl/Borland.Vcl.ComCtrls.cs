// Stand-in for VCL.NET's Borland.Vcl.ComCtrls unit, written from this project's callers (no member is called yet).
namespace Borland.Vcl.ComCtrls
{
	public static partial class Unit
	{
	}
}
