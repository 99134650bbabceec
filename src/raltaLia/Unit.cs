using System;
using System.ComponentModel;
using System.Reflection;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Types;
using SysUtils = Borland.Vcl.SysUtils.Unit;

namespace raltaLia
{
	/// <summary>The raltaLia unit's globals: the tables and helpers that the unit's classes and the other units call.</summary>
	public partial class Unit
	{
		/// <summary>
		/// Section name of each list type in the text (SIL) files, indexed by TStringsType: the
		/// list's property name; without its last letter it names the translated property
		/// (Captions → Caption).
		/// </summary>
		public static readonly string[] IniNames = new string[]
		{
			"Captions", "Hints", "DisplayLabels", "Fonts", "MultiLines", "DlgsCaptions", "Strings",
			"OtherStrings", "Locales", "Collections", "CharSets", "ListView_TreeView_Items",
			"Menus", "Glyphs", "Records", "ActionsVisibility", "WebDispatcherItems", "CurrentSLangs", "Count"
		};

		/// <summary>
		/// Property each fixed list type translates, indexed by TStringsType: Caption, Hint,
		/// DisplayLabel and Font (whose Charset the CharSets list holds); MultiLines takes every
		/// property of class TStrings; the other lists name their property in each entry.
		/// </summary>
		public static readonly string[] PropNames = new string[]
		{
			"Caption", "Hint", "DisplayLabel", "Font", "TStrings", "", "", "", "", "", "Font", "Items",
			"", "", "", "", "", "", ""
		};

		/// <summary>The string type kinds (tkString, tkLString, tkWString).</summary>
		public const TypeKindFlags tkStrings = TypeKindFlags.tkString | TypeKindFlags.tkLString | TypeKindFlags.tkWString;

		/// <summary>The Windows font charset names and their values, in step (19 charsets).</summary>
		public static readonly string[] CHARSETSTR = new string[]
		{
			"ANSI_CHARSET", "DEFAULT_CHARSET", "SYMBOL_CHARSET", "MAC_CHARSET", "SHIFTJIS_CHARSET",
			"HANGEUL_CHARSET", "JOHAB_CHARSET", "GB2312_CHARSET", "CHINESEBIG5_CHARSET", "GREEK_CHARSET",
			"TURKISH_CHARSET", "VIETNAMESE_CHARSET", "HEBREW_CHARSET", "ARABIC_CHARSET", "BALTIC_CHARSET",
			"RUSSIAN_CHARSET", "THAI_CHARSET", "EASTEUROPE_CHARSET", "OEM_CHARSET"
		};

		public static readonly int[] CHARSETVALS = new int[]
		{
			0, 1, 2, 77, 128, 129, 130, 134, 136, 161, 162, 163, 177, 178, 186, 204, 222, 238, 255
		};

		/// <summary>Whether a new component stores its strings C-escaped (for C++ projects).</summary>
		public static bool siLang_Def_UsedInCpp = false;

		public const string SUnableToFindClass = "Unable to find class %s of component %s";

		/// <summary>resourcestring: the message of a GetText lookup whose ID the Strings list lacks.</summary>
		public const string SStringNotFound = "String with ID %s not found";

		/// <summary>Called by siSetStrProp before each translated string is set, when assigned.</summary>
		public static TsiInterceptStringChange siInterceptStringChange;

		public static int Max(int A, int B)
		{
			return A > B ? A : B;
		}

		/// <summary>
		/// Replaces FromStr by ToStr in S: every occurrence when All is set, else the first.
		/// The match is case-sensitive; an empty FromStr leaves S as it is.
		/// </summary>
		public static string ReplaceStr(string S, string FromStr, string ToStr, bool All)
		{
			if (string.IsNullOrEmpty(S) || string.IsNullOrEmpty(FromStr))
				return S ?? "";
			if (All)
				return S.Replace(FromStr, ToStr ?? "");
			int P = S.IndexOf(FromStr, StringComparison.Ordinal);
			return P < 0 ? S : S.Substring(0, P) + ToStr + S.Substring(P + FromStr.Length);
		}

		/// <summary>
		/// 1-based position of the N-th word of S, words being separated by any character of
		/// WordDelims; 0 when S has fewer words.
		/// </summary>
		public static int WordPosition(int N, string S, string WordDelims)
		{
			int Count = 0;
			int I = 0;
			S = S ?? "";
			while (I < S.Length && Count != N)
			{
				while (I < S.Length && WordDelims.IndexOf(S[I]) >= 0) I++;
				if (I < S.Length) Count++;
				if (Count != N)
					while (I < S.Length && WordDelims.IndexOf(S[I]) < 0) I++;
				else
					return I + 1;
			}
			return 0;
		}

		/// <summary>
		/// The N-th word (1-based) of S, words being separated by any character of WordDelims; a
		/// run of delimiters parts two words, as in a path ("Grid1.Columns[0].Title" by ".[]");
		/// "" when absent.
		/// </summary>
		public static string ExtractWord(int N, string S, string WordDelims)
		{
			int I = WordPosition(N, S, WordDelims);
			if (I == 0) return "";
			int J = I - 1;
			while (J < S.Length && WordDelims.IndexOf(S[J]) < 0) J++;
			return S.Substring(I - 1, J - I + 1);
		}

		/// <summary>
		/// The N-th field (1-based) of S, fields being separated by any character of Delims, empty
		/// ones counted: language N of a translation's values ("Type here||Tapez ici" has an empty
		/// field 2); "" when absent.
		/// </summary>
		public static string ExtractField(int N, string S, string Delims)
		{
			string[] Fields = (S ?? "").Split(Delims.ToCharArray());
			return N >= 1 && N <= Fields.Length ? Fields[N - 1] : "";
		}

		/// <summary>
		/// 1-based position of the N-th field of S, fields being separated by any character of
		/// Delims, empty ones counted; 0 when S has fewer fields.
		/// </summary>
		public static int FieldPosition(int N, string S, string Delims)
		{
			int I = 0;
			for (int Count = 1; Count < N; Count++)
				if ((I = (S ?? "").IndexOfAny(Delims.ToCharArray(), I) + 1) == 0) return 0;
			return I + 1;
		}

		/// <summary>Number of characters of S whose code is in the 256-bit set CharSet (32 bytes).</summary>
		public static int CharCount(string S, byte[] CharSet)
		{
			int Result = 0;
			foreach (char C in S ?? "")
				if (C < 256 && (CharSet[C >> 3] & (1 << (C & 7))) != 0) Result++;
			return Result;
		}

		/// <summary>Case-insensitive comparison of the translation texts, as CompareText.</summary>
		public static int siCompareText(string S1, string S2)
		{
			return SysUtils.CompareText(S1 ?? "", S2 ?? "");
		}

		/// <summary>Case-sensitive comparison of the translation texts, as CompareStr.</summary>
		public static int siCompareStr(string S1, string S2)
		{
			return SysUtils.CompareStr(S1 ?? "", S2 ?? "");
		}

		/// <summary>
		/// Whether AFileName is a binary SIB file: it starts with the SIB header's text
		/// (TSIBFileManager writes "SIB file: …" first). A missing or shorter file is not binary.
		/// </summary>
		public static bool siIsBinaryFile(string AFileName)
		{
			const string Header = "SIB file:";
			if (!System.IO.File.Exists(AFileName)) return false;
			byte[] Buffer = new byte[Header.Length];
			using (System.IO.FileStream F = System.IO.File.OpenRead(AFileName))
				if (F.Read(Buffer, 0, Buffer.Length) != Buffer.Length) return false;
			return System.Text.Encoding.ASCII.GetString(Buffer) == Header;
		}

		/// <summary>The object held by the class-typed property PInfo of AObject; nil when PInfo is nil.</summary>
		public static object siGetObjectProp(object AObject, MemberInfo PInfo)
		{
			if (AObject == null || PInfo == null) return null;
			return Borland.Vcl.TypInfo.Unit.GetObjectProp(AObject, PInfo);
		}

		/// <summary>
		/// Undoes the C escapes of a string stored for C++ (\n, \r, \t, \", \', \\); other
		/// characters after a backslash are kept as they are.
		/// </summary>
		public static string StrEscapedToString(string S)
		{
			if (string.IsNullOrEmpty(S) || S.IndexOf('\\') < 0) return S ?? "";
			System.Text.StringBuilder Result = new System.Text.StringBuilder(S.Length);
			for (int I = 0; I < S.Length; I++)
			{
				if (S[I] == '\\' && I + 1 < S.Length)
				{
					I++;
					switch (S[I])
					{
						case 'n': Result.Append('\n'); break;
						case 'r': Result.Append('\r'); break;
						case 't': Result.Append('\t'); break;
						default: Result.Append(S[I]); break;
					}
				}
				else
					Result.Append(S[I]);
			}
			return Result.ToString();
		}

		/// <summary>
		/// The message dialog's window captions, then its button captions, then the captions of the
		/// standard dialogs (open/save and picture preview, font, color, print, print setup,
		/// find/replace). Without the '&amp;' each names its DlgsCaptions entry: the first 15 are
		/// always there, entries 16 to 86 only with NeedAllDlgs.
		/// </summary>
		public static readonly string[] DelphiCaptions = new string[]
		{
			"Warning", "Error", "Information", "Confirm",
			"&Yes", "&No", "OK", "Cancel", "&Abort", "&Retry", "&Ignore", "&All", "N&o to All", "Yes to &All", "&Help",
			"&Open", "&Save", "Save As", "Look &in:", "Save &in:", "File &name:", "Files of &type:", "Save as &type:",
			"&Read-only", "Dri&ves:", "&Folders:", "Net&work...", "Preview", "Picture:", "(None)",
			"Font", "&Font:", "Font st&yle:", "&Size:", "Effects", "Stri&keout", "&Underline", "&Color:", "Sample",
			"Sc&ript:", "&Apply",
			"Color", "&Basic colors:", "&Custom colors:", "&Define Custom Colors >>", "&Add to Custom Colors",
			"Hu&e:", "&Sat:", "&Lum:", "&Red:", "&Green:", "Bl&ue:",
			"Print", "Printer", "&Name:", "Status:", "Type:", "Where:", "Comment:", "&Properties", "Print to fi&le",
			"Print range", "Pa&ges", "&Selection", "&from:", "&to:", "Copies", "Number of &copies:", "C&ollate",
			"Print Setup", "Paper", "&Source:", "Orientation", "P&ortrait", "L&andscape",
			"Find", "Fi&nd what:", "Match &whole word only", "Match &case", "Direction", "&Up", "&Down", "&Find Next",
			"Replace", "Re&place with:", "Replace &All"
		};

		/// <summary>
		/// The first language's text of the first 15 DelphiCaptions: the captions as the VCL's own
		/// message dialog shows them (window titles by TMsgDlgType, then buttons by TMsgDlgBtn).
		/// </summary>
		public static readonly string[] DelphiCaptions1 = new string[]
		{
			"Warning", "Error", "Information", "Confirm",
			"&Yes", "&No", "OK", "Cancel", "&Abort", "&Retry", "&Ignore", "&All", "N&o to All", "Yes to &All", "&Help"
		};

		/// <summary>
		/// Name of each message dialog button, indexed by TMsgDlgBtn: the button component's Name;
		/// with '_' as a space it is the button's DlgsCaptions entry ("No_to_All" → "No to All").
		/// </summary>
		public static readonly string[] DelphiButtonNames = new string[]
		{
			"Yes", "No", "OK", "Cancel", "Abort", "Retry", "Ignore", "All", "No_to_All", "Yes_to_All", "Help"
		};

		/// <summary>
		/// ModalResult of each message dialog button, indexed by TMsgDlgBtn: mrYes, mrNo, mrOk,
		/// mrCancel, mrAbort, mrRetry, mrIgnore, mrAll, mrNoToAll, mrYesToAll; Help closes nothing.
		/// </summary>
		public static readonly int[] DelphiModalResults = new int[] { 6, 7, 1, 2, 3, 4, 5, 8, 9, 10, 0 };

		/// <summary>
		/// System icon of each message dialog type, indexed by TMsgDlgType: IDI_EXCLAMATION,
		/// IDI_HAND, IDI_ASTERISK, IDI_QUESTION; mtCustom shows none (0).
		/// </summary>
		public static readonly int[] IconIDs = new int[] { 32515, 32513, 32516, 32514, 0 };

		/// <summary>class of TComponent: names a component class and creates it with an owner.</summary>
		[CLSCompliant(false)]
		public class TComponentClass : ClassReference
		{
			public TComponentClass(Type AClass)
			{
				FInstanceTypeHandle = AClass.TypeHandle;
			}

			/// <summary>The class's (AOwner) constructor.</summary>
			public Component Create(Component AOwner)
			{
				return TComponentHelper.Create(this, AOwner);
			}
		}

		/// <summary>
		/// The classes the translated message dialogs and input queries are built from. A program
		/// may assign descendants; their properties are set through RTTI.
		/// </summary>
		public static TComponentClass MsgDlgFormClass = new TComponentClass(typeof(Borland.Vcl.Forms.TForm));
		public static TComponentClass MsgDlgLabelClass = new TComponentClass(typeof(Borland.Vcl.StdCtrls.TLabel));
		public static TComponentClass MsgDlgButtonClass = new TComponentClass(typeof(Borland.Vcl.StdCtrls.TButton));
		public static TComponentClass MsgDlgEditClass = new TComponentClass(typeof(Borland.Vcl.StdCtrls.TEdit));

		/// <summary>
		/// Names of the Locales entries, in the order the constructor fills MyLocales and
		/// ChangeLanguage applies them: SysUtils' format globals.
		/// </summary>
		public static readonly string[] LocalesNames = new string[]
		{
			"CurrencyString", "ThousandSeparator", "DecimalSeparator", "DateSeparator", "ShortDateFormat",
			"LongDateFormat", "TimeSeparator", "TimeAMString", "TimePMString", "ShortTimeFormat", "LongTimeFormat",
			"ShortMonthNames", "LongMonthNames", "ShortDayNames", "LongDayNames"
		};

		/// <summary>The TStrings classes, besides TStrings itself, that StringsTypes starts with.</summary>
		public static readonly AnsiString[] AdditionalNames = new AnsiString[]
		{
			AnsiString.TypeCast("TStringList"), AnsiString.TypeCast("TWideStrings")
		};

		/// <summary>
		/// String properties that the Captions, Hints and DisplayLabels lists translate, so the
		/// OtherStrings list leaves them out.
		/// </summary>
		public static readonly string[] HookedProps = new string[] { "Caption", "Hint", "DisplayLabel" };

		/// <summary>DrawText flag of each TAlignment: DT_LEFT, DT_RIGHT, DT_CENTER.</summary>
		public static readonly uint[] TextAlignments = new uint[] { 0, 2, 1 };

		/// <summary>
		/// Average width and height of a character in the canvas font (the dialog unit base):
		/// the extent of the 52 letters, the width divided by 52.
		/// </summary>
		public static TPoint SiGetAveCharSize(TCanvas Canvas)
		{
			string Buffer = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
			TPoint Result;
			Result.X = Canvas.TextWidth(Buffer) / 52;
			Result.Y = Canvas.TextHeight(Buffer);
			return Result;
		}

		/// <summary>
		/// The code page of a font charset, as Windows pairs them; DEFAULT_CHARSET and the
		/// charsets without a code page of their own use the system ANSI code page, the one the
		/// string/AnsiString conversions use (Borland.Delphi.System's Ansi).
		/// </summary>
		static System.Text.Encoding CharsetEncoding(int CharSet)
		{
			int CodePage;
			switch (CharSet)
			{
				case 0: CodePage = 1252; break;
				case 77: CodePage = 10000; break;
				case 128: CodePage = 932; break;
				case 129: CodePage = 949; break;
				case 130: CodePage = 1361; break;
				case 134: CodePage = 936; break;
				case 136: CodePage = 950; break;
				case 161: CodePage = 1253; break;
				case 162: CodePage = 1254; break;
				case 163: CodePage = 1258; break;
				case 177: CodePage = 1255; break;
				case 178: CodePage = 1256; break;
				case 186: CodePage = 1257; break;
				case 204: CodePage = 1251; break;
				case 222: CodePage = 874; break;
				case 238: CodePage = 1250; break;
				case 255: CodePage = 437; break;
				default: return Borland.Delphi.System.Unit.Ansi;
			}
			try
			{
				return System.Text.Encoding.GetEncoding(CodePage);
			}
			catch (NotSupportedException)
			{
				return Borland.Delphi.System.Unit.Ansi;
			}
		}

		/// <summary>The text of ANSI bytes in the code page of CharSet.</summary>
		public static string AnsiStringToWideStringCP(AnsiString S, TFontCharset CharSet)
		{
			return S.Data == null ? "" : CharsetEncoding((int)CharSet).GetString(S.Data);
		}

		/// <summary>The ANSI bytes of S in the code page of CharSet.</summary>
		public static AnsiString WideStringToAnsiStringCP(string S, byte CharSet)
		{
			AnsiString Result;
			Result.Data = CharsetEncoding(CharSet).GetBytes(S ?? "");
			return Result;
		}

		/// <summary>The text of UTF-8 bytes.</summary>
		public static string siUTF8Decode(AnsiString S)
		{
			return S.Data == null ? "" : System.Text.Encoding.UTF8.GetString(S.Data);
		}

		/// <summary>
		/// ANSI bytes in the code page of CharSet as UTF-8, held as a stored text is: one char a
		/// byte.
		/// </summary>
		public static string siAnsiToUTF8(AnsiString S, byte CharSet)
		{
			return Borland.Delphi.System.Unit.StringOf(System.Text.Encoding.UTF8.GetBytes(AnsiStringToWideStringCP(S, (TFontCharset)CharSet)));
		}

		/// <summary>A stored UTF-8 text (one char a byte) as ANSI bytes in the code page of CharSet.</summary>
		public static AnsiString siUTF8ToAnsi(string S, byte CharSet)
		{
			AnsiString UTF8;
			UTF8.Data = Borland.Delphi.System.Unit.BytesOf(S);
			return WideStringToAnsiStringCP(siUTF8Decode(UTF8), CharSet);
		}

		/// <summary>S with each letter's case turned over ("Open" → "oPEN").</summary>
		public static string siFlipCase(string S)
		{
			char[] Result = (S ?? "").ToCharArray();
			for (int I = 0; I < Result.Length; I++)
				Result[I] = char.IsUpper(Result[I]) ? char.ToLower(Result[I]) : char.ToUpper(Result[I]);
			return new string(Result);
		}

		/// <summary>
		/// S lengthened by Percent per cent with PaddingChar, spread through the text the way the
		/// width expansion spreads it: from the end toward the start, two characters apart.
		/// </summary>
		public static string siExpandStringByChars(string S, int Percent, char PaddingChar)
		{
			string Result = S ?? "";
			int Count = Result.Length * Percent / 100;
			int P = Result.Length;
			for (int I = 0; I < Count; I++)
			{
				Borland.Delphi.System.Unit.Insert(PaddingChar.ToString(), ref Result, P);
				P -= 2;
				if (P <= 1) P = Result.Length - 1;
			}
			return Result;
		}

		/// <summary>
		/// Whether two format strings hold the same format specifiers (the type letters of
		/// "%[index:][-][width][.prec]type", in order, any case); "%%" is plain text.
		/// </summary>
		public static bool siMatchFmtStrings(string S1, string S2)
		{
			return string.Compare(FmtSpecifiers(S1), FmtSpecifiers(S2), StringComparison.OrdinalIgnoreCase) == 0;
		}

		static string FmtSpecifiers(string S)
		{
			System.Text.StringBuilder Result = new System.Text.StringBuilder();
			S = S ?? "";
			for (int I = 0; I < S.Length; I++)
			{
				if (S[I] != '%') continue;
				I++;
				while (I < S.Length && "0123456789:-.*".IndexOf(S[I]) >= 0) I++;
				if (I < S.Length && S[I] != '%') Result.Append(S[I]);
			}
			return Result.ToString();
		}

		/// <summary>
		/// Removes field ALangField (the identifier is field 0) from every entry of AList whose
		/// fields are split by ADelim.
		/// </summary>
		public static void siRemoveLanguageInList(TStrings AList, int ALangField, byte ADelim)
		{
			for (int I = 0; I < AList.Count; I++)
			{
				System.Collections.Generic.List<string> Fields = SplitEntry(AList.get_Strings(I), ADelim, out bool Closed);
				if (ALangField < Fields.Count) Fields.RemoveAt(ALangField);
				AList.set_Strings(I, JoinEntry(Fields, ADelim, Closed));
			}
		}

		/// <summary>
		/// Moves field AFrom to position ATo (the identifier is field 0) in every entry of AList
		/// whose fields are split by ADelim; missing fields count as empty.
		/// </summary>
		public static void siMoveLanguageInList(TStrings AList, int AFrom, int ATo, byte ADelim)
		{
			for (int I = 0; I < AList.Count; I++)
			{
				System.Collections.Generic.List<string> Fields = SplitEntry(AList.get_Strings(I), ADelim, out bool Closed);
				while (Fields.Count <= Max(AFrom, ATo)) Fields.Add("");
				string S = Fields[AFrom];
				Fields.RemoveAt(AFrom);
				Fields.Insert(ATo, S);
				AList.set_Strings(I, JoinEntry(Fields, ADelim, Closed));
			}
		}

		/// <summary>An entry's fields; Closed tells that it ends with the delimiter, as stored entries do.</summary>
		static System.Collections.Generic.List<string> SplitEntry(string S, byte ADelim, out bool Closed)
		{
			S = S ?? "";
			Closed = S.Length > 0 && S[S.Length - 1] == (char)ADelim;
			if (Closed) S = S.Substring(0, S.Length - 1);
			return new System.Collections.Generic.List<string>(S.Split((char)ADelim));
		}

		static string JoinEntry(System.Collections.Generic.List<string> Fields, byte ADelim, bool Closed)
		{
			return string.Join(((char)ADelim).ToString(), Fields.ToArray()) + (Closed ? ((char)ADelim).ToString() : "");
		}

		/// <summary>
		/// Index of the entry of AList with the same identifier (the text before the first ADelim)
		/// as AStr, compared without case; -1 when there is none.
		/// </summary>
		public static int IndexOfExistingTranslation(TStrings AList, string AStr, string ADelim)
		{
			int P = Borland.Delphi.System.Unit.Pos(ADelim, AStr);
			string ID = P > 0 ? AStr.Substring(0, P - 1) : AStr;
			for (int I = 0; I < AList.Count; I++)
			{
				string S = AList.get_Strings(I);
				P = Borland.Delphi.System.Unit.Pos(ADelim, S);
				if (P > 0 && siCompareText(S.Substring(0, P - 1), ID) == 0)
					return I;
			}
			return -1;
		}

		/// <summary>
		/// Merges two entries of one identifier: each language takes ANew's translation, or
		/// AExisting's where ANew's is empty.
		/// </summary>
		public static string MergeTranslation(string AExisting, string ANew, string ADelim)
		{
			string[] Old = (AExisting ?? "").Split(new string[] { ADelim }, StringSplitOptions.None);
			string[] New = (ANew ?? "").Split(new string[] { ADelim }, StringSplitOptions.None);
			string Result = New[0];
			for (int I = 1; I < Max(Old.Length, New.Length); I++)
			{
				string S = I < New.Length ? New[I] : "";
				if (S == "" && I < Old.Length) S = Old[I];
				Result += ADelim + S;
			}
			return Result;
		}

		/// <summary>The names of the members of the set type of the property PropInfo.</summary>
		public static void GetSetMembers(MemberInfo PropInfo, TStrings AList)
		{
			Type SetType = Borland.Vcl.TypInfo.TPropInfoHelper.PropType(PropInfo);
			foreach (string S in Enum.GetNames(SetType))
				AList.Add(S);
		}

		/// <summary>Shows the help topic AHelpContext through the application's help system.</summary>
		public static void DisplayHelpTopic(object AHandle, int AHelpContext)
		{
			Borland.Vcl.Forms.Unit.Application.HelpContext((THelpContext)AHelpContext);
		}
	}
}
