// Stand-in for VCL.NET's Borland.Vcl.SysUtils unit, written from this project's callers:
// conversions that raise EConvertError, the format settings they follow, file and string functions.
using System;
using System.Globalization;
using System.Text;
using Borland.Delphi.System;

namespace Borland.Vcl.SysUtils
{
	/// <summary>Marks a string as a file name.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public class TFileNameAttribute : Attribute
	{
	}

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
		public static string DecimalSeparator = ".";
		/// <summary>
		/// These start at fixed US values here, while Delphi fills them from the system locale at
		/// startup.
		/// </summary>
		public static string ThousandSeparator = ",";
		public static string DateSeparator = "/";
		public static string TimeSeparator = ":";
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
			F.NumberDecimalSeparator = DecimalSeparator;
			F.NumberGroupSeparator = ThousandSeparator;
			return F;
		}

		/// <summary>
		/// This uses fixed-point notation with up to 15 decimals, so 1E20 gives
		/// 100000000000000000000 here. Delphi's FloatToStr keeps 15 significant digits and switches
		/// to exponent form, giving 1E20.
		/// </summary>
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
					// Here every run of two or more letters gives a number: dddd gives the
					// two-digit day and mmmm the two-digit month, and m is always the month.
					// Delphi writes day and month names for these, and reads m right after h as
					// minutes.
					case 'd': B.Append(N > 1 ? D.Day.ToString("00") : D.Day.ToString()); break;
					case 'm': B.Append(N > 1 ? D.Month.ToString("00") : D.Month.ToString()); break;
					case 'y': B.Append(N > 2 ? D.Year.ToString("0000") : (D.Year % 100).ToString("00")); break;
					case 'h': B.Append(N > 1 ? D.Hour.ToString("00") : D.Hour.ToString()); break;
					case 'n': B.Append(N > 1 ? D.Minute.ToString("00") : D.Minute.ToString()); break;
					case 's': B.Append(N > 1 ? D.Second.ToString("00") : D.Second.ToString()); break;
					case '/': for (int K = 0; K < N; K++) B.Append(DateSeparator); break;
					case ':': for (int K = 0; K < N; K++) B.Append(TimeSeparator); break;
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

		static int[] Numbers(string S, string Separator, int Max)
		{
			string[] Parts = S.Trim().Split(new[] { Separator }, StringSplitOptions.None);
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
			// Exactly three numbers are required here, while Delphi's StrToDate also accepts two
			// and fills in the current year.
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
			// A trailing AM or PM makes the time invalid here, unlike Delphi's StrToTime, which
			// reads it.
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

		public static string EmptyStr = "";
		public static string CurrencyString = "$";
		public static string TimeAMString = "AM";
		public static string TimePMString = "PM";
		public static string LongDateFormat = "dddd, mmmm d, yyyy";
		public static string ShortTimeFormat = "h:nn";
		public static string[] ShortMonthNames = CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedMonthNames;
		public static string[] LongMonthNames = CultureInfo.InvariantCulture.DateTimeFormat.MonthNames;
		public static string[] ShortDayNames = CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedDayNames;
		public static string[] LongDayNames = CultureInfo.InvariantCulture.DateTimeFormat.DayNames;

		public static TDateTime Now() => TDateTime.FromDateTime(DateTime.Now);

		static EConvertError FormatError(string Format) => new EConvertError(string.Format("Format '{0}' invalid or incompatible with argument", Format));

		/// <summary>
		/// Delphi's Format: %[index:][-][width][.precision]type with d u x e f g n m p s; "*" takes
		/// a width or precision from the arguments; a missing or wrong argument is EConvertError.
		/// </summary>
		public static string Format(string Format, object[] Args)
		{
			StringBuilder B = new StringBuilder();
			int Arg = 0, I = 0;
			Format = Format ?? "";
			Args = Args ?? new object[0];
			while (I < Format.Length)
			{
				char C = Format[I++];
				if (C != '%') { B.Append(C); continue; }
				if (I < Format.Length && Format[I] == '%') { B.Append('%'); I++; continue; }
				Func<int> Number = () =>
				{
					if (I < Format.Length && Format[I] == '*')
					{
						I++;
						if (Arg >= Args.Length || !(Args[Arg] is int)) throw FormatError(Format);
						return (int)Args[Arg++];
					}
					int Start = I;
					while (I < Format.Length && char.IsDigit(Format[I])) I++;
					return I > Start ? int.Parse(Format.Substring(Start, I - Start), CultureInfo.InvariantCulture) : -1;
				};
				int Width = Number();
				if (I < Format.Length && Format[I] == ':') { Arg = Math.Max(Width, 0); I++; Width = -1; }
				bool Left = false;
				if (I < Format.Length && Format[I] == '-') { Left = true; I++; }
				if (Width < 0) Width = Number();
				int Precision = -1;
				if (I < Format.Length && Format[I] == '.') { I++; Precision = Math.Max(Number(), 0); }
				if (I >= Format.Length || Arg >= Args.Length) throw FormatError(Format);
				object Value = Args[Arg++];
				string Text;
				switch (char.ToLowerInvariant(Format[I++]))
				{
					case 'd':
					case 'u':
						if (!(Value is int || Value is long || Value is short || Value is byte || Value is uint || Value is ushort || Value is sbyte)) throw FormatError(Format);
						// %u prints a negative value with its sign here, while Delphi prints it as
						// unsigned, so -1 gives 4294967295.
						long L = Convert.ToInt64(Value);
						Text = Math.Abs(L).ToString(CultureInfo.InvariantCulture).PadLeft(Math.Max(Precision, 0), '0');
						if (L < 0) Text = "-" + Text;
						break;
					case 'x':
						if (!(Value is int || Value is long || Value is uint || Value is short || Value is byte)) throw FormatError(Format);
						Text = (Value is long ? ((long)Value).ToString("X") : unchecked((uint)Convert.ToInt32(Value)).ToString("X")).PadLeft(Math.Max(Precision, 0), '0');
						break;
					case 's':
						if (Value is char) Value = Value.ToString();
						if (!(Value is string) && Value != null) throw FormatError(Format);
						Text = (string)Value ?? "";
						if (Precision >= 0 && Precision < Text.Length) Text = Text.Substring(0, Precision);
						break;
					case 'f': Text = FloatArg(Value, Format).ToString("F" + (Precision < 0 ? 2 : Precision), FloatFormat()); break;
					case 'n': Text = FloatArg(Value, Format).ToString("N" + (Precision < 0 ? 2 : Precision), FloatFormat()); break;
					// The currency string always follows the number here, while Delphi places it
					// by CurrencyFormat, which can put it first.
					case 'm': Text = FloatArg(Value, Format).ToString("N" + (Precision < 0 ? 2 : Precision), FloatFormat()) + CurrencyString; break;
					case 'e': Text = FloatArg(Value, Format).ToString((Precision < 0 ? "0.00000000000000" : "0." + new string('0', Math.Max(Precision - 1, 0))) + "E+000", FloatFormat()); break;
					case 'g': Text = FloatArg(Value, Format).ToString("G" + (Precision < 0 ? 15 : Precision), FloatFormat()); break;
					case 'p': Text = Convert.ToInt64(Value is IntPtr P ? P.ToInt64() : Value).ToString("X8"); break;
					default: throw FormatError(Format);
				}
				B.Append(Left ? Text.PadRight(Math.Max(Width, 0)) : Text.PadLeft(Math.Max(Width, 0)));
			}
			return B.ToString();
		}

		static double FloatArg(object Value, string Format)
		{
			if (!(Value is double || Value is float || Value is decimal)) throw FormatError(Format);
			return Convert.ToDouble(Value, CultureInfo.InvariantCulture);
		}

		/// <summary>Delphi's Trim: drops the spaces and control characters at both ends.</summary>
		public static string Trim(string S)
		{
			S = S ?? "";
			int L = 0, R = S.Length;
			while (L < R && S[L] <= ' ') L++;
			while (R > L && S[R - 1] <= ' ') R--;
			return S.Substring(L, R - L);
		}

		/// <summary>UpperCase and LowerCase change only the ASCII letters; the Ansi forms change all.</summary>
		public static string UpperCase(string S)
		{
			char[] A = (S ?? "").ToCharArray();
			for (int I = 0; I < A.Length; I++)
				if (A[I] >= 'a' && A[I] <= 'z') A[I] = (char)(A[I] - 32);
			return new string(A);
		}

		public static string LowerCase(string S)
		{
			char[] A = (S ?? "").ToCharArray();
			for (int I = 0; I < A.Length; I++)
				if (A[I] >= 'A' && A[I] <= 'Z') A[I] = (char)(A[I] + 32);
			return new string(A);
		}

		public static string AnsiUpperCase(string S) => (S ?? "").ToUpperInvariant();

		public static string AnsiLowerCase(string S) => (S ?? "").ToLowerInvariant();

		public static int CompareText(string S1, string S2) => string.CompareOrdinal(UpperCase(S1), UpperCase(S2));

		public static bool SameText(string S1, string S2) => CompareText(S1, S2) == 0;

		/// <summary>
		/// This function and AnsiCompareStr compare ordinally here, while Delphi's Ansi comparisons
		/// follow the user's locale.
		/// </summary>
		public static int AnsiCompareText(string S1, string S2) => string.Compare(S1 ?? "", S2 ?? "", StringComparison.OrdinalIgnoreCase);

		public static int CompareStr(string S1, string S2) => string.CompareOrdinal(S1 ?? "", S2 ?? "");

		public static int AnsiCompareStr(string S1, string S2) => string.CompareOrdinal(S1 ?? "", S2 ?? "");

		public static string ExpandFileName(string FileName) => global::System.IO.Path.GetFullPath(FileName);

		public static string ExtractFileExt(string FileName) => global::System.IO.Path.GetExtension(FileName ?? "");

		/// <summary>Whether Instance implements the interface IID; Intf is then the instance.</summary>
		public static bool Supports(object Instance, RuntimeTypeHandle IID, out object Intf)
		{
			Intf = Instance != null && Type.GetTypeFromHandle(IID).IsInstanceOfType(Instance) ? Instance : null;
			return Intf != null;
		}

		public static bool FileExists(string FileName) => !string.IsNullOrEmpty(FileName) && global::System.IO.File.Exists(FileName);

		public static int AnsiPos(string Substr, string S) => Borland.Delphi.System.Unit.Pos(Substr, S);
	}

	/// <summary>The Exception constructors that take a class reference (Exception.CreateFmt …).</summary>
	public static class ExceptionHelper
	{
		static Exception Create(ClassReference Self, string Msg, int HelpContext)
		{
			Exception E = (Exception)Activator.CreateInstance(Self.InstanceType, Msg);
			if (HelpContext != 0) E.Data["HelpContext"] = HelpContext;
			return E;
		}

		public static Exception CreateFmt(ClassReference Self, string Msg, object[] Args) => Create(Self, Unit.Format(Msg, Args), 0);

		public static Exception CreateHelp(ClassReference Self, string Msg, int AHelpContext) => Create(Self, Msg, AHelpContext);

		public static Exception CreateFmtHelp(ClassReference Self, string Msg, object[] Args, int AHelpContext) => Create(Self, Unit.Format(Msg, Args), AHelpContext);

		public static int HResult(Exception Self) => Self.HResult;
	}
}
