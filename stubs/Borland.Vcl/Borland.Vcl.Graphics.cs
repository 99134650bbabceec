// Stand-in for VCL.NET's Borland.Vcl.Graphics unit, written from this project's callers: colours,
// charsets, fonts, brushes, a canvas that draws nothing (text extents come from a fixed formula on
// the font size) and pictures that hold a handle.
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

		public void Free() => TObjectHelper.Free(this);
	}

	public class TIcon : MarshalByRefObject
	{
		public object Handle { get; set; }
	}

	public class TPicture : MarshalByRefObject
	{
		public TIcon Icon { get; } = new TIcon();
	}
}
