/*
 * Tests the translation editor by acting as a user while the editor's modal loop runs. AsUser
 * hooks Application.OnIdle so that a scripted callback acts on whichever form is active. Run
 * usually opens the editor, its component editor or its property editor and returns only after the
 * editor closes. The assertions then check what the callback recorded and what the component
 * holds. Because the callback runs on every idle turn, each test guards it with a flag or a Step
 * counter, so each action happens once and in order. Three paths open the editor: through the IDE
 * designer inside InDesigner, through TsiLangRT.EditAll at run time, and through Open on a
 * TLangForm.
 */
using System;
using System.IO;
using Borland.Vcl.Classes;
using Borland.Vcl.Forms;
using Borland.Vcl.Grids;
using Borland.Vcl.StdCtrls;
using raltaLia;
using siLangRT;
using siTransEditor;
using Xunit;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using Editors = Borland.Vcl.Design.DesignEditors.Unit;
using Forms = Borland.Vcl.Forms.Unit;
using WinApi = Borland.Vcl.Windows.Unit;

namespace LanveVel.Tests
{
	/// <summary>The translation editor: opened on a component, edited and closed by the user.</summary>
	public class TranslationEditorTests
	{
		/// <summary>
		/// Runs Run with a user at the screen: User acts on whatever form is active (the editor,
		/// its message boxes and prompts) each idle turn; the shareware nag is answered No.
		/// </summary>
		internal static R AsUser<R>(Action<TForm> User, Func<R> Run)
		{
			// The previous handler is saved so that the finally block can put it back, which lets
			// nested or later AsUser calls each restore the handler they replaced.
			TIdleEvent Old = Forms.Application.OnIdle;
			// While Run's modal loop waits, OnIdle keeps firing, so this lambda is where the
			// scripted user acts; it can fire many times before the next form appears.
			Forms.Application.OnIdle = (object Sender, ref bool Done) =>
			{
				// ActiveForm may be null between one form closing and the next opening; nothing is
				// done on such a turn.
				TForm F = Forms.Screen.ActiveForm;
				// A form whose Message label starts with "Shareware" is answered No and never
				// reaches User; any other non-null form is passed to User.
				if (Message(F)?.StartsWith("Shareware") == true) Press(F, "No");
				else if (F != null) User(F);
			};
			try
			{
				// Run's result is passed through unchanged; in Open it is the editor's own result.
				return Run();
			}
			finally
			{
				// The handler is restored even when Run throws, so a failed test does not leave
				// its scripted user driving later tests.
				Forms.Application.OnIdle = Old;
			}
		}

		/// <summary>
		/// Yields null when there is no form, no TLabel named "Message", or no caption; callers
		/// treat a non-null result as a message box being up.
		/// </summary>
		internal static string Message(TForm F) => F == null ? null : (TComponentHelper.FindComponent(F, "Message") as TLabel)?.Caption;

		/// <summary>
		/// Finds the button by its component name, such as "Yes", "No" or "OK", and clicks it.
		/// </summary>
		internal static void Press(TForm F, string Button) => (TComponentHelper.FindComponent(F, Button) as TButton).Click();

		/// <summary>The user answers a prompt (InputQuery) with Text.</summary>
		static bool Answer(TForm F, string Text)
		{
			// Both an "Edit" box and a "Prompt" component must exist; otherwise it returns false,
			// so the caller's step does not advance and retries on a later idle turn.
			if (!(TComponentHelper.FindComponent(F, "Edit") is TEdit Edit) || TComponentHelper.FindComponent(F, "Prompt") == null) return false;
			Edit.Text = Text;
			Press(F, "OK");
			return true;
		}

		/// <summary>The user picks FileName of type FilterIndex in the editor's open or save dialog, when it is shown.</summary>
		static bool Pick(Borland.Vcl.Dialogs.TOpenDialog D, string FileName, int FilterIndex)
		{
			// A zero handle means the dialog is not shown yet, and returning false makes the
			// caller wait for a later turn.
			if (D.Handle == IntPtr.Zero) return false;
			D.FileName = FileName;
			D.FilterIndex = FilterIndex;
			// Ends the shown dialog with result 1, after FileName and FilterIndex are set, so the
			// editor reads the picked name and type.
			WinApi.EndDialog(D.Handle, 1);
			return true;
		}

		static TLangForm NewForm()
		{
			// Creation runs inside AsUser with a no-op user, so a shareware nag raised while the
			// form is created is answered.
			return AsUser(F => { }, () => { TLangForm F; Forms.Application.CreateForm(out F); return F; });
		}

		static bool Open(TsiCustomLang Lang, TStringsType List, TShowFlags Flags, Action<TForm> User)
		{
			// The tests below expect this result to be true after Save and Close with a change,
			// and false after a plain close.
			return AsUser(User, () => siTransEditor.Unit.TransEditorDlg(Lang, List, 0, Flags, null));
		}

		/// <summary>The user types Text into the cell ACol, ARow of the editor's grid.</summary>
		static void Type(TsiTransEditFrm E, int ACol, int ARow, string Text)
		{
			// The cell is selected before EditorMode is turned on, so the in-place editor opens on
			// it and setting its Text changes that cell.
			E.Grid1.Col = ACol;
			E.Grid1.Row = ARow;
			E.Grid1.EditorMode = true;
			((TInplaceEdit)E.ActiveControl).Text = Text;
		}

		static string[] Row(TStringGrid G, int ARow)
		{
			// Has one entry per column, column 0 included; for example, row 0 gives the header.
			string[] R = new string[G.ColCount];
			for (int I = 0; I < R.Length; I++) R[I] = G.get_Cells(I, ARow);
			return R;
		}

		/// <summary>
		/// The GUID in "N" form keeps every call's file distinct, so runs never share a file; Ext
		/// selects the format.
		/// </summary>
		static string Temp(string Ext) => Path.Combine(Path.GetTempPath(), "transedit-" + Guid.NewGuid().ToString("N") + Ext);

		// ---- From the IDE ---------------------------------------------------------------------

		/// <summary>Runs Test with the design package loaded, on a form in design state and its designer.</summary>
		internal static void InDesigner(Action<TDesignForm, TDesigner> Test)
		{
			// Load and Unload bracket each test, and Unload sits in finally so a failed assertion
			// still unloads the package.
			DesignPackage.Load();
			try
			{
				TDesignForm Form = DesignPackage.OpenForm();
				// ModifiedCount on this TDesigner is how the tests see whether the IDE was told of
				// a change.
				Test(Form, new TDesigner(Form));
			}
			finally
			{
				DesignPackage.Unload();
			}
		}

		[Fact]
		public void DoubleClickOpensCaptionsAndOkChangesTheComponent()
		{
			InDesigner((Form, Designer) =>
			{
				TsiCustomLang L = (TsiCustomLang)Designer.GetComponent("siLang1");
				string[] Header = null, Label = null;
				string Caption = null;
				AsUser(F =>
				{
					// Once Header is set, later idle turns, including those after the save, do
					// nothing.
					if (!(F is TsiTransEditFrm E) || Header != null) return;
					Caption = E.Caption;
					Header = Row(E.Grid1, 0);
					// The row is found by its name in column 0 rather than by a fixed position.
					int R = E.Grid1.get_Cols(0).IndexOf("Label1");
					Label = Row(E.Grid1, R);
					// Column 2 is Deutsch, per the header asserted below.
					Type(E, 2, R, "Hallo!");
					E.CloseSaved1.Click();
				}, () => { Editors.GetComponentEditor(L, Designer).Edit(); return 0; });
				Assert.Equal("Translation Editor - Captions", Caption);
				Assert.Equal(new[] { "Component", "English", "Deutsch" }, Header);
				Assert.Equal(new[] { "Label1", "Hello", "Hallo" }, Label);
				Assert.Equal(1, Designer.ModifiedCount);
				Assert.Contains("Label1\u0001Hello\u0001Hallo!\u0001", L.Captions.Text);
				// The form written back, as the IDE saves it, holds the edit in siLang1's data.
				TWriter W = new TWriter();
				W.WriteRootComponent(Form);
				// Whitespace is removed so that a hex run split across lines still matches.
				string Hex = System.Text.RegularExpressions.Regex.Replace(W.Text, "\\s", "");
				// The edited row's bytes, written as hex without dashes, must appear in the
				// streamed form.
				Assert.Contains(BitConverter.ToString(Borland.Delphi.System.Unit.BytesOf("Label1\u0001Hello\u0001Hallo!\u0001")).Replace("-", ""), Hex);
			});
		}

		[Fact]
		public void CancelInTheIdeChangesNothing()
		{
			InDesigner((Form, Designer) =>
			{
				TsiCustomLang L = (TsiCustomLang)Designer.GetComponent("siLang1");
				bool Typed = false;
				string Asked = null;
				AsUser(F =>
				{
					if (F is TsiTransEditFrm E)
					{
						// Typed stops a second edit, because the editor stays active while its
						// close question is up.
						if (Typed) return;
						Type(E, 2, E.Grid1.get_Cols(0).IndexOf("Label1"), "Hallo!");
						Typed = true;
						E.miClose.Click();
					}
					else if (Message(F) != null) { Asked = Message(F); Press(F, "No"); }
				}, () => { Editors.GetComponentEditor(L, Designer).Edit(); return 0; });
				// Closing after an edit asks this question; answering No throws the edit away.
				Assert.Equal("The translations have changed. Keep the changes?", Asked);
				Assert.Equal(0, Designer.ModifiedCount);
				Assert.DoesNotContain("Hallo!", L.Captions.Text);
			});
		}

		[Fact]
		public void TheObjectInspectorOpensTheEditorOnItsListOnly()
		{
			InDesigner((Form, Designer) =>
			{
				TsiCustomLang L = (TsiCustomLang)Designer.GetComponent("siLang1");
				string Nodes = null;
				bool Tabs = true, Extended = false;
				AsUser(F =>
				{
					if (!(F is TsiTransEditFrm E) || Nodes != null) return;
					// Count and selected text are joined so that one assertion checks both, as in
					// "1:Hints".
					Nodes = E.TreeView.Items.Count + ":" + E.TreeView.Selected.Text;
					Tabs = E.tabsTranslations.Visible;
					E.miClose.Click();
				}, () => { Property(Designer, L, "Hints").Edit(); return 0; });
				Assert.Equal("1:Hints", Nodes);
				Assert.False(Tabs);

				// In this second round the ExtendedTranslations property shows the extended tree
				// in place of the ordinary one, and it has items.
				AsUser(F =>
				{
					if (!(F is TsiTransEditFrm E)) return;
					Extended = E.tvExtended.Visible && !E.TreeView.Visible && E.tvExtended.Items.Count > 0;
					E.miClose.Click();
				}, () => { Property(Designer, L, "ExtendedTranslations").Edit(); return 0; });
				Assert.True(Extended);
				Assert.Equal(0, Designer.ModifiedCount);
			});
		}

		/// <summary>
		/// Forwards to DesignPackage so the tests can name a property by its string.
		/// </summary>
		static Borland.Vcl.Design.DesignIntf.IProperty Property(TDesigner Designer, System.ComponentModel.Component C, string Name) =>
			DesignPackage.Property(Designer, C, Name);

		// ---- At run time --------------------------------------------------------------------

		static TRTForm NewRTForm(string StorageFile)
		{
			// StorageFile and Captions are set after creation, which gives every run-time test the
			// same single Label1 row.
			TRTForm F = AsUser(U => { }, () => { TRTForm R; Forms.Application.CreateForm(out R); return R; });
			F.siLangRT1.StorageFile = StorageFile;
			F.siLangRT1.Captions.Text = "Label1\u0001Hello\u0001Hallo\u0001";
			return F;
		}

		[Fact]
		public void EditAllAtRunTimeSavesTheEditToTheStorageFile()
		{
			string File = Temp(".sil");
			try
			{
				TRTForm F = NewRTForm(File);
				bool Typed = false;
				bool Result = AsUser(U =>
				{
					if (!(U is TsiTransEditFrm E) || Typed) return;
					Typed = true;
					// Row 1 is the only data row, since row 0 is the header, and column 2 is the
					// second language.
					Type(E, 2, 1, "Hallo!");
					E.CloseSaved1.Click();
				}, () => F.siLangRT1.EditAll());
				Assert.True(Result);
				Assert.Contains("Hallo!", System.IO.File.ReadAllText(File, Borland.Delphi.System.Unit.Ansi));
				// Item 0 of Captions is the Label1 row, now carrying the edit.
				Assert.Equal("Label1\u0001Hello\u0001Hallo!\u0001", F.siLangRT1.Captions[0]);
			}
			finally
			{
				System.IO.File.Delete(File);
			}
		}

		[Fact]
		public void WithEoDisableSaveTheSaveCommandIsDisabled()
		{
			TRTForm F = NewRTForm(Temp(".sil"));
			F.siLangRT1.RTEditorActionsOptions = TRTEditorOptions.eoDisableSave;
			// Null means not yet read, and it doubles as the run-once guard.
			bool? SaveEnabled = null, LoadEnabled = null, DialogShown = false;
			AsUser(U =>
			{
				if (!(U is TsiTransEditFrm E) || SaveEnabled != null) return;
				SaveEnabled = E.acGeneralSave.Enabled;
				LoadEnabled = E.acGeneralLoad.Enabled;
				E.miSave.Click();
				// A handle still at zero after the Save click means no save dialog appeared.
				DialogShown = E.sdSave.Handle != IntPtr.Zero;
				E.miClose.Click();
			}, () => F.siLangRT1.EditAll());
			Assert.False(SaveEnabled);
			Assert.True(LoadEnabled);
			Assert.False(DialogShown);
		}

		// ---- In the editor ------------------------------------------------------------------

		[Fact]
		public void SaveAndLoadATextFileAskingForTheDelimiter()
		{
			TLangForm Form = NewForm();
			string File = Temp(".sil");
			try
			{
				// Steps: save (0), pick the file as type 1 (1), answer the delimiter prompt with
				// "#" (2), edit a cell and load (3), pick the file (4), confirm with Yes (5), read
				// row 1 (6), then answer No on close (7). Each step advances only when its own
				// form is active.
				int Step = 0;
				string Prompt = null;
				string[] Loaded = null;
				Open(Form.siLang1, TStringsType.stStrings, TShowFlags.sfSelected | TShowFlags.sfRunTime, F =>
				{
					TsiTransEditFrm E = F as TsiTransEditFrm;
					if (Step == 0 && E != null) { Step = 1; E.miSave.Click(); }
					else if (Step == 1 && E != null && Pick(E.sdSave, File, 1)) Step = 2;
					else if (Step == 2 && E == null) { Prompt = F.Caption; if (Answer(F, "#")) Step = 3; }
					else if (Step == 3 && E != null) { Type(E, 1, 1, "Changed"); Step = 4; E.miLoad.Click(); }
					else if (Step == 4 && E != null && Pick(E.odLoad, File, 1)) Step = 5;
					else if (Step == 5 && E == null && Message(F) != null) { Press(F, "Yes"); Step = 6; }
					else if (Step == 6 && E != null) { Loaded = Row(E.Grid1, 1); Step = 7; E.miClose.Click(); }
					else if (Step == 7 && Message(F) != null) Press(F, "No");
				});
				Assert.Equal("Save translations", Prompt);
				string Text = System.IO.File.ReadAllText(File, Borland.Delphi.System.Unit.Ansi);
				Assert.Contains("DELIMITER=#", Text);
				// Each text line is form class, dot, ID, "=", and then every language followed by
				// the chosen delimiter.
				Assert.Contains("TLangForm.IDS_0=Yes#Ja#Oui#", Text);
				// The row shows "Yes" rather than "Changed", so loading replaced the typed edit.
				Assert.Equal(new[] { "IDS_0", "Yes", "Ja", "Oui" }, Loaded);
			}
			finally
			{
				System.IO.File.Delete(File);
			}
		}

		[Fact]
		public void SaveAndLoadASibFile()
		{
			TLangForm Form = NewForm();
			string File = Temp(".sib");
			try
			{
				// These steps are the same as in the text test, but with filter index 2, no
				// delimiter prompt, and Save and Close at the end, so the result is true.
				int Step = 0;
				string[] Loaded = null;
				bool Result = Open(Form.siLang1, TStringsType.stCaptions, TShowFlags.sfFull | TShowFlags.sfRunTime, F =>
				{
					TsiTransEditFrm E = F as TsiTransEditFrm;
					if (Step == 0 && E != null) { Step = 1; E.miSave.Click(); }
					else if (Step == 1 && E != null && Pick(E.sdSave, File, 2)) Step = 2;
					else if (Step == 2 && E != null) { Type(E, 2, 2, "Anders"); Step = 3; E.miLoad.Click(); }
					else if (Step == 3 && E != null && Pick(E.odLoad, File, 2)) Step = 4;
					else if (Step == 4 && E == null && Message(F) != null) { Press(F, "Yes"); Step = 5; }
					else if (Step == 5 && E != null) { Loaded = Row(E.Grid1, 2); Step = 6; E.CloseSaved1.Click(); }
				});
				Assert.True(Result);
				// "Anders", typed into row 2, was overwritten by the load, which brought back
				// "Hallo".
				Assert.Equal(new[] { "Label1", "Hello", "Hallo", "Bonjour" }, Loaded);
				Assert.True(new FileInfo(File).Length > 0);
				// After Save and Close the component holds the loaded text, which is Captions item
				// 1 here.
				Assert.Equal("Label1\u0001Hello\u0001Hallo\u0001Bonjour\u0001", Form.siLang1.Captions[1]);
			}
			finally
			{
				System.IO.File.Delete(File);
			}
		}

		[Fact]
		public void AddRowAndDeleteRowOnTheStringsList()
		{
			TLangForm Form = NewForm();
			// Step 0 adds row 3 and fills it, then selects row 1 (IDS_0) and deletes it; step 1
			// confirms the deletion, and step 2 saves.
			int Step = 0;
			bool Result = Open(Form.siLang1, TStringsType.stStrings, TShowFlags.sfSelected | TShowFlags.sfRunTime, F =>
			{
				TsiTransEditFrm E = F as TsiTransEditFrm;
				if (Step == 0 && E != null)
				{
					E.miAddRow.Click();
					Type(E, 0, 3, "IDS_2");
					Type(E, 1, 3, "New");
					E.Grid1.Row = 1;
					Step = 1;
					E.miDelRow.Click();
				}
				else if (Step == 1 && Message(F) == "Delete \"IDS_0\"?") { Press(F, "Yes"); Step = 2; }
				else if (Step == 2 && E != null) { Step = 3; E.CloseSaved1.Click(); }
			});
			Assert.True(Result);
			// IDS_0 is gone and IDS_2 appears with empty texts for the other languages, with rows
			// separated by \r\n.
			Assert.Equal("IDS_1\u0001Only English\u0001\u0001\u0001\r\nIDS_2\u0001New\u0001\u0001\u0001\r\n", Form.siLang1.Strings.Text);
		}

		// ---- The rules the jobs rest on ------------------------------------------------------

		[Fact]
		public void TheEditorWorksOnACopyThatCancelLeavesAndOkCopiesBack()
		{
			TLangForm Form = NewForm();
			string Before = Form.siLang1.Captions.Text;
			bool SourceUntouched = false, Typed = false;
			bool Result = Open(Form.siLang1, TStringsType.stCaptions, TShowFlags.sfFull | TShowFlags.sfRunTime, F =>
			{
				if (F is TsiTransEditFrm E && !Typed)
				{
					Typed = true;
					Type(E, 1, 1, "Changed");
					// The grid goes to the working copy when the user switches lists.
					E.TreeView.Selected = E.TreeView.Items[0];
					// FComp is the editor's working copy: it is a different object, it holds the
					// change, and the source keeps its earlier text.
					SourceUntouched = E.FComp != Form.siLang1 && E.FComp.Captions.Text.Contains("Changed") && Form.siLang1.Captions.Text == Before;
					E.miClose.Click();
				}
				else if (Message(F) != null) Press(F, "No");
			});
			// Closing and answering No gives false.
			Assert.False(Result);
			Assert.True(SourceUntouched);
			Assert.Equal(Before, Form.siLang1.Captions.Text);

			// Without a change, Save and Close is a plain close.
			Assert.False(Open(Form.siLang1, TStringsType.stCaptions, TShowFlags.sfFull | TShowFlags.sfRunTime, F => (F as TsiTransEditFrm)?.CloseSaved1.Click()));
		}

		[Fact]
		public void SfFullListsEveryListUnderTheComponentAndSfSelectedOnlyOne()
		{
			TLangForm Form = NewForm();
			string Full = null, Selected = null, Extended = null;
			Open(Form.siLang1, TStringsType.stHints, TShowFlags.sfFull | TShowFlags.sfRunTime, F =>
			{
				if (!(F is TsiTransEditFrm E)) return;
				// Joins the root node's text, its child count, the selected node and whether the
				// tabs are visible.
				Full = E.TreeView.Items[0].Text + "/" + E.TreeView.Items[0].Count + "/" + E.TreeView.Selected.Text + "/" + E.tabsTranslations.Visible;
				E.miClose.Click();
			});
			Open(Form.siLang1, TStringsType.stFonts, TShowFlags.sfSelected | TShowFlags.sfRunTime, F =>
			{
				if (!(F is TsiTransEditFrm E)) return;
				Selected = E.TreeView.Items.Count + "/" + E.TreeView.Selected.Text + "/" + E.tabsTranslations.Visible + "/" + E.Grid1.get_Cells(1, 1);
				E.miClose.Click();
			});
			Open(Form.siLang1, TStringsType.stCaptions, TShowFlags.sfSelected | TShowFlags.sfExtended | TShowFlags.sfRunTime, F =>
			{
				if (!(F is TsiTransEditFrm E)) return;
				Extended = E.tvExtended.Visible + "/" + E.TreeView.Visible + "/" + E.Grid1.Visible + "/" + E.pnlBackground.Caption;
				E.miClose.Click();
			});
			// With sfFull, 11 lists sit under the component node; with sfSelected, one node is
			// shown.
			Assert.Equal("LangForm.siLang1/11/Hints/True", Full);
			Assert.Equal("1/Fonts/False/Tahoma", Selected);
			// With sfExtended and nothing extended, a panel message replaces the grid.
			Assert.Equal("True/False/False/There are no ExtendedTranslations to translate.", Extended);
		}

		[Fact]
		public void TheFilterHidesRowsAndShowsThemAgainInPlace()
		{
			TLangForm Form = NewForm();
			string Untranslated = null, Partially = null, All = null, Status = null;
			Open(Form.siLang1, TStringsType.stCaptions, TShowFlags.sfFull | TShowFlags.sfRunTime, F =>
			{
				// All is set last, so the guard stops the user after one full pass.
				if (!(F is TsiTransEditFrm E) || All != null) return;
				E.miUntranslated.Click();
				Untranslated = string.Join(",", Col0(E.Grid1));
				E.miPartially.Click();
				Partially = string.Join(",", Col0(E.Grid1));
				Status = E.StatusBar.Panels.get_Items(1).Text;
				E.miAllEntries.Click();
				All = string.Join(",", Col0(E.Grid1));
				E.miClose.Click();
			});
			Assert.Equal("", Untranslated);
			Assert.Equal("Button1", Partially);
			// Of 3 rows, the partial filter shows 1 and hides 2.
			Assert.Equal("1 items shown, 2 hidden", Status);
			Assert.Equal("TLangForm,Label1,Button1", All);
		}

		static string[] Col0(TStringGrid G)
		{
			// RowCount - 1 skips header row 0; a grid with only its header gives an empty array,
			// which Join turns into "" as Untranslated expects.
			string[] R = new string[G.RowCount - 1];
			for (int I = 1; I < G.RowCount; I++) R[I - 1] = G.get_Cells(0, I);
			return R;
		}

		[Fact]
		public void TheFlagsAndTheListDecideWhichCommandsAreEnabled()
		{
			TLangForm Form = NewForm();
			string Captions = null, Strings = null;
			Open(Form.siLang1, TStringsType.stCaptions, TShowFlags.sfFull | TShowFlags.sfRunTime | TShowFlags.sfDisableLoad, F =>
			{
				if (!(F is TsiTransEditFrm E) || Strings != null) return;
				Captions = string.Join(",", E.acGeneralLoad.Enabled, E.acGeneralSave.Enabled, E.acAddRow.Enabled, E.acRemoveRow.Enabled);
				// The seventh child of the component node is the Strings list, as the caption
				// asserted below shows; there, adding and removing rows are enabled.
				E.TreeView.Selected = E.TreeView.Items[0][6];
				Strings = string.Join(",", E.acAddRow.Enabled, E.acRemoveRow.Enabled, E.acAddRow.Caption, E.Caption);
				E.miClose.Click();
			});
			// sfDisableLoad turns off Load, and the Captions list allows neither adding nor
			// removing rows.
			Assert.Equal("False,True,False,False", Captions);
			Assert.Equal("True,True,Add row,Translation Editor - Strings", Strings);
		}
	}
}
