/*
 * Dialog for renaming the entries of a list box. FormShow snapshots the list as comma text,
 * selects the first entry and copies it into the edit box. Selecting an entry records its index,
 * Modify writes the edit text back into that slot, and UpdateButtons recomputes both buttons'
 * enabled states after every change.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi.System;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Types;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
namespace _langnames
{
	public class TfrmLangNames : TForm
	{
		public TListBox lbLanguages;
		public TEdit edName;
		public TButton btnModify;
		public TButton btnOK;
		public TButton btnCancel;
		public TLabel Label1;
		internal int FItemIndex;
		internal string FOldList;
		/// <summary>
		/// Compares ordinally and treats null like an empty string, so a null comma text and ""
		/// count as equal.
		/// </summary>
		internal static bool StringsEqual(string A, string B)
		{
			return string.CompareOrdinal(A ?? "", B ?? "") == 0;
		}
		
		public void lbLanguagesClick(object Sender)
		{
			// -1 means no selection, and UpdateButtons keeps Modify disabled while FItemIndex
			// holds it.
			FItemIndex = lbLanguages.ItemIndex;
			if (FItemIndex != -1) edName.Text = lbLanguages.Items.get_Strings(FItemIndex); else edName.Text = "";
		}
		
		public void btnModifyClick(object Sender)
		{
			lbLanguages.Items.set_Strings(FItemIndex, edName.Text);
			UpdateButtons();
		}
		
		public void FormShow(object Sender)
		{
			TListBox l = lbLanguages;
			// Taken before any edit so UpdateButtons can tell whether the list changed at all.
			FOldList = l.Items.CommaText;
			l.ItemIndex = 0;
			lbLanguagesClick(Sender);
			UpdateButtons();
		}
		
		public void lbLanguagesDrawItem(TWinControl Control, int Index, TRect Rect, TOwnerDrawState State)
		{
			string S;
			TCanvas lCanvas = ((TListBox)Control).Canvas;
			lCanvas.FillRect(Rect);
			S = ((TListBox)Control).Items.get_Strings(Index);
			// Empty names are drawn as a placeholder in their own font colour instead of as a
			// blank row.
			if (StringsEqual(S, ""))
			{
				S = "<no name>";
				lCanvas.Font.Color = unchecked((TColor)0xff000011);
			}
			else lCanvas.Font.Color = unchecked((TColor)0xff000008);
			// When the lowest State bit is set, this colour overrides the one chosen above.
			if (((int)State & 1) != 0) lCanvas.Font.Color = unchecked((TColor)0xff000005);
			lCanvas.TextOut(Rect.Left + 1, Rect.Top + 1, S);
		}
		
		public void edNameChange(object Sender)
		{
			UpdateButtons();
		}
		
		public void lbLanguagesMeasureItem(TWinControl Control, int Index, ref int Height)
		{
			// Row height is the canvas height of "H" plus 4 pixels, so 13 becomes 17.
			Height = ((Control as TListBox)).Canvas.TextHeight("H") + 4;
		}
		
		internal void UpdateButtons()
		{
			TListBox l = lbLanguages;
			TButton ok = btnOK;
			// OK is enabled only when no entry is empty and the list differs from the snapshot
			// taken in FormShow.
			if (Unit.ContainsEmptyItems(l.Items) || StringsEqual(FOldList, l.Items.CommaText)) ok.Enabled = false; else ok.Enabled = true;
			string S = Borland.Vcl.SysUtils.Unit.Trim(edName.Text);
			TButton m = btnModify;
			// The edit text is trimmed before comparing, so text that differs from the entry only
			// by surrounding spaces leaves Modify disabled.
			if (StringsEqual(S, "") || FItemIndex == -1 || StringsEqual(S, l.Items.get_Strings(FItemIndex))) m.Enabled = false; else m.Enabled = true;
		}
		static TfrmLangNames()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		public TfrmLangNames(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}
		public TfrmLangNames(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue((FormCreateOptions)0)] FormCreateOptions Options) : base(AOwner, Dummy, Options)
		{
		}
	}
}
