/*
 * Tests the in-memory INI readers against real temporary files and in-memory data. A TsiMemIniFile
 * writes a file with UpdateFile, and a plain TMemIniFile then reads it back, edits it and rewrites
 * it. Section and key lookups ignore case, sections list in sorted order, and a section header
 * that repeats an earlier one is skipped together with its lines. Integer reads accept hex forms
 * and fall back to the default on bad text.
 */
using System.IO;
using Borland.Vcl.Classes;
using MemIni;
using Xunit;

namespace LanveVel.Tests
{
	public class MemIniTests
	{
		/// <summary>
		/// Writes Text to a new temporary file and returns its path; each test that calls this
		/// deletes the file itself.
		/// </summary>
		static string TempFile(string Text)
		{
			string Name = Path.GetTempFileName();
			File.WriteAllText(Name, Text);
			return Name;
		}

		/// <summary>
		/// Returns the key names that ReadSection lists. TrimEnd removes the final CRLF so the
		/// split does not add a trailing empty entry.
		/// </summary>
		static string[] Keys(TsiCustomIniFile Ini, string Section)
		{
			TStringList L = new TStringList();
			Ini.ReadSection(Section, L);
			return L.Text.TrimEnd().Split(new[] { "\r\n" }, System.StringSplitOptions.None);
		}

		[Fact]
		public void IniFileIsReadChangedAndWrittenBack()
		{
			// A comment line comes before the first section; the rewritten file asserted below no
			// longer contains it.
			string Name = TempFile("; comment\r\n[OPTIONS]\r\nDELIMITER=~!@#\r\nIsUTF8File=1\r\n\r\n[Captions]\r\nTForm1.Label1=Hello~!@#Hallo\r\n");
			TsiMemIniFile SiIni = new TsiMemIniFile(Name);
			Assert.Equal("~!@#", SiIni.ReadString("OPTIONS", "DELIMITER", "x"));
			Assert.True(SiIni.ReadBool("OPTIONS", "IsUTF8File", false));
			SiIni.WriteString("Captions", "TForm1.Button1", "OK~!@#Gut");
			SiIni.WriteInteger("Counts", "Items", 3);
			SiIni.UpdateFile();
			SiIni.Free();

			TMemIniFile Ini = new TMemIniFile(Name);
			Assert.Equal("OK~!@#Gut", Ini.ReadString("Captions", "TForm1.Button1", ""));
			Assert.Equal("Hello~!@#Hallo", Ini.ReadString("captions", "TForm1.Label1", ""));
			Assert.Equal(3, Ini.ReadInteger("Counts", "Items", 0));
			Ini.EraseSection("OPTIONS");
			Ini.DeleteKey("Captions", "TForm1.Label1");
			Ini.UpdateFile();
			Ini.Dispose();

			// OPTIONS and Label1 are gone, and every section is followed by one blank line.
			Assert.Equal("[Captions]\r\nTForm1.Button1=OK~!@#Gut\r\n\r\n[Counts]\r\nItems=3\r\n\r\n", File.ReadAllText(Name));
			File.Delete(Name);
		}

		[Fact]
		public void SectionsAndKeysAreSortedAndRepeatedSectionsIgnored()
		{
			// Lost comes before any header, and [B] repeats [b] in a different case.
			string Name = TempFile("Lost=before any section\r\n[b]\r\nz=1\r\na=2\r\n[A]\r\nk=1\r\nk=2\r\n[B]\r\na=3\r\n");
			TsiMemIniFile Ini = new TsiMemIniFile(Name);
			TStringList Sections = new TStringList();
			Ini.ReadSections(Sections);
			// Sorting ignores case, so A comes before b.
			Assert.Equal("A\r\nb\r\n", Sections.Text);
			// A repeated key stays beside the first; a repeated section header is ignored with its lines.
			Assert.Equal(new[] { "k", "k" }, Keys(Ini, "A"));
			Assert.Equal(new[] { "a", "z" }, Keys(Ini, "B"));
			// The value is 2 from the first [b]; the a=3 line under [B] is ignored.
			Assert.Equal("2", Ini.ReadString("b", "a", ""));
			Ini.WriteString("b", "a", "4");
			Assert.Equal(new[] { "a", "z" }, Keys(Ini, "b"));
			Assert.True(Ini.SectionExists("a"));
			Assert.False(Ini.ValueExists("A", "Lost"));
			File.Delete(Name);
		}

		[Fact]
		public void IntegersReadHexAndFallBackOnBadNumbers()
		{
			// An empty name gives an INI that exists only in memory.
			TMemIniFile Ini = new TMemIniFile("");
			Ini.WriteString("S", "Hex", "0x1F");
			Ini.WriteString("S", "Dollar", "$10");
			Ini.WriteString("S", "Bare", "0x");
			Ini.WriteString("S", "Text", "12a");
			Ini.WriteString("S", "Float", "1.5e");
			// "0x1F" reads as 31 and "$10" as 16, while "0x" and "12a" give the default.
			Assert.Equal(31, Ini.ReadInteger("S", "Hex", -1));
			Assert.Equal(16, Ini.ReadInteger("S", "Dollar", -1));
			Assert.Equal(-1, Ini.ReadInteger("S", "Bare", -1));
			Assert.Equal(-1, Ini.ReadInteger("S", "Text", -1));
			Assert.Equal(-1, Ini.ReadInteger("S", "Missing", -1));
			Assert.Equal(2.5, Ini.ReadFloat("S", "Float", 2.5));
			Assert.True(Ini.ReadBool("S", "Hex", false));
		}

		[Theory]
		[InlineData(0, "Label1")]
		[InlineData(1, "Hello")]
		[InlineData(2, "")]
		[InlineData(3, "X")]
		[InlineData(4, "")]
		public void ExtractTranslationPicksOneColumn(int LangID, string Expected)
		{
			Assert.Equal(Expected, MemIni.Unit.ExtractTranslation("Label1\u0001Hello\u0001\u0001X", 1, LangID));
		}
	}
}
