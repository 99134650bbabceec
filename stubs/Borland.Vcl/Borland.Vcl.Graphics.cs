// Stand-in for VCL.NET's Borland.Vcl.Graphics unit, written from this project's callers: colours,
// charsets, fonts, brushes, a canvas that draws nothing (text extents come from a fixed formula on
// the font size), pictures that hold a handle and bitmaps that hold nothing.
using System;
using System.Runtime.CompilerServices;
using Borland.Delphi.System;
using Borland.Vcl.Classes;

namespace Borland.Vcl.Graphics
{
	public static partial class Unit
	{
		public const TColor clBlack = 0;
		public const TColor clWindowText = unchecked((TColor)(-16777208));
		public const TColor clWindow = unchecked((TColor)(-16777211));
		public const TColor clBtnFace = unchecked((TColor)(-16777201));
		public const TColor clHighlightText = unchecked((TColor)(-16777202));
		public const TColor clHighlight = unchecked((TColor)(-16777203));
		public const TColor clBtnShadow = unchecked((TColor)(-16777200));
		public const TColor clGrayText = unchecked((TColor)(-16777199));
		public const TColor clBtnHighlight = unchecked((TColor)(-16777196));

		/// <summary>A colour as its name when it has one here ("clWindow"), else as a number.</summary>
		public static string ColorToString(TColor Color)
		{
			foreach (System.Reflection.FieldInfo F in typeof(Unit).GetFields())
				if (F.FieldType == typeof(TColor) && (TColor)F.GetValue(null) == Color) return F.Name;
			return ((int)Color).ToString();
		}

		/// <summary>A colour from its name or number (EConvertError when it is neither).</summary>
		public static TColor StringToColor(string S)
		{
			System.Reflection.FieldInfo F = typeof(Unit).GetField(S ?? "", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase);
			if (F != null && F.FieldType == typeof(TColor)) return (TColor)F.GetValue(null);
			return (TColor)SysUtils.Unit.StrToInt(S);
		}
		public const TColor clRed = (TColor)0x0000FF;
		public const TColor clFuchsia = (TColor)0xFF00FF;
	}

	/// <summary>A colour: RGB, or a system colour (high byte 0xFF) as a negative number.</summary>
	public enum TColor : int
	{
	}

	/// <summary>A font charset (0..255); the named values are the ones the callers name.</summary>
	public enum TFontCharset : byte
	{
		ANSI_CHARSET = 0, DEFAULT_CHARSET = 1
	}

	[Flags]
	public enum TFontStyles { fsBold = 1, fsItalic = 2, fsUnderline = 4, fsStrikeOut = 8 }

	public enum TBrushStyle { bsSolid, bsClear, bsHorizontal, bsVertical, bsFDiagonal, bsBDiagonal, bsCross, bsDiagCross }

	/// <summary>A font: plain values; OnChange tells the owning control or canvas.</summary>
	public class TFont : MarshalByRefObject, ILanguageNotifier
	{
		/// <summary>The screen's resolution, used between points and pixels.</summary>
		public const int PixelsPerInch = 96;

		string FName = "MS Sans Serif";
		int FSize = 8;
		TFontCharset FCharset = TFontCharset.DEFAULT_CHARSET;
		TColor FColor = Unit.clWindowText;
		TFontStyles FStyle;

		public TNotifyEvent OnChange { get; set; }

		void Changed() => OnChange?.Invoke(this);

		public string Name { get => FName; set { if (FName != value) { FName = value; Changed(); } } }

		public int Size { get => FSize; set { if (FSize != value) { FSize = value; Changed(); } } }

		/// <summary>The size in pixels, negative as views store it (Size 8 is Height -11).</summary>
		public int Height
		{
			get => -(int)Math.Round(FSize * (double)PixelsPerInch / 72);
			set => Size = (int)Math.Round(Math.Abs(value) * 72.0 / PixelsPerInch);
		}

		public TFontCharset Charset { get => FCharset; set { if (FCharset != value) { FCharset = value; Changed(); } } }

		public TColor Color { get => FColor; set { if (FColor != value) { FColor = value; Changed(); } } }

		public TFontStyles Style { get => FStyle; set { if (FStyle != value) { FStyle = value; Changed(); } } }

		/// <summary>A font handle is a plain value, one per font.</summary>
		public IntPtr Handle => new IntPtr(0x3000 + (RuntimeHelpers.GetHashCode(this) & 0xFFF) * 4);

		/// <summary>Copies another font's values (one change notice); other sources go through TPersistent.</summary>
		public void Assign(MarshalByRefObject Source)
		{
			if (Source is TFont F)
			{
				if (F == this) return;
				FName = F.FName; FSize = F.FSize; FCharset = F.FCharset; FColor = F.FColor; FStyle = F.FStyle;
				Changed();
			}
			else
				TPersistentHelper.Assign(this, Source);
		}

		void ILanguageNotifier.AssignTo(MarshalByRefObject Dest)
		{
			if (Dest is TFont F) F.Assign(this); else TPersistentHelper.AssignTo(this, Dest);
		}

		void ILanguageNotifier.DefineProperties(TFiler Filer)
		{
		}

		MarshalByRefObject ILanguageNotifier.GetOwner() => null;

		/// <summary>The fixed metrics: line height and average character width from the size.</summary>
		internal int LineHeight => -Height + 2;

		internal int CharWidth => Math.Max(1, (-Height * 3 + 2) / 5);

		public void Free() => TObjectHelper.Free(this);
	}

	public class TBrush : MarshalByRefObject
	{
		public TColor Color { get; set; } = unchecked((TColor)0xFFFFFF);

		public TBrushStyle Style { get; set; }
	}

	/// <summary>
	/// A drawing surface that records nothing. Text extents come from the font: every character is
	/// Font's average width wide and a line is its line height high.
	/// </summary>
	public class TCanvas : MarshalByRefObject
	{
		static readonly ConditionalWeakTable<object, TCanvas> Handles = new ConditionalWeakTable<object, TCanvas>();

		readonly TFont FFont = new TFont();
		object FHandle;

		public TCanvas()
		{
		}

		/// <summary>Setting Font copies the given font's values, as VCL does.</summary>
		public TFont Font { get => FFont; set => FFont.Assign(value); }

		public TBrush Brush { get; } = new TBrush();

		public TPen Pen { get; } = new TPen();

		public void MoveTo(int X, int Y)
		{
		}

		public void LineTo(int X, int Y)
		{
		}

		/// <summary>The device context: the one assigned, else one of the canvas's own.</summary>
		public object Handle
		{
			get
			{
				if (FHandle == null) Handle = new object();
				return FHandle;
			}
			set
			{
				FHandle = value;
				if (value != null) { Handles.Remove(value); Handles.Add(value, this); }
			}
		}

		/// <summary>The canvas a handle (as returned by Handle) belongs to, for the text functions of Windows.</summary>
		internal static TCanvas FromHandle(object DC) => DC != null && Handles.TryGetValue(DC, out TCanvas C) ? C : null;

		public int TextWidth(string Text) => (Text?.Length ?? 0) * FFont.CharWidth;

		public int TextHeight(string Text) => FFont.LineHeight;

		public void FillRect(Borland.Vcl.Types.TRect Rect)
		{
		}

		public void Rectangle(int X1, int Y1, int X2, int Y2)
		{
		}

		public void DrawFocusRect(Borland.Vcl.Types.TRect Rect)
		{
		}

		public void Draw(int X, int Y, TGraphic Graphic)
		{
		}

		public void TextOut(int X, int Y, string Text)
		{
		}

		public void Free() => TObjectHelper.Free(this);
	}

	public class TGraphic : MarshalByRefObject
	{
		public void Free() => TObjectHelper.Free(this);
	}

	/// <summary>
	/// A bitmap; nothing is drawn, so it holds no pixels, only its size: Assign copies the size, the
	/// Load methods read it from a .bmp file's header (EInvalidGraphic when the data is no bitmap).
	/// </summary>
	public class TBitmap : TGraphic
	{
		public int Width { get; set; }

		public int Height { get; set; }

		public void Assign(MarshalByRefObject Source)
		{
			TBitmap B = Source as TBitmap;
			Width = B?.Width ?? 0;
			Height = B?.Height ?? 0;
		}

		public void LoadFromFile(string FileName)
		{
			using (global::System.IO.Stream S = global::System.IO.File.OpenRead(FileName)) LoadFrom(S);
		}

		/// <summary>Reads the bitmap resource ResName of the module Instance (an embedded resource of that name).</summary>
		public void LoadFromResourceName(IntPtr Instance, string ResName)
		{
			global::System.IO.Stream S = WinUtils.Unit.ModuleOf(Instance)?.GetManifestResourceStream(ResName);
			if (S == null) throw new EResNotFound(string.Format("Resource {0} not found", ResName));
			using (S) LoadFrom(S);
		}

		void LoadFrom(global::System.IO.Stream S)
		{
			byte[] H = new byte[26];
			if (S.Read(H, 0, 26) < 26 || H[0] != 'B' || H[1] != 'M') throw new EInvalidGraphic("Bitmap image is not valid");
			Width = BitConverter.ToInt32(H, 18);
			Height = Math.Abs(BitConverter.ToInt32(H, 22));
		}
	}

	public class EInvalidGraphic : Exception
	{
		public EInvalidGraphic(string Msg) : base(Msg)
		{
		}
	}

	public enum TPenStyle { psSolid, psDash, psDot, psDashDot, psDashDotDot, psClear, psInsideFrame }

	public class TPen : MarshalByRefObject
	{
		public TColor Color { get; set; } = Unit.clBlack;

		public TPenStyle Style { get; set; }
	}

	public class TIcon : MarshalByRefObject
	{
		public object Handle { get; set; }
	}

	public class TPicture : MarshalByRefObject
	{
		TBitmap FBitmap;

		public TIcon Icon { get; } = new TIcon();

		/// <summary>The picture as a bitmap: reading it makes an empty one when there is none; nil clears it.</summary>
		public TBitmap Bitmap
		{
			get => FBitmap ?? (FBitmap = new TBitmap());
			set
			{
				if (value == null) FBitmap = null;
				else Bitmap.Assign(value);
			}
		}
	}
}

namespace Borland.Vcl.Graphics
{
	/// <summary>Marks a string that names a font.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public class TFontNameAttribute : Attribute
	{
	}

	public static partial class Unit
	{
		/// <summary>The charsets' identifiers and values, in VCL's order.</summary>
		static readonly string[] CharsetIdents = { "ANSI_CHARSET", "DEFAULT_CHARSET", "SYMBOL_CHARSET", "MAC_CHARSET",
			"SHIFTJIS_CHARSET", "HANGEUL_CHARSET", "JOHAB_CHARSET", "GB2312_CHARSET", "CHINESEBIG5_CHARSET",
			"GREEK_CHARSET", "TURKISH_CHARSET", "HEBREW_CHARSET", "ARABIC_CHARSET", "BALTIC_CHARSET",
			"RUSSIAN_CHARSET", "THAI_CHARSET", "EASTEUROPE_CHARSET", "OEM_CHARSET", "VIETNAMESE_CHARSET" };

		static readonly int[] CharsetValues = { 0, 1, 2, 77, 128, 129, 130, 134, 136, 161, 162, 177, 178, 186, 204, 222, 238, 255, 163 };

		public static void GetCharsetValues(TGetStrProc Proc)
		{
			foreach (string S in CharsetIdents) Proc(S);
		}

		/// <summary>The identifier of a charset; false (Ident unchanged) for a value without one.</summary>
		public static bool CharsetToIdent(int Charset, ref string Ident)
		{
			int I = Array.IndexOf(CharsetValues, Charset);
			if (I < 0) return false;
			Ident = CharsetIdents[I];
			return true;
		}

		/// <summary>The charset an identifier names (case-insensitive); false (Charset unchanged) for an unknown one.</summary>
		public static bool IdentToCharset(string Ident, ref int Charset)
		{
			int I = Array.FindIndex(CharsetIdents, S => string.Equals(S, Ident, StringComparison.OrdinalIgnoreCase));
			if (I < 0) return false;
			Charset = CharsetValues[I];
			return true;
		}
	}

	/// <summary>The canvas's methods as static class-helper calls.</summary>
	public static class TCanvasHelper
	{
		public static int TextWidth(TCanvas Self, string Text) => Self.TextWidth(Text);
	}
}
