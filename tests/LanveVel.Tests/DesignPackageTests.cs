/*
 * Drives the LanveVel design-time package the way the IDE does. Each test's constructor loads the
 * package, opens an empty design-state TDesignForm and puts a TDesigner on it, and Dispose clears
 * the idle hook and unloads the package again. Tests reach components by name through the designer
 * and get property editors through DesignPackage.Property, then check what the editors list and
 * set and how many modifications they report. Any dialog a call brings up is answered by the
 * AsUser hook on Application.OnIdle, so the hook has to be in place before the call that shows the
 * dialog.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Borland.Vcl.Classes;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.Design.DesignMenus;
using Borland.Vcl.Forms;
using raltaLia;
using Xunit;
using Editors = Borland.Vcl.Design.DesignEditors.Unit;
using Forms = Borland.Vcl.Forms.Unit;

namespace LanveVel.Tests
{
	/// <summary>The design-time package as the IDE drives it, loaded around each test.</summary>
	public class DesignPackageTests : IDisposable
	{
		/// <summary>
		/// The form every test works on; siLang1, Label1, Button1 and siLangDispatcher1 are looked
		/// up on it through the designer.
		/// </summary>
		readonly TDesignForm Form;
		/// <summary>
		/// Tests read its ModifiedCount to check how many edits an editor reported.
		/// </summary>
		readonly TDesigner Designer;

		/// <summary>
		/// Load runs before OpenForm so the package's editors are registered before the form and
		/// its designer exist; after the first test, Load only restores the marker atom.
		/// </summary>
		public DesignPackageTests()
		{
			DesignPackage.Load();
			Form = DesignPackage.OpenForm();
			Designer = new TDesigner(Form);
		}

		/// <summary>
		/// The hook is cleared first so a leftover user action cannot fire on a dialog from the
		/// next test; then Unload removes the marker atom.
		/// </summary>
		public void Dispose()
		{
			Forms.Application.OnIdle = null;
			DesignPackage.Unload();
		}

		Component Comp(string Name) => Designer.GetComponent(Name);

		/// <summary>
		/// Returns null when the package gives that component's property no editor, because
		/// DesignPackage.Property only sets its result on a name match.
		/// </summary>
		IProperty Property(string Component, string Name) => DesignPackage.Property(Designer, Comp(Component), Name);

		/// <summary>Acts as the user on each dialog that comes up.</summary>
		static void AsUser(Action<TCustomForm> Act)
		{
			// Each call replaces the previous hook, so only one user action is active at a time,
			// and it runs on every idle pass while some form is active.
			Forms.Application.OnIdle = (object Sender, ref bool Done) =>
			{
				if (Forms.Screen.ActiveForm != null) Act(Forms.Screen.ActiveForm);
			};
		}

		[Fact]
		public void TheSharewareNoticeShowsAtRunTimeOnceThePackageIsUnloaded()
		{
			// Each dialog adds the first line of its Message label and a ';', so Seen records both
			// how many dialogs appeared and how each began.
			string Seen = "";
			AsUser(Dialog =>
			{
				Seen += ((Borland.Vcl.StdCtrls.TLabel)TComponentHelper.FindComponent(Dialog, "Message")).Caption.Split('\r')[0] + ";";
				Dialog.ModalResult = Borland.Vcl.Controls.Unit.mrNo;
			});
			// While the package is loaded, creating a form and switching its language brings up no
			// dialog.
			new TLangForm(null).siLang1.ActiveLanguage = 2;
			Assert.Equal("", Seen);
			// Unloading removes the marker atom, so the same steps must now show the notice.
			DesignPackage.Unload();
			new TLangForm(null).siLang1.ActiveLanguage = 2;
			Assert.StartsWith("Shareware", Seen);
			// Exactly two dialogs came up in all, and both came after the unload.
			Assert.Equal(2, Seen.Split(';').Length - 1);
		}

		[Fact]
		public void RegisterFillsThePalettePagesAndTheEditorTables()
		{
			// Distinct keeps the first occurrence of each class, so the string names each class
			// once, in the order it was first registered on the LanveVel page.
			Assert.Equal("TsiLang TsiLangRT TsiLangLinked TsiLangTLV TsiLangDispatcher TsiLabel TsiFormStorage TsiLangCombo",
				string.Join(" ", Borland.Vcl.Classes.Unit.RegisteredComponents["LanveVel"].Select(C => C.InstanceType.Name).Distinct()));
			Assert.Equal(11, Borland.Vcl.Classes.Unit.RegisteredComponents["siDialogs"].Select(C => C.InstanceType).Distinct().Count());
			Assert.Equal("TTranslationsEditor", Borland.Vcl.Design.DesignIntf.Unit.GetComponentEditorClass(typeof(siLangRT.TsiLangRT)).Name);
			Assert.Equal("TDispatcherEditor", Borland.Vcl.Design.DesignIntf.Unit.GetComponentEditorClass(typeof(siLangCombo.TsiLangCombo)).Name);
			Assert.Equal("TsiStringsProperty", Borland.Vcl.Design.DesignIntf.Unit.GetPropertyEditorClass(typeof(TStrings), typeof(TsiLang), "Hints").Name);
			Assert.Equal("TExcludePropertyEditor", Borland.Vcl.Design.DesignIntf.Unit.GetPropertyEditorClass(typeof(TStrings), typeof(TsiLang), "SmartExcludeProps").Name);
			Assert.Equal("TCommonContainerProperty", Borland.Vcl.Design.DesignIntf.Unit.GetPropertyEditorClass(typeof(TsiCustomLang), typeof(siLngLnk.TsiLangLinked), "CommonContainer").Name);
			// LangNames on TsiLang gets no editor of its own, unlike Hints and SmartExcludeProps
			// on the same class.
			Assert.Null(Borland.Vcl.Design.DesignIntf.Unit.GetPropertyEditorClass(typeof(TStrings), typeof(TsiLang), "LangNames"));
			Assert.Contains(Borland.Vcl.Design.DesignIntf.Unit.SelectionEditors, E => E.EditorClass == typeof(siPropEditors.TExcludeComponentEditor));
			Assert.Equal(typeof(siActns.TsiLangChangeLanguage), Borland.Vcl.ActnList.Unit.RegisteredActions["siLang"][0].InstanceType);
		}

		[Fact]
		public void TheTranslationsEditorsVerbsUpdateTheListsAndToggleIgnoreRemovals()
		{
			TsiLang L = (TsiLang)Comp("siLang1");
			IComponentEditor Editor = Editors.GetComponentEditor(L, Designer);
			// Verb indices follow this list: 1 updates the lists, 2 toggles Ignore Removals, 3 is
			// a separator and 4 is Translate source.
			Assert.Equal(new[] { "Translation Editor...", "Update Translations", "Ignore Removals", "-", "Translate source" },
				Enumerable.Range(0, Editor.GetVerbCount()).Select(Editor.GetVerb));

			L.Captions.Clear();
			Editor.ExecuteVerb(1);
			Assert.Contains("Button1\u0001OK", L.Captions.Text);
			Assert.Equal(1, Designer.ModifiedCount);

			var Item = new TDesignerMenuItem();
			Editor.ExecuteVerb(2);
			// PrepareItem copies the toggle's state into the menu item's Checked, so the state
			// flips with each ExecuteVerb(2).
			Editor.PrepareItem(2, Item);
			Assert.True(Item.Checked);
			Editor.ExecuteVerb(2);
			Editor.PrepareItem(2, Item);
			Assert.False(Item.Checked);
			Editor.PrepareItem(4, Item);
			Assert.False(Item.Enabled);
		}

		/// <summary>The form saved as the IDE saves it and opened again in the designer.</summary>
		static TForm Reopen(TForm Saved)
		{
			// The form is streamed the way a form file is saved, then read into a new design-state
			// form, so only what the writer stored comes back.
			var Text = new TWriter();
			Text.WriteRootComponent(Saved);
			TForm Reopened = new TDesignForm(null, 0, default(FormCreateOptions));
			TComponentHelper.SetDesigning(Reopened, true, true);
			new TReader(Text.Text).ReadRootComponent(Reopened);
			return Reopened;
		}

		[Fact]
		public void TheLanguagePropertyListsTheNamesAndSwitchesTheFormWhichReopensInThatLanguage()
		{
			IProperty Language = Property("siLang1", "Language");
			var Values = new System.Collections.Generic.List<string>();
			// GetValues calls back once per language name, in language order.
			Language.GetValues(Values.Add);
			Assert.Equal(new[] { "English", "Deutsch" }, Values);
			// Setting the value by name selects that language's 1-based index: Deutsch is the
			// second name, so ActiveLanguage becomes 2.
			Language.SetValue("Deutsch");
			Assert.Equal(2, ((TsiLang)Comp("siLang1")).ActiveLanguage);
			Assert.Equal("Hallo", ((Borland.Vcl.StdCtrls.TLabel)Comp("Label1")).Caption);
			Assert.Equal(1, Designer.ModifiedCount);

			((TsiLang)Comp("siLang1")).LangDispatcher = null;
			TForm Reopened = Reopen(Form);
			TsiLang Lang = (TsiLang)TComponentHelper.FindComponent(Reopened, "siLang1");
			Assert.Equal(2, Lang.ActiveLanguage);
			Assert.Equal("Deutsch", Lang.Language);
			Assert.Equal("Hallo", ((Borland.Vcl.StdCtrls.TLabel)TComponentHelper.FindComponent(Reopened, "Label1")).Caption);
			Lang.Language = "English";
			Assert.Equal("Hello", ((Borland.Vcl.StdCtrls.TLabel)TComponentHelper.FindComponent(Reopened, "Label1")).Caption);
			// The stored entry still holds both values, Hello then Hallo, in language order.
			Assert.Equal("Label1\u0001Hello\u0001Hallo", Lang.Captions[0]);
			// The same round trip runs for the other two translation classes, each on its own
			// form, to check that ActiveLanguage is stored for them too.
			foreach (Type Other in new[] { typeof(siLangRT.TsiLangRT), typeof(siLngLnk.TsiLangLinked) })
			{
				TForm Own = new TDesignForm(null, 0, default(FormCreateOptions));
				TComponentHelper.SetDesigning(Own, true, true);
				TsiCustomLang L = (TsiCustomLang)Activator.CreateInstance(Other, (Component)Own);
				TComponentHelper.SetName(L, "Other1");
				L.NumOfLanguages = 2;
				L.ActiveLanguage = 2;
				Assert.Equal(2, ((TsiCustomLang)TComponentHelper.FindComponent(Reopen(Own), "Other1")).ActiveLanguage);
			}
		}

		[Fact]
		public void DoubleClickingADispatcherEditsItsLanguageNamesThroughItsSetter()
		{
			string Caption = null;
			AsUser(Dialog =>
			{
				// Records the dialog's caption, adds a third name to the memo and confirms with
				// OK.
				Caption = Dialog.Caption;
				((Borland.Vcl.StdCtrls.TMemo)TComponentHelper.FindComponent(Dialog, "Memo")).Lines.Add("Français");
				((Borland.Vcl.StdCtrls.TButton)TComponentHelper.FindComponent(Dialog, "OK")).Click();
			});
			// Edit is the call a double-click makes, and the dialog runs modally inside it.
			Editors.GetComponentEditor(Comp("siLangDispatcher1"), Designer).Edit();
			Assert.EndsWith("LangNames", Caption);
			TsiLangDispatcher Disp = (TsiLangDispatcher)Comp("siLangDispatcher1");
			Assert.Equal("English,Deutsch,Français", Disp.LangNames.CommaText);
			var Values = new System.Collections.Generic.List<string>();
			Property("siLangDispatcher1", "Language").GetValues(Values.Add);
			// The new name reaches three places: the dispatcher's count, the Language editor's
			// list and the linked TsiLang's count.
			Assert.Equal(new[] { 3, 3, 3 }, new[] { Disp.NumOfLanguages, Values.Count, ((TsiLang)Comp("siLang1")).NumOfLanguages });
			Assert.Equal(1, Designer.ModifiedCount);
		}

		[Fact]
		public void TheCommonContainerPropertyOffersTheTranslationComponentsOfTheOpenForms()
		{
			// A second design-state form with its own designer; adding Form to its OtherRoots lets
			// that designer see the first form's components.
			var Other = new TForm(null, 0, default(FormCreateOptions));
			TComponentHelper.ChangeName(Other, "LinkedForm");
			TComponentHelper.SetDesigning(Other, true, true);
			var Linked = new siLngLnk.TsiLangLinked(Other);
			TComponentHelper.SetName(Linked, "siLangLinked1");
			var OtherDesigner = new TDesigner(Other);
			OtherDesigner.OtherRoots.Add(Form);
			IProperty Container = DesignPackage.Property(OtherDesigner, Linked, "CommonContainer");

			var Values = new System.Collections.Generic.List<string>();
			Container.GetValues(Values.Add);
			// Components on the designer's own form are listed by name alone, and those on other
			// roots as FormName.ComponentName.
			Assert.Equal(new[] { "siLangLinked1", "DesignForm.siLang1" }, Values);
			Container.SetValue("DesignForm.siLang1");
			Assert.Same(Comp("siLang1"), Linked.CommonContainer);
			// GetValue returns the qualified name that was just set.
			Assert.Equal("DesignForm.siLang1", Container.GetValue());
		}

		[Fact]
		public void TheExcludeCommandAddsTheComponentOrItsWholeClass()
		{
			TsiLang L = (TsiLang)Comp("siLang1");
			var Editor = new siPropEditors.TExcludeComponentEditor(Designer);
			string Answer = "Yes";
			// The dialog is answered with whatever Answer holds when it comes up, so each loop
			// pass sets Answer before running the command.
			AsUser(Dialog => ((Borland.Vcl.StdCtrls.TButton)TComponentHelper.FindComponent(Dialog, Answer)).Click());
			foreach (var Pick in new[] { Tuple.Create("Label1", "Yes"), Tuple.Create("Button1", "YesToAll") })
			{
				Answer = Pick.Item2;
				var Selection = new TDesignerSelections();
				Selection.Add(Comp(Pick.Item1));
				Designer.SetSelections(Selection);
				// Yes adds the selected component by name; YesToAll adds its class with a leading
				// '!'.
				Editor.ExecuteVerb(0, Selection);
			}
			Assert.Equal("Label1,!TButton", L.DoNotTranslate.CommaText);
			// Each exclude command reports one modification.
			Assert.Equal(2, Designer.ModifiedCount);

			var Self = new TDesignerSelections();
			Self.Add(L);
			Designer.SetSelections(Self);
			var Item = new TDesignerMenuItem();
			Editor.PrepareItem(0, Item);
			// With the TsiLang itself selected, the exclude command is disabled.
			Assert.False(Item.Enabled);
		}
	}
}
