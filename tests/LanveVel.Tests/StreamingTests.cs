using System;
using System.IO;
using Borland.Vcl.Classes;
using raltaLia;
using Xunit;

namespace LanveVel.Tests
{
	public class StreamingTests
	{
		/// <summary>
		/// Goes through Application.CreateForm, as the program does, rather than a plain
		/// constructor.
		/// </summary>
		static T NewForm<T>() where T : System.ComponentModel.Component
		{
			T F;
			Borland.Vcl.Forms.Unit.Application.CreateForm(out F);
			return F;
		}

		/// <summary>
		/// A fresh GUID on each call keeps tests from sharing or overwriting each other's files.
		/// </summary>
		static string TempFile(string Ext) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Ext);

		[Fact]
		public void AFormComesUpFromItsViewWithControlsBindingsAndTranslations()
		{
			TLangForm F = NewForm<TLangForm>();
			Assert.Equal(new[] { "Form", "Label", "Button", "Edit", "Tahoma" }, new[] { F.Caption, F.Label1.Caption, F.Button1.Caption, F.Edit1.Text, F.Label1.Font.Name });
			Assert.Same(F, TComponentHelper.get_Owner(F.siLang1));
			F.Button1.Click();
			Assert.Equal(1, F.Clicks);
			Assert.Equal("English,Deutsch,Français", F.siLang1.LangNames.CommaText);
			Assert.Equal("Label1\u0001Hello\u0001Hallo\u0001Bonjour", F.siLang1.Captions[1]);
		}

		[Fact]
		public void TranslationsGoThroughASibFileIntoAnotherInstanceOfTheForm()
		{
			string File_ = TempFile(".sib");
			try
			{
				TLangForm F = NewForm<TLangForm>();
				// Changes the language values so that the reloaded form can show it got the file's
				// data and not its own defaults.
				F.siLang1.Captions[1] = "Label1\u0001Hello\u0001Servus\u0001Salut";
				TsiExtendedItem Item = (TsiExtendedItem)F.siLang1.ExtendedTranslations.Add();
				Item.Identifier = "TLangForm.Edit1.Text";
				Item.Values = "Edit\u0001Eingabe\u0001Saisie";
				F.siLang1.SaveAllToBinaryFile(File_);
				// Writes a second component into the same file, and the manager then reports both,
				// in the order they were written.
				NewForm<TOtherForm>().siLang1.SaveAllToBinaryFile(File_);

				TSIBFileManager Manager = new TSIBFileManager();
				Manager.LoadAllFromFile(File_);
				Assert.Equal(2, Manager.CompCount);
				Assert.Equal("TLangForm TOtherForm", Manager.get_OwnerNames(0) + " " + Manager.get_OwnerNames(1));

				TLangForm G = NewForm<TLangForm>();
				G.siLang1.LoadAllFromBinaryFile(File_);
				Assert.Equal(F.siLang1.Captions.Text, G.siLang1.Captions.Text);
				Assert.Equal(1, G.siLang1.ExtendedTranslations.Count);
				Assert.Equal("Edit\u0001Eingabe\u0001Saisie", ((TsiExtendedItem)G.siLang1.ExtendedTranslations[0]).Values);
				// ActiveLanguage counts from 1, so 2 picks the second value after the name: Hello,
				// Servus, Salut gives Servus.
				G.siLang1.ActiveLanguage = 2;
				Assert.Equal("Servus", G.Label1.Caption);
			}
			finally
			{
				File.Delete(File_);
			}
		}

		[Fact]
		public void LoadPropFromBinaryFileTakesOneListOnly()
		{
			string File_ = TempFile(".sib");
			try
			{
				TLangForm F = NewForm<TLangForm>();
				F.siLang1.Captions[1] = "Label1\u0001Hello\u0001Servus\u0001Salut";
				F.siLang1.Hints[0] = "Label1\u0001Greeting\u0001Moin\u0001Coucou";
				F.siLang1.SaveAllToBinaryFile(File_);
				TLangForm G = NewForm<TLangForm>();
				// Only hints come from the file, so at language 2 the caption keeps the form's own
				// Hallo.
				G.siLang1.LoadPropFromBinaryFile(TStringsType.stHints, File_);
				G.siLang1.ActiveLanguage = 2;
				Assert.Equal("Moin", G.Label1.Hint);
				Assert.Equal("Hallo", G.Label1.Caption);
				// A merge puts the file's languages in the component's order.
				G.siLang1.LangNames.Text = "Deutsch\r\nFrançais\r\nEnglish";
				Assert.True(G.siLang1.MergeFromFile(TStringsType.stCaptions, File_));
				Assert.Equal("Label1\u0001Servus\u0001Salut\u0001Hello", G.siLang1.Captions[1]);
			}
			finally
			{
				File.Delete(File_);
			}
		}

		[Fact]
		public void AFileThatIsNotASibFileIsRefused()
		{
			string File_ = TempFile(".sib");
			try
			{
				File.WriteAllText(File_, "[OPTIONS]\r\nDELIMITER=~!@#\r\n");
				TLangForm F = NewForm<TLangForm>();
				// Text content fails the binary check, and loading raises rather than reading part
				// of it, so the captions stay as they were.
				Assert.False(raltaLia.Unit.siIsBinaryFile(File_));
				Assert.Equal("Unrecognized stream format!", Assert.Throws<Exception>(() => F.siLang1.LoadAllFromBinaryFile(File_)).Message);
				Assert.Equal("Label1\u0001Hello\u0001Hallo\u0001Bonjour", F.siLang1.Captions[1]);
			}
			finally
			{
				File.Delete(File_);
			}
		}

		[Fact]
		public void StreamedComponentsKeepQuotesNonAsciiTextAndTheCommentsFileName()
		{
			string File_ = TempFile(".sib");
			try
			{
				TLangForm F = NewForm<TLangForm>();
				// A quote and non-ASCII names test that the streamed text keeps them unchanged.
				F.siLang1.LangNames.Text = "O'Brien\r\n\"Ελληνικά\"\r\nFrançais";
				F.siLang1.Language = "O'Brien";
				TSIBFileManager Manager = new TSIBFileManager();
				Manager.Add(F.siLang1);
				Manager.CommentsFileName = "comments.txt";
				TStringList Fixed = new TStringList();
				// The duplicate Français is dropped and the first order kept, as the next
				// assertion shows.
				Fixed.Text = "Français\r\nO'Brien\r\nFrançais";
				Manager.FixedLanguages = Fixed;
				Assert.Equal("Français\r\nO'Brien\r\n", Manager.FixedLanguages.Text);
				Manager.SaveToFile(File_);

				Manager = new TSIBFileManager();
				Manager.LoadAllFromFile(File_);
				Assert.Equal("comments.txt", Manager.CommentsFileName);
				Assert.Equal("Français\r\nO'Brien\r\n", Manager.FixedLanguages.Text);
				TLangForm G = NewForm<TLangForm>();
				G.siLang1.LoadAllFromBinaryFile(File_);
				Assert.Equal(F.siLang1.LangNames.Text, G.siLang1.LangNames.Text);
			}
			finally
			{
				File.Delete(File_);
			}
		}

		[Fact]
		public void AnUnknownClassOrAMissingEventMethodStopsTheReading()
		{
			TMemoryStream S = new TMemoryStream();
			byte[] Text = Borland.Delphi.System.Unit.BytesOf("object siLang1: TsiNoSuchLang\r\nend\r\n");
			S.Write(Text, Text.Length);
			S.Position = 0;
			// A component whose class is not registered raises EClassNotFound, and a form whose
			// view names an event method it lacks raises EReadError naming that method.
			Assert.Throws<EClassNotFound>(() => S.ReadComponent(null));
			Assert.Contains("NoSuchMethod", Assert.Throws<EReadError>(() => NewForm<TBadForm>()).Message);
		}
	}
}
