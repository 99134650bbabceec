/*
 * Tests text translation files: saving a form's component with a chosen delimiter, loading or
 * merging the file into another form, loading one language or one list, streams, extended
 * translations and UTF-8 storage. It also covers the dispatcher that switches and loads every
 * linked form, and the pseudo-text of test mode. Each test instance creates its own temporary
 * folder in the constructor and deletes it with its contents in Dispose, so tests never share
 * files. SavedForm is the usual starting point: it changes Label1's German and French captions
 * before saving, so a later load can be told apart from a form's built-in texts. SetEntry and
 * FourNames prepare lists before a save.
 */
using System;
using System.IO;
using System.Text;
using Borland.Vcl.Classes;
using raltaLia;
using Xunit;

namespace LanveVel.Tests
{
	/// <summary>Text (SIL) translation files, the dispatcher and test mode, on files made in a temp folder.</summary>
	public class TextFileTests : IDisposable
	{
		/// <summary>
		/// D is the cell delimiter of the components' in-memory lists; files use whatever delimiter
		/// is passed to the save calls.
		/// </summary>
		const string D = "\u0001";
		/// <summary>
		/// Files are read back with this single-byte encoding to compare their raw text, except
		/// where a test stores UTF-8.
		/// </summary>
		static readonly Encoding Ansi = Encoding.GetEncoding(28591);
		/// <summary>
		/// A new folder name for each test instance, so that repeated or parallel runs never write
		/// to the same files.
		/// </summary>
		readonly string Dir = Path.Combine(Path.GetTempPath(), "LanveVel.TextFileTests." + Guid.NewGuid().ToString("N"));

		public TextFileTests() => Directory.CreateDirectory(Dir);

		public void Dispose() => Directory.Delete(Dir, true);

		static T NewForm<T>() where T : Borland.Vcl.Forms.TForm
		{
			T F;
			Borland.Vcl.Forms.Unit.Application.CreateForm(out F);
			return F;
		}

		string FileIn(string Name) => Path.Combine(Dir, Name);

		/// <summary>Replaces the list's entry of the same name.</summary>
		static void SetEntry(TStrings List, string Entry)
		{
			// Name includes the first delimiter, so Label1 does not also match Label10; an entry
			// without D gives an empty Name, which matches and replaces every line.
			string Name = Entry.Substring(0, Entry.IndexOf(D) + 1);
			// Every matching line is replaced, and nothing is added when no line matches.
			for (int I = 0; I < List.Count; I++)
				if (List[I].StartsWith(Name))
					List[I] = Entry;
		}

		/// <summary>
		/// Four names give the dispatcher a fourth language, Italiano, beyond the three the forms
		/// define.
		/// </summary>
		static TStringList FourNames()
		{
			TStringList Names = new TStringList();
			Names.Text = "English\r\nDeutsch\r\nFrançais\r\nItaliano";
			return Names;
		}

		/// <summary>A TLangForm whose German and French texts differ from its view's, saved to a file.</summary>
		string SavedForm(string Name, string Delimiter = "~!@#")
		{
			TsiLang L = NewForm<TLangForm>().siLang1;
			// Sets Label1's Captions cell for languages 2 and 3, so the saved file differs from a
			// new form's own texts.
			L.ReplaceStringValue(L.Captions, "Servus", "Label1", 2);
			L.ReplaceStringValue(L.Captions, "Coucou", "Label1", 3);
			string FN = FileIn(Name);
			L.SaveAllToFile(FN, Delimiter);
			return FN;
		}

		// Jobs

		[Fact]
		public void AFileWrittenByOneFormIsReadByAnother()
		{
			string FN = SavedForm("form.sil");
			string Text = File.ReadAllText(FN, Ansi);
			// Keys carry the form class as a prefix, and an empty cell remains as a trailing
			// delimiter, as in Button1's French.
			Assert.Contains("[Captions]\r\nTLangForm.Button1=Click~!@#Klicken~!@#\r\nTLangForm.Label1=Hello~!@#Servus~!@#Coucou\r\n", Text);
			Assert.Contains("[Language names - for internal use only!]\r\nLanguage_1=English\r\nLanguage_2=Deutsch\r\nLanguage_3=Français\r\n", Text);
			Assert.Contains("IsUTF8File=0", Text);

			TLangForm B = NewForm<TLangForm>();
			B.siLang1.LoadAllFromFile(FN, true);
			B.siLang1.ActiveLanguage = 2;
			Assert.Equal(new[] { "Formular", "Servus", "Gruß", "Arial", "Ja" },
				new[] { B.Caption, B.Label1.Caption, B.Label1.Hint, B.Label1.Font.Name, B.siLang1.GetText("IDS_0") });
		}

		[Fact]
		public void LoadLanguageFillsThatLanguageFromTheFileAndAppliesIt()
		{
			string FN = SavedForm("lang.sil");
			TLangForm C = NewForm<TLangForm>();
			C.siLang1.ActiveLanguage = 2;
			// LoadLanguage fills only the named language's cells, and because language 2 is active
			// it applies them at once; French keeps the form's built-in Bonjour rather than the
			// file's Coucou.
			C.siLang1.LoadLanguage(FN, "Deutsch");
			Assert.Equal("Servus", C.Label1.Caption);
			C.siLang1.ActiveLanguage = 3;
			Assert.Equal("Bonjour", C.Label1.Caption);
		}

		[Fact]
		public void TheDispatcherSwitchesEveryLinkedForm()
		{
			TDispForm M = NewForm<TDispForm>();
			TsiLangDispatcher Disp = M.siLangDispatcher1;
			// LangNames replaces the dispatcher's names; Language then selects a language by name,
			// here language 2.
			Disp.LangNames = FourNames();
			Disp.Language = "Deutsch";
			TLangForm F = NewForm<TLangForm>();
			// Linking gives F the dispatcher's language count, names and active language, and
			// translates F at once.
			F.siLang1.LangDispatcher = Disp;
			Assert.Equal(2, Disp.SiLangsCount);
			Assert.Equal(4, F.siLang1.NumOfLanguages);
			Assert.Equal("Italiano", F.siLang1.LangNames[3]);
			Assert.Equal("Deutsch", F.siLang1.Language);
			Assert.Equal(new[] { "Haupt", "Formular" }, new[] { M.Caption, F.Caption });
			// With shared common strings the dispatcher's first component answers from its own
			// dialog captions, and the other form from that component's.
			M.siLang1.DlgsCaptions.Add("Gift" + D + "Gift" + D + "Geschenk" + D);
			M.siLang1.Options = TsiLangOptions.loUseExtCommonStrings;
			F.siLang1.Options = TsiLangOptions.loUseExtCommonStrings;
			Assert.Equal(new[] { "Geschenk", "Geschenk" }, new[] { M.siLang1.GetTextFrom(M.siLang1.DlgsCaptions, "Gift", true), F.siLang1.GetTextFrom(F.siLang1.DlgsCaptions, "Gift", true) });

			Disp.ActiveLanguage = 3;
			Assert.Equal(new[] { "Principal", "Fenêtre", "Bonjour" }, new[] { M.Caption, F.Caption, F.Label1.Caption });
			// Fewer names than the active language's number move it to the last one.
			TStringList Two = new TStringList();
			Two.Text = "English\r\nDeutsch";
			// Only two names while language 3 is active: the active language drops to 2 and every
			// linked form is translated again.
			Disp.LangNames = Two;
			Assert.Equal(new[] { "Haupt", "Formular", "Deutsch" }, new[] { M.Caption, F.Caption, F.siLang1.Language });
			Disp.Language = "English";
			Assert.Equal(new[] { "Main", "Form", "English" }, new[] { M.Caption, F.Caption, F.siLang1.Language });

			// Disposing the component removes it from the dispatcher, so the count falls to one
			// and later switches change only M.
			F.siLang1.Dispose();
			Assert.Equal(1, Disp.SiLangsCount);
			Disp.ActiveLanguage = 2;
			Assert.Equal("Haupt", M.Caption);
		}

		[Fact]
		public void TestModeTurnsAnEmptyTranslationIntoPseudoText()
		{
			TDispForm M = NewForm<TDispForm>();
			TLangForm F = NewForm<TLangForm>();
			F.siLang1.LangDispatcher = M.siLangDispatcher1;
			// Test mode alters only cells left empty above the first language. Button1 and M's
			// Label1 have no French text, so they get the first-language text with its case
			// flipped, while Label1 shows its French Bonjour.
			M.siLangDispatcher1.TestModeInfo.Active = true;
			M.siLangDispatcher1.TestModeInfo.Kind = TTestModeKind.tmkFlipCase;
			M.siLangDispatcher1.ActiveLanguage = 3;
			Assert.Equal(new[] { "cLICK", "oPEN", "Bonjour" }, new[] { F.Button1.Caption, M.Label1.Caption, F.Label1.Caption });
		}

		// Rules the file jobs rest on

		[Fact]
		public void TheFilesDelimiterBecomesTheComponentsAndAValueWithoutOneIsOneTranslation()
		{
			string FN = SavedForm("pipe.sil", "|");
			string Text = File.ReadAllText(FN, Ansi);
			Assert.Contains("TLangForm.Label1=Hello|Servus|Coucou\r\n", Text);
			// Adds a Hints line with no delimiter; after the load its single value fills the
			// language cells, giving Press twice.
			File.WriteAllText(FN, Text.Replace("[Hints]\r\n", "[Hints]\r\nTLangForm.Button1=Press\r\n"), Ansi);

			TLangForm B = NewForm<TLangForm>();
			B.siLang1.LoadAllFromFile(FN, true);
			Assert.Contains("Label1" + D + "Hello" + D + "Servus" + D + "Coucou" + D, B.siLang1.Captions.Text);
			Assert.Contains("Button1" + D + "Press" + D + "Press" + D, B.siLang1.Hints.Text);
		}

		[Fact]
		public void LineBreaksAndCollectionBracketsAreEscapedInTheFile()
		{
			TsiLang L = NewForm<TLangForm>().siLang1;
			// The CR LF in the caption is written as two control characters, so each entry stays
			// on one file line, and it is restored on load.
			L.Captions.Add("Edit1" + D + "Two\r\nlines" + D + "Zwei" + D);
			// The brackets in the collection key become - and + in the file, and
			// LoadAllFromFileDNC turns them back; the loaded line gains a trailing D after Un.
			L.Collections.Add("Edit1.Items[0].Caption" + D + "One" + D + "Eins" + D + "Un");
			string FN = FileIn("escapes.sil");
			L.SaveAllToFile(FN, "~!@#");
			string Text = File.ReadAllText(FN, Ansi);
			Assert.Contains("TLangForm.Edit1=Two\u0019\u001alines~!@#Zwei~!@#\r\n", Text);
			Assert.Contains("TLangForm.Edit1.Items-0+.Caption=One~!@#Eins~!@#Un\r\n", Text);

			TsiLang B = NewForm<TLangForm>().siLang1;
			B.LoadAllFromFileDNC(FN, true);
			Assert.Contains("Edit1" + D + "Two\r\nlines" + D + "Zwei" + D, B.Captions.Text);
			Assert.Equal("Edit1.Items[0].Caption" + D + "One" + D + "Eins" + D + "Un" + D, B.Collections[0]);
		}

		[Fact]
		public void SavingMergesIntoTheFileAndMergingKeepsWhatOnlyTheComponentHolds()
		{
			string FN = FileIn("merge.sil");
			TDispForm Other = NewForm<TDispForm>();
			// Other's entries are written first; SavedForm then saves into the same file, and both
			// forms' lines remain.
			Other.siLang1.SaveAllToFile(FN, "~!@#");
			SavedForm("merge.sil");
			string Text = File.ReadAllText(FN, Ansi);
			Assert.Contains("TDispForm.Label1=Open~!@#Öffnen~!@#\r\n", Text);
			Assert.Contains("TLangForm.Label1=Hello~!@#Servus~!@#Coucou\r\n", Text);

			TLangForm B = NewForm<TLangForm>();
			// This hint exists only in the component. MergeAllFromFile keeps it while taking the
			// file's entries for this form, and TDispForm's lines (Öffnen) are not merged in.
			B.siLang1.Hints.Add("Edit1" + D + "Mine" + D + "Meins" + D);
			Assert.True(B.siLang1.MergeAllFromFile(FN));
			B.siLang1.ActiveLanguage = 2;
			Assert.Equal(new[] { "Servus", "Meins", "Formular" }, new[] { B.Label1.Caption, B.Edit1.Hint, B.Caption });
			Assert.DoesNotContain("Öffnen", B.siLang1.Captions.Text);
		}

		[Fact]
		public void AStreamAndOneListTakeTheSameLayoutAsTheFile()
		{
			TsiLang L = NewForm<TLangForm>().siLang1;
			L.ReplaceStringValue(L.Hints, "Hallo du", "Label1", 2);
			TMemoryStream S = new TMemoryStream();
			L.SaveAllToStream(S, "~!@#");
			TsiLang B = NewForm<TLangForm>().siLang1;
			B.LoadAllFromStream(S, true, false);
			Assert.Equal("Hallo du", B.GetStringValue(B.Hints, "Label1", 2));
			// A merge stops at the first list the component lacks; a later load still shows.
			TLangForm M = NewForm<TLangForm>();
			TMemoryStream Own = new TMemoryStream();
			M.siLang1.SaveAllToStream(Own, "~!@#");
			Assert.False(M.siLang1.MergeAllFromStreamDNC(Own));
			M.siLang1.ActiveLanguage = 2;
			// Loading S's hints while language 2 is active shows Hallo du at once, even after the
			// failed merge.
			M.siLang1.LoadFromStream(TStringsType.stHints, S, true);
			Assert.Equal("Hallo du", M.Label1.Hint);

			string FN = FileIn("hints.sil");
			// SaveToFile writes only the Hints section and returns 1; LoadFromFile returns 1 on
			// success and -1 for a file that does not exist.
			Assert.Equal(1, L.SaveToFile(TStringsType.stHints, FN, "~!@#"));
			Assert.DoesNotContain("[Captions]", File.ReadAllText(FN, Ansi));
			TsiLang C = NewForm<TLangForm>().siLang1;
			Assert.Equal(1, C.LoadFromFile(TStringsType.stHints, FN, true));
			Assert.Equal("Hallo du", C.GetStringValue(C.Hints, "Label1", 2));
			Assert.Equal(-1, C.LoadFromFile(TStringsType.stHints, FileIn("missing.sil"), true));
		}

		[Fact]
		public void ExtendedTranslationsGoToTheirOwnSectionWithTheirTypeKind()
		{
			TsiLang L = NewForm<TLangForm>().siLang1;
			// An extended item holds an identifier, its cells and the property's type kind; the
			// file stores the kind under a second key ending in _TypeKind.
			TsiExtendedItem X = L.ExtendedTranslations.Add();
			X.Identifier = "Edit1.Text";
			X.Values = "Edit" + D + "Eingabe" + D + "Saisie" + D;
			X.PropertyType = Borland.Vcl.TypInfo.TTypeKind.tkLString;
			string FN = FileIn("extended.sil");
			L.SaveExtendedToFile(FN, "~!@#");
			Assert.Contains("[Extended]\r\nTLangForm.Edit1.Text=Edit~!@#Eingabe~!@#Saisie~!@#\r\nTLangForm.Edit1.Text_TypeKind=tkLString\r\n", File.ReadAllText(FN, Ansi));

			TLangForm B = NewForm<TLangForm>();
			B.siLang1.LoadExtendedFromFile(FN, true);
			B.siLang1.ActiveLanguage = 2;
			Assert.Equal("Eingabe", B.Edit1.Text);
			B.siLang1.ActiveLanguage = 1;
			// The French cell is changed in memory, then LoadLanguage for Français restores Saisie
			// from the file's extended section.
			B.siLang1.ExtendedTranslations[0].Values = "Edit" + D + "Eingabe" + D + "Texte" + D;
			B.siLang1.LoadLanguage(FN, "Français");
			B.siLang1.ActiveLanguage = 3;
			Assert.Equal("Saisie", B.Edit1.Text);
		}

		[Fact]
		public void ALanguageNameNotInTheFileLeavesTheComponentAsItWasOrRaisesWhenAsked()
		{
			string FN = SavedForm("names.sil");
			TLangForm F = NewForm<TLangForm>();
			TsiLang L = F.siLang1;
			string Before = L.Captions.Text;
			// Neither Italiano nor the lower-case deutsch matches a name in the file, so the lists
			// and the language count stay as they were; matching is case-sensitive.
			L.LoadLanguage(FN, "Italiano");
			L.LoadLanguage(FN, "deutsch");
			Assert.Equal(3, L.NumOfLanguages);
			Assert.Equal(Before, L.Captions.Text);

			// With DoRaiseExceptions set, the same failed match throws, and the message contains
			// the language name.
			L.DoRaiseExceptions = true;
			Assert.Contains("Italiano", Assert.ThrowsAny<Exception>(() => L.LoadLanguage(FN, "Italiano")).Message);
			// A later load still shows on the form.
			L.ActiveLanguage = 2;
			L.LoadFromFile(TStringsType.stCaptions, FN, true);
			Assert.Equal("Servus", F.Label1.Caption);
		}

		[Fact]
		public void StoreAsUTF8WritesAUTF8FileThatLoadsBackAsUTF8()
		{
			TsiLang L = NewForm<TLangForm>().siLang1;
			// StoreAsUTF8 writes the file as UTF-8 with IsUTF8File=1, and loading that file turns
			// the flag on in the reading component.
			L.StoreAsUTF8 = true;
			string FN = FileIn("utf8.sil");
			L.SaveAllToFile(FN, "~!@#");
			string Text = File.ReadAllText(FN, new UTF8Encoding(false));
			Assert.Contains("TLangForm.TLangForm=Form~!@#Formular~!@#Fenêtre\r\n", Text);
			Assert.Contains("IsUTF8File=1", Text);

			TLangForm B = NewForm<TLangForm>();
			B.siLang1.LoadAllFromFile(FN, true);
			Assert.True(B.siLang1.StoreAsUTF8);
			// Turning the flag off after the load leaves the loaded texts in place.
			B.siLang1.StoreAsUTF8 = false;
			B.siLang1.ActiveLanguage = 3;
			Assert.Equal("Fenêtre", B.Caption);
		}

		// Rules the dispatcher and test mode rest on

		[Fact]
		public void TheDispatchersFileIsLoadedIntoEachComponentLinkedAtRunTime()
		{
			string FN = SavedForm("dispatcher.sil");
			TDispForm M = NewForm<TDispForm>();
			TsiLangDispatcher Disp = M.siLangDispatcher1;
			TsiCustomLang Linked = null;
			// The handler records which component links. FileName is set before F links, so the
			// linked component loads that file when it joins the dispatcher.
			Disp.set_OnLinkToDispatcher((Sender, AComponent) => Linked = AComponent);
			Disp.FileName = FN;
			TLangForm F = NewForm<TLangForm>();
			F.siLang1.LangDispatcher = Disp;
			Assert.Same(F.siLang1, Linked);
			Disp.ActiveLanguage = 2;
			Assert.Equal(new[] { "Servus", "Haupt" }, new[] { F.Label1.Caption, M.Caption });
		}

		[Fact]
		public void TheDispatchersFileJobsCoverEveryLinkedFormAndTheFilesLanguages()
		{
			TDispForm M = NewForm<TDispForm>();
			TLangForm F = NewForm<TLangForm>();
			F.siLang1.LangDispatcher = M.siLangDispatcher1;
			M.siLangDispatcher1.LangNames = FourNames();
			// Adds an Italian fourth cell and leaves the French cell empty; the file shows this as
			// two delimiters in a row.
			SetEntry(M.siLang1.Captions, "Label1" + D + "Open" + D + "Öffnen" + D + D + "Apri");
			SetEntry(F.siLang1.Captions, "Button1" + D + "Click" + D + "Klicken" + D + D + "Clicca");
			string FN = FileIn("all.sil");
			// The dispatcher writes every linked form's entries and all four language names into
			// one file.
			M.siLangDispatcher1.SaveAllToFile(FN, "~!@#");
			string Text = File.ReadAllText(FN, Ansi);
			Assert.Contains("TDispForm.Label1=Open~!@#Öffnen~!@#~!@#Apri\r\n", Text);
			Assert.Contains("TLangForm.Button1=Click~!@#Klicken~!@#~!@#Clicca\r\n", Text);

			TDispForm M2 = NewForm<TDispForm>();
			TLangForm F2 = NewForm<TLangForm>();
			F2.siLang1.LangDispatcher = M2.siLangDispatcher1;
			// Loading into a new dispatcher raises the language count to the file's four, both for
			// the dispatcher and for its linked form.
			M2.siLangDispatcher1.LoadAllFromFile(FN);
			Assert.Equal(4, M2.siLangDispatcher1.NumOfLanguages);
			Assert.Equal(4, F2.siLang1.NumOfLanguages);
			M2.siLangDispatcher1.Language = "Italiano";
			Assert.Equal(new[] { "Apri", "Clicca" }, new[] { M2.Label1.Caption, F2.Button1.Caption });
		}

		[Fact]
		public void TheDispatchersBinaryFileHoldsEveryLinkedFormForItsStreamLoad()
		{
			TDispForm M = NewForm<TDispForm>();
			TLangForm F = NewForm<TLangForm>();
			F.siLang1.LangDispatcher = M.siLangDispatcher1;
			F.siLang1.ReplaceStringValue(F.siLang1.Captions, "Servus", "Label1", 2);
			string FN = FileIn("all.sib");
			// The dispatcher writes the binary file, and siIsBinaryFile confirms the format before
			// it is read back through a stream.
			M.siLangDispatcher1.SaveAllToBinaryFile(FN);
			Assert.True(raltaLia.Unit.siIsBinaryFile(FN));

			TDispForm M2 = NewForm<TDispForm>();
			TLangForm F2 = NewForm<TLangForm>();
			F2.siLang1.LangDispatcher = M2.siLangDispatcher1;
			// The stream is freed in finally, after LoadAllFromStream has given every linked form
			// its entries.
			TFileStream S = new TFileStream(FN, Borland.Vcl.SysUtils.Unit.fmOpenRead);
			try
			{
				M2.siLangDispatcher1.LoadAllFromStream(S);
			}
			finally
			{
				S.Free();
			}
			M2.siLangDispatcher1.ActiveLanguage = 2;
			Assert.Equal(new[] { "Servus", "Haupt" }, new[] { F2.Label1.Caption, M2.Caption });
		}

		[Fact]
		public void TestModeKindsPadOrFlipOnlyEmptyCellsAboveTheFirstLanguage()
		{
			TDispForm M = NewForm<TDispForm>();
			TTestModeInfo Info = M.siLangDispatcher1.TestModeInfo;
			Info.Active = true;
			// ExpandChars at 50 percent with # inserts padding characters: Open becomes O#pe#n,
			// while the caption, which has a French text, stays Principal.
			Info.Kind = TTestModeKind.tmkExpandChars;
			Info.ExpandCharsPercent = 50;
			Info.PaddingChar = '#';
			M.siLangDispatcher1.ActiveLanguage = 3;
			Assert.Equal(new[] { "O#pe#n", "Principal" }, new[] { M.Label1.Caption, M.Caption });

			// ExpandWidth upper-cases and pads: in language 1 the caption shows Open unchanged,
			// and in language 3 it shows OPEN with # added.
			Info.Kind = TTestModeKind.tmkExpandWidth;
			Info.ExpandWidthPercent = 30;
			M.siLangDispatcher1.ActiveLanguage = 1;
			Assert.Equal("Open", M.Label1.Caption);
			M.siLangDispatcher1.ActiveLanguage = 3;
			Assert.StartsWith("O", M.Label1.Caption);
			Assert.Equal("OPEN", M.Label1.Caption.Replace("#", ""));
			Assert.Contains("#", M.Label1.Caption);

			// After test mode is turned off, switching away and back shows the plain
			// first-language fallback Open, so texts are altered only while Active is set.
			Info.Active = false;
			M.siLangDispatcher1.ActiveLanguage = 1;
			M.siLangDispatcher1.ActiveLanguage = 3;
			Assert.Equal("Open", M.Label1.Caption);
		}
	}
}
