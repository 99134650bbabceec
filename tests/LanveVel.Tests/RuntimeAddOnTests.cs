/*
 * Tests the runtime add-ons built on the translation components: a linked component that copies a
 * container's dialog captions and locales, tree and list item translation, language combo boxes,
 * the change-language action, translated picture, common and folder dialogs, component
 * registration, and loading a storage file when a form is created. Every form is made through
 * NewForm, which uses the application's CreateForm; the second test relies on this when a detail
 * form finds an order form created before or after it. Tests that show modal dialogs drive them
 * from Application.OnIdle. The idle handler reads the dialog's texts and ends the dialog with a
 * chosen result, and a finally block restores the previous handler so that later tests are not
 * driven by it.
 */
using System;
using System.IO;
using Borland.Vcl.Classes;
using Borland.Vcl.Dialogs;
using Borland.Vcl.Forms;
using raltaLia;
using siActns;
using siLangRT;
using Xunit;
using WinApi = Borland.Vcl.Windows.Unit;

namespace LanveVel.Tests
{
	public class RuntimeAddOnTests
	{
		/// <summary>
		/// Creates a form of type T through Application.CreateForm and returns it; the caller
		/// decides whether to free it.
		/// </summary>
		static T NewForm<T>() where T : TForm
		{
			T F;
			Borland.Vcl.Forms.Unit.Application.CreateForm(out F);
			return F;
		}

		[Fact]
		public void ALinkedComponentTakesTheContainersDialogCaptionsAndLocalesInItsOwnDelimiter()
		{
			TLangForm Main = NewForm<TLangForm>();
			Main.siLang1.DlgsCaptions.Text = "Warning\u0001Warning\u0001Warnung\u0001Attention";
			Main.siLang1.Locales.Text = "CurrencyString\u0001$\u0001€\u0001€";
			TLinkedForm F = NewForm<TLinkedForm>();

			F.siLangLinked1.CommonContainer = Main.siLang1;
			Assert.Equal("Warning\u0002Warning\u0002Warnung\u0002Attention", F.siLangLinked1.DlgsCaptions.Text.TrimEnd());
			Assert.Equal("CurrencyString\u0002$\u0002€\u0002€", F.siLangLinked1.Locales.Text.TrimEnd());
			Assert.Equal("Warning\u0001Warning\u0001Warnung\u0001Attention", Main.siLang1.DlgsCaptions.Text.TrimEnd());

			// Freeing the container must clear the link, so that the linked component is not left
			// pointing at a freed component.
			Main.Free();
			Assert.Null(F.siLangLinked1.CommonContainer);
		}

		[Fact]
		public void AViewsContainerOnAnotherFormIsSetWhenThatFormIsThereOrOnceItIsCreated()
		{
			// Early is created before any TOrderForm exists, so its link stays null until Orders
			// is created; Late is created afterwards and is linked at once.
			TDetailForm Early = NewForm<TDetailForm>();
			Assert.Null(Early.siLangLinked1.CommonContainer);
			TOrderForm Orders = NewForm<TOrderForm>();
			TDetailForm Late = NewForm<TDetailForm>();
			Assert.Same(Orders.siLang1, Early.siLangLinked1.CommonContainer);
			Assert.Same(Orders.siLang1, Late.siLangLinked1.CommonContainer);
			// Early received the container's dialog captions, not only the reference, when Orders
			// appeared.
			Assert.Contains("Warning\u0001Warning\u0001Warnung", Early.siLangLinked1.DlgsCaptions.Text);

			string Seen = null;
			// While the modal dialog waits, this handler closes whatever form is active with mrNo.
			// It records that form's caption unless its Message label starts with Shareware, so
			// Seen ends up holding the title the linked component chose.
			Borland.Vcl.Forms.Unit.Application.OnIdle = (object Sender, ref bool Done) =>
			{
				TForm F = Borland.Vcl.Forms.Unit.Screen.ActiveForm;
				if (F == null) return;
				if (!((Borland.Vcl.StdCtrls.TLabel)TComponentHelper.FindComponent(F, "Message")).Caption.StartsWith("Shareware")) Seen = F.Caption;
				F.ModalResult = Borland.Vcl.Controls.Unit.mrNo;
			};
			try
			{
				// Language 2 picks the third cell of each DlgsCaptions line, counting the key as
				// the first, so for the line Warning, Warning, Warnung the dialog title becomes
				// Warnung.
				Late.siLangLinked1.ActiveLanguage = 2;
				Late.siLangLinked1.MessageDlg("?", TMsgDlgType.mtWarning, TMsgDlgButtons.mbOK, 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbOK);
			}
			finally
			{
				// Clearing OnIdle in finally stops the handler from closing forms in later tests,
				// even if MessageDlg throws.
				Borland.Vcl.Forms.Unit.Application.OnIdle = null;
			}
			Assert.Equal("Warnung", Seen);
			Orders.Free();
			Early.Free();
			Late.Free();
		}

		[Fact]
		public void TheLinkedComponentKeepsTheTextOfLinesWhenTheDelimitersAreEqual()
		{
			TLangForm Main = NewForm<TLangForm>();
			Main.siLang1.DlgsCaptions.Text = "Error\u0001Error\u0001Fehler\u0001Erreur";
			TLinkedForm F = NewForm<TLinkedForm>();
			F.siLangLinked1.LangDelim = 1;
			F.siLangLinked1.CommonContainer = Main.siLang1;
			Assert.Equal("Error\u0001Error\u0001Fehler\u0001Erreur", F.siLangLinked1.DlgsCaptions.Text.TrimEnd());
		}

		[Fact]
		public void SwitchingTheLanguageTranslatesTreeNodesAndListItems()
		{
			TTLVForm F = NewForm<TTLVForm>();
			// Each key names the control, the item index in brackets and the property; the German
			// cell for Items[1] is empty, which is why Leaf stays after the switch to language 2.
			F.siLangTLV1.ListView_TreeView_Items.Text =
				"TreeView1.Items[0].Text\u0001Root\u0001Wurzel\r\nTreeView1.Items[1].Text\u0001Leaf\u0001\r\nListView1.Items[0].Caption\u0001Item\u0001Eintrag";
			F.siLangTLV1.ActiveLanguage = 2;
			Assert.Equal(new[] { "Wurzel", "Leaf", "Eintrag" }, new[] { F.TreeView1.Items[0].Text, F.TreeView1.Items[1].Text, F.ListView1.Items[0].Caption });
			// Switching back to language 1 brings Root back from the list's first-language cell.
			F.siLangTLV1.ActiveLanguage = 1;
			Assert.Equal("Root", F.TreeView1.Items[0].Text);
		}

		[Fact]
		public void BuildListKeysTreeAndListItemsByIndexAndStoresTheCurrentTextUnderTheActiveLanguage()
		{
			TTLVForm F = NewForm<TTLVForm>();
			F.siLangTLV1.ListView_TreeView_Items.Text = "TreeView1.Items[1].Text\u0001Old\u0001Blatt";
			// BuildList rescans the form's items. An existing key keeps its place and its other
			// cells (Blatt), while its active-language cell takes the control's current text
			// (Leaf). Items not yet listed are appended with only their current text and empty
			// cells after it.
			F.siLangTLV1.BuildList();
			TStrings L = F.siLangTLV1.ListView_TreeView_Items;
			Assert.Equal("TreeView1.Items[1].Text\u0001Leaf\u0001Blatt", L[0]);
			Assert.Equal("TreeView1.Items[0].Text\u0001Root\u0001\u0001\u0001", L[1]);
			Assert.Equal("ListView1.Items[0].Caption\u0001Item\u0001\u0001\u0001", L[2]);
		}

		[Fact]
		public void TheLanguageComboListsTheLanguagesShowsTheActiveOneAndSwitchesOnChoice()
		{
			TComboForm F = NewForm<TComboForm>();
			// ItemIndex 1 is Deutsch while the dispatcher is on language 2, so a language number
			// is the zero-based item index plus one.
			Assert.Equal("English\r\nDeutsch\r\nFrançais\r\n", F.DispCombo.Items.Text);
			Assert.Equal(1, F.DispCombo.ItemIndex);

			// Choosing item 2 sets the dispatcher to language 3, and the form caption turns
			// French.
			F.DispCombo.SelectItem(2);
			Assert.Equal(3, F.siLangDispatcher1.ActiveLanguage);
			Assert.Equal("Langues", F.Caption);
		}

		[Fact]
		public void LanguageInfosNamesOverrideTheLinkedNamesAndTheComboSwitchesItsComponent()
		{
			TComboForm F = NewForm<TComboForm>();
			// German comes from the combo's own LanguageInfos, which override the linked
			// component's name for that language; the other two names are unchanged.
			Assert.Equal("English\r\nGerman\r\nFrançais\r\n", F.LangCombo.Items.Text);
			Assert.Equal(3, F.LangCombo.LanguageInfos.Count);
			Assert.Equal(1, F.LangCombo.ItemIndex);

			// Item 0 switches siLang1, the combo's own component, to language 1.
			F.LangCombo.SelectItem(0);
			Assert.Equal(1, F.siLang1.ActiveLanguage);
			Assert.Equal("Languages", F.Caption);
		}

		[Fact]
		public void TheChangeLanguageActionSwitchesTheFormsComponentAndShowsItsState()
		{
			TActionForm F = NewForm<TActionForm>();
			F.Show();
			try
			{
				// Update sets Enabled according to whether a target component is found, and
				// Checked according to whether that component is already in the action's language;
				// the form starts in language 1, so the action is enabled but unchecked.
				F.ChangeToGerman.Update();
				Assert.True(F.ChangeToGerman.Enabled);
				Assert.False(F.ChangeToGerman.Checked);

				Assert.True(F.ChangeToGerman.Execute());
				Assert.Equal(2, F.siLang1.ActiveLanguage);
				Assert.Equal("Formular", F.Caption);
				F.ChangeToGerman.Update();
				Assert.True(F.ChangeToGerman.Checked);
			}
			finally
			{
				F.Free();
			}
		}

		[Fact]
		public void TheActionPrefersADispatcherThenItsOwnLinkThenTheFormsComponent()
		{
			TActionForm F = NewForm<TActionForm>();
			TLangForm Other = NewForm<TLangForm>();
			F.Show();
			try
			{
				// A dispatcher on the form takes precedence over siLang1; NumOfLanguages 2 gives
				// it a second language to switch to.
				TsiLangDispatcher D = new TsiLangDispatcher(F) { NumOfLanguages = 2 };
				F.ChangeToGerman.Execute();
				Assert.Equal(2, D.ActiveLanguage);
				Assert.Equal(1, F.siLang1.ActiveLanguage);

				D.Free();
				// Once the dispatcher is freed, the action's own siLang link is used before the
				// form's component.
				F.ChangeToGerman.siLang = Other.siLang1;
				F.ChangeToGerman.Execute();
				Assert.Equal(2, Other.siLang1.ActiveLanguage);
				Assert.Equal(1, F.siLang1.ActiveLanguage);

				// Freeing Other clears the action's link, so the next Execute falls back to the
				// form's siLang1.
				Other.Free();
				Assert.Null(F.ChangeToGerman.siLang);
				F.ChangeToGerman.Execute();
				Assert.Equal(2, F.siLang1.ActiveLanguage);
			}
			finally
			{
				F.Free();
			}
		}

		[Fact]
		public void OnAFormWithNeitherDispatcherNorComponentTheActionDoesNothingAndIsDisabled()
		{
			// A bare form with no translation component: Execute still returns true but switches
			// nothing, and Update disables and unchecks the action.
			TForm F = new TForm(null, 0, default(FormCreateOptions));
			TsiLangChangeLanguage A = new TsiLangChangeLanguage(F);
			F.Show();
			try
			{
				Assert.True(A.Execute());
				A.Update();
				Assert.False(A.Enabled);
				Assert.False(A.Checked);
				// A target that no form owns finds nothing either.
				Borland.Vcl.StdCtrls.TLabel Loose = new Borland.Vcl.StdCtrls.TLabel(A);
				A.ExecuteTarget(Loose);
				A.UpdateTarget(Loose);
				Assert.False(A.Enabled);
			}
			finally
			{
				F.Free();
			}
		}

		[Fact]
		public void PictureDialogsShowTheActiveLanguagesTextsInTheirControls()
		{
			TPictureDlgForm F = NewForm<TPictureDlgForm>();
			// The texts checked below require NeedAllDlgs to be set on the form's component.
			Assert.True(F.siLang1.NeedAllDlgs);
			F.siLang1.ActiveLanguage = 2;
			string[] Shown = null;
			TIdleEvent OldIdle = Borland.Vcl.Forms.Unit.Application.OnIdle;
			try
			{
				// Explorer style: the texts go to the Explorer window, the parent of the dialog's own.
				Borland.Vcl.Forms.Unit.Application.OnIdle = (object Sender, ref bool Done) =>
				{
					// EndDialog with 2 cancels, so Execute returns false below, but the texts have
					// already been read.
					IntPtr H = WinApi.GetParent(F.OpenPictureDialog1.Handle);
					Shown = new[] { WinApi.GetDlgItemText(H, 1090), WinApi.GetDlgItemText(H, 1089), WinApi.GetDlgItemText(H, 1091), WinApi.GetDlgItemText(H, 1), WinApi.GetDlgItemText(H, 2) };
					WinApi.EndDialog(H, 2);
				};
				Assert.False(F.OpenPictureDialog1.Execute());
				Assert.Equal(new[] { "Dateiname:", "Dateityp:", "Suchen in:", "Öffnen", "Abbrechen" }, Shown);
				// The preview button's hint is translated as well; the button is found by its
				// component name on the dialog.
				Assert.Equal("Vorschau", ((Borland.Vcl.Buttons.TSpeedButton)F.OpenPictureDialog1.FindComponent("PreviewButton")).Hint);

				// Old style: the dialog's own window holds the controls; "Look in:" is item 65535.
				Borland.Vcl.Forms.Unit.Application.OnIdle = (object Sender, ref bool Done) =>
				{
					IntPtr H = F.SavePictureDialog1.Handle;
					Shown = new[] { WinApi.GetDlgItemText(H, 1090), WinApi.GetDlgItemText(H, 65535), WinApi.GetDlgItemText(H, 1) };
					// Ending with 1 makes Execute return true, as the next assert checks.
					WinApi.EndDialog(H, 1);
				};
				Assert.True(F.SavePictureDialog1.Execute());
				Assert.Equal(new[] { "Dateiname:", "Suchen in:", "Speichern" }, Shown);
			}
			finally
			{
				Borland.Vcl.Forms.Unit.Application.OnIdle = OldIdle;
			}
		}

		[Fact]
		public void TheCommonDialogsAndTheFolderBrowserShowTheActiveLanguagesTextsAndReturnTheUsersChoice()
		{
			TPictureDlgForm F = NewForm<TPictureDlgForm>();
			F.siLang1.ActiveLanguage = 2;
			string[] Shown = null;
			var Chosen = new System.Collections.Generic.List<string>();
			TIdleEvent OldIdle = Borland.Vcl.Forms.Unit.Application.OnIdle;
			try
			{
				// A common dialog: title and items in German; "Effects" has no translation and keeps the system text.
				Borland.Vcl.Forms.Unit.Application.OnIdle = (object Sender, ref bool Done) =>
				{
					IntPtr H = F.FontDialog1.Handle;
					Shown = new[] { WinApi.GetWindowText(H), WinApi.GetDlgItemText(H, 1088), WinApi.GetDlgItemText(H, 1072), WinApi.GetDlgItemText(H, 2) };
					WinApi.EndDialog(H, 1);
				};
				Assert.True(F.FontDialog1.Execute());
				Assert.Equal(new[] { "Schriftart", "&Schriftart:", "Effects", "Abbrechen" }, Shown);

				// Find and Replace: the user looks for a text (OnFind), then closes the dialog.
				F.FindDialog1.OnFind = F.ReplaceDialog1.OnFind = Sender => Chosen.Add(((Borland.Vcl.Dialogs.TFindDialog)Sender).FindText);
				Borland.Vcl.Forms.Unit.Application.OnIdle = (object Sender, ref bool Done) =>
				{
					// The same idle handler serves both runs: it uses FindDialog1 while that
					// dialog has a window, and ReplaceDialog1 otherwise.
					Borland.Vcl.Dialogs.TFindDialog D = F.FindDialog1.Handle != IntPtr.Zero ? F.FindDialog1 : F.ReplaceDialog1;
					Shown = new[] { WinApi.GetWindowText(D.Handle), WinApi.GetDlgItemText(D.Handle, 65535), WinApi.GetDlgItemText(D.Handle, 1), WinApi.GetDlgItemText(D.Handle, 1025) };
					D.FindText = "Hallo";
					// Find fires OnFind as if the user had pressed the search button; EndDialog
					// then closes the dialog.
					D.Find();
					WinApi.EndDialog(D.Handle, 2);
				};
				Assert.False(F.FindDialog1.Execute());
				// The find dialog has no control 1025, so that text reads empty; in the replace
				// dialog the same control shows Alle ersetzen.
				Assert.Equal(new[] { "Suchen", "Suche&n nach:", "&Weitersuchen", "" }, Shown);
				Assert.False(F.ReplaceDialog1.Execute());
				Assert.Equal(new[] { "Ersetzen", "Suche&n nach:", "&Weitersuchen", "&Alle ersetzen" }, Shown);
				Assert.Equal(new[] { "Hallo", "Hallo" }, Chosen);

				// The folder browser, from the user's folder: the user picks a folder and presses OK;
				// then types a folder that does not exist (OnValidateFailed keeps it open) and cancels.
				string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal), Temp = Path.GetFullPath(Path.GetTempPath()).TrimEnd('/');
				F.BrowseForFolder1.OnSelectionChanged = (Sender, P, PIDL) => Chosen.Add(P);
				F.BrowseForFolder1.OnValidateFailed = (Sender, P) => Chosen.Add("failed: " + P);
				// Step counts idle calls across both Execute runs: at 0 it selects Temp and
				// presses OK, at 1 it types a missing folder and presses OK (validation fails and
				// the dialog stays open), and at 2 it cancels.
				int Step = 0;
				Borland.Vcl.Forms.Unit.Application.OnIdle = (object Sender, ref bool Done) =>
				{
					IntPtr H = F.BrowseForFolder1.Handle;
					Shown = new[] { WinApi.GetDlgItemText(H, 1), WinApi.GetDlgItemText(H, 2) };
					switch (Step++)
					{
						case 0: Borland.Vcl.Messages.Unit.SendTextMessage(H, Borland.Vcl.ShlObj.Unit.BFFM_SETSELECTION, 1, Temp); WinApi.EndDialog(H, 1); break;
						case 1: WinApi.SetDlgItemText(H, Borland.Vcl.ShlObj.Unit.IDD_EDIT, Temp + "/Kein Ordner"); WinApi.EndDialog(H, 1); break;
						default: WinApi.EndDialog(H, 2); break;
					}
				};
				Chosen.Clear();
				Assert.True(F.BrowseForFolder1.Execute());
				Assert.Equal(new[] { "OK", "Abbrechen" }, Shown);
				Assert.Equal(Temp, F.BrowseForFolder1.Folder);
				Assert.False(F.BrowseForFolder1.Execute());
				// Trace: the first run starts at Home and moves to Temp; the second run starts at
				// Home again, then the typed folder fails, which accounts for three idle steps.
				Assert.Equal(new[] { Home, Temp, Home, "failed: " + Temp + "/Kein Ordner" }, Chosen);
				Assert.Equal(3, Step);
			}
			finally
			{
				Borland.Vcl.Forms.Unit.Application.OnIdle = OldIdle;
			}
		}

		[Fact]
		public void RegisterPutsTheElevenTranslatedDialogsOnTheirPage()
		{
			// Every registered class must also be constructible with a null owner, which the
			// Activator check verifies.
			siDialog.Unit.Register();
			var Page = Borland.Vcl.Classes.Unit.RegisteredComponents["siDialogs"];
			Assert.Equal(11, Page.Count);
			Assert.Contains(Page, C => C.InstanceType == typeof(siDialog.TsiBrowseForFolder));
			Assert.All(Page, C => Assert.NotNull(Activator.CreateInstance(C.InstanceType, new object[] { null })));
		}

		[Fact]
		public void AFormWithLoadOnCreateShowsTheTranslationsOfItsStorageFile()
		{
			File.WriteAllText("TRTForm.sil",
				"[OPTIONS]\r\nDELIMITER=~!@#\r\n\r\n[Language names - for internal use only!]\r\nLanguage_1=English\r\nLanguage_2=Deutsch\r\n\r\n" +
				"[Captions]\r\nTRTForm.Label1=Hello file~!@#Hallo Datei\r\nTRTForm.TRTForm=Stored~!@#Gespeichert\r\n");
			try
			{
				TRTForm F = NewForm<TRTForm>();
				Assert.Contains("Label1\u0001Hello file\u0001Hallo Datei", F.siLangRT1.Captions.Text);
				F.siLangRT1.ActiveLanguage = 2;
				Assert.Equal(new[] { "Hallo Datei", "Gespeichert" }, new[] { F.Label1.Caption, F.Caption });
			}
			finally
			{
				// Deleting the file in finally keeps later forms of this class from loading it.
				File.Delete("TRTForm.sil");
			}
		}
	}
}
