using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.IniFiles;
using Borland.Vcl.SysUtils;
using System.Runtime.InteropServices;
namespace MemIni
{
	public class Unit
	{
		/// <summary>
		/// The ini file that LoadAllFromStream parses once and keeps while it loads each list, so
		/// that the per-list loaders read it instead of parsing the stream again.
		/// </summary>
		public static TsiMemIniFile siGlobalMemIniFile;
		/// <summary>
		/// Returns the 1-based start of the first match of pat in Text, 0 if there is none, and 1
		/// for an empty pat. The skip table uses only the low byte of each char, which stays valid
		/// because a mismatch is still compared in full.
		/// </summary>
		public static int SearchBM(string pat, string Text)
		{
			int Result;
			int i, j, k;
			int[] shift = new int[256];
			bool EndOuterLoop = false;
			int LenPat;
			int TotalLen;
			Result = 0;
			LenPat = pat?.Length ?? 0;
			if (LenPat == 0)
			{
				Result = 1;
				EndOuterLoop = true;
			}
			for (i = 0; i <= 255; i++)
			{
				shift[i] = LenPat;
			}
			int RangeMin = 1;
			int RangeMax = LenPat - 1;
			for (i = RangeMin; i <= RangeMax; i++)
			{
				// The last pattern char is excluded. For "abc": a gets 2, b gets 1, others get 3.
				shift[pat[i - 1] & 0xFF] = LenPat - i;
			}
			i = LenPat;
			TotalLen = Text?.Length ?? 0;
			while (!EndOuterLoop && i <= TotalLen)
			{
				k = i;
				j = LenPat;
				if (j >= 1)
				{
					do
					{
						if (Text[k - 1] != pat[j - 1])
							j = -1;
						else
						{
							j--;
							k--;
						};
					} while (!(j < 1));
				}
				if (j == 0)
				{
					Result = k + 1;
					EndOuterLoop = true;
				}
				// The skip uses the text char aligned with the pattern's end.
				i = i + shift[Text[i - 1] & 0xFF];
			}
			return Result;
		}
		/// <summary>
		/// WordDelims is a 256-bit set, 32 bytes with bit (c &amp; 7) of byte c &gt;&gt; 3. Chars
		/// at 256 or above are never delimiters.
		/// </summary>
		private static bool IsDelimiter(byte[] WordDelims, char C)
		{
			int code = C;
			return code < 256 && (WordDelims[code >> 3] & (1 << (code & 7))) != 0;
		}
		/// <summary>
		/// Returns the 1-based start of word N, or 0 if it is not found. Only one delimiter is
		/// skipped before each word.
		/// </summary>
		internal static int FindWordStart([In] int N, [In] string S, [In] byte[] WordDelims)
		{
			int Result;
			int Count;
			int i;
			Count = 0;
			i = 1;
			Result = 0;
			while (i <= (S?.Length ?? 0) && Count != N)
			{
				if (i <= (S?.Length ?? 0) && IsDelimiter(WordDelims, S[i - 1])) i++;
				if (i <= (S?.Length ?? 0))
					Count = Count + 1;
				if (Count != N)
					while (i <= (S?.Length ?? 0) && !IsDelimiter(WordDelims, S[i - 1])) i++;
				else
					Result = i;
			}
			return Result;
		}
		internal static string ExtractWord(int N, [In] string S, [In] byte[] WordDelims)
		{
			int I, J;
			I = FindWordStart(N, S, WordDelims);
			if (I != 0)
			{
				J = I;
				while (I <= (S?.Length ?? 0) && !IsDelimiter(WordDelims, S[I - 1])) I++;
				return S.Substring(J - 1, I - J);
			}
			return "";
		}
		/// <summary>
		/// Word ALangID + 1 of the record: ALangID 0 gives the first field. Fields must be
		/// non-empty, since empty ones shift the count.
		/// </summary>
		public static string ExtractTranslation([In] string AStrRec, [In] byte ADelim, [In] int ALangID)
		{
			byte[] delims = new byte[32];
			delims[ADelim >> 3] |= (byte)(1 << (ADelim & 7));
			return ExtractWord(ALangID + 1, AStrRec, delims);
		}
	}
}
