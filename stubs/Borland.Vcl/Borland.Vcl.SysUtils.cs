// Stand-in for VCL.NET's Borland.Vcl.SysUtils unit, written from this project's callers:
// conversions that raise EConvertError, the format settings they follow, file and string functions.
using System;
using System.Globalization;
using System.Text;
using Borland.Delphi.System;

namespace Borland.Vcl.SysUtils
{
	public class EConvertError : Exception
	{
		public EConvertError(string Msg) : base(Msg)
		{
		}
	}

	public static partial class Unit
	{
		public const int fmOpenRead = 0;
		public const int fmOpenWrite = 1;
		public const int fmOpenReadWrite = 2;

		// Format settings, as Delphi's globals.
		public static char DecimalSeparator = '.';
		public static char ThousandSeparator = ',';
		public static char DateSeparator = '/';
		public static char TimeSeparator = ':';
		public static string ShortDateFormat = "m/d/yyyy";
		public static string LongTimeFormat = "hh:nn:ss";

		public static string IntToStr(int Value) => Value.ToString(CultureInfo.InvariantCulture);

		public static string IntToStr(long Value) => Value.ToString(CultureInfo.InvariantCulture);

		/// <summary>Decimal, or hex after "$" (or "0x"), with an optional sign; else EConvertError.</summary>
		public static int StrToInt(string S)
		{
			string T = (S ?? "").Trim();
			bool Negative = T.StartsWith("-");
			if (Negative || T.StartsWith("+")) T = T.Substring(1);
			long Value = 0;
			bool Ok;
			if (T.StartsWith("$") || T.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				Ok = long.TryParse(T.Substring(T[0] == '$' ? 1 : 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out Value);
			else
				Ok = T.Length > 0 && char.IsDigit(T[0]) && long.TryParse(T, NumberStyles.None, CultureInfo.InvariantCulture, out Value);
			if (!Ok || (Negative ? -Value : Value) < int.MinValue || (Negative ? -Value : Value) > uint.MaxValue)
				throw new EConvertError(string.Format("'{0}' is not a valid integer value", S));
			return unchecked((int)(Negative ? -Value : Value));
		}

		public static int StrToIntDef(string S, int Default)
		{
			try
			{
				return StrToInt(S);
			}
			catch (EConvertError)
			{
				return Default;
			}
		}

		static NumberFormatInfo FloatFormat()
		{
			NumberFormatInfo F = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
			F.NumberDecimalSeparator = DecimalSeparator.ToString();
			F.NumberGroupSeparator = ThousandSeparator.ToString();
			return F;
		}

		public static string FloatToStr(double Value) => Value.ToString("0.###############", FloatFormat());

		public static double StrToFloat(string S)
		{
			double Result;
			if (!double.TryParse((S ?? "").Trim(), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, FloatFormat(), out Result))
				throw new EConvertError(string.Format("'{0}' is not a valid floating point value", S));
			return Result;
		}

		/// <summary>Writes a date/time by a Delphi format: d, m, yy, h, n, s runs; / and : are the separators.</summary>
		static string FormatDateTimeBy(string Format, DateTime D)
		{
			StringBuilder B = new StringBuilder();
			for (int I = 0; I < Format.Length;)
			{
				char C = char.ToLowerInvariant(Format[I]);
				int N = 1;
				while (I + N < Format.Length && char.ToLowerInvariant(Format[I + N]) == C) N++;
				switch (C)
				{
					case 'd': B.Append(N > 1 ? D.Day.ToString("00") : D.Day.ToString()); break;
					case 'm': B.Append(N > 1 ? D.Month.ToString("00") : D.Month.ToString()); break;
					case 'y': B.Append(N > 2 ? D.Year.ToString("0000") : (D.Year % 100).ToString("00")); break;
					case 'h': B.Append(N > 1 ? D.Hour.ToString("00") : D.Hour.ToString()); break;
					case 'n': B.Append(N > 1 ? D.Minute.ToString("00") : D.Minute.ToString()); break;
					case 's': B.Append(N > 1 ? D.Second.ToString("00") : D.Second.ToString()); break;
					case '/': B.Append(DateSeparator, N); break;
					case ':': B.Append(TimeSeparator, N); break;
					default: B.Append(Format, I, N); break;
				}
				I += N;
			}
			return B.ToString();
		}

		public static string DateToStr(TDateTime Value) => FormatDateTimeBy(ShortDateFormat, Value.ToDateTime());

		public static string TimeToStr(TDateTime Value) => FormatDateTimeBy(LongTimeFormat, Value.ToDateTime());

		public static string DateTimeToStr(TDateTime Value)
		{
			DateTime D = Value.ToDateTime();
			return D.TimeOfDay == TimeSpan.Zero ? DateToStr(Value) : DateToStr(Value) + " " + TimeToStr(Value);
		}

		static int[] Numbers(string S, char Separator, int Max)
		{
			string[] Parts = S.Trim().Split(Separator);
			if (Parts.Length < 2 || Parts.Length > Max) return null;
			int[] Result = new int[Parts.Length];
			for (int I = 0; I < Parts.Length; I++)
				if (!int.TryParse(Parts[I].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out Result[I])) return null;
			return Result;
		}

		/// <summary>Reads the numbers of a date in the order ShortDateFormat gives d, m and y.</summary>
		static DateTime ParseDate(string S, string Original)
		{
			int[] N = Numbers(S, DateSeparator, 3);
			string Order = "";
			foreach (char C in ShortDateFormat.ToLowerInvariant())
				if ("dmy".IndexOf(C) >= 0 && Order.IndexOf(C) < 0) Order += C;
			if (N == null || N.Length != 3 || Order.Length != 3)
				throw new EConvertError(string.Format("'{0}' is not a valid date", Original));
			int Day = N[Order.IndexOf('d')], Month = N[Order.IndexOf('m')], Year = N[Order.IndexOf('y')];
			if (Year < 100) Year += Year < 50 ? 2000 : 1900;
			try
			{
				return new DateTime(Year, Month, Day);
			}
			catch (ArgumentOutOfRangeException)
			{
				throw new EConvertError(string.Format("'{0}' is not a valid date", Original));
			}
		}

		static TimeSpan ParseTime(string S, string Original)
		{
			int[] N = Numbers(S, TimeSeparator, 3);
			if (N == null || N[0] > 23 || N[1] > 59 || (N.Length > 2 && N[2] > 59))
				throw new EConvertError(string.Format("'{0}' is not a valid time", Original));
			return new TimeSpan(N[0], N[1], N.Length > 2 ? N[2] : 0);
		}

		public static TDateTime StrToDate(string S) => TDateTime.FromDateTime(ParseDate(S ?? "", S));

		public static TDateTime StrToTime(string S) => TDateTime.FromDateTime(new DateTime(1899, 12, 30) + ParseTime(S ?? "", S));

		public static TDateTime StrToDateTime(string S)
		{
			string T = (S ?? "").Trim();
			int Space = T.IndexOf(' ');
			DateTime D = ParseDate(Space < 0 ? T : T.Substring(0, Space), S);
			if (Space >= 0) D += ParseTime(T.Substring(Space + 1), S);
			return TDateTime.FromDateTime(D);
		}

		public static bool FileExists(string FileName) => !string.IsNullOrEmpty(FileName) && global::System.IO.File.Exists(FileName);

		public static int AnsiPos(string Substr, string S) => Borland.Delphi.System.Unit.Pos(Substr, S);
	}
}
