/*
 * Defines the language name, a byte array used as a short string of up to 32 characters with
 * implicit conversions to and from byte[], and the table entry holding a language, font name and
 * charset.
 */
using System;
using Borland.Delphi.System;
using Borland.Vcl.Graphics;
using static Borland.Delphi.System.Unit;

namespace _deffonts {
	[TShortString((byte)32)]
	public struct TLangName : IFormattable { 
		public byte[] Data;

		public TLangName(byte[] Value) {
			Data = Value;
		}
		public static implicit operator TLangName(byte[] Value) {
			TLangName Result;
			Result.Data = Value;
			return Result;
		}
		public static implicit operator byte[](TLangName Value) {
			return Value.Data;
		}
		public override string ToString() {
			return ShortStrToStr(Data);
		}
    
		public string ToString(string AFormat, IFormatProvider AProvider)
		{
			return FormatShortStr(Data, AFormat, AProvider);
		}    
	}
  
	public class TDefFontListItem {
		public TLangName FLanguage;
		public string FFontName;
		public TFontCharset FCharset;

		public TDefFontListItem() {
			// 33 bytes hold a length byte plus the 32 characters the type allows.
			FLanguage.Data = new byte[33];
		}
	}
}
