/*
 * Checks TsiLang's message, input and show-message dialogs, and TsiFormStorage, against a scripted
 * user that runs on Application.OnIdle. DialogTests creates a TDlgForm and, where German captions
 * are expected, switches siLang1 to language 2; it then reads each dialog's controls and clicks a
 * button, while the helper answers any shareware notice No before the script sees it.
 * FormStorageTests saves form bounds and window state under subkeys of Root in HKEY_CURRENT_USER
 * and reads them back, deleting each test's subkey in finally so every run starts with nothing
 * stored.
 */
using System;
using System.ComponentModel;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Dialogs;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using Microsoft.Win32;
using raltaLia;
using Xunit;
using Forms = Borland.Vcl.Forms.Unit;

namespace LanveVel.Tests
{
	public class DialogTests
	{
		/// <summary>
		/// Runs Run with a user at the screen (Application.OnIdle): the shareware nag is answered
		/// No, any other dialog is handed to User, which reads it and clicks a button.
		/// </summary>
		static T AsUser<T>(Action<TForm> User, Func<T> Run)
		{
			// The hook is set before Run so it is already in place when Run's dialog goes modal.
			Forms.Application.OnIdle = (object Sender, ref bool Done) =>
			{
				TForm F = Forms.Screen.ActiveForm;
				if (F == null) return;
				// The null-conditional compared with true sends forms that have no Message label,
				// or a label not starting with Shareware, to User.
				if (Find<TLabel>(F, "Message")?.Caption.StartsWith("Shareware") == true) Button(F, "No").Click();
				else User(F);
			};
			// The finally clears the hook even when Run throws, so later tests do not act on stale
			// dialogs.
			try
			{
				return Run();
			}
			finally
			{
				Forms.Application.OnIdle = null;
			}
		}

		/// <summary>
		/// Returns null when the name is missing or the component is not a T.
		/// </summary>
		static T Find<T>(TForm F, string Name) where T : Component => TComponentHelper.FindComponent(F, Name) as T;

		static TButton Button(TForm F, string Name) => Find<TButton>(F, Name);

		/// <summary>The dialog's controls of type T, in the order they were placed.</summary>
		static T[] Controls<T>(TForm F) where T : TControl
		{
			var Result = new System.Collections.Generic.List<T>();
			// Only direct children are visited, in ControlCount order; controls nested inside
			// panels are not reached.
			for (int I = 0; I < F.ControlCount; I++)
				if (F.get_Controls(I) is T C) Result.Add(C);
			return Result.ToArray();
		}

		/// <summary>
		/// Creation runs inside AsUser with a no-op user, so a notice shown while the form is
		/// created is answered No.
		/// </summary>
		static TDlgForm NewForm() => AsUser(F => { }, () => { TDlgForm F; Forms.Application.CreateForm(out F); return F; });

		static TDlgForm GermanForm()
		{
			TDlgForm D = NewForm();
			// The language switch also runs inside AsUser, so a notice shown during the switch is
			// answered too.
			AsUser(F => { }, () => D.siLang1.ActiveLanguage = 2);
			return D;
		}

		[Fact]
		public void MessageDlgShowsTheActiveLanguagesCaptionsAndReturnsTheButtonClicked()
		{
			TsiLang L = GermanForm().siLang1;
			string Seen = null;
			int Result = AsUser(F =>
			{
				Seen = F.Caption + "|" + Find<TLabel>(F, "Message").Caption + "|" + Button(F, "Yes").Caption + "|" + Button(F, "No").Caption;
				Button(F, "No").Click();
			}, () => L.MessageDlg("Löschen?", TMsgDlgType.mtConfirmation, TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel));
			// The caption and button texts come from language 2, while the message text is shown
			// exactly as given.
			Assert.Equal("Bestätigen|Löschen?|&Ja|&Nein", Seen);
			Assert.Equal(Borland.Vcl.Controls.Unit.mrNo, Result);
		}

		[Fact]
		public void InputQueryReturnsTheEditedTextOnOkAndFalseOnCancel()
		{
			TsiLang L = GermanForm().siLang1;
			string Value = "Anna", Seen = null;
			bool OK = AsUser(F =>
			{
				TButton[] Buttons = Controls<TButton>(F);
				// Buttons[0] is OK and Buttons[1] is Cancel, by placement order; the edit starts
				// with the incoming Value.
				Seen = F.Caption + "|" + Controls<TLabel>(F)[0].Caption + "|" + Controls<TEdit>(F)[0].Text + "|" + Buttons[0].Caption + "|" + Buttons[1].Caption;
				Controls<TEdit>(F)[0].Text = "Berta";
				Buttons[0].Click();
			}, () => L.InputQuery("Name", "Ihr Name:", ref Value, '\0'));
			Assert.Equal("Name|Ihr Name:|Anna|OK|Abbrechen", Seen);
			Assert.True(OK);
			Assert.Equal("Berta", Value);

			// Cancel returns false and leaves Value as the OK run set it, even though the edit was
			// changed to Clara.
			OK = AsUser(F =>
			{
				Controls<TEdit>(F)[0].Text = "Clara";
				Controls<TButton>(F)[1].Click();
			}, () => L.InputQuery("Name", "Ihr Name:", ref Value, '\0'));
			Assert.False(OK);
			Assert.Equal("Berta", Value);
		}

		[Fact]
		public void ShowMessageShowsTheTextUnderTheApplicationTitle()
		{
			TsiLang L = NewForm().siLang1;
			string Title = Forms.Application.Title, Seen = null;
			// The title is changed and then restored in finally, because Application is shared by
			// every test.
			Forms.Application.Title = "Demo";
			try
			{
				AsUser(F =>
				{
					// The show-message dialog has no Image control and exactly one button, OK.
					Seen = F.Caption + "|" + Find<TLabel>(F, "Message").Caption + "|" + Controls<TButton>(F).Length + "|" + (Find<TControl>(F, "Image") == null);
					Button(F, "OK").Click();
				}, () => { L.ShowMessage("Saved."); return 0; });
			}
			finally
			{
				Forms.Application.Title = Title;
			}
			Assert.Equal("Demo|Saved.|1|True", Seen);
		}

		[Fact]
		public void TheDefaultButtonIsOkThenYesThenRetryUnlessOneIsNamed()
		{
			TsiLang L = NewForm().siLang1;
			string Seen = null;
			// Encodes each button as its name plus + if it is Default, - if it is Cancel and * if
			// it has focus.
			Func<TForm, string> Roles = F =>
			{
				string S = "";
				foreach (TButton B in Controls<TButton>(F))
					S += B.Name + (B.Default ? "+" : "") + (B.Cancel ? "-" : "") + (F.ActiveControl == B ? "*" : "") + " ";
				return S.TrimEnd();
			};
			Action<TForm> PressEnter = F =>
			{
				Seen = Roles(F);
				// Clicks whichever button is Default, as pressing Enter would.
				foreach (TButton B in Controls<TButton>(F))
					if (B.Default) B.Click();
			};
			Assert.Equal(Borland.Vcl.Controls.Unit.mrRetry, AsUser(PressEnter, () => L.MessageDlg("Disk?", TMsgDlgType.mtError,
				TMsgDlgButtons.mbAbort | TMsgDlgButtons.mbRetry | TMsgDlgButtons.mbIgnore, 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel)));
			// With neither OK nor Yes in the set, Retry becomes default and focused; no button is
			// Cancel, because mbCancel is not shown.
			Assert.Equal("Abort Retry+* Ignore", Seen);

			Assert.Equal(Borland.Vcl.Controls.Unit.mrNo, AsUser(PressEnter, () => L.MessageDlg("Save?", TMsgDlgType.mtConfirmation,
				TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo | TMsgDlgButtons.mbCancel, 0, TMsgDlgBtn.mbNo, TMsgDlgBtn.mbCancel)));
			// Naming mbNo as the default overrides the preference for Yes, and mbCancel, now
			// shown, becomes the cancel button.
			Assert.Equal("Yes No+* Cancel-", Seen);
		}

		[Fact]
		public void CaptionsStoredAsUTF8AreShownDecoded()
		{
			TsiLang L = GermanForm().siLang1;
			// With StoreAsUTF8 set, the stored captions are decoded before display, so the umlauts
			// come out the same as in the plain test.
			L.StoreAsUTF8 = true;
			string Seen = null;
			AsUser(F =>
			{
				Seen = F.Caption + "|" + Button(F, "No_to_All").Caption;
				Button(F, "No_to_All").Click();
			}, () => L.MessageDlg("Alle?", TMsgDlgType.mtConfirmation, TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNoToAll, 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel));
			Assert.Equal("Bestätigen|Nein für &alle", Seen);
		}

		[Fact]
		public void TheHelpButtonAsksForTheDialogsHelpContextAndLeavesItOpen()
		{
			TsiLang L = NewForm().siLang1;
			string Asked = "";
			// Records each help request as command:data and returns true.
			Forms.Application.OnHelp = (ushort Command, int Data, ref bool CallHelp) => { Asked += Command + ":" + Data + " "; return true; };
			try
			{
				int Result = AsUser(F =>
				{
					// The first pass clicks Help and the dialog stays open, so a later idle pass
					// finds Asked filled and clicks Yes.
					if (Asked == "") Button(F, "Help").Click();
					else Button(F, "Yes").Click();
				}, () => L.MessageDlg("Go on?", TMsgDlgType.mtWarning, TMsgDlgButtons.mbYes | TMsgDlgButtons.mbHelp, 77, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel));
				// Exactly one help request was made, carrying the dialog's help context of 77.
				Assert.Equal("1:77 ", Asked);
				Assert.Equal(Borland.Vcl.Controls.Unit.mrYes, Result);
			}
			finally
			{
				Forms.Application.OnHelp = null;
			}
		}
	}

	public class FormStorageTests
	{
		/// <summary>
		/// Relative to HKEY_CURRENT_USER; each test appends its own subkey.
		/// </summary>
		const string Root = @"Software\LanveVel.Tests.";

		static TStoreForm NewStoreForm()
		{
			TStoreForm F;
			Forms.Application.CreateForm(out F);
			return F;
		}

		/// <summary>
		/// Bounds and window state joined into one string so a single Assert can compare them.
		/// </summary>
		static string Bounds(TCustomForm F) => F.Left + "," + F.Top + "," + F.Width + "," + F.Height + "," + F.WindowState;

		/// <summary>A form built in code with a TsiFormStorage on the test's own key.</summary>
		static TForm StoredForm(string SubKey, out TsiFormStorage Storage)
		{
			// Owned by Application and given known bounds of 100,80,400,300 before the storage is
			// attached.
			TForm F = new TForm(Forms.Application, 0, default(FormCreateOptions));
			F.SetBounds(100, 80, 400, 300);
			Storage = new TsiFormStorage(F) { SubKey = Root + SubKey };
			return F;
		}

		[Fact]
		public void AFormComesBackWhereItWasClosed()
		{
			try
			{
				TStoreForm F = NewStoreForm();
				// With nothing stored yet, TStoreForm opens at 100,80,400,300.
				Assert.Equal("100,80,400,300,wsNormal", Bounds(F));
				F.SetBounds(10, 20, 500, 350);
				// The bounds are set, then the form is closed and released; the next instance on
				// the same key must open with those bounds.
				F.Close();
				F.Release();

				F = NewStoreForm();
				Assert.Equal("10,20,500,350,wsNormal", Bounds(F));
				F.Release();
			}
			finally
			{
				// Passing false means no error is raised if the key was never written.
				Registry.CurrentUser.DeleteSubKeyTree(Root + "StoreForm", false);
			}
		}

		[Fact]
		public void AMinimizedOrMaximizedFormComesBackSoWithItsLastNormalBounds()
		{
			try
			{
				// Two instances share one subkey: the first leaves normal bounds of 10,20,500,350,
				// and the second is sized to 1024x768 and then maximized.
				TForm F = StoredForm("States", out TsiFormStorage Storage);
				F.SetBounds(10, 20, 500, 350);
				F.Release();
				F = StoredForm("States", out Storage);
				F.SetBounds(0, 0, 1024, 768);
				F.WindowState = TWindowState.wsMaximized;
				F.Release();

				F = StoredForm("States", out Storage);
				Storage.ReadSettings();
				// Reading restores the maximized state together with the earlier normal bounds,
				// not the 1024x768 size.
				Assert.Equal("10,20,500,350,wsMaximized", Bounds(F));

				// State is overwritten as the string Minimized, and it is read back as
				// wsMinimized.
				using (RegistryKey K = Registry.CurrentUser.OpenSubKey(Root + "States", true))
					K.SetValue("State", "Minimized");
				Storage.ReadSettings();
				Assert.Equal(TWindowState.wsMinimized, F.WindowState);
				F.Release();
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(Root + "States", false);
			}
		}

		[Fact]
		public void AMissingKeyOrABadValueLeavesTheFormAsItWas()
		{
			try
			{
				TForm F = StoredForm("Bad", out TsiFormStorage Storage);
				// Nothing is stored yet, so reading leaves the bounds as they were set.
				Storage.ReadSettings();
				Assert.Equal("100,80,400,300,wsNormal", Bounds(F));

				using (RegistryKey K = Registry.CurrentUser.CreateSubKey(Root + "Bad"))
				{
					K.SetValue("State", "Maximized");
					K.SetValue("Top", 5, RegistryValueKind.DWord);
					K.SetValue("Left", 5, RegistryValueKind.DWord);
					K.SetValue("Height", 50, RegistryValueKind.DWord);
					// Width is stored as a string while the other sizes are numbers; even with
					// State and three valid sizes present, none of the values is applied.
					K.SetValue("Width", "wide");
				}
				Storage.ReadSettings();
				Assert.Equal("100,80,400,300,wsNormal", Bounds(F));
				F.Release();
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(Root + "Bad", false);
			}
		}
	}
}
