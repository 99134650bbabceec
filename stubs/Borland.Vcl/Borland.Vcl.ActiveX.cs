// Stand-in for VCL.NET's Borland.Vcl.ActiveX unit, written from this project's callers (no member is called yet).
namespace Borland.Vcl.ActiveX
{
	public static partial class Unit
	{
	}
}
