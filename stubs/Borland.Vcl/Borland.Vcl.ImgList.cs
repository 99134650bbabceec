// Stand-in for VCL.NET's Borland.Vcl.ImgList unit, written from this project's callers (no member is called yet).
namespace Borland.Vcl.ImgList
{
	public static partial class Unit
	{
	}
}
