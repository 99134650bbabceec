// Stand-in for VCL.NET's Borland.Vcl.StrUtils unit, written from this project's callers.
namespace Borland.Vcl.StrUtils
{
	public static partial class Unit
	{
		/// <summary>The index of the first of AValues equal to AText, case-insensitive; -1 when none is.</summary>
		public static int AnsiIndexText(string AText, string[] AValues) =>
			global::System.Array.FindIndex(AValues, S => string.Equals(S, AText, global::System.StringComparison.OrdinalIgnoreCase));

		public static string ReverseString(string S)
		{
			char[] A = (S ?? "").ToCharArray();
			global::System.Array.Reverse(A);
			return new string(A);
		}
	}
}
