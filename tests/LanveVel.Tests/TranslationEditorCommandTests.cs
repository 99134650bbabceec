/*
 * Drives the translation editor the way a user would. Each test opens it through Open, which calls
 * TransEditorDlg inside TranslationEditorTests.AsUser. One callback acts on the editor once, and
 * another answers every dialog and message box that appears in the meantime. The callbacks record
 * grid contents, captions and messages in local variables, and the asserts check them only after
 * the dialog has returned, together with what the editor wrote back into the form's siLang1.
 * Because the editor stores settings and history under SettingsKey in the current user's registry,
 * each test instance snapshots that key when it is built and puts it back in Dispose.
 */
using System;
using System.Collections.Generic;
using Borland.Vcl.Classes;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Forms;
using Borland.Vcl.Grids;
using Borland.Vcl.StdCtrls;
using Microsoft.Win32;
using raltaLia;
using siTransEditor;
using Xunit;
using Borland.Vcl.Design.DesignIntf;
using Clipbrd = Borland.Vcl.Clipbrd.Unit;
using Editors = Borland.Vcl.Design.DesignEditors.Unit;
using Forms = Borland.Vcl.Forms.Unit;
using WinApi = Borland.Vcl.Windows.Unit;

namespace LanveVel.Tests
{
	/// <summary>The translation editor's commands, run by the user through the editor's menus, keys and popups.</summary>
	public class TranslationEditorCommandTests : IDisposable
	{
		/// <summary>The editor keeps its settings and history in the registry: each test puts them back.</summary>
		readonly SavedKey Settings = SaveKey(SettingsKey);

		/// <summary>
		/// Deletes the whole tree first so that values a test added do not survive, then rewrites
		/// the snapshot. If the key did not exist before the test, Settings is null, nothing is
		/// restored and the key stays deleted. The false argument makes the delete silent when the
		/// key is already missing.
		/// </summary>
		public void Dispose()
		{
			Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
			RestoreKey(SettingsKey, Settings);
		}

		/// <summary>
		/// These forward to the helpers of TranslationEditorTests, so both test classes act on
		/// forms in the same way.
		/// </summary>
		static R AsUser<R>(Action<TForm> User, Func<R> Run) => TranslationEditorTests.AsUser(User, Run);

		static string Message(TForm F) => TranslationEditorTests.Message(F);

		static void Press(TForm F, string Button) => TranslationEditorTests.Press(F, Button);

		/// <summary>
		/// Scans F's owned components in order and returns the first of type T that Fits accepts,
		/// or any T when Fits is null; it returns null when none matches.
		/// </summary>
		static T Find<T>(TForm F, Func<T, bool> Fits = null) where T : class
		{
			for (int I = 0; I < TComponentHelper.get_ComponentCount(F); I++)
				if (TComponentHelper.get_Components(F, I) is T C && (Fits == null || Fits(C))) return C;
			return null;
		}

		/// <summary>The user answers the editor's prompt (its InputQuery) with Text and OK.</summary>
		static bool Answer(TForm F, string Text)
		{
			TEdit Edit = Find<TEdit>(F);
			TButton OK = Find<TButton>(F, B => B.ModalResult == 1);
			// Returning false on a form without an edit box or an OK button (ModalResult 1) lets
			// callers pass any form that comes up.
			if (Edit == null || OK == null) return false;
			Edit.Text = Text;
			OK.Click();
			return true;
		}

		/// <summary>
		/// The TLangForm supplies siLang1 and the texts the asserts expect, such as Label1 with
		/// Hello, Hallo and Bonjour.
		/// </summary>
		static TLangForm NewForm() => AsUser(F => { }, () => { TLangForm F; Forms.Application.CreateForm(out F); return F; });

		/// <summary>
		/// Opens the editor at run time on Lang: the user acts on it with OnEditor once; OnOther
		/// answers whatever comes up meanwhile (the editor again while its dialogs are shown).
		/// </summary>
		static bool Open(TsiCustomLang Lang, TStringsType List, TShowFlags Flags, Action<TsiTransEditFrm> OnEditor, Action<TForm> OnOther = null)
		{
			// Done makes OnEditor run only the first time the editor form comes up; every later
			// form, including the editor again, goes to OnOther. sfRunTime is always added to
			// Flags, and the result is TransEditorDlg's own.
			bool Done = false;
			return AsUser(F =>
			{
				if (F is TsiTransEditFrm E && !Done) { Done = true; OnEditor(E); }
				else OnOther?.Invoke(F);
			}, () => siTransEditor.Unit.TransEditorDlg(Lang, List, 0, Flags | TShowFlags.sfRunTime, null));
		}

		/// <summary>
		/// Selecting the cell before turning on EditorMode opens the in-place editor on that cell,
		/// and setting its Text stands in for typing. Several tests then set EditorMode to false
		/// before the next command.
		/// </summary>
		static void Type(TsiTransEditFrm E, int ACol, int ARow, string Text)
		{
			E.Grid1.Col = ACol;
			E.Grid1.Row = ARow;
			E.Grid1.EditorMode = true;
			((TInplaceEdit)E.ActiveControl).Text = Text;
		}

		/// <summary>The grid's data rows, cells split by "|", rows by ";".</summary>
		static string Rows(TStringGrid G)
		{
			// Row 0 is the header and is skipped. Two rows of three columns with one blank cell
			// give "Label1|Hello|Hallo;Button1|OK|".
			var R = new List<string>();
			for (int Row = 1; Row < G.RowCount; Row++)
			{
				var C = new List<string>();
				for (int Col = 0; Col < G.ColCount; Col++) C.Add(G.get_Cells(Col, Row));
				R.Add(string.Join("|", C));
			}
			return string.Join(";", R);
		}

		/// <summary>
		/// Both corners are included: Block(1, 1, 2, 2) covers two columns of two rows, and copying
		/// it gives "Form\tFormular\r\nHello\tHallo\r\n".
		/// </summary>
		static TGridRect Block(int Left, int Top, int Right, int Bottom) => new TGridRect { Left = Left, Top = Top, Right = Right, Bottom = Bottom };

		/// <summary>The user right-clicks cell ACol, ARow: the grid's popup menu opens there.</summary>
		static void RightClick(TsiTransEditFrm E, int ACol, int ARow)
		{
			// CellRect is in the grid's client coordinates, so the point 2 pixels in from the
			// cell's top-left corner is converted to screen coordinates. The system cursor is
			// moved there before popGrid opens at the same point.
			Borland.Vcl.Types.TRect R = E.Grid1.CellRect(ACol, ARow);
			Borland.Vcl.Types.TPoint P = E.Grid1.ClientToScreen(new Borland.Vcl.Types.TPoint { X = R.Left + 2, Y = R.Top + 2 });
			WinApi.SetCursorPos(P.X, P.Y);
			E.popGrid.Popup(P.X, P.Y);
		}

		/// <summary>
		/// Returns the first node with the given text whose parent has the text Parent, or null if
		/// there is none. A root node has no parent, so Parent?.Text is null for it.
		/// </summary>
		static TTreeNode Node(TTreeView T, string Parent, string Name)
		{
			for (int I = 0; I < T.Items.Count; I++)
				if (T.Items[I].Text == Name && T.Items[I].Parent?.Text == Parent) return T.Items[I];
			return null;
		}

		// ---- The registry the editor keeps its settings in ------------------------------------

		const string SettingsKey = "Software\\LanveVel\\TsiLang";

		/// <summary>
		/// A snapshot of one registry key. Values keep their RegistryValueKind so they are written
		/// back with the same type, and each subkey holds its own snapshot.
		/// </summary>
		class SavedKey
		{
			public readonly Dictionary<string, Tuple<object, RegistryValueKind>> Values = new Dictionary<string, Tuple<object, RegistryValueKind>>();
			public readonly Dictionary<string, SavedKey> Keys = new Dictionary<string, SavedKey>();
		}

		/// <summary>
		/// Returns null when the key does not exist. Otherwise it copies every value and recurses
		/// into every subkey by its full path.
		/// </summary>
		static SavedKey SaveKey(string Key)
		{
			using (RegistryKey K = Registry.CurrentUser.OpenSubKey(Key))
			{
				if (K == null) return null;
				var S = new SavedKey();
				foreach (string N in K.GetValueNames()) S.Values[N] = Tuple.Create(K.GetValue(N), K.GetValueKind(N));
				foreach (string N in K.GetSubKeyNames()) S.Keys[N] = SaveKey(Key + "\\" + N);
				return S;
			}
		}

		/// <summary>
		/// A null snapshot means the key was absent, so nothing is created. CreateSubKey opens or
		/// creates the key, its values are written and the key is closed, and then each child is
		/// restored beneath it.
		/// </summary>
		static void RestoreKey(string Key, SavedKey S)
		{
			if (S == null) return;
			using (RegistryKey K = Registry.CurrentUser.CreateSubKey(Key))
				foreach (var V in S.Values) K.SetValue(V.Key, V.Value.Item1, V.Value.Item2);
			foreach (var C in S.Keys) RestoreKey(Key + "\\" + C.Key, C.Value);
		}

		// ---- Edit ---------------------------------------------------------------------------

		[Fact]
		public void CutCopyPasteAndDeleteMoveCellBlocksThroughTheClipboardAndUndoTakesBackTyping()
		{
			TLangForm Form = NewForm();
			string Copied = null, Cut = null, Pasted = null, Deleted = null, Typed = null, Undone = null, TabPasted = null;
			bool UndoOffered = false;
			bool Result = Open(Form.siLang1, TStringsType.stCaptions, TShowFlags.sfFull, E =>
			{
				// Columns 1 and 2 of the first two data rows hold English and Deutsch for
				// TLangForm and Label1.
				E.Grid1.Selection = Block(1, 1, 2, 2);
				E.miCopy.Click();
				Copied = Clipbrd.Clipboard().AsText;
				// The copied block is still selected, so Cut empties those four cells and leaves
				// the Français column alone.
				E.pmiCut.Click();
				Cut = Rows(E.Grid1);
				// Shift+Insert pastes the block back over the same cells.
				E.Grid1.Selection = Block(1, 1, 2, 2);
				E.Grid1.KeyPress(45, TShiftState.ssShift);
				Pasted = Rows(E.Grid1);
				E.Grid1.Col = 2;
				E.Grid1.Row = 3;
				// Key 46 without Shift acts as Delete and clears only the current cell (2, 3),
				// Klicken, as Deleted shows.
				E.Grid1.KeyPress(46, 0);
				Deleted = Rows(E.Grid1);
				// A right-click outside a cell editor leaves Edit > Undo to the editor that follows.
				RightClick(E, 1, 2);
				Type(E, 1, 2, "Hi");
				Typed = E.Grid1.get_Cells(1, 2);
				// Undo has to be enabled both in the main menu and in the popup that opens while
				// the cell editor is active.
				UndoOffered = E.miUndo.Enabled;
				RightClick(E, 1, 2);
				UndoOffered &= E.pmiUndo.Enabled;
				E.miUndo.Click();
				Undone = E.Grid1.get_Cells(1, 2);
				// A tab inside a cell comes back as a tab.
				Type(E, 3, 1, "x\ty");
				// Leaving editor mode stores "x\ty" in the cell before the copy, and the paste
				// must bring it back with the tab kept inside the cell.
				E.Grid1.EditorMode = false;
				E.Grid1.Selection = Block(2, 1, 3, 1);
				E.miCopy.Click();
				E.Grid1.Selection = Block(2, 2, 3, 2);
				E.Grid1.KeyPress(45, TShiftState.ssShift);
				TabPasted = E.Grid1.get_Cells(3, 2);
				// CloseSaved1 keeps the changes, so Captions[2] below has lost Klicken through the
				// Delete key.
				E.CloseSaved1.Click();
			});
			Assert.Equal("Form\tFormular\r\nHello\tHallo\r\n", Copied);
			Assert.Equal("TLangForm|||Fenêtre;Label1|||Bonjour;Button1|Click|Klicken|", Cut);
			Assert.Equal("TLangForm|Form|Formular|Fenêtre;Label1|Hello|Hallo|Bonjour;Button1|Click|Klicken|", Pasted);
			Assert.Equal("TLangForm|Form|Formular|Fenêtre;Label1|Hello|Hallo|Bonjour;Button1|Click||", Deleted);
			Assert.Equal("Hi", Typed);
			Assert.True(UndoOffered);
			Assert.Equal("Hello", Undone);
			Assert.Equal("x\ty", TabPasted);
			Assert.True(Result);
			Assert.Equal("Button1\u0001Click\u0001\u0001\u0001", Form.siLang1.Captions[2]);
		}

		[Fact]
		public void FindAndFindNextWalkTheMatchingCellsAndSayWhenThereIsNoneLeft()
		{
			TLangForm Form = NewForm();
			var Found = new List<string>();
			string NotFound = null;
			Open(Form.siLang1, TStringsType.stCaptions, TShowFlags.sfFull, E =>
			{
				E.Grid1.Col = 1;
				E.Grid1.Row = 1;
				E.miFind.Click();
				E.miClose.Click();
			}, F =>
			{
				// The find dialog is modeless: the user presses Find Next while the editor shows it.
				if (F is TsiTransEditFrm E && E.fdOnGrid.Handle != IntPtr.Zero)
				{
					// Without match case, "O" finds Formular, Hello and Hallo in turn, starting
					// from cell (1, 1).
					E.fdOnGrid.FindText = "O";
					for (int I = 0; I < 3; I++)
					{
						E.fdOnGrid.Find();
						Found.Add(E.Grid1.get_Cells(E.Grid1.Col, E.Grid1.Row));
					}
					// With match case no cell contains a capital O, so the editor reports that
					// nothing was found. EndDialog with 2, the cancel result, then closes the
					// modeless find dialog.
					E.fdOnGrid.Options = E.fdOnGrid.Options | Borland.Vcl.Dialogs.TFindOptions.frMatchCase;
					E.fdOnGrid.Find();
					WinApi.EndDialog(E.fdOnGrid.Handle, 2);
				}
				else if (Message(F) != null) { NotFound = Message(F); Press(F, "OK"); }
			});
			Assert.Equal(new[] { "Formular", "Hello", "Hallo" }, Found);
			Assert.Equal("Search string 'O' not found.", NotFound);
		}

		// ---- View ---------------------------------------------------------------------------

		[Fact]
		public void NotCompletedShowsTheRowsWithAnEmptyLanguageAndAddedRowsStayInTheFilter()
		{
			TLangForm Form = NewForm();
			string Filtered = null, Status = null, Added = null, All = null;
			bool Checked = false;
			bool Result = Open(Form.siLang1, TStringsType.stStrings, TShowFlags.sfSelected, E =>
			{
				// Clearing the Français cell of IDS_0 (Oui) makes that row incomplete, so both
				// data rows pass the Not Completed filter.
				Type(E, 3, 1, "");
				E.Grid1.EditorMode = false;
				E.Allnotcompleted1.Click();
				Filtered = Rows(E.Grid1);
				Status = E.StatusBar.Panels.get_Items(1).Text;
				Checked = E.Allnotcompleted1.Checked;
				// A row added while the filter is on stays visible even though it is empty, and it
				// is saved with empty columns.
				E.miAddRow.Click();
				Type(E, 0, E.Grid1.RowCount - 1, "IDS_2");
				E.Grid1.EditorMode = false;
				Added = Rows(E.Grid1);
				E.miAllEntries.Click();
				All = Rows(E.Grid1);
				E.CloseSaved1.Click();
			});
			Assert.Equal("IDS_0|Yes|Ja|;IDS_1|Only English||", Filtered);
			Assert.Equal("2 items", Status);
			Assert.True(Checked);
			Assert.Equal("IDS_0|Yes|Ja|;IDS_1|Only English||;IDS_2|||", Added);
			Assert.Equal("IDS_0|Yes|Ja|;IDS_1|Only English||;IDS_2|||", All);
			Assert.True(Result);
			Assert.Equal("IDS_0\u0001Yes\u0001Ja\u0001\u0001\r\nIDS_1\u0001Only English\u0001\u0001\u0001\r\nIDS_2\u0001\u0001\u0001\u0001\r\n", Form.siLang1.Strings.Text);
		}

		[Fact]
		public void SortByTheNumberAfterThePrefixThenByALanguageAndTheSameColumnAgainTurnsTheOrder()
		{
			TLangForm Form = NewForm();
			// The IDs are chosen so that text order and number order differ: IDS_10 against IDS_2,
			// and MSG_20 against MSG_3.
			Form.siLang1.Strings.Text = "IDS_10\u0001Ten\u0001\u0001\u0001\r\nIDS_2\u0001Two\u0001\u0001\u0001\r\nIDS_1\u0001One\u0001\u0001\u0001\r\nMSG_3\u0001Three\u0001\u0001\u0001\r\nMSG_20\u0001Twenty\u0001\u0001\u0001\r\n";
			string Items = null, ById = null, Down = null, ByEnglish = null, Prefix = null, ByMsg = null;
			Open(Form.siLang1, TStringsType.stStrings, TShowFlags.sfSelected, E =>
			{
				var Captions = new List<string>();
				for (int I = 0; I < E.miViewSort.Count; I++) Captions.Add(E.miViewSort.get_Items(I).Caption);
				Items = string.Join(",", Captions);
				// By number after IDS_ gives IDS_1, IDS_2, IDS_10, and the MSG IDs follow in text
				// order (MSG_20 before MSG_3). Clicking the same item again reverses the whole
				// list.
				E.miViewSort.get_Items(0).Click();
				ById = Col0(E.Grid1);
				E.miViewSort.get_Items(0).Click();
				Down = Col0(E.Grid1);
				// By English sorts on column 1: One, Ten, Three, Twenty, Two.
				E.miViewSort.get_Items(1).Click();
				ByEnglish = Col0(E.Grid1);
				// The last item asks for another prefix.
				E.miViewSort.get_Items(E.miViewSort.Count - 1).Click();
				Prefix = E.miViewSort.get_Items(E.miViewSort.Count - 1).Caption;
				E.miViewSort.get_Items(0).Click();
				ByMsg = Col0(E.Grid1);
				E.miClose.Click();
			}, F => Answer(F, "MSG_"));
			// There is one item per grid column, then a separator "-" and the prefix item.
			Assert.Equal("By String ID,By English,By Deutsch,By Français,-,By number after IDS_", Items);
			Assert.Equal("IDS_1,IDS_2,IDS_10,MSG_20,MSG_3", ById);
			Assert.Equal("MSG_3,MSG_20,IDS_10,IDS_2,IDS_1", Down);
			Assert.Equal("IDS_1,IDS_10,MSG_3,MSG_20,IDS_2", ByEnglish);
			Assert.Equal("By number after MSG_", Prefix);
			Assert.Equal("IDS_1,IDS_10,IDS_2,MSG_3,MSG_20", ByMsg);
		}

		/// <summary>
		/// Joins the first-column cells of the data rows with commas, skipping header row 0.
		/// </summary>
		static string Col0(TStringGrid G)
		{
			var R = new List<string>();
			for (int Row = 1; Row < G.RowCount; Row++) R.Add(G.get_Cells(0, Row));
			return string.Join(",", R);
		}

		// ---- Exclusions (in the IDE) -----------------------------------------------------------

		static void InDesigner(Action<TDesignForm, TDesigner> Test) => TranslationEditorTests.InDesigner(Test);

		[Fact]
		public void ExcludingARowAddsToTheComponentsExclusionListsAndBlankRowsGoAsSmartExcludes()
		{
			InDesigner((Form, Designer) =>
			{
				TsiCustomLang L = (TsiCustomLang)Designer.GetComponent("siLang1");
				// Each time the exclusion dialog appears, the radio item at index Choice is
				// picked. From the Choices assert, 0 excludes only this property, 1 the whole
				// component and 2 this property on every component.
				int Choice = 0;
				var Choices = new List<string>();
				string Captions = null, Hints = null, AfterProperty = null, AfterComponent = null, AfterBlanks = null, AfterAll = null, Blanks = null;
				AsUser(F =>
				{
					if (F is TExclActionForm X)
					{
						var Group = Find<Borland.Vcl.ExtCtrls.TRadioGroup>(X);
						Choices.Add(Group.Items.CommaText);
						Group.ItemIndex = Choice;
						Find<TButton>(X, B => B.ModalResult == 1).Click();
					}
					else if (Message(F) != null) { Blanks = Message(F); Press(F, "Yes"); }
					else if (F is TsiTransEditFrm E && Captions == null)
					{
						Captions = Rows(E.Grid1);
						RightClick(E, 1, 1);
						E.pmiExclude.Click();
						AfterProperty = Rows(E.Grid1);
						// Items[0][1] is the Hints node, as the Hints rows show; Items[0][0] is
						// the Captions node.
						E.TreeView.Selected = E.TreeView.Items[0][1];
						Hints = Rows(E.Grid1);
						Choice = 1;
						RightClick(E, 1, E.Grid1.get_Cols(0).IndexOf("Label1"));
						E.pmiExclude.Click();
						AfterComponent = Rows(E.Grid1);
						// Exclude Blanks asks first, and after Yes every Hints row is gone and the
						// grid is hidden.
						E.miExcludeBlanks.Click();
						AfterBlanks = E.Grid1.Visible + " " + E.pnlBackground.Caption;
						E.TreeView.Selected = E.TreeView.Items[0][0];
						Choice = 2;
						RightClick(E, 1, 1);
						E.pmiExclude.Click();
						AfterAll = E.Grid1.Visible + " " + E.pnlBackground.Caption;
						E.CloseSaved1.Click();
					}
				}, () => { Editors.GetComponentEditor(L, Designer).Edit(); return 0; });
				// Update Translations ran first: the form's own texts are the rows.
				Assert.Equal("Label1|Hello|Hallo;Button1|OK|", Captions);
				Assert.Equal("\"Exclude only Caption of Label1\",\"Exclude the whole component Label1\",\"Exclude Caption of every component\"", Choices[0]);
				Assert.Equal("Button1|OK|", AfterProperty);
				Assert.Equal("TDesignForm||;Label1||;Button1||", Hints);
				Assert.Equal("TDesignForm||;Button1||", AfterComponent);
				Assert.Equal("Exclude every row that has no translation?", Blanks);
				Assert.Equal("False There are no Hints to translate.", AfterBlanks);
				Assert.Equal("False There are no Captions to translate.", AfterAll);
				// All of these exclusions mark the designer modified only once.
				Assert.Equal(1, Designer.ModifiedCount);
				Assert.Equal("Label1", L.DoNotTranslate.CommaText);
				Assert.Equal("Caption", L.ExcludedProperties[L.ExcludedProperties.Count - 1]);
				// Label1.Caption comes from the property-only exclusion, and the two Hint entries
				// come from the blank rows.
				Assert.Equal("Label1.Caption,Button1.Hint,TDesignForm.Hint", L.SmartExcludeProps.CommaText);
				Assert.Equal("", L.Captions.Text);
			});
		}

		// ---- Tools --------------------------------------------------------------------------

		[Fact]
		public void CheckFormatStringsReportsEachMismatchAndHighlightDuplicatesIsASetting()
		{
			TLangForm Form = NewForm();
			// IDS_0 matches in every language. Deutsch of IDS_1 uses %d where English has %s, and
			// Français of IDS_2 swaps %s and %d, so argument order counts.
			Form.siLang1.Strings.Text = "IDS_0\u0001%d files\u0001%d Dateien\u0001%d fichiers\u0001\r\nIDS_1\u0001Open %s\u0001%d öffnen\u0001Ouvrir %s\u0001\r\nIDS_2\u0001%s of %d\u0001%s von %d\u0001%d sur %s\u0001\r\n";
			var Messages = new List<string>();
			// Answer is the button pressed for each mismatch. With Ignore both mismatches are
			// reported and then the summary; with Abort the check stops at IDS_1 and selects its
			// row, data row 2.
			string Answer = "Ignore";
			int AbortedAt = 0;
			bool Highlight = false, Offered = false;
			object Stored = null;
			{
				Open(Form.siLang1, TStringsType.stStrings, TShowFlags.sfSelected, E =>
				{
					E.miCheckFmtStr.Click();
					Answer = "Abort";
					E.Grid1.Row = 1;
					E.miCheckFmtStr.Click();
					AbortedAt = E.Grid1.Row;
					Offered = E.Highlightduplicates1.Visible;
					bool Before = E.HighlightDuplicates;
					E.Highlightduplicates1.Click();
					Highlight = E.HighlightDuplicates != Before && E.Highlightduplicates1.Checked == E.HighlightDuplicates;
					// The stored setting counts as on unless it is "0", so a missing value counts
					// as on. Stored becomes true when that agrees with HighlightDuplicates.
					using (RegistryKey K = Registry.CurrentUser.OpenSubKey(SettingsKey + "\\EditorForm")) Stored = K.GetValue("HighlightDuplicates");
					Stored = (Stored?.ToString() != "0") == E.HighlightDuplicates;
					E.miClose.Click();
				}, F =>
				{
					if (Message(F) == null) return;
					Messages.Add(Message(F));
					// The summary message has an OK button; the per-string prompts get Answer
					// instead.
					Press(F, TComponentHelper.FindComponent(F, "OK") != null ? "OK" : Answer);
				});
			}
			Assert.Equal(new[]
			{
				"The format string IDS_1 does not match in every language:\r\n\r\n\"Open %s\"\r\n\r\nAbort shows it, Ignore goes on.",
				"The format string IDS_2 does not match in every language:\r\n\r\n\"%s of %d\"\r\n\r\nAbort shows it, Ignore goes on.",
				"Some format strings do not match.",
				"The format string IDS_1 does not match in every language:\r\n\r\n\"Open %s\"\r\n\r\nAbort shows it, Ignore goes on.",
			}, Messages);
			Assert.Equal(2, AbortedAt);
			Assert.True(Offered);
			Assert.True(Highlight);
			Assert.Equal(true, Stored);
		}

		[Fact]
		public void TheMultiLineEditorTheFontComboWithPropagateAndTheWidthsTooltipWhileTyping()
		{
			TLangForm Form = NewForm();
			// Adds a font row for Button1 so the Fonts list has two rows.
			Form.siLang1.Fonts.Add("Button1\u0001Arial\u0001Arial\u0001Arial\u0001");
			string Combo = null, Propagated = null, Question = null, Memo = null, Tooltip = null, MemoTooltip = null;
			bool TooltipHidden = false;
			bool Result = Open(Form.siLang1, TStringsType.stFonts, TShowFlags.sfFull, E =>
			{
				E.Grid1.Col = 2;
				E.Grid1.Row = 1;
				// pCombos is the font combo shown on the selected font cell (2, 1), listing the
				// font names in Combo.
				TComboBox C = siTransEditor.Unit.pCombos;
				Combo = C.Visible + " " + C.Items.CommaText;
				C.SelectItem(C.Items.IndexOf("Courier New"));
				E.popInplace.Popup(0, 0);
				// Propagate asks first, then copies row 1's font in that column to every row, so
				// both rows get Courier New in column 2.
				E.Propagate1.Click();
				Propagated = Rows(E.Grid1);
				// Items[0][6] is the node whose rows are IDS_0 and IDS_1, as Memo and the Strings
				// asserts show.
				E.TreeView.Selected = E.TreeView.Items[0][6];
				E.Grid1.Col = 2;
				E.Grid1.Row = 1;
				// The multi-line editor opens on cell (2, 1), the Deutsch text of IDS_0, with the
				// ID as its caption. Its text is replaced with two lines while the widths tooltip
				// shows for Deutsch.
				E.miMultiline.Click();
				Type(E, 3, 2, "Seulement");
				// The tooltip grid is read only while the editor is the active form; otherwise
				// Rows would get null.
				Tooltip = Rows(Forms.Screen.ActiveForm == E ? _WidthsTooltip.Unit.frmWidthsTooltip.sgInfo : null);
				E.CloseSaved1.Click();
				TooltipHidden = !_WidthsTooltip.Unit.frmWidthsTooltip.Visible;
			}, F =>
			{
				if (Message(F) != null) { Question = Message(F); Press(F, "Yes"); }
				else if (TComponentHelper.FindComponent(F, "InputMemo") is TMemo M)
				{
					Memo = F.Caption + ":" + M.Lines.Text;
					M.Text = "Ja\r\nJawohl";
					MemoTooltip = _WidthsTooltip.Unit.frmWidthsTooltip.sgInfo.get_Cells(0, 2) + " " + _WidthsTooltip.Unit.frmWidthsTooltip.Visible;
					Find<TButton>(F, B => B.ModalResult == 1).Click();
				}
			});
			Assert.Equal("True Arial,\"Courier New\",\"MS Sans Serif\",Tahoma,\"Times New Roman\"", Combo);
			Assert.Equal("Copy the Font Name of row 1 to every row?", Question);
			Assert.Equal("Label1|Tahoma|Courier New|Verdana;Button1|Arial|Courier New|Arial", Propagated);
			Assert.Equal("IDS_0:Ja\r\n", Memo);
			Assert.Equal("Deutsch True", MemoTooltip);
			// Each width is compared with the smallest non-empty one, Français's 63: 84 / 63 gives
			// 1.33 for English, and the empty Deutsch shows 0.
			Assert.Equal("English|84 (x 1.33)|13 (x 1.00);Deutsch|(empty)|0 (x 0.00);Français|63 (smallest)|13 (x 1.00)", Tooltip);
			Assert.True(TooltipHidden);
			Assert.True(Result);
			Assert.Equal("Button1\u0001Arial\u0001Courier New\u0001Arial\u0001", Form.siLang1.Fonts[1]);
			Assert.Equal("IDS_0\u0001Yes\u0001Ja\r\nJawohl\u0001Oui\u0001", Form.siLang1.Strings[0]);
			Assert.Equal("IDS_1\u0001Only English\u0001\u0001Seulement\u0001", Form.siLang1.Strings[1]);
		}

		// ---- The extended tab -------------------------------------------------------------------

		[Fact]
		public void TheExtendedTabFindsAndAddsPropertiesByNameAndEditsColoursSetsAndEnumerations()
		{
			TLangForm Form = NewForm();
			int Asked = 0;
			string Found = null, Next = null, Added = null, SetMembers = null, Enums = null, Edited = null;
			bool Result = Open(Form.siLang1, TStringsType.stCaptions, TShowFlags.sfFull, E =>
			{
				// Tab 1 is the extended tab. Find by Name gets "tab" from the first prompt and
				// selects Button1.TabOrder, and two Find Next clicks reach Edit1.TabOrder.
				E.tabsTranslations.SelectTab(1);
				E.FindbyName1.Click();
				Found = E.tvExtended.Selected.Parent.Text + "." + E.tvExtended.Selected.Text;
				E.FindNext1.Click();
				E.FindNext1.Click();
				Next = E.tvExtended.Selected.Parent.Text + "." + E.tvExtended.Selected.Text;
				E.tvExtended.Selected = E.tvExtended.Items[0];
				// Add by Name gets "color" from the second prompt and adds the Color of every
				// component as rows, and Label1's Color node leaves the tree.
				E.AddbyName1.Click();
				Added = Col0(E.Grid1) + " " + (Node(E.tvExtended, "Label1", "Color") == null);
				// Label1's colour: Edit as colour from the drop-down button.
				E.Grid1.Col = 1;
				E.Grid1.Row = 2;
				// Edit as Colour opens ColorDialog1, which OnOther fills with 255 and closes with
				// the OK result, 1.
				E.btDropDown.Click();
				E.EditasColor1.Click();
				// Label1's anchors (a set) and alignment (an enumeration), added by double-click.
				E.tvExtended.Selected = Node(E.tvExtended, "Label1", "Anchors");
				E.tvExtended.DblClick();
				E.tvExtended.Selected = Node(E.tvExtended, "Label1", "Alignment");
				E.tvExtended.DblClick();
				E.Grid1.Col = 1;
				E.Grid1.Row = E.Grid1.get_Cols(0).IndexOf("Label1.Anchors");
				siTransEditor.Unit.ExtButton.Click();
				E.Grid1.Col = 1;
				E.Grid1.Row = E.Grid1.get_Cols(0).IndexOf("Label1.Alignment");
				TComboBox C = siTransEditor.Unit.ExtComboBox;
				Enums = C.Items.CommaText;
				C.SelectItem(C.Items.IndexOf("taCenter"));
				Edited = Rows(E.Grid1);
				E.CloseSaved1.Click();
			}, F =>
			{
				if (F is TsiTransEditFrm E)
				{
					// The editor also comes up while no colour dialog is open; that call does
					// nothing.
					if (E.ColorDialog1.Handle == IntPtr.Zero) return;
					E.ColorDialog1.Color = (Borland.Vcl.Graphics.TColor)255;
					WinApi.EndDialog(E.ColorDialog1.Handle, 1);
				}
				else if (F.ActiveControl is Borland.Vcl.CheckLst.TCheckListBox L)
				{
					SetMembers = F.Caption + ":" + L.Items.CommaText;
					// Unchecking akLeft and checking akRight, with akTop already set, gives
					// akTop,akRight.
					L.set_Checked(L.Items.IndexOf("akLeft"), false);
					L.set_Checked(L.Items.IndexOf("akRight"), true);
					Find<TButton>(F, B => B.ModalResult == 1).Click();
				}
				else Answer(F, Asked++ == 0 ? "tab" : "color");
			});
			Assert.Equal("Button1.TabOrder", Found);
			Assert.Equal("Edit1.TabOrder", Next);
			Assert.Equal("Edit1.Color,Label1.Color,TLangForm.Color True", Added);
			Assert.Equal("Label1.Anchors:akLeft,akTop,akRight,akBottom", SetMembers);
			Assert.Equal("taLeftJustify,taRightJustify,taCenter", Enums);
			Assert.Equal("Edit1.Color|-16777211||;Label1.Color|255||;TLangForm.Color|-16777201||;Label1.Anchors|akTop,akRight||;Label1.Alignment|taCenter||", Edited);
			Assert.True(Result);
			Assert.Equal((Borland.Vcl.Graphics.TColor)255, Form.Label1.Color);
			Assert.Equal("Label1.Anchors", Form.siLang1.ExtendedTranslations[3].Identifier);
			Assert.Equal(Borland.Vcl.Controls.TAnchors.akTop | Borland.Vcl.Controls.TAnchors.akRight, Form.Label1.Anchors);
			Assert.Equal(TAlignment.taCenter, Form.Label1.Alignment);
		}
			[Fact]
		public void ShowInSourceAboutLanguagesDefaultFontsAndStatisticsFromTheToolsAndHelpMenus()
		{
			TLangForm Form = NewForm();
			var Navigated = new List<string>();
			bool Found = false;
			object AboutSender = null;
			string Header = null, Stats = null, Fonts = null, NotFound = null, Question = null;
			bool Enabled = false, StillOpen = false;
			// Both hooks are replaced so the test sees every navigation call and the About call,
			// and the finally block clears them for other tests. Found decides what
			// NavigateToSource reports.
			siTransEditor.Unit.NavigateToSource = (Id, Show) => { Navigated.Add(Id + ":" + Show); return Found; };
			siTransEditor.Unit.ShowAboutBox = Sender => AboutSender = Sender;
			bool Result;
			try
			{
				Result = Open(Form.siLang1, TStringsType.stStrings, TShowFlags.sfSelected, E =>
				{
					E.About1.Click();
					E.miLanguages.Click();
					Header = E.Grid1.get_Cells(2, 0);
					E.miFont.Click();
					// The statistics count what was just typed into the open list.
					Type(E, 2, 1, "");
					E.Statistics1.Click();
					// Row 2 is IDS_1, the ID that every navigation call receives.
					E.Grid1.Row = 2;
					E.acStringsFindInSource.Update();
					Enabled = E.ShowSource1.Enabled && E.acStringsFindInSource.Enabled;
					// With Found false the editor reports that the ID was not found and stays
					// open. With Found true it asks whether to keep the changes, closes, and
					// navigation is called once more with Show true.
					E.ShowSource1.Click();
					StillOpen = E.Visible;
					Found = true;
					E.ShowSource1.Click();
				}, F =>
				{
					// Renaming list item 1 to German changes the header of grid column 2 and
					// LangNames once the changes are kept.
					if (F is _langnames.TfrmLangNames N) { N.lbLanguages.SelectItem(1); N.edName.Text = "German"; N.btnModify.Click(); N.btnOK.Click(); }
					else if (F is _deffonts.TfrmDefFonts D) { Fonts = D.Caption; D.btnCancel.Click(); }
					else if (F is _statistics.TfrmStatistics S) { Stats = S.labLanguages.Caption + ", " + S.labEmpty.Caption + ", " + S.labPartialStd.Caption; S.ModalResult = 1; }
					else if (Message(F) == "The string ID was not found in the source.") { NotFound = Message(F); Press(F, "OK"); }
					else if (Message(F) != null) { Question = Message(F); Press(F, "Yes"); }
				});
			}
			finally
			{
				siTransEditor.Unit.NavigateToSource = null;
				siTransEditor.Unit.ShowAboutBox = null;
			}
			Assert.NotNull(AboutSender);
			Assert.Equal("German", Header);
			Assert.Equal("Default Fonts", Fonts);
			Assert.Equal("Languages: 3, Empty: 0 (0.00%), Partially translated: 2 (9.52%)", Stats);
			Assert.True(Enabled);
			Assert.Equal("The string ID was not found in the source.", NotFound);
			Assert.True(StillOpen);
			// Found: the editor closes (keeping the renamed language) and shows the ID once it is gone.
			Assert.Equal("The translations have changed. Keep the changes?", Question);
			Assert.Equal(new[] { "IDS_1:False", "IDS_1:False", "IDS_1:True" }, Navigated);
			Assert.True(Result);
			Assert.Equal("English,German,Français", Form.siLang1.LangNames.CommaText);
		}

		// ---- Closing, the window's layout and the history --------------------------------------

		[Fact]
		public void CloseAsksToKeepChangesAndTheLayoutAndHistoryComeBackNextTime()
		{
			TLangForm Form = NewForm();
			string Asked = null;
			bool StayedOpen = false, Dictionary = true;
			int Answers = 0;
			bool Result = Open(Form.siLang1, TStringsType.stCaptions, TShowFlags.sfFull, E =>
			{
				// The window width, tree width and column width set here must come back the next
				// time the editor opens.
				E.Width = 700;
				E.TreeView.Width = 222;
				E.Grid1.set_ColWidths(2, 150);
				E.miPartially.Click();
				Type(E, 2, 1, "Klick");
				// The first answer is Cancel, so the editor shows again and is closed a second
				// time, and the second answer is Yes.
				E.miClose.Click();
			}, F =>
			{
				// After Cancel the editor is back, still open: the user closes it again.
				if (F is TsiTransEditFrm E) { if (Answers == 1 && !StayedOpen) { StayedOpen = E.Visible; E.miClose.Click(); } }
				else if (Message(F) != null)
				{
					Asked = Message(F);
					Press(F, Answers++ == 0 ? "Cancel" : "Yes");
				}
			});
			string Layout = null, Grid = null;
			Open(Form.siLang1, TStringsType.stCaptions, TShowFlags.sfFull, E =>
			{
				// The Partially filter chosen in the first session is still on, so only Button1
				// shows and the status bar counts the two hidden rows.
				Layout = E.Width + "," + E.TreeView.Width + "," + E.Grid1.get_ColWidths(2);
				Grid = Rows(E.Grid1) + " " + E.StatusBar.Panels.get_Items(1).Text;
				E.TreeView.Selected = E.TreeView.Items[0][6];
				// On the node Items[0][6] none of the dictionary commands are visible.
				Dictionary = E.Dictionary1.Visible || E.acDictionaryShow.Visible || E.acDictionaryAutoTranslate.Visible;
				E.miClose.Click();
			});
			Assert.Equal("The translations have changed. Keep the changes?", Asked);
			Assert.True(StayedOpen);
			Assert.True(Result);
			Assert.Equal("Button1\u0001Click\u0001Klick\u0001\u0001", Form.siLang1.Captions[2]);
			Assert.Equal("700,222,150", Layout);
			Assert.Equal("Button1|Click|Klick| 1 items shown, 2 hidden", Grid);
			Assert.False(Dictionary);
		}
	}
}
