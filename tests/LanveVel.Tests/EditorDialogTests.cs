/*
 * Exercises the translation editor's dialogs and helpers by calling their Unit functions directly,
 * while AsUser acts as the user on the active form of the expected type. The tests cover renaming
 * languages, the default-fonts dialog and its registry persistence, the statistics form and its
 * figures, and the widths tooltip. Tests that write under HKEY_CURRENT_USER either save and
 * restore the values they touched or delete their own key, and the tooltip test clears the shared
 * EditorGrid in finally.
 */
using System;
using System.ComponentModel;
using Borland.Vcl.Classes;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
using Borland.Vcl.Grids;
using Borland.Vcl.StdCtrls;
using Microsoft.Win32;
using raltaLia;
using Xunit;
using Forms = Borland.Vcl.Forms.Unit;

namespace LanveVel.Tests
{
	/// <summary>The translation editor's dialogs, each from the Unit function the editor calls.</summary>
	public class EditorDialogTests
	{
		/// <summary>Runs Run with a user at the screen: the shareware nag is answered No, User acts on the active form of type T.</summary>
		static R AsUser<T, R>(Action<T> User, Func<R> Run) where T : TForm
		{
			// The dialog type is checked first, so a form of type T always goes to User; any other
			// form is touched only when its Message label starts with Shareware.
			Forms.Application.OnIdle = (object Sender, ref bool Done) =>
			{
				TForm F = Forms.Screen.ActiveForm;
				if (F is T D) User(D);
				else if ((TComponentHelper.FindComponent(F, "Message") as TLabel)?.Caption.StartsWith("Shareware") == true)
					(TComponentHelper.FindComponent(F, "No") as TButton).Click();
			};
			try
			{
				return Run();
			}
			finally
			{
				Forms.Application.OnIdle = null;
			}
		}

		static TsiLang NewLang()
		{
			// Creates a TLangForm inside AsUser so a notice during creation is answered No, and
			// returns its siLang1.
			return AsUser<TLangForm, TLangForm>(F => { }, () => { TLangForm F; Forms.Application.CreateForm(out F); return F; }).siLang1;
		}

		static TStringList List(params string[] Items)
		{
			var L = new TStringList();
			foreach (string S in Items) L.Add(S);
			return L;
		}

		// ---- Rename languages -------------------------------------------------------------

		/// <summary>The user selects a language, types its new name, clicks Modify, then OK or Cancel.</summary>
		static ushort Rename(TStrings Languages, int Index, string NewName, Func<_langnames.TfrmLangNames, TButton> Closer)
		{
			// The first idle pass finds the selection different from Index, so it selects the
			// item, types the name and applies it; once ItemIndex equals Index, a later pass
			// clicks the button Closer picks.
			return AsUser<_langnames.TfrmLangNames, ushort>(D =>
			{
				if (D.lbLanguages.ItemIndex != Index)
				{
					D.lbLanguages.SelectItem(Index);
					D.edName.Text = NewName;
					// Modify is clicked only when it is enabled, so a refused rename leaves the
					// list unchanged.
					if (D.btnModify.Enabled) D.btnModify.Click();
				}
				else
					Closer(D).Click();
			}, () => _langnames.Unit.ChangeLanguagesDlg(Languages));
		}

		[Fact]
		public void ChangeLanguagesDlgShowsTheNamesAndOkReturnsTheRenamedList()
		{
			TStringList Languages = List("English", "Deutsch", "Français");
			string[] Shown = null;
			bool OkAfter = false;
			// The script acts only once: Shown stays set after the first pass, so later passes do
			// nothing.
			ushort Result = AsUser<_langnames.TfrmLangNames, ushort>(D =>
			{
				if (Shown == null)
				{
					Shown = new[] { D.lbLanguages.Items.CommaText, D.edName.Text, D.btnOK.Enabled.ToString(), D.btnModify.Enabled.ToString() };
					D.lbLanguages.SelectItem(1);
					D.edName.Text = "German";
					D.btnModify.Click();
					OkAfter = D.btnOK.Enabled;
					D.btnOK.Click();
				}
			}, () => _langnames.Unit.ChangeLanguagesDlg(Languages));
			// On open, the first name is selected into the edit, and both OK and Modify start
			// disabled.
			Assert.Equal(new[] { "English,Deutsch,Français", "English", "False", "False" }, Shown);
			Assert.True(OkAfter);
			// OK returns 1, and the list passed in is renamed in place.
			Assert.Equal(1, Result);
			Assert.Equal("English,German,Français", Languages.CommaText);
		}

		[Fact]
		public void CancelLeavesTheCallersListAndOkIsRefusedWhileANameIsEmptyOrNothingChanged()
		{
			TStringList Languages = List("English", "Deutsch");
			// Cancel returns 2 and leaves the caller's list unchanged.
			Assert.Equal(2, Rename(Languages, 1, "German", D => D.btnCancel));
			Assert.Equal("English,Deutsch", Languages.CommaText);

			// An empty name (ContainsEmptyItems) keeps OK disabled after another name changed.
			TStringList WithEmpty = List("", "English");
			string Seen = null;
			Rename(WithEmpty, 1, "British", D => { Seen = D.lbLanguages.Items.CommaText + "|" + D.btnOK.Enabled; return D.btnCancel; });
			// The empty first item shows as "" in CommaText, and OK stays disabled even though
			// British was applied.
			Assert.Equal("\"\",British|False", Seen);

			// A name set back to its first value, a blank one or the same one: nothing to modify or accept.
			Seen = null;
			AsUser<_langnames.TfrmLangNames, ushort>(D =>
			{
				D.lbLanguages.SelectItem(1);
				D.edName.Text = "German";
				D.btnModify.Click();
				D.edName.Text = "Deutsch";
				D.btnModify.Click();
				// Renaming back to Deutsch leaves nothing changed, so OK turns off again.
				bool Back = D.btnOK.Enabled;
				D.edName.Text = "   ";
				// A name made only of spaces disables Modify.
				bool Blank = D.btnModify.Enabled;
				D.edName.Text = "Deutsch";
				// Typing the current name again also leaves both Modify and OK off.
				Seen = Back + "," + Blank + "," + D.btnModify.Enabled + "," + D.btnOK.Enabled;
				D.btnOK.Click();
				if (D.ModalResult != 0) D.btnCancel.Click();
			}, () => _langnames.Unit.ChangeLanguagesDlg(Languages));
			Assert.Equal("False,False,False,False", Seen);
		}

		// ---- Default fonts ------------------------------------------------------------------

		const string EditorKey = "Software\\LanveVel\\TsiLang\\EditorForm";

		/// <summary>The EditorForm key's values, to put back after a test that writes there.</summary>
		static System.Collections.Generic.Dictionary<string, object> SaveEditorKey()
		{
			// A missing key gives an empty dictionary; otherwise every value is copied so
			// RestoreEditorKey can write it back.
			var Saved = new System.Collections.Generic.Dictionary<string, object>();
			using (RegistryKey K = Registry.CurrentUser.OpenSubKey(EditorKey))
				if (K != null)
					foreach (string N in K.GetValueNames()) Saved[N] = K.GetValue(N);
			return Saved;
		}

		static void RestoreEditorKey(System.Collections.Generic.Dictionary<string, object> Saved)
		{
			using (RegistryKey K = Registry.CurrentUser.CreateSubKey(EditorKey))
			{
				// FontInfo values missing from the saved copy are deleted first, then every saved
				// value is written again.
				foreach (string N in K.GetValueNames())
					if (N.StartsWith("FontInfo") && !Saved.ContainsKey(N)) K.DeleteValue(N);
				foreach (var P in Saved) K.SetValue(P.Key, P.Value);
			}
		}

		static _deffonts.TLangName Lang(string S)
		{
			// A 256-byte buffer, into which StrToShortStr writes at most 255 characters, is
			// returned as a TLangName.
			byte[] D = new byte[256];
			Borland.Delphi.System.Unit.StrToShortStr(ref D, 255, S);
			return D;
		}

		/// <summary>The user fills the editors and adds a row.</summary>
		static void AddRow(_deffonts.TfrmDefFonts D, string Language, string Font, string Charset)
		{
			// The font and charset are chosen by list index, so the names passed in must be ones
			// the combo boxes contain.
			D.edLanguage.Text = Language;
			D.cbFontName.SelectItem(D.cbFontName.Items.IndexOf(Font));
			D.cbCharset.SelectItem(D.cbCharset.Items.IndexOf(Charset));
			D.btnAdd.Click();
		}

		[Fact]
		public void DefFontsDlgAddsALanguagesFontWhichIsKeptInTheRegistryForTheNextStart()
		{
			var Saved = SaveEditorKey();
			try
			{
				// The shared list is cleared so that the only row in it is the one added here.
				_deffonts.Unit.DefFontsList.Clear();
				bool AddEnabledBefore = true;
				var Result = AsUser<_deffonts.TfrmDefFonts, Borland.Vcl.Controls.TModalResult>(D =>
				{
					AddEnabledBefore = D.btnAdd.Enabled;
					AddRow(D, "Deutsch", "Arial", "EASTEUROPE_CHARSET");
					D.btnOK.Click();
				}, () => _deffonts.Unit.DefFontsDlg(_deffonts.Unit.DefFontsList));
				Assert.Equal(Borland.Vcl.Controls.TModalResult.mrOk, Result);
				// Add is disabled when the dialog first opens.
				Assert.False(AddEnabledBefore);
				// Lookup ignores case: the row added as Deutsch is found as DEUTSCH.
				Assert.Equal("Arial", _deffonts.Unit.DefFontsList.GetLangFontName(Lang("DEUTSCH")));

				// The program ends (the unit's finalization) and starts again.
				_deffonts.Unit.Finalization();
				_deffonts.Unit._deffonts();
				Assert.Equal(1, _deffonts.Unit.DefFontsList.Count);
				Assert.Equal("Arial", _deffonts.Unit.DefFontsList.GetLangFontName(Lang("Deutsch")));
				// EASTEUROPE_CHARSET comes back as charset value 238.
				Assert.Equal((TFontCharset)238, _deffonts.Unit.DefFontsList.GetLangCharset(Lang("Deutsch")));
				// A language with no row gives an empty font name and DEFAULT_CHARSET.
				Assert.Equal("", _deffonts.Unit.DefFontsList.GetLangFontName(Lang("English")));
				Assert.Equal(TFontCharset.DEFAULT_CHARSET, _deffonts.Unit.DefFontsList.GetLangCharset(Lang("English")));
			}
			finally
			{
				RestoreEditorKey(Saved);
				// A new list replaces the shared one so later tests do not see this test's rows.
				_deffonts.Unit.DefFontsList = new _deffonts.TDefFontsList();
			}
		}

		[Fact]
		public void DefFontsDialogRefusesADuplicateLanguageReplacesSelectedRowsAndCancelKeepsTheList()
		{
			var Fonts = new _deffonts.TDefFontsList();
			Fonts.Clear();
			Fonts.AddDefFontItem(Lang("English"), "Tahoma", TFontCharset.ANSI_CHARSET);
			Fonts.AddDefFontItem(Lang("Deutsch"), "Tahoma", TFontCharset.ANSI_CHARSET);
			string Seen = null;
			var Result = AsUser<_deffonts.TfrmDefFonts, Borland.Vcl.Controls.TModalResult>(D =>
			{
				// english differs from English only in case, so it counts as a duplicate and Add
				// stays disabled.
				D.edLanguage.Text = "english";
				bool Duplicate = D.btnAdd.Enabled;
				// Selecting two rows shows <multiple values> and disables the language edit, while
				// the font box shows Tahoma, which both rows share.
				D.ListView1.Items[0].Selected = true;
				D.ListView1.Items[1].Selected = true;
				string Multiple = D.edLanguage.Text + "|" + D.edLanguage.Enabled + "|" + D.cbFontName.Text;
				D.cbFontName.SelectItem(D.cbFontName.Items.IndexOf("Arial"));
				// Replace puts Arial on both selected rows and keeps each row's own charset.
				D.btnReplace.Click();
				Seen = Duplicate + "|" + Multiple + "|" + D.ListView1.Items[0].Caption + "," + D.ListView1.Items[1].Caption
					+ "," + D.ListView1.Items[0].SubItems.CommaText + "," + D.ListView1.Items[1].SubItems.CommaText;
				D.btnCancel.Click();
			}, () => _deffonts.Unit.DefFontsDlg(Fonts));
			Assert.Equal("False|<multiple values>|False|Tahoma|English,Deutsch,Arial,ANSI_CHARSET,Arial,ANSI_CHARSET", Seen);
			Assert.Equal(Borland.Vcl.Controls.TModalResult.mrCancel, Result);
			// Cancel discards the replace, so the caller's list still holds Tahoma.
			Assert.Equal("Tahoma", Fonts.GetLangFontName(Lang("Deutsch")));
		}

		[Fact]
		public void TheFontsListsRegistryRoundTripDropsStaleAndIncompleteEntries()
		{
			// A new random subkey for each run; the leading backslash is removed wherever the key
			// is opened with Registry.
			string Key = "\\Software\\LanveVel\\Tests\\DefFonts" + Guid.NewGuid().ToString("N");
			try
			{
				var Fonts = new _deffonts.TDefFontsList();
				Fonts.Clear();
				foreach (string L in new[] { "A", "B", "C", "D" }) Fonts.AddDefFontItem(Lang(L), "Font" + L, (TFontCharset)204);
				Fonts.WriteToRegistry(Key);
				Fonts.Clear();
				Fonts.AddDefFontItem(Lang("English"), "Tahoma", (TFontCharset)0);
				Fonts.AddDefFontItem(Lang("Русский"), "Arial", (TFontCharset)204);
				// FontInfoLang2 and FontInfoCharset3 being gone shows that the second write
				// removes entries beyond its own count.
				Fonts.WriteToRegistry(Key);
				using (RegistryKey K = Registry.CurrentUser.OpenSubKey(Key.Substring(1), true))
				{
					Assert.Null(K.GetValue("FontInfoLang2"));
					Assert.Null(K.GetValue("FontInfoCharset3"));
					// The count is raised to 3 and entry 2 gets only a language, so it has no font
					// or charset.
					K.SetValue("FontInfoCount", 3);
					K.SetValue("FontInfoLang2", "Incomplete");
				}

				var Read = new _deffonts.TDefFontsList();
				Read.Clear();
				Read.ReadFromRegistry(Key);
				// The incomplete entry is dropped, which leaves two.
				Assert.Equal(2, Read.Count);
				Assert.Equal("Arial", Read.GetLangFontName(Lang("Русский")));
				// Lookup ignores case for Cyrillic names as well.
				Assert.Equal((TFontCharset)204, Read.GetLangCharset(Lang("русский")));
				Assert.Equal("Tahoma", Read.GetLangFontName(Lang("English")));
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(Key.Substring(1), false);
			}
		}

		// ---- Statistics ---------------------------------------------------------------------

		/// <summary>
		/// TLangForm's TsiLang without its dialog captions, with an empty string and one extended
		/// item: Captions hold 2 full items and "Button1" without French; Hints 1 full item; Strings
		/// a full item, an English-only one and an empty one.
		/// </summary>
		static TsiLang StatsLang()
		{
			TsiLang L = NewLang();
			L.DlgsCaptions.Clear();
			// IDS_2 followed by three empty values is an item with every language empty.
			L.Strings.Add("IDS_2\x01\x01\x01");
			TsiExtendedItem E = L.ExtendedTranslations.Add();
			E.Identifier = "Edit1.Text";
			// The French value is empty, so this extended item counts as partly translated.
			E.Values = "Edit the text\u0001Den Text bearbeiten\u0001";
			return L;
		}

		[Fact]
		public void DisplayStatisticsCountsTheComponentsListsAndShowsThemInItsLabels()
		{
			TsiLang L = StatsLang();
			string[] Shown = null;
			AsUser<_statistics.TfrmStatistics, int>(D =>
			{
				Shown = new[] { D.Caption, D.labLanguages.Caption, D.edLanguages.Text, D.labHandled.Caption, D.labStandard.Caption,
					D.labTranslatedStd.Caption, D.labPartialStd.Caption, D.labEmptyStd.Caption, D.labExtended.Caption,
					D.labTranslatedExt.Caption, D.labPartialExt.Caption, D.labTotal.Caption, D.labTranslatedTotal.Caption,
					D.labNonEmpty.Caption, D.labEmpty.Caption, D.labWordCount.Caption, D.cbTranslations.Items.CommaText,
					D.labTransTranslatedItems.Caption, D.labTransTranslatedWords.Caption, D.labTransRemainingWords.Caption,
					D.pbStandard.Max + "/" + D.pbStandard.Position };
				// Button1 closes the statistics form.
				D.Button1.Click();
			}, () => { _statistics.Unit.DisplayStatistics(L, "LangForm"); return 0; });
			// There are 7 standard items, of which 4 are translated (4/7 = 57.14%); with the one
			// extended item the total is 8, so 4/8 gives 50.00%; pbStandard shows Max 7 and
			// Position 4.
			Assert.Equal(new[] { "Translation Statistics of LangForm", "Languages: 3", "English,Deutsch,Français", "Handled lists: 11",
				"Standard items: 7", "Translated: 4 (57.14%)", "Partially translated: 1 (14.29%)", "Empty: 1 (14.29%)",
				"Extended items: 1", "Translated: 0 (0.00%)", "Partially translated: 1 (100.00%)", "Total items: 8",
				"Translated: 4 (50.00%)", "Non-empty: 7", "Empty: 1 (12.50%)", "Words Count: 10",
				"\"English -> Deutsch\",\"English -> Français\"", "Translated: 6 (75.00%)",
				"Words Count in Translation: 8", "Remaining Words to Translate: 2", "7/4" }, Shown);
			// The splash shown while counting is gone and the cursor is back.
			Assert.Null(_splash.Unit.frmSplash);
			// The cursor is back to default once counting is done.
			Assert.Equal(Borland.Vcl.Controls.Unit.crDefault, Forms.Screen.Cursor);
		}

		[Fact]
		public void GetStatisticsCountsWordsPerLanguageAndThePairFiguresOfLanguageOne()
		{
			_statistics.TTranslationsStats S = _statistics.Unit.GetStatistics(StatsLang(), "LangForm", false);
			var Per = new string[S.LanguageStats.Count];
			for (int I = 0; I < Per.Length; I++)
				Per[I] = S.LanguageStats[I].Name + ":" + S.LanguageStats[I].NonEmptyItems + "/" + S.LanguageStats[I].EmptyItems + "/" + S.LanguageStats[I].WordsCount;
			var Pairs = new string[S.TranslationInfos.Count];
			for (int I = 0; I < Pairs.Length; I++)
				Pairs[I] = S.TranslationInfos[I].Name + ":" + S.TranslationInfos[I].TranslatedCount + "/" + S.TranslationInfos[I].WordsInTranslation + "/" + S.TranslationInfos[I].WordsToTranslate;
			// Words are runs between blanks and , . ; : ! ? ( ) ": "Edit the text" is 3, "Only English" 2.
			Assert.Equal(new[] { "English:7/1/10", "Deutsch:6/2/8", "Français:4/4/4" }, Per);
			// For English -> Deutsch, 6 items are translated, with 8 words translated and 2
			// remaining, which add up to English's 10 words; for Français, 4 + 6 also make 10.
			Assert.Equal(new[] { "English -> Deutsch:6/8/2", "English -> Français:4/4/6" }, Pairs);
			Assert.Equal(new[] { 4, 1, 1, 0, 1, 0 }, new[] { S.TranslatedStd, S.PartialSdt, S.EmptyStd, S.TranslatedExt, S.PartialExt, S.EmptyExt });
			// Free releases the statistics object that GetStatistics returned.
			S.Free();
		}

		// ---- Widths tooltip -----------------------------------------------------------------

		[Fact]
		public void UpdateLanguageWidthTooltipShowsEachLanguagesWidthAgainstTheSmallest()
		{
			// The header row holds the language names; row 1 is the current row the tooltip
			// measures, with Français left empty.
			var Grid = new TStringGrid(null);
			Grid.ColCount = 4;
			Grid.RowCount = 2;
			Grid.set_Cells(0, 0, "ID");
			Grid.set_Cells(1, 0, "English");
			Grid.set_Cells(2, 0, "Deutsch");
			Grid.set_Cells(3, 0, "Français");
			Grid.set_Cells(0, 1, "Label1");
			Grid.set_Cells(1, 1, "Hello");
			Grid.set_Cells(2, 1, "Hallo");
			Grid.Row = 1;
			// The tooltip reads the shared EditorGrid, which is reset in finally.
			_WidthsTooltip.Unit.EditorGrid = Grid;
			try
			{
				// The given text is measured in place of Deutsch's cell. Its widest line, Hallo
				// Welt!, is 11 characters at 7 pixels, giving 77, and its two lines at 13 give 26.
				// Against English's Hello at 35 by 13, the ratios are 2.20 and 2.00.
				_WidthsTooltip.Unit.UpdateLanguageWidthTooltip(1, "Hallo Welt!\r\nZweite");
				_WidthsTooltip.TfrmWidthsTooltip T = _WidthsTooltip.Unit.frmWidthsTooltip;
				Assert.True(T.Visible);
				var Rows = new string[T.sgInfo.RowCount];
				for (int R = 0; R < Rows.Length; R++)
					Rows[R] = T.sgInfo.get_Cells(0, R) + "|" + T.sgInfo.get_Cells(1, R) + "|" + T.sgInfo.get_Cells(2, R);
				// Widths in the stand-in's metrics: 7 pixels a character, 13 a line.
				Assert.Equal(new[] { "Language|Width|Height", "English|35 (smallest)|13 (x 1.00)", "Deutsch|77 (x 2.20)|26 (x 2.00)",
					"Français|(empty)|0 (x 0.00)" }, Rows);

				// Hiding acts on the same form instance, which stays in frmWidthsTooltip.
				_WidthsTooltip.Unit.HideWidthTooltip();
				Assert.False(T.Visible);
			}
			finally
			{
				_WidthsTooltip.Unit.EditorGrid = null;
			}
		}
	}
}
