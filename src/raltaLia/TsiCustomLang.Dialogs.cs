/*
 * Builds localized replacements for the standard VCL message and input dialogs at run time, then
 * exposes the component's string lists as properties. CreateMessageDialog sizes a form from the
 * font's average character size, adds an optional system icon, a wrapped message label and one
 * button per set bit of Buttons, and takes its title from DlgsCaptions. MessageDlg, MessageDlgPos
 * and the ShowMessage methods all funnel into MessageDlgPosHelp, which shows that form modally and
 * then releases it. InputQuery builds its own prompt, edit and OK/Cancel form, and InputBox wraps
 * it. Controls come from class references in Unit and are configured by property name, and a
 * property the class lacks is skipped.
 */
using Borland.Vcl;
namespace raltaLia
{
	using System.Runtime.InteropServices;
	using Borland.Vcl.Controls;
	using Borland.Vcl.Dialogs;
	using Borland.Vcl.ExtCtrls;
	using Borland.Vcl.Forms;
	using Borland.Vcl.StdCtrls;
	using Borland.Vcl.Types;

	public partial class TsiCustomLang : System.ComponentModel.Component
	{
		/// <summary>
		/// Returns a form that has not been shown, created with Application as owner; the caller
		/// must free or release it, as MessageDlgPosHelp does.
		/// </summary>
		public TForm CreateMessageDialog(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, [DefaultParameterValue(TMsgDlgBtn.mbOK)] TMsgDlgBtn DefaultBtn, [DefaultParameterValue(TMsgDlgBtn.mbCancel)] TMsgDlgBtn CancelBtn)
		{
			TForm result = Unit.MsgDlgFormClass.Create(Borland.Vcl.Forms.Unit.Application) as TForm;
			result.BiDiMode = Borland.Vcl.Forms.Unit.Application.BiDiMode;
			result.BorderStyle = TFormBorderStyle.bsDialog;
			// The font charset comes from the form owning this component, else from the form
			// owning FFontsInfoHolder; otherwise the form's own font is left unchanged.
			if (Borland.Vcl.Classes.TComponentHelper.get_Owner(this) is TCustomForm)
				result.Font.Charset = (Borland.Vcl.Classes.TComponentHelper.get_Owner(this) as TCustomForm).Font.Charset;
			else
			if ((FFontsInfoHolder != null) && (Borland.Vcl.Classes.TComponentHelper.get_Owner(FFontsInfoHolder) is TCustomForm))
				result.Font.Charset = (Borland.Vcl.Classes.TComponentHelper.get_Owner(FFontsInfoHolder) as TCustomForm).Font.Charset;

			// The canvas must use the form font before any DrawText measuring below, or the sizes
			// would come from another font.
			result.Canvas.Font = result.Font;
			// poDesigned keeps the Left and Top that are computed further down.
			result.Position = TPosition.poDesigned;
			TMessageForm MsgForm = new TMessageForm(result);
			MsgForm.MessageForm = result;
			System.Reflection.MemberInfo prfn;
			// KeyPreview is set to true through property info, and only if the form class
			// publishes it.
			prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(result.GetType(), "KeyPreview");
			if (prfn != null)
				Borland.Vcl.TypInfo.Unit.SetOrdProp(result, prfn, 1);
			TPoint AveCharSize = Unit.SiGetAveCharSize(result.Canvas);
			// Metrics are dialog units scaled by the average character size: X counts quarters of
			// the character width and Y eighths of its height. With an average of 8 by 16 pixels,
			// both margins are 16, both spacings are 20 and the minimum button width is 100.
			int HorzMargin = Borland.Vcl.Windows.Unit.MulDiv(8, AveCharSize.X, 4);
			int VertMargin = Borland.Vcl.Windows.Unit.MulDiv(8, AveCharSize.Y, 8);
			int HorzSpacing = Borland.Vcl.Windows.Unit.MulDiv(10, AveCharSize.X, 4);
			int VertSpacing = Borland.Vcl.Windows.Unit.MulDiv(10, AveCharSize.Y, 8);
			int ButtonWidthMax = Borland.Vcl.Windows.Unit.MulDiv(50, AveCharSize.X, 4);
			int ButtonWidth = 0;
			TRect TextRect;
			TMsgDlgBtn B = TMsgDlgBtn.mbYes;
			// Each bit of Buttons is tested at the button's ordinal, from mbYes to mbHelp. A
			// caption's width plus 8 pixels can only widen the shared width, so every button gets
			// the widest caption's width, and never less than 50 units.
			do
			{
				if (((int)Buttons & (1 << (int)B)) != 0)
				{
					string Caption = GetDlgButtonCaption(B);
					TextRect = Borland.Vcl.Types.Unit.Rect(0, 0, 0, 0);
					// DT_CALCRECT only measures the single-line caption into TextRect; nothing is
					// drawn.
					Borland.Vcl.Windows.Unit.DrawText(result.Canvas.Handle, Caption, -1, ref TextRect,
						(uint)(Borland.Vcl.Windows.Unit.DT_CALCRECT | Borland.Vcl.Windows.Unit.DT_LEFT | Borland.Vcl.Windows.Unit.DT_SINGLELINE
						| ((TControl)result).DrawTextBiDiModeFlagsReadingOnly()));
					ButtonWidth = TextRect.Right - TextRect.Left + 8;
				}
				if (ButtonWidth > ButtonWidthMax)
					ButtonWidthMax = ButtonWidth;
				B++;
			} while (B <= TMsgDlgBtn.mbHelp);
			ButtonWidth = ButtonWidthMax;
			int ButtonHeight = Borland.Vcl.Windows.Unit.MulDiv(14, AveCharSize.Y, 8);
			int ButtonSpacing = Borland.Vcl.Windows.Unit.MulDiv(4, AveCharSize.X, 4);
			// The message is measured with word wrap inside half the screen width, so long text
			// grows taller rather than wider; Right and Bottom then hold its size.
			Borland.Vcl.Windows.Unit.SetRect(out TextRect, 0, 0, Borland.Vcl.Forms.Unit.Screen.Width / 2, 0);
			Borland.Vcl.Windows.Unit.DrawText(result.Canvas.Handle, Msg, (Msg == null ? 0 : Msg.Length) + 1, ref TextRect,
				(uint)(Borland.Vcl.Windows.Unit.DT_EXPANDTABS | Borland.Vcl.Windows.Unit.DT_CALCRECT | Borland.Vcl.Windows.Unit.DT_WORDBREAK
				| Borland.Vcl.Windows.Unit.DT_LEFT | ((TControl)result).DrawTextBiDiModeFlagsReadingOnly()));
			// IconIDs is indexed by dialog type, and zero means no icon. An icon reserves 32
			// pixels plus HorzSpacing on the left and a height of at least 32 pixels.
			int ImageID = Unit.IconIDs[(int)DlgType];
			int TextWidth = TextRect.Right;
			int TextHeight = TextRect.Bottom;
			if (ImageID != 0)
			{
				TextWidth += 32 + HorzSpacing;
				if (TextHeight < 32)
					TextHeight = 32;
			}
			int ButtonCount = 0;
			B = TMsgDlgBtn.mbYes;
			do
			{
				if (((int)Buttons & (1 << (int)B)) != 0)
					ButtonCount++;
				B++;
			} while (B <= TMsgDlgBtn.mbHelp);
			// Example: three buttons of width 100 with spacing 8 give 3*100 + 8*2 = 316. With no
			// buttons the group width stays 0.
			int ButtonGroupWidth = 0;
			if (ButtonCount != 0)
				ButtonGroupWidth = ButtonWidth*ButtonCount + ButtonSpacing*(ButtonCount - 1);
			// The client area is as wide as the wider of the text and the button row, plus both
			// side margins. Its height is the text, one button row, one spacing and the top and
			// bottom margins.
			result.ClientWidth = Unit.Max(TextWidth, ButtonGroupWidth) + (HorzMargin << 1);
			result.ClientHeight = TextHeight + ButtonHeight + VertSpacing + (VertMargin << 1);
			// The dialog is placed using the active form's monitor. Without an active form, the
			// primary monitor is searched for, with monitor 0 as the fallback.
			TCustomForm ActiveCustomForm = Borland.Vcl.Forms.Unit.Screen.ActiveCustomForm;
			TMonitor monitor;
			if (ActiveCustomForm != null)
				monitor = ActiveCustomForm.Monitor;
			else
			{
				monitor = Borland.Vcl.Forms.Unit.Screen.get_Monitors(0);
				for (int I = 0; I < Borland.Vcl.Forms.Unit.Screen.MonitorCount; I++)
				{
					if (Borland.Vcl.Forms.Unit.Screen.get_Monitors(I).Primary)
					{
						monitor = Borland.Vcl.Forms.Unit.Screen.get_Monitors(I);
						break;
					}
				}
			}
			((TControl)result).Left = monitor.Width / 2 - result.Width / 2;
			((TControl)result).Top = monitor.Height / 2 - result.Height / 2;
			// The title is looked up in DlgsCaptions by the type's name, and mtCustom uses the
			// application title. Any other type keeps the form's default caption.
			switch (DlgType)
			{
				case TMsgDlgType.mtWarning:
					IntSetStringProp(result, "Caption", GetTextFrom(DlgsCaptions, "Warning", true));
					break;
				case TMsgDlgType.mtError:
					IntSetStringProp(result, "Caption", GetTextFrom(DlgsCaptions, "Error", true));
					break;
				case TMsgDlgType.mtConfirmation:
					IntSetStringProp(result, "Caption", GetTextFrom(DlgsCaptions, "Confirm", true));
					break;
				case TMsgDlgType.mtInformation:
					IntSetStringProp(result, "Caption", GetTextFrom(DlgsCaptions, "Information", true));
					break;
				case TMsgDlgType.mtCustom:
					IntSetStringProp(result, "Caption", Borland.Vcl.Forms.Unit.Application.Title);
					break;
			}
			// LoadIcon with a zero instance loads a stock system icon by ID. In right-to-left mode
			// the image is mirrored to the same margin from the right edge.
			if (ImageID != 0)
			{
				TImage imag = new TImage(result);
				((TControl)imag).Name = "Image";
				((TControl)imag).Parent = result;
				imag.Picture.Icon.Handle = Borland.Vcl.Windows.Unit.LoadIcon(0, ImageID);
				((TControl)imag).SetBounds(HorzMargin, VertMargin, Borland.Vcl.Windows.Unit.GetSystemMetrics(Borland.Vcl.Windows.Unit.SM_CXICON),
					Borland.Vcl.Windows.Unit.GetSystemMetrics(Borland.Vcl.Windows.Unit.SM_CYICON));
				if (((TControl)imag).UseRightToLeftAlignment())
					((TControl)imag).Left = result.ClientWidth - ((TControl)imag).Left - ((TControl)imag).Width;
			}
			TControl DelLabel = Unit.MsgDlgLabelClass.Create(result) as TControl;
			DelLabel.Name = "Message";
			DelLabel.Parent = result;
			// WordWrap, Transparent and Layout are each set only when the label class has them.
			prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(DelLabel.GetType(), "WordWrap");
			if (prfn != null)
				Borland.Vcl.TypInfo.Unit.SetOrdProp(DelLabel, prfn, 1);
			prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(DelLabel.GetType(), "Transparent");
			if (prfn != null)
				Borland.Vcl.TypInfo.Unit.SetOrdProp(DelLabel, prfn, 1);
			prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(DelLabel.GetType(), "Layout");
			if (prfn != null)
				Borland.Vcl.TypInfo.Unit.SetOrdProp(DelLabel, prfn, 1);
			// Raising Bottom to TextHeight makes the label at least as tall as the icon.
			if (TextRect.Bottom < TextHeight)
				TextRect.Bottom = TextHeight;
			IntSetStringProp(DelLabel, "Caption", Msg);
			DelLabel.BoundsRect = TextRect;
			// TextWidth exceeds the measured text width by exactly the icon allowance. TextLeft is
			// therefore HorzMargin without an icon and HorzMargin + 32 + HorzSpacing with one;
			// right-to-left then mirrors it.
			int TextLeft = TextWidth - TextRect.Right + HorzMargin;
			DelLabel.BiDiMode = result.BiDiMode;
			if (DelLabel.UseRightToLeftAlignment())
				TextLeft = result.ClientWidth - TextLeft - DelLabel.Width;
			DelLabel.SetBounds(TextLeft, VertMargin, TextRect.Right, TextRect.Bottom);
			// The default button falls back from OK to Yes to Retry, and the cancel button from
			// Cancel to No to OK, depending on which of them are in Buttons.
			TMsgDlgBtn DelButton;
			if (((int)Buttons & (1 << (int)TMsgDlgBtn.mbOK)) != 0)
				DelButton = TMsgDlgBtn.mbOK;
			else
			if (((int)Buttons & (1 << (int)TMsgDlgBtn.mbYes)) != 0)
				DelButton = TMsgDlgBtn.mbYes;
			else
				DelButton = TMsgDlgBtn.mbRetry;

			TMsgDlgBtn CancelButton;
			if (((int)Buttons & (1 << (int)TMsgDlgBtn.mbCancel)) != 0)
				CancelButton = TMsgDlgBtn.mbCancel;
			else
			if (((int)Buttons & (1 << (int)TMsgDlgBtn.mbNo)) != 0)
				CancelButton = TMsgDlgBtn.mbNo;
			else
				CancelButton = TMsgDlgBtn.mbOK;
			// An argument only overrides when it differs from its own default value. So passing
			// mbOK as DefaultBtn for a Yes/No dialog still makes Yes the default.
			if (DefaultBtn != TMsgDlgBtn.mbOK)
				DelButton = DefaultBtn;
			if (CancelBtn != TMsgDlgBtn.mbCancel)
				CancelButton = CancelBtn;
			// The button row is centred in the client width and placed one VertSpacing below the
			// text area. Buttons appear left to right in enum order.
			int ButtonLeft = (result.ClientWidth - ButtonGroupWidth) / 2;
			B = TMsgDlgBtn.mbYes;
			do
			{
				if (((int)Buttons & (1 << (int)B)) != 0)
				{
					// Each button's name and ModalResult come from tables indexed by its ordinal,
					// so the clicked button's modal result is what ShowModal returns.
					TControl NewButton = Unit.MsgDlgButtonClass.Create(result) as TControl;
					NewButton.Name = Unit.DelphiButtonNames[(int)B];
					NewButton.Parent = result;
					string Caption = GetDlgButtonCaption(B);
					IntSetStringProp(NewButton, "Caption", Caption);
					prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(NewButton.GetType(), "ModalResult");
					if ((prfn != null))
						Borland.Vcl.TypInfo.Unit.SetOrdProp(NewButton, prfn, Unit.DelphiModalResults[(int)B]);
					prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(NewButton.GetType(), "Default");
					// The default button also becomes ActiveControl, so it has focus when the
					// dialog opens.
					if ((prfn != null) && (B == DelButton))
					{
						Borland.Vcl.TypInfo.Unit.SetOrdProp(NewButton, prfn, 1);
						result.ActiveControl = NewButton as TWinControl;
					}
					prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(NewButton.GetType(), "Cancel");
					if ((prfn != null) && (B == CancelButton))
						Borland.Vcl.TypInfo.Unit.SetOrdProp(NewButton, prfn, 1);
					// Help closes nothing: it asks the helper to show the dialog's help topic.
					if (B == TMsgDlgBtn.mbHelp)
						(NewButton as TButton).OnClick = MsgForm.HelpButtonClick;
					NewButton.SetBounds(ButtonLeft, TextHeight + VertMargin + VertSpacing, ButtonWidth, ButtonHeight);
					ButtonLeft += ButtonWidth + ButtonSpacing;
				}
				B++;
			} while (B <= TMsgDlgBtn.mbHelp);
			return result;
		}

		public int MessageDlg(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx,
			[DefaultParameterValue(TMsgDlgBtn.mbOK)] TMsgDlgBtn DefaultBtn, [DefaultParameterValue(TMsgDlgBtn.mbCancel)] TMsgDlgBtn CancelBtn)
		{
			// X and Y of -1 keep the centred position, and no help file name is given.
			return MessageDlgPosHelp(Msg, DlgType, Buttons, HelpCtx, -1, -1, "", DefaultBtn, CancelBtn);
		}

		public int MessageDlgPos(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx, int X, int Y,
			[DefaultParameterValue(TMsgDlgBtn.mbOK)] TMsgDlgBtn DefaultBtn,
			[DefaultParameterValue(TMsgDlgBtn.mbCancel)] TMsgDlgBtn CancelBtn)
		{
			return MessageDlgPosHelp(Msg, DlgType, Buttons, HelpCtx, X, Y, "", DefaultBtn, CancelBtn);
		}

		public int MessageDlgPosHelp(string Msg, TMsgDlgType DlgType, 
			TMsgDlgButtons Buttons, int HelpCtx,
			int X, int Y, string HelpFileName,
			[DefaultParameterValue(TMsgDlgBtn.mbOK)] TMsgDlgBtn DefaultBtn,
			[DefaultParameterValue(TMsgDlgBtn.mbCancel)] TMsgDlgBtn CancelBtn)
		{
			// Help context and file are set before showing, and a negative X or Y leaves that
			// coordinate as computed. Release in finally disposes of the form even if ShowModal
			// throws, and the modal result is returned.
			TForm dlg = CreateMessageDialog(Msg, DlgType, Buttons, DefaultBtn, CancelBtn);
			try
			{
				((TControl)dlg).HelpContext = (Borland.Vcl.Classes.THelpContext)HelpCtx;
				dlg.HelpFile = HelpFileName;
				if (X >= 0) ((TControl)dlg).Left = X;
				if (Y >= 0) ((TControl)dlg).Top = Y;
				return dlg.ShowModal();
			}
			finally
			{
				dlg.Release();
			}
		}

		public void ShowMessage(string Msg)
		{
			ShowMessagePos(Msg, -1, -1);
		}

		public void ShowMessageFmt(string Msg, params object[] Params)
		{
			// Msg is used as a format string and filled from Params before it is shown.
			ShowMessage(Borland.Vcl.SysUtils.Unit.Format(Msg, Params));
		}

		public void ShowMessagePos(string Msg, int X, int Y)
		{
			// Only an OK button is shown, with help context 0; mtCustom makes the title the
			// application title.
			MessageDlgPos(Msg, TMsgDlgType.mtCustom, (TMsgDlgButtons)(1 << (int)TMsgDlgBtn.mbOK), 0, X, Y, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel);
		}

		public string InputBox(string ACaption, string APrompt, string ADefault, [DefaultParameterValue('\0')] char APasswordChar)
		{
			// InputQuery writes Value only on OK, so Cancel or closing the form returns ADefault.
			string Result = ADefault;
			InputQuery(ACaption, APrompt, ref Result, APasswordChar);
			return Result;
		}

		public bool InputQuery(string ACaption, string APrompt, ref string Value, [DefaultParameterValue('\0')] char APasswordChar)
		{
			bool Result = false;
			// The form is created before the try block, so the finally block frees it only once
			// creation has succeeded.
			TForm Form = Unit.MsgDlgFormClass.Create(Borland.Vcl.Forms.Unit.Application) as TForm;
			try
			{
				Form.Canvas.Font = Form.Font;

				TPoint DialogUnits = Unit.SiGetAveCharSize(Form.Canvas);
				Form.BorderStyle = TFormBorderStyle.bsDialog;
				IntSetStringProp(Form, "Caption", ACaption);
				Form.ClientWidth = Borland.Vcl.Windows.Unit.MulDiv(180, DialogUnits.X, 4);
				Form.Position = TPosition.poScreenCenter;
				int ButtonWidthMax = Borland.Vcl.Windows.Unit.MulDiv(50, DialogUnits.X, 4);
				int ButtonTop;
				int ButtonWidth = 0;
				int ButtonHeight;
				// Only OK and Cancel are measured. Each caption is the table's button name with
				// underscores turned into spaces, looked up in DlgsCaptions. With FStoreAsUTF8
				// set, the text's bytes in the default code page are decoded as UTF-8 before
				// measuring.
				TMsgDlgButtons B = (TMsgDlgButtons)((1 << (int)TMsgDlgBtn.mbOK) | (1 << (int)TMsgDlgBtn.mbCancel));
				TMsgDlgBtn BTmp = TMsgDlgBtn.mbYes;
				string Str;
				TRect TextRect;
				do
				{
					if (((int)B & (1 << (int)BTmp)) != 0)
					{
						Str = Unit.DelphiButtonNames[(int)BTmp];
						Str = Unit.ReplaceStr(Str, "_", " ", true);
						Str = GetTextFrom(DlgsCaptions, Str, true);
						if (FStoreAsUTF8)
						{
							Borland.Delphi.System.AnsiString UTF8Str = new Borland.Delphi.System.AnsiString();
							UTF8Str.Data = System.Text.Encoding.Default.GetBytes(Str);
							Str = Unit.siUTF8Decode(UTF8Str);
						}

						TextRect = Borland.Vcl.Types.Unit.Rect(0, 0, 0, 0);
						Borland.Vcl.Windows.Unit.DrawText(Form.Canvas.Handle, Str, -1, ref TextRect,
							(uint)(Borland.Vcl.Windows.Unit.DT_CALCRECT | Borland.Vcl.Windows.Unit.DT_LEFT
							| Borland.Vcl.Windows.Unit.DT_SINGLELINE | ((TControl)Form).DrawTextBiDiModeFlagsReadingOnly()));
						ButtonWidth = TextRect.Right - TextRect.Left + 8;
					}
					if (ButtonWidth > ButtonWidthMax)
						ButtonWidthMax = ButtonWidth;
					BTmp++;
				} while (BTmp <= TMsgDlgBtn.mbHelp);
				ButtonWidth = ButtonWidthMax;
				// This replaces the 180-unit width set above with two buttons plus 36 pixels; for
				// example, 2*100 + 36 = 236.
				Form.ClientWidth = (ButtonWidth << 1) + 36;
				Borland.Vcl.Windows.Unit.SetRect(out TextRect, 0, 0, Borland.Vcl.Forms.Unit.Screen.Width / 2, 0);
				Borland.Vcl.Windows.Unit.DrawText(Form.Canvas.Handle, APrompt, (APrompt == null ? 0 : APrompt.Length) + 1,
					ref TextRect, (uint)(Borland.Vcl.Windows.Unit.DT_EXPANDTABS | Borland.Vcl.Windows.Unit.DT_CALCRECT
					| Borland.Vcl.Windows.Unit.DT_WORDBREAK | Borland.Vcl.Windows.Unit.DT_LEFT
					| ((TControl)Form).DrawTextBiDiModeFlagsReadingOnly()));
				// The prompt is measured wrapped within half the screen width. If its width plus
				// two 8-unit margins reaches the form width, the form widens to fit it plus 36
				// pixels.
				if (Form.ClientWidth <= TextRect.Right + 2 * Borland.Vcl.Windows.Unit.MulDiv(8, DialogUnits.X, 4))
					Form.ClientWidth = 2 * Borland.Vcl.Windows.Unit.MulDiv(8, DialogUnits.X, 4) + TextRect.Right + 36;
				TControl Prompt = Unit.MsgDlgLabelClass.Create(Form) as TControl;
				Prompt.Parent = Form;
				IntSetStringProp(Prompt, "Caption", APrompt);
				Prompt.Left = Borland.Vcl.Windows.Unit.MulDiv(8, DialogUnits.X, 4);
				Prompt.Top = Borland.Vcl.Windows.Unit.MulDiv(8, DialogUnits.Y, 8);
				// MaxWidth together with WordWrap keeps the prompt inside the side margins. Long
				// prompts then wrap, so Prompt.Height grows and pushes the edit down.
				Prompt.Constraints.MaxWidth = (TConstraintSize)(Form.ClientWidth - 2 * Prompt.Left);
				System.Reflection.MemberInfo prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(Prompt.GetType(), "WordWrap");
				if (prfn != null)
					Borland.Vcl.TypInfo.Unit.SetOrdProp(Prompt, prfn, 1);
				TControl Edit = Unit.MsgDlgEditClass.Create(Form) as TControl;
				Edit.Parent = Form;
				Edit.Left = Prompt.Left;
				Edit.Top = Prompt.Top + Prompt.Height + 5;
				Edit.Width = Form.ClientWidth - 2 * Edit.Left;
				// Input is capped at 255 characters, and APasswordChar is set as the password
				// character. The initial text is selected so that typing replaces it.
				prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(Edit.GetType(), "MaxLength");
				if (prfn != null)
					Borland.Vcl.TypInfo.Unit.SetOrdProp(Edit, prfn, 255);
				IntSetStringProp(Edit, "Text", Value);
				prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(Edit.GetType(), "PasswordChar");
				if (prfn != null)
					Borland.Vcl.TypInfo.Unit.SetOrdProp(Edit, prfn, APasswordChar);
				(Edit as TEdit).SelectAll();
				// The buttons sit 15 pixels below the edit, with OK ending 4 pixels left of centre
				// and Cancel starting 4 pixels right of it. The form ends 13 pixels below them.
				ButtonTop = Edit.Top + Edit.Height + 15;
				ButtonHeight = Borland.Vcl.Windows.Unit.MulDiv(14, DialogUnits.Y, 8);
				TControl OKButton = Unit.MsgDlgButtonClass.Create(Form) as TControl;
				OKButton.Parent = Form;
				IntSetStringProp(OKButton, "Caption", GetTextFrom(DlgsCaptions, "OK", true));
				// OK gets ModalResult 1, which the mrOk test after ShowModal matches, and becomes
				// the default button. Cancel gets 2, and its Cancel property lets Escape click it.
				prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(OKButton.GetType(), "ModalResult");
				if (prfn != null)
					Borland.Vcl.TypInfo.Unit.SetOrdProp(OKButton, prfn, 1);
				prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(OKButton.GetType(), "Default");
				if (prfn != null)
					Borland.Vcl.TypInfo.Unit.SetOrdProp(OKButton, prfn, 1);
				OKButton.SetBounds(Form.ClientWidth / 2 - ButtonWidth - 4, ButtonTop, ButtonWidth, ButtonHeight);
				TControl CancelButton = Unit.MsgDlgButtonClass.Create(Form) as TControl;
				CancelButton.Parent = Form;
				IntSetStringProp(CancelButton, "Caption", GetTextFrom(DlgsCaptions, "Cancel", true));
				prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(CancelButton.GetType(), "ModalResult");
				if (prfn != null)
					Borland.Vcl.TypInfo.Unit.SetOrdProp(CancelButton, prfn, 2);
				prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(CancelButton.GetType(), "Cancel");
				if (prfn != null)
					Borland.Vcl.TypInfo.Unit.SetOrdProp(CancelButton, prfn, 1);
				CancelButton.SetBounds(Form.ClientWidth / 2 + 4, ButtonTop, ButtonWidth, ButtonHeight);
				Form.ClientHeight = CancelButton.Top + CancelButton.Height + 13;
				// Only OK copies the edited text back into Value.
				if (Form.ShowModal() == Borland.Vcl.Controls.Unit.mrOk)
				{
					prfn = Borland.Vcl.TypInfo.Unit.GetPropInfo(Edit.GetType(), "Text");
					if (prfn != null)
					{
						if (FStoreAsUTF8)
						{
							// FStoreAsUTF8 is switched off just for this read and set back
							// afterwards, so siGetStrprop runs with the flag false. Without a Text
							// property, the edit's Text is read through the TEdit cast.
							FStoreAsUTF8 = false;
							Value = siGetStrprop(Edit, prfn);
							FStoreAsUTF8 = true;
						}
						else
							Value = siGetStrprop(Edit, prfn);
					}
					else
						Value = (Edit as TEdit).Text;
					Result = true;
				}
			}
			finally
			{
				Form.Free();
			}
			return Result;
		}

		/// <summary>
		/// Reads return the field, while writes go through SetCaptions; the sibling properties
		/// below follow the same pattern with their own setters.
		/// </summary>
		public Borland.Vcl.Classes.TStrings Captions
		{
			get { return FCaptions; }
			set { SetCaptions(value); }
		}

		/// <summary>
		/// Each stored_ method answers false on every call for its property.
		/// </summary>
		public bool stored_Captions()
		{
			return false;
		}

		public Borland.Vcl.Classes.TStrings Hints
		{
			get { return FHints; }
			set { SetHints(value); }
		}

		public bool stored_Hints()
		{
			return false;
		}

		public Borland.Vcl.Classes.TStrings DisplayLabels
		{
			get { return FDisplayLabels; }
			set { SetLabels(value); }
		}

		public bool stored_DisplayLabels()
		{
			return false;
		}

		public Borland.Vcl.Classes.TStrings Strings
		{
			get { return FStrings; }
			set { SetStrings(value); }
		}

		public bool stored_Strings()
		{
			return false;
		}

		public Borland.Vcl.Classes.TStrings Fonts
		{
			get { return FFonts; }
			set { SetFonts(value); }
		}

		public bool stored_Fonts()
		{
			return false;
		}

		public Borland.Vcl.Classes.TStrings MultiLines
		{
			get { return FMultiLines; }
			set { SetMultiLines(value); }
		}

		public bool stored_MultiLines()
		{
			return false;
		}

		/// <summary>
		/// It supplies the translated dialog and button captions used above.
		/// </summary>
		public Borland.Vcl.Classes.TStrings DlgsCaptions
		{
			get { return FDlgsCaptions; }
			set { SetDlgsCaptions(value); }
		}

		public bool stored_DlgsCaptions()
		{
			return false;
		}

		public Borland.Vcl.Classes.TStrings OtherStrings
		{
			get { return FOthers; }
			set { SetOthers(value); }
		}

		public bool stored_OtherStrings()
		{
			return false;
		}

	}
}
