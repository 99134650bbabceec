using System;
using System.ComponentModel;
using Borland.Vcl.Buttons;
using Borland.Vcl.Classes;
using Borland.Vcl.Dialogs;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.ExtDlgs;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using raltaLia;
using WinApi = Borland.Vcl.Windows.Unit;
using MsgApi = Borland.Vcl.Messages.Unit;

namespace siDialog
{
	public partial class TsiOpenPictureDialog : TOpenPictureDialog
	{
		/// <summary>
		/// Bit tested against Options to pick which dialog layout is present. Old-style dialogs own
		/// their controls directly, Explorer-style ones host this window as a child.
		/// </summary>
		private const int OfOldStyleDialog = 0x10000;
		private const uint WM_SETFONT = 0x0030;
		private const uint CDM_SETCONTROLTEXT = 0x0468;

		/// <summary>
		/// Assigning a language component makes it load every dialog caption. Null just detaches
		/// and leaves the previous component's flag as it was.
		/// </summary>
		internal void SetsiCustomLang(TsiCustomLang Value)
		{
			FsiCustomLang = Value;
			if (Value != null)
				FsiCustomLang.NeedAllDlgs = true;
		}

		/// <summary>
		/// Captions are applied before base.DoShow runs. Any caption whose translation comes back
		/// empty keeps the system text.
		/// </summary>
		protected override void DoShow()
		{
			if (FsiCustomLang != null)
			{
				string filesOfType = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Files of type:", true);
				string fileName = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "File name:", true);
				string lookIn = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Look in:", true);
				string readOnly = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Read-only", true);
				string help = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Help", true);
				string ok = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Open", true);
				string cancel = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Cancel", true);
				string drives = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Drives:", true);

				/* Then we change the translatable components in the panel */
				if (((int)Options & OfOldStyleDialog) != 0)
				{
					if (!string.IsNullOrEmpty(filesOfType)) WinApi.SetDlgItemText(Handle, 1089, filesOfType);
					if (!string.IsNullOrEmpty(fileName)) WinApi.SetDlgItemText(Handle, 1090, fileName);
					if (!string.IsNullOrEmpty(lookIn)) WinApi.SetDlgItemText(Handle, 65535, lookIn);
					if (!string.IsNullOrEmpty(drives)) WinApi.SetDlgItemText(Handle, 1091, drives);
					if (!string.IsNullOrEmpty(readOnly)) WinApi.SetDlgItemText(Handle, 1040, readOnly);
					if (!string.IsNullOrEmpty(help)) WinApi.SetDlgItemText(Handle, 1038, help);
					if (!string.IsNullOrEmpty(ok)) WinApi.SetDlgItemText(Handle, 1, ok);
					if (!string.IsNullOrEmpty(cancel)) WinApi.SetDlgItemText(Handle, 2, cancel);
					// The owner's font is pushed to the first nine entries of ControlsArray so
					// translated text renders in the form's font. Without an owning form the
					// system font stays.
					TForm ownerForm = TComponentHelper.get_Owner(FsiCustomLang) as TForm;
					if (ownerForm != null)
					{
						for (int i = 0; i <= 8; i++)
							WinApi.SendDlgItemMessage(Handle, Unit.ControlsArray[i], WM_SETFONT, (int)ownerForm.Font.Handle, 1);
					}
				}
				else
				{
					if (!string.IsNullOrEmpty(filesOfType)) MsgApi.SendTextMessage(WinApi.GetParent(Handle), CDM_SETCONTROLTEXT, 1089, filesOfType);
					if (!string.IsNullOrEmpty(fileName)) MsgApi.SendTextMessage(WinApi.GetParent(Handle), CDM_SETCONTROLTEXT, 1090, fileName);
					if (!string.IsNullOrEmpty(lookIn)) MsgApi.SendTextMessage(WinApi.GetParent(Handle), CDM_SETCONTROLTEXT, 1091, lookIn);
					if (!string.IsNullOrEmpty(readOnly)) MsgApi.SendTextMessage(WinApi.GetParent(Handle), CDM_SETCONTROLTEXT, 1040, readOnly);
					if (!string.IsNullOrEmpty(help)) MsgApi.SendTextMessage(WinApi.GetParent(Handle), CDM_SETCONTROLTEXT, 1038, help);
					if (!string.IsNullOrEmpty(ok)) MsgApi.SendTextMessage(WinApi.GetParent(Handle), CDM_SETCONTROLTEXT, 1, ok);
					if (!string.IsNullOrEmpty(cancel)) MsgApi.SendTextMessage(WinApi.GetParent(Handle), CDM_SETCONTROLTEXT, 2, cancel);
					TForm ownerForm = TComponentHelper.get_Owner(FsiCustomLang) as TForm;
					if (ownerForm != null)
					{
						for (int i = 0; i <= 8; i++)
							WinApi.SendDlgItemMessage(WinApi.GetParent(Handle), Unit.ControlsArray[i], WM_SETFONT, (int)ownerForm.Font.Handle, 1);
					}
				}

				// The preview button only gets a translated hint. Its glyph is untouched.
				string mask = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Preview", true);
				if (!string.IsNullOrEmpty(mask))
				{
					Component theControl = FindComponent("PreviewButton");
					if (theControl != null)
						(theControl as TSpeedButton).Hint = mask;
				}
			}
			base.DoShow();
		}

		/// <summary>
		/// Runs after the base handler, because the base updates the picture label and panel on
		/// each selection and would overwrite the translation.
		/// </summary>
		protected override void DoSelectionChange()
		{
			base.DoSelectionChange();
			if (FsiCustomLang != null)
			{
				Component theControl;
				/* Then we change the translatable components in the panel */
				string mask = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Picture:", true);
				if (!string.IsNullOrEmpty(mask))
				{
					theControl = FindComponent("PictureLabel");
					// A caption starting with "(" is left alone. Only other captions get the
					// translated "Picture:" text.
					if (theControl != null && !((theControl as TLabel).Caption ?? "").StartsWith("(", StringComparison.Ordinal))
					{
						TForm ownerForm = TComponentHelper.get_Owner(FsiCustomLang) as TForm;
						if (ownerForm != null)
							(theControl as TLabel).Font = ownerForm.Font;
						(theControl as TLabel).Caption = mask;
					}
				}

				mask = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "(None)", true);
				if (!string.IsNullOrEmpty(mask))
				{
					theControl = FindComponent("PaintPanel");
					// The panel is only relabelled while it shows a caption. An empty caption is
					// left empty.
					if (theControl != null && !string.IsNullOrEmpty((theControl as TPanel).Caption))
					{
						TForm ownerForm = TComponentHelper.get_Owner(FsiCustomLang) as TForm;
						if (ownerForm != null)
							(theControl as TPanel).Font = ownerForm.Font;
						(theControl as TPanel).Caption = mask;
					}
				}
			}
		}

		/// <summary>
		/// Clears the reference when the language component is destroyed, so later DoShow or
		/// DoSelectionChange calls skip translation instead of touching a freed object.
		/// </summary>
		protected override void Notification(Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			if (Operation == TOperation.opRemove && object.Equals(AComponent, FsiCustomLang))
				FsiCustomLang = null;
		}

		[Browsable(true)]
		public TsiCustomLang siLang
		{
			get { return FsiCustomLang; }
			set { SetsiCustomLang(value); }
		}

		public TsiOpenPictureDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	public partial class TsiSavePictureDialog : TSavePictureDialog
	{
		/// <summary>
		/// Same layout flag as the open dialog. The save dialog repeats that logic with "Save" on
		/// the OK button.
		/// </summary>
		private const int OfOldStyleDialog = 0x10000;
		private const uint WM_SETFONT = 0x0030;
		private const uint CDM_SETCONTROLTEXT = 0x0468;

		/// <summary>
		/// A non-null language component is flagged to load all dialog captions. Null only
		/// detaches.
		/// </summary>
		internal void SetsiCustomLang(TsiCustomLang Value)
		{
			FsiCustomLang = Value;
			if (Value != null)
				FsiCustomLang.NeedAllDlgs = true;
		}

		/// <summary>
		/// Translations are applied before base.DoShow, and empty translations keep the system
		/// captions.
		/// </summary>
		protected override void DoShow()
		{
			if (FsiCustomLang != null)
			{
				string filesOfType = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Files of type:", true);
				string fileName = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "File name:", true);
				string lookIn = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Look in:", true);
				string readOnly = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Read-only", true);
				string help = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Help", true);
				string ok = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Save", true);
				string cancel = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Cancel", true);
				string drives = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Drives:", true);

				/* Then we change the translatable components in the panel */
				if (((int)Options & OfOldStyleDialog) != 0)
				{
					if (!string.IsNullOrEmpty(filesOfType)) WinApi.SetDlgItemText(Handle, 1089, filesOfType);
					if (!string.IsNullOrEmpty(fileName)) WinApi.SetDlgItemText(Handle, 1090, fileName);
					if (!string.IsNullOrEmpty(lookIn)) WinApi.SetDlgItemText(Handle, 65535, lookIn);
					if (!string.IsNullOrEmpty(drives)) WinApi.SetDlgItemText(Handle, 1091, drives);
					if (!string.IsNullOrEmpty(readOnly)) WinApi.SetDlgItemText(Handle, 1040, readOnly);
					if (!string.IsNullOrEmpty(help)) WinApi.SetDlgItemText(Handle, 1038, help);
					if (!string.IsNullOrEmpty(ok)) WinApi.SetDlgItemText(Handle, 1, ok);
					if (!string.IsNullOrEmpty(cancel)) WinApi.SetDlgItemText(Handle, 2, cancel);
					TForm ownerForm = TComponentHelper.get_Owner(FsiCustomLang) as TForm;
					if (ownerForm != null)
					{
						for (int i = 0; i <= 8; i++)
							WinApi.SendDlgItemMessage(Handle, Unit.ControlsArray[i], WM_SETFONT, (int)ownerForm.Font.Handle, 1);
					}
				}
				else
				{
					if (!string.IsNullOrEmpty(filesOfType)) MsgApi.SendTextMessage(WinApi.GetParent(Handle), CDM_SETCONTROLTEXT, 1089, filesOfType);
					if (!string.IsNullOrEmpty(fileName)) MsgApi.SendTextMessage(WinApi.GetParent(Handle), CDM_SETCONTROLTEXT, 1090, fileName);
					if (!string.IsNullOrEmpty(lookIn)) MsgApi.SendTextMessage(WinApi.GetParent(Handle), CDM_SETCONTROLTEXT, 1091, lookIn);
					if (!string.IsNullOrEmpty(readOnly)) MsgApi.SendTextMessage(WinApi.GetParent(Handle), CDM_SETCONTROLTEXT, 1040, readOnly);
					if (!string.IsNullOrEmpty(help)) MsgApi.SendTextMessage(WinApi.GetParent(Handle), CDM_SETCONTROLTEXT, 1038, help);
					if (!string.IsNullOrEmpty(ok)) MsgApi.SendTextMessage(WinApi.GetParent(Handle), CDM_SETCONTROLTEXT, 1, ok);
					if (!string.IsNullOrEmpty(cancel)) MsgApi.SendTextMessage(WinApi.GetParent(Handle), CDM_SETCONTROLTEXT, 2, cancel);
					TForm ownerForm = TComponentHelper.get_Owner(FsiCustomLang) as TForm;
					if (ownerForm != null)
					{
						for (int i = 0; i <= 8; i++)
							WinApi.SendDlgItemMessage(WinApi.GetParent(Handle), Unit.ControlsArray[i], WM_SETFONT, (int)ownerForm.Font.Handle, 1);
					}
				}

				string mask = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Preview", true);
				if (!string.IsNullOrEmpty(mask))
				{
					Component theControl = FindComponent("PreviewButton");
					if (theControl != null)
						(theControl as TSpeedButton).Hint = mask;
				}
			}
			base.DoShow();
		}

		/// <summary>
		/// The base handler runs first so its per-selection captions get replaced, not the other
		/// way round.
		/// </summary>
		protected override void DoSelectionChange()
		{
			base.DoSelectionChange();
			if (FsiCustomLang != null)
			{
				Component theControl;
				/* Then we change the translatable components in the panel */
				string mask = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "Picture:", true);
				if (!string.IsNullOrEmpty(mask))
				{
					theControl = FindComponent("PictureLabel");
					// Labels whose caption begins with "(" are skipped.
					if (theControl != null && !((theControl as TLabel).Caption ?? "").StartsWith("(", StringComparison.Ordinal))
					{
						TForm ownerForm = TComponentHelper.get_Owner(FsiCustomLang) as TForm;
						if (ownerForm != null)
							(theControl as TLabel).Font = ownerForm.Font;
						(theControl as TLabel).Caption = mask;
					}
				}

				mask = FsiCustomLang.GetTextFrom(FsiCustomLang.DlgsCaptions, "(None)", true);
				if (!string.IsNullOrEmpty(mask))
				{
					theControl = FindComponent("PaintPanel");
					// An empty panel caption is kept empty.
					if (theControl != null && !string.IsNullOrEmpty((theControl as TPanel).Caption))
					{
						TForm ownerForm = TComponentHelper.get_Owner(FsiCustomLang) as TForm;
						if (ownerForm != null)
							(theControl as TPanel).Font = ownerForm.Font;
						(theControl as TPanel).Caption = mask;
					}
				}
			}
		}

		/// <summary>
		/// Drops the reference on removal so no freed language component is used.
		/// </summary>
		protected override void Notification(Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			if (Operation == TOperation.opRemove && object.Equals(AComponent, FsiCustomLang))
				FsiCustomLang = null;
		}

		[Browsable(true)]
		public TsiCustomLang siLang
		{
			get { return FsiCustomLang; }
			set { SetsiCustomLang(value); }
		}

		public TsiSavePictureDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>
	/// The other translated dialogs that siDialog.Unit.Register and siDialog_reg name. Their
	/// callers use only the classes themselves.
	/// </summary>
	public class TsiOpenDialog : TOpenDialog
	{
		public TsiOpenDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	public class TsiSaveDialog : TSaveDialog
	{
		public TsiSaveDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	public class TsiFontDialog : TFontDialog
	{
		public TsiFontDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	public class TsiColorDialog : TColorDialog
	{
		public TsiColorDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	public class TsiPrintDialog : TPrintDialog
	{
		public TsiPrintDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	public class TsiPrinterSetupDialog : TPrinterSetupDialog
	{
		public TsiPrinterSetupDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	public class TsiFindDialog : TFindDialog
	{
		public TsiFindDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	public class TsiReplaceDialog : TReplaceDialog
	{
		public TsiReplaceDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>
	/// The folder browser. It is no common dialog (siDialog.Unit only groups it with them);
	/// BrowseCallbackProc hands it the dialog window on BFFM_INITIALIZED (FHandle, then DoShow),
	/// the selected item on BFFM_SELCHANGED and a refused typed path on BFFM_VALIDATEFAILED.
	/// </summary>
	public class TsiBrowseForFolder : Component
	{
		internal uint FHandle;

		public TsiBrowseForFolder(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
		}

		public TNotifyEvent OnShow { get; set; }

		public TSelectionChangedEvent OnSelectionChanged { get; set; }

		public TValidateFailedEvent OnValidateFailed { get; set; }

		protected internal virtual void DoShow()
		{
			if (OnShow != null) OnShow(this);
		}

		protected internal virtual void DoSelectionChanged(IntPtr PIDL)
		{
			string Path;
			Borland.Vcl.ShlObj.Unit.SHGetPathFromIDList(PIDL, out Path);
			if (OnSelectionChanged != null) OnSelectionChanged(this, Path, PIDL);
		}

		protected internal virtual void DoValidateFailed(string Path)
		{
			if (OnValidateFailed != null) OnValidateFailed(this, Path);
		}
	}
}

