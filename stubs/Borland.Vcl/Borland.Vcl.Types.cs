// Stand-in for VCL.NET's Borland.Vcl.Types unit, written from this project's callers: the
// rectangle and point records and their helpers.
namespace Borland.Vcl.Types
{
	public static partial class Unit
	{
		public static TRect Rect(int ALeft, int ATop, int ARight, int ABottom) =>
			new TRect { Left = ALeft, Top = ATop, Right = ARight, Bottom = ABottom };

		/// <summary>Moves the rectangle by DX, DY.</summary>
		public static bool OffsetRect(ref TRect R, int DX, int DY)
		{
			R.Left += DX;
			R.Right += DX;
			R.Top += DY;
			R.Bottom += DY;
			return true;
		}
	}

	public struct TRect
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}

	public struct TPoint
	{
		public int X;
		public int Y;
	}
}
