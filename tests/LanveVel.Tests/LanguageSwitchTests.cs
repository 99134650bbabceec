/*
 * Tests of the runtime translator on a small three-language form. Setting ActiveLanguage or
 * Language rewrites captions, hints, fonts and extended properties. The tests also cover what an
 * empty cell falls back to under each TranslateType, UTF-8 storage, loading languages by name from
 * a .sil file, refusing indexes out of range, format-setting changes, string lookups from code and
 * the design-time BuildList. Each test builds a fresh form, but Application and the format
 * settings are shared by the whole process, so tests run one at a time.
 */
using System;
using System.IO;
using Borland.Vcl.Classes;
using raltaLia;
using Xunit;
using SysUtils = Borland.Vcl.SysUtils.Unit;

// The components share process-wide state (Application, Screen, the format settings).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanveVel.Tests
{
	public class LanguageSwitchTests
	{
		/// <summary>
		/// Created through Application.CreateForm, as a running program would create it, so each
		/// test starts from the form's stored translations in language 1.
		/// </summary>
		static TLangForm NewForm()
		{
			TLangForm F;
			Borland.Vcl.Forms.Unit.Application.CreateForm(out F);
			return F;
		}

		[Fact]
		public void SwitchingTheLanguageTranslatesTheFormsControls()
		{
			TLangForm F = NewForm();
			int Fired = 0;
			// Counts change events; a single switch must raise exactly one.
			F.siLang1.OnChangeLanguage += Sender => Fired++;
			Assert.Equal("Label", F.Label1.Caption);

			// Language indexes start at 1, since 0 is refused below; index 2 is the column named
			// Deutsch.
			F.siLang1.ActiveLanguage = 2;
			Assert.Equal(new[] { "Formular", "Hallo", "Gruß", "Arial", "Klicken" },
				new[] { F.Caption, F.Label1.Caption, F.Label1.Hint, F.Label1.Font.Name, F.Button1.Caption });
			Assert.Equal("Deutsch", F.siLang1.Language);
			Assert.Equal(1, Fired);

			// Setting a name selects its index, here 3.
			F.siLang1.Language = "Français";
			Assert.Equal(3, F.siLang1.ActiveLanguage);
			Assert.Equal(new[] { "Fenêtre", "Bonjour", "Salut", "Verdana" }, new[] { F.Caption, F.Label1.Caption, F.Label1.Hint, F.Label1.Font.Name });
		}

		[Fact]
		public void AnEmptyTranslationFallsBackAsTranslateTypeSays()
		{
			TLangForm F = NewForm();
			F.siLang1.ActiveLanguage = 2;
			// Button1 has an empty French cell, so under the starting TranslateType the German
			// caption from the previous switch stays.
			F.siLang1.ActiveLanguage = 3;
			Assert.Equal("Klicken", F.Button1.Caption);

			F.siLang1.TranslateType = TTranslateType.ttGetDefault;
			F.siLang1.ActiveLanguage = 2;
			F.siLang1.ActiveLanguage = 3;
			Assert.Equal("Click", F.Button1.Caption);

			F.siLang1.TranslateType = TTranslateType.ttNoChange;
			F.siLang1.UseDefaultLanguage = true;
			F.siLang1.DefaultLanguage = 2;
			// Going through language 1 first sets "Click"; the switch to 3 then shows "Klicken",
			// the text of default language 2, rather than keeping "Click".
			F.siLang1.ActiveLanguage = 1;
			F.siLang1.ActiveLanguage = 3;
			Assert.Equal("Klicken", F.Button1.Caption);
		}

		[Fact]
		public void TextsShowRightStoredAsUTF8OrNotWithEmptyCellsAndALanguageLoadedByName()
		{
			// Rows are an identifier followed by one field per language, all split by this
			// character.
			const string D = "\u0001";
			TLangForm F = NewForm();
			TsiLang L = F.siLang1;
			L.AddString("IDS_2", "Green", "Grün", "Vert");
			foreach (bool UTF8 in new[] { true, false })
			{
				L.StoreAsUTF8 = UTF8;
				// With StoreAsUTF8 the ê is held as its two UTF-8 bytes read as single characters;
				// either way the switches below must show the same text.
				Assert.Equal(UTF8, L.Captions.Text.Contains("Fen\u00c3\u00aatre"));
				L.ActiveLanguage = 2;
				Assert.Equal(new[] { "Formular", "Gruß", "Grün" }, new[] { F.Caption, F.Label1.Hint, L.GetText("IDS_2") });
				L.ActiveLanguage = 3;
				Assert.Equal("Fenêtre", F.Caption);
			}

			// An empty middle cell is German's, not French's.
			L.TranslateType = TTranslateType.ttGetDefault;
			TsiExtendedItem X = L.ExtendedTranslations.Add();
			X.Identifier = "Edit1.Text";
			// The German field is empty, so under ttGetDefault German shows the English "Type
			// here".
			X.Values = "Type here" + D + D + "Tapez ici" + D;
			L.ActiveLanguage = 2;
			Assert.Equal("Type here", F.Edit1.Text);
			L.ActiveLanguage = 3;
			Assert.Equal("Tapez ici", F.Edit1.Text);

			// Under ttGetDefault a first-language text stored as UTF-8 is decoded once.
			L.Captions[0] = "TLangForm" + D + "Fenêtre" + D + D;
			L.Captions[2] = "Button1" + D + "Drück" + D + D;
			L.StoreAsUTF8 = true;
			L.ActiveLanguage = 2;
			Assert.Equal(new[] { "Fenêtre", "Drück" }, new[] { F.Caption, F.Button1.Caption });

			// Languages loaded by name, the last one new to the form.
			string FN = Path.Combine(Path.GetTempPath(), "LanveVel." + Guid.NewGuid().ToString("N") + ".sil");
			// Written as Latin-1 so each accented letter is one byte; the OPTIONS section names
			// ~!@# as the field delimiter.
			File.WriteAllText(FN, "[OPTIONS]\r\nDELIMITER=~!@#\r\n[Language names - for internal use only!]\r\n"
				+ "Language_1=English\r\nLanguage_2=Deutsch\r\nLanguage_3=Français\r\nLanguage_4=Italiano\r\n"
				+ "[Captions]\r\nTLangForm.Label1=Hello~!@#Hallo~!@#Bonjour~!@#Ciao\r\n[Strings]\r\nTLangForm.IDS_0=Yes~!@#Ja~!@#Oui~!@#Si\r\n"
				+ "[Extended]\r\nTLangForm.Edit1.Text=Edit~!@#Eingabe~!@#Saisie~!@#Testo\r\n", System.Text.Encoding.GetEncoding(28591));
			try
			{
				TLangForm G = NewForm();
				G.siLang1.LoadLanguage(FN, "Deutsch");
				G.siLang1.LoadLanguage(FN, "Français");
				G.siLang1.ActiveLanguage = 3;
				Assert.Equal("Saisie", G.Edit1.Text);
				G.siLang1.ActiveLanguage = 2;
				Assert.Equal("Eingabe", G.Edit1.Text);
				// A fourth language is new to this form; only after loading it does ActiveLanguage
				// 4 become valid.
				G.siLang1.LoadLanguage(FN, "Italiano");
				G.siLang1.ActiveLanguage = 4;
				Assert.Equal(new[] { "Ciao", "Testo", "Si" }, new[] { G.Label1.Caption, G.Edit1.Text, G.siLang1.GetText("IDS_0") });
			}
			finally
			{
				File.Delete(FN);
			}

			// Fewer languages keep each row's first fields, empty ones counted.
			TsiLang H = NewForm().siLang1;
			H.Captions[1] = "Label1" + D + D + "Hallo" + D + "Bonjour";
			// Cutting to two languages keeps the identifier and two fields, so Label1 keeps its
			// empty English field and German "Hallo" and loses French.
			H.NumOfLanguages = 2;
			Assert.Equal(new[] { "Label1" + D + D + "Hallo" + D, "Button1" + D + "Click" + D + "Klicken" + D, "IDS_1" + D + "Only English" + D + D },
				new[] { H.Captions[1], H.Captions[2], H.Strings[1] });
		}

		[Fact]
		public void ALanguageOutsideTheRangeIsRefused()
		{
			TLangForm F = NewForm();
			// A fresh form has three languages, so 4, 0 and an unknown name all throw, and the
			// form stays on language 1.
			Assert.Throws<ELanguageError>(() => F.siLang1.ActiveLanguage = 4);
			Assert.Throws<ELanguageError>(() => F.siLang1.ActiveLanguage = 0);
			Assert.Throws<ELanguageError>(() => F.siLang1.Language = "Italiano");
			Assert.Equal(1, F.siLang1.ActiveLanguage);
			Assert.Equal("Label", F.Label1.Caption);
		}

		[Fact]
		public void LocalesChangeTheFormatSettingsOnlyWhenChangeLocalesIsOn()
		{
			// Saved because with ChangeLocales on, a switch writes these process-wide values; the
			// finally block restores them.
			string Currency = SysUtils.CurrencyString, Decimal = SysUtils.DecimalSeparator;
			try
			{
				TLangForm F = NewForm();
				F.siLang1.Locales.Text = "CurrencyString\u0001$\u0001€\u0001£\r\nDecimalSeparator\u0001.\u0001,\u0001,";
				// ChangeLocales is still off, so this switch leaves the currency string alone.
				F.siLang1.ActiveLanguage = 2;
				Assert.Equal(Currency, SysUtils.CurrencyString);
				F.siLang1.ChangeLocales = true;
				F.siLang1.ActiveLanguage = 3;
				Assert.Equal("£", SysUtils.CurrencyString);
				Assert.Equal(",", SysUtils.DecimalSeparator);
			}
			finally
			{
				SysUtils.CurrencyString = Currency;
				SysUtils.DecimalSeparator = Decimal;
			}
		}

		[Fact]
		public void TheStringTableAnswersLookupsFromCode()
		{
			TsiLang L = NewForm().siLang1;
			L.ActiveLanguage = 3;
			Assert.Equal("Oui", L.GetText("IDS_0"));
			// GetText returns the empty French cell as it is; GetTextOrDefault falls back to the
			// English text.
			Assert.Equal("", L.GetText("IDS_1"));
			Assert.Equal("Only English", L.GetTextOrDefault("IDS_1"));
			Assert.Equal("Ja", L.GetStringValue(L.Strings, "IDS_0", 2));

			// Only the first value is given, so the French cell stays empty until
			// ReplaceStringValue fills column 3.
			L.AddString("IDS_2", "Two");
			L.ReplaceStringValue(L.Strings, "Deux", "IDS_2", 3);
			Assert.Equal("Deux", L.GetText("IDS_2"));
			Assert.Equal("Two", L.GetStringValue(L.Strings, "IDS_2", 1));

			// A missing identifier yields an empty string unless DoRaiseExceptions is set.
			Assert.Equal("", L.GetText("IDS_MISSING"));
			L.DoRaiseExceptions = true;
			Assert.Contains("IDS_MISSING", Assert.Throws<ELanguageError>(() => L.GetText("IDS_MISSING")).Message);
		}

		[Fact]
		public void BuildListCollectsTheFormsPropertiesAtDesignTime()
		{
			// Built with no owner and put in design state; Captions is cleared so every row
			// checked comes from BuildList, which skips Button1 and any Text property.
			TLangForm F = new TLangForm(null);
			TComponentHelper.SetDesigning(F, true, true);
			F.siLang1.Captions.Clear();
			F.siLang1.DoNotTranslate.Add("Button1");
			F.siLang1.ExcludedProperties.Add("Text");
			F.siLang1.BuildList();
			Assert.StartsWith("Label1\u0001Label\u0001", F.siLang1.Captions[1]);
			Assert.DoesNotContain("Button1", F.siLang1.Captions.Text);
			Assert.Contains("Label1\u0001Label hint", F.siLang1.Hints.Text);
			Assert.DoesNotContain("Edit1.Text", F.siLang1.OtherStrings.Text);
		}
	}
}
