// Stand-in for VCL.NET's Borland.Vcl.ImgList unit, written from this project's callers: how an
// image list draws (TImageList itself is in Controls).
namespace Borland.Vcl.ImgList
{
	public static partial class Unit
	{
	}

	public enum TDrawingStyle { dsFocus, dsSelected, dsNormal, dsTransparent }
}
