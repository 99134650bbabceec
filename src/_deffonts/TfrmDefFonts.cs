/*
 * Dialog for editing the default-font table as list view rows whose caption is the language and
 * whose two sub-items hold the font name and the charset identifier. FormCreate fills the font
 * combo with the screen fonts and the charset combo with charset identifiers. Selecting rows loads
 * their shared values into the editors through UpdateEditors, and the Add, Replace, Delete and
 * Clear buttons change only the list view rows. After each edit, UpdateButtons works out which
 * buttons are enabled from the editor texts and the selection.
 */
using System;
using System.ComponentModel;
using Borland.Vcl.Classes;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Dialogs;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using static Borland.Delphi.System.Unit;
using static Borland.Vcl.Controls.Unit;
using static Borland.Vcl.Dialogs.Unit;
using static Borland.Vcl.Forms.Unit;
using static Borland.Vcl.Graphics.Unit;
using static Borland.Vcl.SysUtils.Unit;


namespace _deffonts
{
	public class TfrmDefFonts : TForm {
		public TListView ListView1;
		public TButton btnOK;
		public TButton btnCancel;
		public TLabel Label1;
		public TEdit edLanguage;
		public TButton btnAdd;
		public TButton btnReplace;
		public TLabel Label2;
		public TComboBox cbFontName;
		public TButton btnDelete;
		public TButton btnClear;
		public TLabel Label3;
		public TComboBox cbCharset;
    	
		public TfrmDefFonts(Component AOwner) : base(AOwner)
		{
		}
		public TfrmDefFonts(Component AOwner, int Dummy = 0, FormCreateOptions AFormState = default(FormCreateOptions)) : base(AOwner, Dummy, AFormState)
		{
		}
		public void FormCreate(object Sender) {
			cbFontName.Items.Assign(Screen.Fonts);
			// GetCharsetValues calls Append once for each charset identifier it knows.
			GetCharsetValues(cbCharset.Items.Append);
      
			ListView1.RowSelect = true;
		}
    
		public void FormShow(object Sender) {
			if (ListView1.Selected != null)
				UpdateEditors();
			UpdateButtons();
		}
    
		public void edLanguageChange(object Sender) {
			UpdateButtons();
		}
		public void btnAddClick(object Sender) {
			string Language = edLanguage.Text;
			string FontName = cbFontName.Text;
			string Charset = cbCharset.Text;
			// No duplicate check happens here; UpdateButtons enables Add only for a filled-in
			// language that is not listed yet and is not the placeholder.
			var Item = ListView1.Items.Add();
			Item.Caption = Language;
			Item.SubItems.Add(FontName);
			Item.SubItems.Add(Charset);

			UpdateButtons();
		}
		public void btnReplaceClick(object Sender) {
			TListItems items = ListView1.Items;
			for (int i = 0; i <= items.Count-1; ++i) {
				if (items[i].Selected) {
					// The placeholder in the language box means the selected rows had different
					// captions, so those captions are kept; an empty combo likewise leaves its
					// column unchanged.
					if (AnsiCompareText(edLanguage.Text, "<multiple values>") != 0)
						items[ i ].Caption = edLanguage.Text;
					if (!string.IsNullOrEmpty(cbFontName.Text))
						items[ i ].SubItems.set_Strings(0, cbFontName.Text);
					if (!string.IsNullOrEmpty(cbCharset.Text))
						items[ i ].SubItems.set_Strings(1, cbCharset.Text);
				}
			}
			UpdateButtons();
		}
		public void btnDeleteClick(object Sender) {
			ListView1.Items.BeginUpdate();
			try {
				// Walking backwards keeps the indexes of rows not yet visited valid after each
				// Delete.
				for (int i = ListView1.Items.Count-1; i >= 0; --i) {
					if (ListView1.Items[i].Selected)
						ListView1.Items.Delete(i);
				}
			} finally {
				ListView1.Items.EndUpdate();
			}
			UpdateButtons();
		}
    
		public void btnClearClick(object Sender) {
			if (MessageDlg("Are you sure you want to clear the entire list?", TMsgDlgType.mtWarning, TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0) == mrYes) {
				ListView1.Items.Clear();
				UpdateButtons();
			}
		}
		public void ListView1Change(object Sender, TListItem Item, TItemChange Change) {
			// While the form is being destroyed, the editors and buttons are left untouched.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0) {
				UpdateEditors();
				UpdateButtons();
			}
		}

		/// <summary>
		/// Merges the selected rows field by field: the first selected row sets each value, and any
		/// later row that differs turns it into "&lt;multiple values&gt;", which then stays. For
		/// rows captioned English and German that share a font, the language box shows the
		/// placeholder while the font combo still shows the shared font. Each combo selects the
		/// matching item, or none for the placeholder or an unknown value.
		/// </summary>
		internal void UpdateEditors() {
			TLangName Language;
			Language.Data = new byte[33];
			Language.Data[0] = 0;
			string FontName = "";
			string Charset = "";
			TListItems items = ListView1.Items;
			for (int i = 0; i < items.Count; ++i) {
				if (items[i].Selected) {
					if (ShortStrToStr(Language.Data) != "<multiple values>") {
						if (ShortStrToStr(Language.Data) == "") {
							byte[] tmp_d = new byte[256];
							StrToShortStr(ref tmp_d, 255, items[i].Caption);
							ShortStrCopy(ref Language.Data, tmp_d, 32);
						} else if (ShortStrToStr(Language.Data) != items[i].Caption) {
							StrToShortStr(ref Language.Data, 32, "<multiple values>");
						}
					}
					if (FontName != "<multiple values>") {
						if (string.IsNullOrEmpty(FontName))
							FontName = items[i].SubItems.get_Strings(0);
						else if (FontName != items[i].SubItems.get_Strings(0))
							FontName = "<multiple values>";
					}
					if (Charset != "<multiple values>") {
						if (string.IsNullOrEmpty(Charset))
							Charset = items[i].SubItems.get_Strings(1);
						else if (Charset != items[i].SubItems.get_Strings(1))
							Charset = "<multiple values>";
					}
				}
			}
			edLanguage.Text = ShortStrToStr(Language.Data);
			cbFontName.ItemIndex = cbFontName.Items.IndexOf(FontName);
			cbCharset.ItemIndex = cbCharset.Items.IndexOf(Charset);
			// The language box is locked while it shows the placeholder, so the placeholder cannot
			// be edited into a name.
			edLanguage.Enabled = edLanguage.Text != "<multiple values>";
		}

		internal void UpdateButtons() {
			bool HasItems = ListView1.Items.Count > 0;
			// Replace needs either all three fields filled, or the placeholder language with at
			// least one combo filled for an edit across several rows.
			bool AllFilled = !(string.IsNullOrEmpty(edLanguage.Text) || string.IsNullOrEmpty(cbFontName.Text) || string.IsNullOrEmpty(cbCharset.Text));
			bool MultipleFilled = AnsiCompareText(edLanguage.Text, "<multiple values>") == 0 &&
				!(string.IsNullOrEmpty(cbFontName.Text) && string.IsNullOrEmpty(cbCharset.Text));
			bool CanAdd = false;
			if (AllFilled) {
				TLangName tmp_s;
				byte[] tmp_d = new byte[256];
				StrToShortStr(ref tmp_d, 255, edLanguage.Text);
				tmp_s.Data = tmp_d;
				// Adding also needs a language not yet in the list, compared case-insensitively.
				CanAdd = !HasLanguage(this, tmp_s) && AnsiCompareText(edLanguage.Text, "<multiple values>") != 0;
			}
			btnAdd.Enabled = CanAdd;
			btnDelete.Enabled = ListView1.SelCount > 0;
			btnClear.Enabled = HasItems;
			btnReplace.Enabled = (AllFilled || MultipleFilled) && ListView1.SelCount > 0;
			ListView1.Enabled = HasItems;
		}

		private static bool HasLanguage(TfrmDefFonts Self, TLangName ALang) {
			ALang.Data = (byte[])ALang.Data.Clone();
			bool Result = false;
			// The loop ends at the first caption that matches case-insensitively.
			for (int i = 0; i < Self.ListView1.Items.Count && !Result; ++i)
				Result = AnsiCompareText(Self.ListView1.Items[i].Caption, ShortStrToStr(ALang.Data)) == 0;
			return Result;
		}
	}
}
