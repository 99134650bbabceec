// Stand-in for VCL.NET's Borland.Vcl.Clipbrd unit, written from this project's callers: one
// clipboard for the process, holding a text.
namespace Borland.Vcl.Clipbrd
{
	public static partial class Unit
	{
		static readonly TClipboard FClipboard = new TClipboard();

		public static TClipboard Clipboard() => FClipboard;
	}

	/// <summary>The clipboard: a text, offered as CF_TEXT (1) and CF_UNICODETEXT (13) while it is not empty.</summary>
	public class TClipboard
	{
		public string AsText { get; set; } = "";

		public bool HasFormat(ushort Format) => (Format == 1 || Format == 13) && !string.IsNullOrEmpty(AsText);

		public void Clear() => AsText = "";
	}
}
