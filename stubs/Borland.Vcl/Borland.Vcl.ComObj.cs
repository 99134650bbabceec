// Stand-in for VCL.NET's Borland.Vcl.ComObj unit, written from this project's callers.
namespace Borland.Vcl.ComObj
{
	public static partial class Unit
	{
	}
}
