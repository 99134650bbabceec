using System;
using System.Collections.Generic;
using Borland.Vcl.Classes;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using Microsoft.Win32;
using raltaLia;
using siLangCombo;
using Xunit;
using Editors = Borland.Vcl.Design.DesignEditors.Unit;
using Forms = Borland.Vcl.Forms.Unit;

namespace LanveVel.Tests
{
	/// <summary>The exclusions dialog, the language combo editor and the do-not-translate form, as the design package opens them.</summary>
	public class ExclusionEditorTests : IDisposable
	{
		/// <summary>
		/// Runs Run with a user at the screen: User acts on the active form of type T; message
		/// boxes get the button Answer names for their text (Yes by default), the shareware nag No;
		/// an input box gets Input and OK.
		/// </summary>
		static R AsUser<T, R>(Action<T> User, Func<R> Run, Func<string, string> Answer = null, string Input = null) where T : TForm
		{
			Forms.Application.OnIdle = (object Sender, ref bool Done) =>
			{
				TForm F = Forms.Screen.ActiveForm;
				if (F is T D) User(D);
				else if (TComponentHelper.FindComponent(F, "Message") is TLabel M)
				{
					string Button = M.Caption.StartsWith("Shareware") ? "No" : Answer?.Invoke(M.Caption) ?? "Yes";
					(TComponentHelper.FindComponent(F, Button) as TButton).Click();
				}
				else if (TComponentHelper.FindComponent(F, "Prompt") is TLabel)
				{
					(TComponentHelper.FindComponent(F, "Edit") as TEdit).Text = Input;
					(TComponentHelper.FindComponent(F, "OK") as TButton).Click();
				}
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

		/// <summary>A form of class T built from its view at run time (the nag answered No), then put in design state as the IDE holds it.</summary>
		static T DesignForm<T>() where T : TForm
		{
			T Form = AsUser<TForm, T>(F => { }, () => { T F; Forms.Application.CreateForm(out F); return F; });
			TComponentHelper.SetDesigning(Form, true, true);
			return Form;
		}

		static List<string> Texts(TTreeNodes Nodes)
		{
			var L = new List<string>();
			for (int I = 0; I < Nodes.Count; I++) L.Add(new string(' ', Depth(Nodes[I])) + Nodes[I].Text);
			return L;
		}

		static int Depth(TTreeNode N) => N.Parent == null ? 0 : 1 + Depth(N.Parent);

		static TTreeNode Node(TTreeNodes Nodes, string Text)
		{
			for (int I = 0; I < Nodes.Count; I++)
				if (Nodes[I].Text == Text) return Nodes[I];
			return null;
		}

		// ---- Exclusions dialog --------------------------------------------------------------

		/// <summary>The design package as the IDE loads it; Dispose unloads it.</summary>
		static void Register() => DesignPackage.Load();

		public void Dispose() => DesignPackage.Unload();

		/// <summary>The property editor the package registered for the component's property Name.</summary>
		static IProperty Property(TDesigner Designer, System.ComponentModel.Component Component, string Name) =>
			DesignPackage.Property(Designer, Component, Name);

		[Fact]
		public void TheThreeListEditorsOpenTheDialogOnTheirPageAndOkMarksTheFormModified()
		{
			Register();
			TExclForm Form = DesignForm<TExclForm>();
			var Designer = new TDesigner(Form);
			List<string> Tree = null;
			var Pages = new List<string>();
			int Step = 0;
			Func<ExcludedEditor.TfrmExcludeFromTranslation, bool> Page = null;
			Action Edit = null;
			AsUser<ExcludedEditor.TfrmExcludeFromTranslation, int>(D =>
			{
				if (Step++ == 0)
				{
					Pages.Add(D.pcExcluded.ActivePage.Caption);
					Tree = Texts(D.tvComponents.Items);
					D.tvComponents.Selected = Node(D.tvComponents.Items, "Button1");
					D.tvComponents.DblClick();
				}
				else
					D.btOK.Click();
			}, () => { Property(Designer, Form.siLang1, "DoNotTranslate").Edit(); return 0; });
			Assert.Equal(new[] { "TExclForm", " Edit1", " ListView1", " Panel1", "  Button1", "  Label1" }, Tree);
			Assert.Equal("Edit1\r\nButton1\r\n", Form.siLang1.DoNotTranslate.Text);
			Assert.Equal(1, Designer.ModifiedCount);
			// The other two open on their own pages; Cancel leaves the lists and the form unmodified.
			foreach (string Name in new[] { "ExcludedProperties", "SmartExcludeProps" })
				AsUser<ExcludedEditor.TfrmExcludeFromTranslation, int>(D =>
				{
					Pages.Add(D.pcExcluded.ActivePage.Caption);
					D.btCancel.Click();
				}, () => { Property(Designer, Form.siLang1, Name).Edit(); return 0; });
			Assert.Equal(new[] { "Components", "Properties", "Components' Properties" }, Pages);
			Assert.Equal(1, Designer.ModifiedCount);
			Assert.Equal("Hint\r\n", Form.siLang1.ExcludedProperties.Text);
		}

		/// <summary>Opens the dialog on Page of Form.siLang1; User acts on it until it closes; returns its result.</summary>
		static bool Exclude(TExclForm Form, int Page, Action<ExcludedEditor.TfrmExcludeFromTranslation, int> User, Func<string, string> Answer = null, string Input = null)
		{
			int Step = 0;
			return AsUser<ExcludedEditor.TfrmExcludeFromTranslation, bool>(D => User(D, Step++), () => ExcludedEditor.Unit.DisplayExcludeDialog(Form.siLang1, Page), Answer, Input);
		}

		static void SelectOnly(TListBox List, string Item)
		{
			for (int I = 0; I < List.Items.Count; I++) List.set_Selected(I, List.Items[I] == Item);
		}

		[Fact]
		public void ThePropertyTreeListsTheSelectionsPropertiesAndTheTwoPropertyPagesAddFromIt()
		{
			TExclForm Form = DesignForm<TExclForm>();
			List<string> ButtonProps = null, ListViewProps = null;
			string Warning = null;
			Assert.True(Exclude(Form, ExcludedEditor.Unit.PAGE_PROPERTIES, (D, Step) =>
			{
				if (Step == 0)
				{
					D.tvComponents.Selected = Node(D.tvComponents.Items, "ListView1");
					ListViewProps = Texts(D.tvProperties.Items);
					D.tvComponents.Selected = Node(D.tvComponents.Items, "Button1");
					ButtonProps = Texts(D.tvProperties.Items);
					D.tvProperties.Selected = Node(D.tvProperties.Items, "Caption");
					D.tvProperties.DblClick();
					D.pcExcluded.SelectPage(ExcludedEditor.Unit.PAGE_COMPONENTSPROPERTIES);
					D.tvProperties.Selected = Node(D.tvProperties.Items, "Font");
					D.acAddProperty.Execute();
				}
				else
					D.btOK.Click();
			}, M => { Warning = M; return "Yes"; }));
			// Hint is already excluded and Name is never offered; a font shows even with no property of its own.
			Assert.Contains("Caption", ButtonProps);
			Assert.Contains("Font", ButtonProps);
			Assert.DoesNotContain("Hint", ButtonProps);
			Assert.DoesNotContain("Name", ButtonProps);
			Assert.Equal(new[] { "Columns", " 0 - TListColumn", "  Caption", " 1 - TListColumn", "  Caption" }, ListViewProps.GetRange(ListViewProps.IndexOf("Columns"), 5));
			Assert.Equal("Adding this property will clear \"Captions\" property! Continue?", Warning);
			Assert.Equal("Hint\r\nCaption\r\n", Form.siLang1.ExcludedProperties.Text);
			Assert.Equal("Label1.Caption\r\nButton1.Font\r\n", Form.siLang1.SmartExcludeProps.Text);
			Assert.Equal("Edit1\r\n", Form.siLang1.DoNotTranslate.Text);
		}
	
		[Fact]
		public void DeleteClearAndSortChangeTheListsAndADeletedComponentIsOfferedAgain()
		{
			TExclForm Form = DesignForm<TExclForm>();
			Form.siLang1.DoNotTranslate.Text = "Edit1\r\nPanel1\r\nButton1\r\n";
			string[] Seen = new string[4];
			Assert.True(Exclude(Form, ExcludedEditor.Unit.PAGE_COMPONENTS, (D, Step) =>
			{
				if (Step > 0) { D.btOK.Click(); return; }
				TTreeNode Edit = Node(D.tvComponents.Items, "Edit1");
				Seen[0] = Edit.ImageIndex.ToString();
				SelectOnly(D.lbExclComponents, "Edit1");
				D.lbExclComponents.DblClick();
				Seen[1] = Edit.ImageIndex + " " + D.lbExclComponents.Items.CommaText;
				D.acSortList.Execute();
				D.acSortList.Update();
				Seen[2] = D.lbExclComponents.Items.CommaText + " " + D.acSortList.Checked;
				D.pcExcluded.SelectPage(ExcludedEditor.Unit.PAGE_PROPERTIES);
				D.acClearList.Execute();
				Seen[3] = D.Label2.Caption + "|" + D.lbExclProperties.Items.Count + " " + D.lbExclComponents.Items.Count;
			}));
			// Edit1 was marked excluded (image 3 + 7) and goes back to a plain edit.
			Assert.Equal(new[] { "10", "3 Panel1,Button1", "Button1,Panel1 True", " Properties to Exclude:|0 2" }, Seen);
			Assert.Equal("Button1\r\nPanel1\r\n", Form.siLang1.DoNotTranslate.Text);
			Assert.Equal("", Form.siLang1.ExcludedProperties.Text);
			Assert.Equal("Label1.Caption\r\n", Form.siLang1.SmartExcludeProps.Text);

			Assert.True(Exclude(Form, ExcludedEditor.Unit.PAGE_COMPONENTSPROPERTIES, (D, Step) =>
			{
				if (Step == 0) D.acClearAll.Execute(); else D.btOK.Click();
			}));
			Assert.Equal(new[] { "", "", "" }, new[] { Form.siLang1.DoNotTranslate.Text, Form.siLang1.ExcludedProperties.Text, Form.siLang1.SmartExcludeProps.Text });
		}

		[Fact]
		public void CancelAndTheChangedPromptDecideWhetherTheListsAreWritten()
		{
			TExclForm Form = DesignForm<TExclForm>();
			Action<ExcludedEditor.TfrmExcludeFromTranslation, int> AddButtonThenCancel = (D, Step) =>
			{
				if (Step == 0)
				{
					D.tvComponents.Selected = Node(D.tvComponents.Items, "Button1");
					D.tvComponents.DblClick();
				}
				D.btCancel.Click();
			};
			var Asked = new List<string>();
			// No: the dialog closes and the lists stay.
			Assert.False(Exclude(Form, 0, AddButtonThenCancel, M => { Asked.Add(M); return "No"; }));
			Assert.Equal("Edit1\r\n", Form.siLang1.DoNotTranslate.Text);
			Assert.Equal(new[] { "Properties data was changed! Save changes?" }, Asked);
			// Cancel keeps the dialog open (the second Cancel is answered No); Yes writes them and counts as OK.
			int Answers = 0;
			Assert.False(Exclude(Form, 0, AddButtonThenCancel, M => Answers++ == 0 ? "Cancel" : "No"));
			Assert.Equal(2, Answers);
			Assert.True(Exclude(Form, 0, AddButtonThenCancel, M => "Yes"));
			Assert.Equal("Edit1\r\nButton1\r\n", Form.siLang1.DoNotTranslate.Text);
			// OK with nothing changed is a Cancel: the caller has nothing to mark modified.
			Assert.False(Exclude(Form, 0, (D, Step) => D.btOK.Click()));
		}

		[Fact]
		public void AllOfAClassAddsEachByNameAndABangClassEntryIsKeptAndStillExcludesTheClass()
		{
			TExclForm Form = DesignForm<TExclForm>();
			Form.siLang1.DoNotTranslate.Text = "!TLabel\r\n";
			string Caption = null;
			Assert.True(Exclude(Form, 0, (D, Step) =>
			{
				if (Step > 0) { D.btOK.Click(); return; }
				D.tvComponents.Selected = Node(D.tvComponents.Items, "Edit1");
				D.acAddAllByComponent.Update();
				Caption = D.acAddAllByComponent.Caption;
				D.acAddAllByComponent.Execute();
			}));
			Assert.Equal("All TEdit Components", Caption);
			Assert.Equal("!TLabel\r\nEdit1\r\n", Form.siLang1.DoNotTranslate.Text);
			// The translator skips Edit1 by name and Label1 by its class.
			Form.siLang1.BuildList();
			Assert.Contains("Button1", Form.siLang1.Captions.Text);
			Assert.DoesNotContain("Label1", Form.siLang1.Captions.Text);
			Assert.DoesNotContain("Edit1", Form.siLang1.Captions.Text);
		}

		const string EditorKey = @"Software\LanveVel\TsiLang\ExcludeEditor";

		[Fact]
		public void TheDefaultsListIsKeptInTheRegistryAndInsertedIntoTheActiveList()
		{
			Registry.CurrentUser.DeleteSubKeyTree(EditorKey, false);
			try
			{
				TExclForm Form = DesignForm<TExclForm>();
				// First dialog: auto-save on, Hint added to the defaults, the splitter moved.
				Assert.False(Exclude(Form, ExcludedEditor.Unit.PAGE_PROPERTIES, (D, Step) =>
				{
					if (Step > 0) { D.btOK.Click(); return; }
					D.acAutoSaveDefaults.Execute();
					SelectOnly(D.lbExclProperties, "Hint");
					D.acAddToDefaults.Execute();
					D.acAddToDefaults.Execute();
					D.pnLeftPanel.Width = 300;
					D.Splitter1.OnMoved(D.Splitter1);
				}));
				using (RegistryKey K = Registry.CurrentUser.OpenSubKey(EditorKey))
					Assert.Equal(new object[] { "Hint", 1, 300 }, new[] { K.GetValue("DefaultExclProps"), K.GetValue("AutoSaveDefaults"), K.GetValue("LeftPanelWidth") });
				// Second dialog: the defaults come back from the registry and fill the submenus.
				string[] Seen = null;
				Assert.True(Exclude(Form, ExcludedEditor.Unit.PAGE_PROPERTIES, (D, Step) =>
				{
					if (Step > 0) { D.btOK.Click(); return; }
					D.acDefaults.Update();
					D.pmDefaults.Popup(0, 0);
					Seen = new[] { D.acAutoSaveDefaults.Checked.ToString(), D.acDefaults.Enabled.ToString(), D.InsertfromDefaultList1.Count.ToString(), D.InsertfromDefaultList1.get_Items(2).Caption };
					SelectOnly(D.lbExclProperties, "Hint");
					D.acDeleteFromList.Execute();
					D.acInsertAllDefaults.Execute();
				}));
				Assert.Equal(new[] { "True", "True", "3", "Hint" }, Seen);
				Assert.Equal("Hint\r\n", Form.siLang1.ExcludedProperties.Text);
				// The components page does not use the defaults.
				bool Enabled = true;
				Exclude(Form, ExcludedEditor.Unit.PAGE_COMPONENTS, (D, Step) => { D.acDefaults.Update(); Enabled = D.acDefaults.Enabled; D.btCancel.Click(); });
				Assert.False(Enabled);
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(EditorKey, false);
			}
		}

		// ---- Language combo settings ---------------------------------------------------------

		[Fact]
		public void TheComboEditorSetsEachLanguagesNameFontCharsetAndFlagAndOkShowsThemInTheCombo()
		{
			Register();
			TComboForm Form = DesignForm<TComboForm>();
			var Designer = new TDesigner(Form);
			string[] Shown = null;
			int Step = 0;
			AsUser<_siComboPropEd.TfrmSiLangComboEditor, int>(D =>
			{
				switch (Step++)
				{
					case 0:
						Shown = new[] { D.lbLanguages.Items.CommaText, D.edLangName.Text, D.cbLangFont.Text, D.cbLangCharset.Text, D.pnImage.Caption };
						D.edLangName.Text = "Anglais";
						D.cbLangFont.SelectItem(D.cbLangFont.Items.IndexOf("Arial"));
						D.cbLangCharset.SelectItem(D.cbLangCharset.Items.IndexOf("RUSSIAN_CHARSET"));
						D.cbFlags.SelectItem(3);
						D.lbLanguages.SelectItem(1);
						break;
					default:
						D.OkButton.Click();
						break;
				}
			}, () => { Editors.GetComponentEditor(Form.LangCombo, Designer).Edit(); return 0; });
			Assert.Equal(new[] { "English,German,Français", "", "Tahoma", "DEFAULT_CHARSET", "(No image)" }, Shown);
			TLanguageInfo First = Form.LangCombo.LanguageInfos[0];
			Assert.Equal(new object[] { "Anglais", "Arial", (TFontCharset)204, 18 }, new object[] { First.LanguageName, First.FontName, First.FontCharset, First.FlagImage.Width });
			Assert.Equal("Anglais,German,Français", Form.LangCombo.Items.CommaText);
			Assert.Equal(1, Designer.ModifiedCount);

			// The Object Inspector's LanguageInfos editor opens the same dialog; Cancel keeps the items.
			AsUser<_siComboPropEd.TfrmSiLangComboEditor, int>(D =>
			{
				D.edLangName.Text = "English";
				D.btCancel.Click();
			}, () => { Property(Designer, Form.LangCombo, "LanguageInfos").Edit(); return 0; });
			Assert.Equal("Anglais", Form.LangCombo.LanguageInfos[0].LanguageName);
			Assert.Equal(1, Designer.ModifiedCount);
		}

		[Fact]
		public void TheFlagChoicesAreACustomFileNoImageAndTheFlagsOfTheStrip()
		{
			TComboForm Form = DesignForm<TComboForm>();
			string File = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lanvevel-flag.bmp");
			// A 24 x 16 bitmap header is all a custom flag needs here.
			byte[] Bmp = new byte[54];
			Bmp[0] = (byte)'B'; Bmp[1] = (byte)'M';
			BitConverter.GetBytes(24).CopyTo(Bmp, 18);
			BitConverter.GetBytes(16).CopyTo(Bmp, 22);
			System.IO.File.WriteAllBytes(File, Bmp);
			try
			{
				var Seen = new List<string>();
				int Step = 0;
				TModalResult Result = AsUser<_siComboPropEd.TfrmSiLangComboEditor, TModalResult>(D =>
				{
					// The file dialog opened at step 1 gets the file; the one opened at step 2 is cancelled.
					if (D.opdCustomFlag.Handle != IntPtr.Zero)
					{
						D.opdCustomFlag.FileName = Step == 2 ? File : "";
						Borland.Vcl.Windows.Unit.EndDialog(D.opdCustomFlag.Handle, Step == 2 ? 1 : 2);
						return;
					}
					string Preview() => D.pnImage.Caption + "/" + D.imgLangImage.Picture.Bitmap.Width + "/" + D.cbFlags.ItemIndex;
					switch (Step++)
					{
						case 0:
							// The two commands, then one item per flag of the (placeholder) strip.
							Seen.Add(D.cbFlags.Items.Count + " " + D.cbFlags.Items[0] + "|" + D.cbFlags.Items[1] + " " + D.ilFlags.Count);
							D.cbFlags.SelectItem(2);
							Seen.Add(Preview());
							D.cbFlags.SelectItem(1);
							Seen.Add(Preview());
							break;
						case 1:
							D.cbFlags.SelectItem(0);
							Seen.Add(Preview());
							break;
						case 2:
							// Cancelling the file dialog keeps the custom image.
							D.cbFlags.SelectItem(0);
							Seen.Add(Preview());
							D.lbLanguages.SelectItem(2);
							D.cbFlags.SelectItem(1);
							D.OkButton.Click();
							break;
					}
				}, () => _siComboPropEd.Unit.EditComboSettings(Form.LangCombo));
				Assert.Equal(TModalResult.mrOk, Result);
				Assert.Equal(new[] { "10 Custom image...|(No image) 8", "/18/-1", "(No image)/0/-1", "/24/-1", "/24/-1" }, Seen);
				Assert.Equal(new[] { 24, 0, 0 }, new[] { Form.LangCombo.LanguageInfos[0].FlagImage.Width, Form.LangCombo.LanguageInfos[1].FlagImage.Width, Form.LangCombo.LanguageInfos[2].FlagImage.Width });
			}
			finally
			{
				System.IO.File.Delete(File);
			}
		}

		// ---- Do-not-translate form ------------------------------------------------------------

		[Fact]
		public void TheDoNotTranslateFormBuildsFromItsViewMovesNamesAndKeepsItsSize()
		{
			const string Key = @"Software\LanveVel\TsiLang\ExcludeComponents";
			Registry.CurrentUser.DeleteSubKeyTree(Key, false);
			var F = new dntcedit.TfrmNotTranslate(Forms.Application);
			try
			{
				F.lbComps.Items.CommaText = "Edit1,Button1,Label1";
				F.lbComps.set_Selected(1, true);
				F.sbAdd.Click();
				Assert.Equal("Edit1,Label1|Button1", F.lbComps.Items.CommaText + "|" + F.lbSelected.Items.CommaText);
				Assert.Equal(new[] { true, false, true, true }, new[] { F.sbAddAll.Enabled, F.sbAdd.Enabled, F.sbRemoveAll.Enabled, F.lbSelected.MultiSelect });
				F.sbAddAll.Click();
				Assert.Equal("|Button1,Edit1,Label1", F.lbComps.Items.CommaText + "|" + F.lbSelected.Items.CommaText);
				F.Width = 420;
				// Nobody at the screen: the modal loop ends as a Cancel, and closing keeps the size.
				Assert.Equal(Borland.Vcl.Controls.Unit.mrCancel, F.ShowModal());
				using (RegistryKey K = Registry.CurrentUser.OpenSubKey(Key))
					Assert.Equal(new object[] { 420, 170 }, new[] { K.GetValue("Width"), K.GetValue("LeftWidth") });
			}
			finally
			{
				F.Free();
				Registry.CurrentUser.DeleteSubKeyTree(Key, false);
			}
		}
}
}
