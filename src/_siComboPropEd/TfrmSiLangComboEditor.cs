/*
 * Provides a form that edits per-language settings for a TsiLangCombo: name, font, charset and
 * flag image. FormCreate fills the font list, the charset list (through the AddCharacterSet
 * callback) and the flag image list. It also adds one flag-combo entry per image. Each entry in
 * lbLanguages carries a TLanguageInfo object. lbLanguagesClick writes the editor fields back into
 * the entry last shown (LastIndex) before loading the newly selected one. btOKClick calls
 * lbLanguagesClick so that the entry on screen is saved too. FormDestroy frees every object held
 * in FLangsInfo and then the list itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Borland.Vcl;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Messages;
using Borland.Vcl.Types;
using Borland.Vcl.Classes;
using Borland.Vcl.Dialogs;
using Borland.Vcl.Graphics;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Controls;
using Borland.Vcl.Design;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.Forms;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.ImgList;
using Borland.Vcl.Windows;
using Borland.Vcl.ExtDlgs;
using siLangCombo;
using Borland.Delphi.System;

namespace _siComboPropEd {
	public class TfrmSiLangComboEditor : TForm {
		public TLabel Label1;
		public TListBox lbLanguages;
		public TGroupBox GroupBox1;
		public TLabel Label2;
		public TEdit edLangName;
		public TLabel Label3;
		public TComboBox cbLangFont;
		public TLabel Label4;
		public TComboBox cbLangCharset;
		public TLabel Label5;
		public TComboBox cbFlags;
		public TPanel pnImage;
		public TImage imgLangImage;
		public TLabel Label6;
		public TButton OkButton;
		public TButton btCancel;
		public Borland.Vcl.Controls.TImageList ilFlags;
		public TOpenPictureDialog opdCustomFlag;
		/// <summary>
		/// The combo being edited; FLangsInfo holds objects that this form owns and frees in
		/// FormDestroy.
		/// </summary>
		internal TsiLangCombo FCombo;
		internal TList FLangsInfo;
		/// <summary>
		/// Index of the lbLanguages entry whose data is in the editor fields; lbLanguagesClick
		/// saves back to it only when it is above -1.
		/// </summary>
		internal int LastIndex;
		
		static TfrmSiLangComboEditor()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(_siComboPropEd.Unit).TypeHandle);
		}
		
		public TfrmSiLangComboEditor(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}
		
		public TfrmSiLangComboEditor(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [DefaultParameterValue(default(FormCreateOptions))] [In] FormCreateOptions Options) : base(AOwner, Dummy, Options)
		{
		}
		
		public void FormCreate(object Sender)
		{
			FLangsInfo = new TList();
			cbLangFont.Items.Assign(Borland.Vcl.Forms.Unit.Screen.Fonts);
			// GetCharsetValues calls AddCharacterSet once per charset name, which fills
			// cbLangCharset with names that IdentToCharset can later convert back.
			Borland.Vcl.Graphics.Unit.GetCharsetValues(new TGetStrProc(this.AddCharacterSet));
			ilFlags.Clear();
			TBitmap LBitmap = new TBitmap();
			try
			{
				LBitmap.LoadFromResourceName(Borland.Vcl.WinUtils.Unit.HInstance(), "SICOMBOFLAGS");
				// Pixels in clFuchsia become transparent, so every flag in the image list is drawn
				// masked.
				ilFlags.AddMasked(LBitmap, Borland.Vcl.Graphics.Unit.clFuchsia);
			}
			finally
			{
				LBitmap.Free();
			}
			// Adds one numbered entry per image, e.g. a strip holding 10 flags adds entries "0" to
			// "9".
			int LCount = 0;
			while (LCount <= ilFlags.Count - 1)
			{
				cbFlags.Items.Add(Borland.Vcl.SysUtils.Unit.IntToStr(LCount));
				LCount++;
			}
		}
		
		/// <summary>
		/// Entries 0 and 1 are drawn as text, and any entry from index 2 draws image Index - 2. For
		/// example, entry 5 shows image 3.
		/// </summary>
		public void cbFlagsDrawItem(TWinControl Control, int Index, TRect Rect, TOwnerDrawState State)
		{
			TCanvas LCanvas = ((Control as TComboBox)).Canvas;
			LCanvas.FillRect(Rect);
			if (Index < 2)
			{
				// Selected or focused entries use highlight text colour so the text stays readable
				// on the filled highlight background.
				if ((State & (TOwnerDrawState.odFocused | TOwnerDrawState.odSelected)) != 0)
				{
					LCanvas.Font.Color = Borland.Vcl.Graphics.Unit.clHighlightText;
				}
				else
				{
					LCanvas.Font.Color = Borland.Vcl.Graphics.Unit.clWindowText;
				}
				LCanvas.TextOut(Rect.Left + 2, Rect.Top + 1, (Control as TComboBox).Items.get_Strings(Index));
				// Draws a line along the bottom of entry 1, which separates the two text entries
				// from the flag images below them.
				if (Index == 1)
				{
					LCanvas.Pen.Color = Borland.Vcl.Graphics.Unit.clWindowText;
					LCanvas.Pen.Style = TPenStyle.psSolid;
					LCanvas.MoveTo(Rect.Left + 1, Rect.Bottom - 1);
					LCanvas.LineTo(Rect.Right - 1, Rect.Bottom - 1);
				}
			}
			else
			{
				if ((State & (TOwnerDrawState.odFocused | TOwnerDrawState.odSelected)) != 0)
				{
					ilFlags.DrawingStyle = TDrawingStyle.dsFocus;
				}
				else
				{
					ilFlags.DrawingStyle = TDrawingStyle.dsNormal;
				}
				ilFlags.Draw((Control as TComboBox).Canvas, Rect.Left + 4, Rect.Top + 1, Index - 2, true);
			}
		}
		
		public void cbFlagsChange(object Sender)
		{
			// Entry 0 loads a flag from a file, entry 1 removes the flag, and a higher entry
			// copies image ItemIndex - 2 from the list.
			if (cbFlags.ItemIndex == 0)
			{
				if (opdCustomFlag.Execute())
				{
					imgLangImage.Picture.Bitmap.LoadFromFile(opdCustomFlag.FileName);
					// An empty caption hides the "(No image)" text on the panel behind the
					// picture.
					pnImage.Caption = "";
				}
			}
			else
			{
				if (cbFlags.ItemIndex == 1)
				{
					pnImage.Caption = "(No image)";
					imgLangImage.Picture.Bitmap = null;
				}
				else
				{
					if (cbFlags.ItemIndex > 1)
					{
						pnImage.Caption = "(No image)";
						imgLangImage.Picture.Bitmap = null;
						// Normal style is set so the copied bitmap does not carry the focus look
						// left over from cbFlagsDrawItem.
						ilFlags.DrawingStyle = TDrawingStyle.dsNormal;
						ilFlags.GetBitmap(cbFlags.ItemIndex - 2, imgLangImage.Picture.Bitmap);
						pnImage.Caption = "";
					}
				}
			}
			// Clearing the selection leaves no entry selected, so the combo acts only as a picker
			// and the chosen value lives in imgLangImage.
			cbFlags.ItemIndex = -1;
		}
		
		public void FormDestroy(object Sender)
		{
			while (FLangsInfo.Count > 0)
			{
				// Each object is freed before its slot is deleted, working from index 0 until the
				// list is empty.
				Borland.Delphi.System.TObjectHelper.Free(FLangsInfo.get_Items(0));
				FLangsInfo.Delete(0);
			}
			FLangsInfo.Free();
		}
		
		public void lbLanguagesClick(object Sender)
		{
			// Saves the fields shown on screen into the previous entry before they are overwritten
			// by the new selection.
			if (LastIndex > -1)
			{
				TLanguageInfo LInfo = (lbLanguages.Items.get_Objects(LastIndex) as TLanguageInfo);
				LInfo.LanguageName = edLangName.Text;
				LInfo.FontName = cbLangFont.Text;
				int ACharset = 0;
				// A charset name the graphics unit does not recognise is stored as
				// DEFAULT_CHARSET.
				if (Borland.Vcl.Graphics.Unit.IdentToCharset(cbLangCharset.Text, ref ACharset))
				{
					LInfo.FontCharset = (TFontCharset)(byte)ACharset;
				}
				else
				{
					LInfo.FontCharset = TFontCharset.DEFAULT_CHARSET;
				}
				// A width of 0 marks "no flag"; the loading branch below treats only Width > 0 as
				// a flag image.
				LInfo.FlagImage.Width = 0;
				if (imgLangImage.Picture.Bitmap != null)
				{
					LInfo.FlagImage.Assign(imgLangImage.Picture.Bitmap);
				}
			}
			string ACharsetName = "";
			if (lbLanguages.ItemIndex != -1)
			{
				LastIndex = lbLanguages.ItemIndex;
				TLanguageInfo LInfo = (lbLanguages.Items.get_Objects(lbLanguages.ItemIndex) as TLanguageInfo);
				edLangName.Text = LInfo.LanguageName;
				// IndexOf gives -1 for a font missing from Screen.Fonts, which leaves the font
				// combo without a selection.
				cbLangFont.ItemIndex = cbLangFont.Items.IndexOf(LInfo.FontName);
				// CharsetToIdent fails for a value with no name, so DEFAULT_CHARSET is selected
				// instead.
				if (!Borland.Vcl.Graphics.Unit.CharsetToIdent((int)LInfo.FontCharset, ref ACharsetName))
				{
					ACharsetName = "DEFAULT_CHARSET";
				}
				cbLangCharset.ItemIndex = cbLangCharset.Items.IndexOf(ACharsetName);
				if (LInfo.FlagImage.Width > 0)
				{
					imgLangImage.Picture.Bitmap.Assign(LInfo.FlagImage);
					pnImage.Caption = "";
				}
				else
				{
					imgLangImage.Picture.Bitmap = null;
					pnImage.Caption = "(No image)";
				}
			}
		}
		
		public void btOKClick(object Sender)
		{
			// Runs the save half of lbLanguagesClick for the entry on screen and then reloads the
			// current selection.
			lbLanguagesClick(Sender);
		}
		
		public void cbFlagsMeasureItem(TWinControl Control, int Index, ref int Height)
		{
			try {
				// Row height is the text height of "H" plus 4 pixels of padding; if measuring
				// throws, Height keeps the value it came in with.
				Height = cbFlags.Canvas.TextHeight("H") + 4;
			}
			catch (Exception) {
			}
		}
		
		internal void AddCharacterSet([In] string S)
		{
			cbLangCharset.Items.Add(S);
		}
	}
}
