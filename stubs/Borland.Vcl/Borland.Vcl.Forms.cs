// Stand-in for VCL.NET's Borland.Vcl.Forms unit, written from this project's callers.
namespace Borland.Vcl.Forms
{
	public static partial class Unit
	{
	}
}
