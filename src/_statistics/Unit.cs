/*
 * Computes translation statistics for a language container and shows them in a modal form.
 * GetStatistics creates one entry per language and one per pair from the first language to each
 * other language. It flattens the extended translations into delimited lines. It runs the same
 * three passes (ParseList, UpdateLangInfo, UpdateTranslationInfo) over that list and over each
 * property list that GetPropListByType returns for type values 0 to 11. Font and charset lists are
 * named but not counted. Progress goes through the shared _splash form when requested, and
 * DisplayStatistics frees both the form and the stats object.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Controls;
using Borland.Vcl.Classes;
using Borland.Vcl.CommCtrl;
using Borland.Vcl.Messages;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
using Borland.Vcl.Variants;
using Borland.Vcl.TypInfo;
using Forms = Borland.Vcl.Forms;
using SysUtils = Borland.Vcl.SysUtils;
using TypInfo = Borland.Vcl.TypInfo;

namespace _statistics
{
	public partial class Unit
	{
		public static TfrmStatistics frmStatistics;

		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Messages.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Graphics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Dialogs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.ComCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.ExtCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.StdCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (raltaLia.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.TypInfo.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.CommCtrl.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Variants.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (_splash.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (MemIni.Unit).TypeHandle);

			_statistics();
		}

		/// <summary>
		/// Value * 100 is computed in int before the division, so Value must stay below
		/// int.MaxValue / 100. Total 0 yields 0.0; for example, 3 of 8 gives 300 / 8 = 37.5.
		/// </summary>
		internal static double GetPercent(int Value, int Total)
		{
			double result;

			result = 0.0;
			if (Total != 0)
				result = ((double) ((int) (Value * 100))) / Total;

			return result;
		}

		/// <summary>
		/// Builds a 32-byte, 256-bit set: each char's low byte selects bit (C &amp; 7) of byte (C
		/// &gt;&gt; 3). For example, 'A' (65) sets bit 1 of byte 8. The byte cast keeps only the
		/// low byte of any char above 255.
		/// </summary>
		internal static byte[] CharSet(params char[] Chars)
		{
			byte[] result = new byte[32];
			foreach (char C in Chars)
				result[((byte) C) >> 3] |= (byte) (1 << (((byte) C) & 7));
			return result;
		}

		/// <summary>
		/// Resets all three counters, then classifies each line. A line whose text after the first
		/// Delim is empty once every Delim is stripped counts as Empty. Otherwise fields 2 to
		/// LangCount + 1 are counted when non-empty. All filled counts as Translated and more than
		/// one counts as Partial. A line with exactly one filled language falls into none of the
		/// three.
		/// </summary>
		internal static void ParseList([In] TStrings Lst, [In] int LangCount, [In] char Delim, ref int Translated,
			ref int Partial, ref int Empty)
		{

			int Langs;
			string S;

			Translated = 0;
			Partial = 0;
			Empty = 0;
			int i, _stop;
			i = 0;
			_stop = ((Lst).Count - 1);
			if (_stop >= i) {
				_stop  += 1;
				do {
					// If Delim is absent, Pos returns 0 and Copy starts at 1, so the whole line,
					// identifier included, is tested.
					S = Borland.Delphi.System.Unit.Copy(Lst[i], Borland.Delphi.System.Unit.Pos(Delim.ToString(), Lst[i]) + 1, 2147483647);
					if (SysUtils.Unit.AnsiCompareText(raltaLia.Unit.ReplaceStr(S, Delim.ToString(), "", true), "") == 0) {
						Empty = Empty + 1;
					} else {
						S = Lst[i];
						Langs = 0;
						int j, _stop2;
						j = 1;
						_stop2 = LangCount;
						if (_stop2 >= j) {
							_stop2  += 1;
							do {
								// Field 1 is the identifier, so language j is field j + 1. With
								// LangCount 3 and ';' as the delimiter, "id;a;;c" gives Langs 2,
								// which counts as Partial.
								if (SysUtils.Unit.AnsiCompareText(raltaLia.Unit.ExtractField(j + 1, S,
									    Delim + "\0"), "") != 0)
									Langs = Langs + 1;
								j = j + 1;
							} while (!(j == _stop2));
						}

						if (Langs == LangCount)
							Translated = Translated + 1;
						else {
							if (Langs > 1)
								Partial = Partial + 1;
						}

						Forms.Unit.Application.ProcessMessages();
					}

					++i;
				} while (!(i == _stop));
			}
		}

		/// <summary>
		/// Adds to Info rather than resetting it, so calls over several lists for the same Lang sum
		/// up. A line is empty or non-empty by the translation ExtractTranslation returns for Lang,
		/// and only non-empty ones add words.
		/// </summary>
		internal static void UpdateLangInfo([In] TStrings Lst, [In] int Lang, [In] char Delim, [In] TLanguageStats Info)
		{

			int i, _stop;
			i = 0;
			_stop = ((Lst).Count - 1);
			if (_stop >= i) {
				_stop  += 1;
				do {
					string Tr = MemIni.Unit.ExtractTranslation(Lst[i], (byte) Delim, Lang);
					if (SysUtils.Unit.AnsiCompareText(Tr, "") == 0)
						Info.EmptyItems = Info.EmptyItems + 1;
					else {
						Info.NonEmptyItems = Info.NonEmptyItems + 1;
						Info.WordsCount = Info.WordsCount + WordCount(Tr);
					}

					Forms.Unit.Application.ProcessMessages();

					++i;
				} while (!(i == _stop));
			}
		}

		/// <summary>
		/// Lines empty in both languages are skipped. If only ToLang is empty, Lang's words add to
		/// WordsToTranslate. Otherwise the line counts as translated and adds ToLang's words, even
		/// when Lang itself is empty. Totals accumulate across calls.
		/// </summary>
		internal static void UpdateTranslationInfo([In] TStrings Lst, [In] int Lang, [In] int ToLang, [In] char Delim,
			[In] TTranslationInfo Info)
		{

			int i, _stop;
			i = 0;
			_stop = ((Lst).Count - 1);
			if (_stop >= i) {
				_stop  += 1;
				do {
					string Tr1 = MemIni.Unit.ExtractTranslation(Lst[i], (byte) Delim, Lang);
					string Tr2 = MemIni.Unit.ExtractTranslation(Lst[i], (byte) Delim, ToLang);
					if (SysUtils.Unit.AnsiCompareText(Tr1 + Tr2, "") != 0) {
						if (SysUtils.Unit.AnsiCompareText(Tr2, "") == 0)
							Info.WordsToTranslate = Info.WordsToTranslate + WordCount(Tr1);
						else {
							Info.TranslatedCount = Info.TranslatedCount + 1;
							Info.WordsInTranslation = Info.WordsInTranslation + WordCount(Tr2);
						}

						Forms.Unit.Application.ProcessMessages();
					}

					++i;
				} while (!(i == _stop));
			}
		}

		public static TTranslationsStats GetStatistics([In] raltaLia.TsiCustomLang SiLang, [In] string InfoName,
			[In] bool NeedProgress)
		{
			// The stats object has no owner, so the caller must free it, as DisplayStatistics
			// does.
			TTranslationsStats Result = new TTranslationsStats(null);

			if (NeedProgress)
				_splash.Unit.Splash("Getting translations statistics...", 0);

			int i;
			TStrings List;
			int N, L1 = 0, L2 = 0, L3 = 0;
			try {
				if (NeedProgress)
					_splash.Unit.SplashInitProgress(12);

				Result.Languages = SiLang.NumOfLanguages;
				Result.LangNames = SiLang.LangNames.CommaText;
				Result.ExtItems = SiLang.ExtendedTranslations.Count;
				int _sprogstop, _sprogstart;
				_sprogstart = 1;
				_sprogstop = SiLang.NumOfLanguages;
				i = _sprogstart;
				if (_sprogstop >= i) {
					_sprogstop  += 1;
					do {
						// Entry i - 1 holds language i, which is why the later passes index
						// LanguageStats[L1 - 1].
						Result.LanguageStats.Add().Name = SiLang.LangNames[i - 1];

						i = i + 1;
					} while (!(i == _sprogstop));
				}

				int _sprogstop2, _sprogstart2;
				_sprogstart2 = 2;
				_sprogstop2 = SiLang.NumOfLanguages;
				i = _sprogstart2;
				if (_sprogstop2 >= i) {
					_sprogstop2  += 1;
					do {
						// Every pair starts from the first language. With languages A, B and C
						// this adds "A -> B" at index 0 and "A -> C" at index 1, matching
						// TranslationInfos[L1 - 2].
						Result.TranslationInfos.Add().Name = SysUtils.Unit.Format("%s -> %s", new object[] {
							SiLang.LangNames[0], SiLang.LangNames[i - 1]
						});
						i = i + 1;
					} while (!(i == _sprogstop2));
				}

				List = new TStringList();
				try {
					int _sprogstop3, _sprogstart3;
					_sprogstart3 = 0;
					_sprogstop3 = (SiLang.ExtendedTranslations.Count - 1);
					i = _sprogstart3;
					if (_sprogstop3 >= i) {
						_sprogstop3  += 1;
						do {
							// Each extended item is rebuilt as identifier, delimiter, values, so
							// the line has the same layout the parsers expect: identifier first,
							// then one field per language.
							List.Add(SysUtils.Unit.Format("%s%s%s", new object[] {
								SiLang.ExtendedTranslations[i].Identifier, (char) SiLang.LangDelim,
								SiLang.ExtendedTranslations[i].Values
							}));
							i = i + 1;
						} while (!(i == _sprogstop3));
					}

					// L1 carries the Translated count here and is then reused as the loop counter,
					// so it is copied into Result first.
					ParseList(List, SiLang.NumOfLanguages, (char) SiLang.LangDelim, ref L1, ref L2, ref L3);
					Result.TranslatedExt = L1;
					Result.PartialExt = L2;
					Result.EmptyExt = L3;

					int _sprogstop4, _sprogstart4;
					_sprogstart4 = 1;
					_sprogstop4 = SiLang.NumOfLanguages;
					L1 = _sprogstart4;
					if (_sprogstop4 >= L1) {
						_sprogstop4  += 1;
						do {
							UpdateLangInfo(List, L1, (char) SiLang.LangDelim, Result.LanguageStats[L1 - 1]);
							L1 = L1 + 1;
						} while (!(L1 == _sprogstop4));
					}

					int _sprogstop5, _sprogstart5;
					_sprogstart5 = 2;
					_sprogstop5 = SiLang.NumOfLanguages;
					L1 = _sprogstart5;
					if (_sprogstop5 >= L1) {
						_sprogstop5  += 1;
						do {
							// Language 1 is always the source of the pair.
							UpdateTranslationInfo(List, 1, L1, (char) SiLang.LangDelim, Result.TranslationInfos[L1 - 2]);
							L1 = L1 + 1;
						} while (!(L1 == _sprogstop5));
					}
				} finally {
					List.Free();
				}

				if (NeedProgress)
					_splash.Unit.SplashProgress(1);

				int _stop, _start;
				_start = 0;
				_stop = 11;
				N = _start;
				if (_stop >= N) {
					_stop  += 1;
					do {
						// N is cast to TStringsType for each value from 0 to 11. A null list is
						// skipped and is not counted in Properties.
						List = SiLang.GetPropListByType((raltaLia.TStringsType) N);
						if (List != null) {
							Result.Properties = Result.Properties + 1;
							// Copying from character 3 drops the two-letter enum prefix, so
							// stFonts becomes "Fonts". Names are joined with a trailing ", ".
							Result.PropNames = Result.PropNames +
							                    Borland.Delphi.System.Unit.Copy(TypInfo.Unit.GetEnumName(typeof (raltaLia.TStringsType),
								                    N), 3, 2147483647) + ", ";
							// Font and charset lists count as properties and are named, but none
							// of their items enter the totals or the per-language figures.
							switch ((raltaLia.TStringsType) N) {
								case raltaLia.TStringsType.stFonts:
									break;

								case raltaLia.TStringsType.stCharSets:
									break;

								default:
									Result.StdItems = Result.StdItems + List.Count;
									ParseList(List, SiLang.NumOfLanguages, (char) SiLang.LangDelim, ref L1, ref L2,
										ref L3);
									Result.TranslatedStd = Result.TranslatedStd + L1;
									Result.PartialSdt = Result.PartialSdt + L2;
									Result.EmptyStd = Result.EmptyStd + L3;

									int _sprogstop6, _sprogstart6;
									_sprogstart6 = 1;
									_sprogstop6 = SiLang.NumOfLanguages;
									L1 = _sprogstart6;
									if (_sprogstop6 >= L1) {
										_sprogstop6  += 1;
										do {
											UpdateLangInfo(List, L1, (char) SiLang.LangDelim,
												Result.LanguageStats[L1 - 1]);

											L1 = L1 + 1;
										} while (!(L1 == _sprogstop6));
									}

									int _sprogstop7, _sprogstart7;
									_sprogstart7 = 2;
									_sprogstop7 = SiLang.NumOfLanguages;
									L1 = _sprogstart7;
									if (_sprogstop7 >= L1) {
										_sprogstop7  += 1;
										do {
											UpdateTranslationInfo(List, 1, L1, (char) SiLang.LangDelim,
												Result.TranslationInfos[L1 - 2]);
											L1 = L1 + 1;
										} while (!(L1 == _sprogstop7));
									}
									break;
							}

							// Progress N + 2 is reported only for types that returned a list.
							if (NeedProgress)
								_splash.Unit.SplashProgress(N + 2);
						}

						++N;
					} while (!(N == _stop));
				}

				// Removes the last trailing ", " from the joined names.
				if (SysUtils.Unit.AnsiCompareText(Result.PropNames, "") != 0)
					Result.PropNames = Borland.Delphi.System.Unit.Copy(Result.PropNames, 1, Result.PropNames.Length - 2);
				if (NeedProgress)
					_splash.Unit.NoSplash();
			}
			finally {
				// NoSplash also runs on the normal path; the second call only resets the cursor
				// because the field is already null.
				if (NeedProgress)
					_splash.Unit.NoSplash();
			}

			return Result;
		}

		public static void DisplayStatistics([In] raltaLia.TsiCustomLang SiLang, [In] string InfoName)
		{

			frmStatistics = new TfrmStatistics(Forms.Unit.Application);
			try {
				frmStatistics.TranslationsStats = GetStatistics(SiLang, InfoName, true);
				// The form's own caption is used as the format string, with InfoName as its single
				// argument.
				frmStatistics.Caption = SysUtils.Unit.Format(frmStatistics.Caption, new object[] {InfoName});
				frmStatistics.ShowModal();
			}
			finally {
				frmStatistics.TranslationsStats.Free();
				// Release defers destroying the form until its pending messages are handled; the
				// stats object is freed directly just before.
				frmStatistics.Release();
			}
		}


		public static void _statistics()
		{
		}
	}
}
