using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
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
using ShlObj = Borland.Vcl.ShlObj;

namespace siDialog
{
	public partial class Unit
	{
		/// <summary>
		/// Bit tested against Options to pick which dialog layout is present. Old-style dialogs own
		/// their controls directly, Explorer-style ones host this window as a child.
		/// </summary>
		private const int OfOldStyleDialog = 0x10000;
		private const uint WM_SETFONT = 0x0030;
		private const uint CDM_SETCONTROLTEXT = 0x0468;

		/// <summary>
		/// What the translated dialogs share: their siLang setter flags the language component to
		/// load every dialog caption. Null just detaches and leaves the previous component's flag
		/// as it was.
		/// </summary>
		internal static TsiCustomLang NeedAllDlgs(TsiCustomLang Value)
		{
			if (Value != null)
				Value.NeedAllDlgs = true;
			return Value;
		}

		/// <summary>
		/// Sets a dialog's texts in the active language: the DlgsCaptions entry Captions[i] goes to
		/// the item Ids[i] of the standard dialog template, id 0 being the window's title. Any
		/// caption whose translation comes back empty keeps the system text. An Explorer-style file
		/// dialog's items belong to the Explorer window, the parent, and are set through
		/// CDM_SETCONTROLTEXT; the other dialogs own their items.
		/// </summary>
		internal static void SetDlgTexts(TsiCustomLang ALang, IntPtr Handle, bool Explorer, string[] Captions, int[] Ids)
		{
			IntPtr window = Explorer ? WinApi.GetParent(Handle) : Handle;
			for (int i = 0; i < Captions.Length; i++)
			{
				string text = ALang.GetTextFrom(ALang.DlgsCaptions, Captions[i], true);
				if (string.IsNullOrEmpty(text)) continue;
				if (Ids[i] == 0) WinApi.SetWindowText(window, text);
				else if (Explorer) MsgApi.SendTextMessage(window, CDM_SETCONTROLTEXT, Ids[i], text);
				else WinApi.SetDlgItemText(Handle, Ids[i], text);
			}
		}

		/// <summary>
		/// The file dialogs' texts (open and save, picture ones too): the title, the OK button, the
		/// folder and file type labels as the dialog names them. Old style, "Look in:" goes to the
		/// static with id -1 (65535) and the drives and network texts are there too.
		/// </summary>
		internal static void SetFileDlgTexts(TsiCustomLang ALang, IntPtr Handle, int Options, string Title, string ok, string lookIn, string filesOfType)
		{
			/* Then we change the translatable components in the panel */
			bool oldStyle = (Options & OfOldStyleDialog) != 0;
			if (oldStyle)
				SetDlgTexts(ALang, Handle, false, new[] { Title, filesOfType, "File name:", lookIn, "Drives:", "Read-only", "Network...", "Help", ok, "Cancel" },
					new[] { 0, 1089, 1090, 65535, 1091, 1040, 1037, 1038, 1, 2 });
			else
				SetDlgTexts(ALang, Handle, true, new[] { Title, filesOfType, "File name:", lookIn, "Read-only", "Help", ok, "Cancel" },
					new[] { 0, 1089, 1090, 1091, 1040, 1038, 1, 2 });
			// The owner's font is pushed to the first nine entries of ControlsArray so
			// translated text renders in the form's font. Without an owning form the
			// system font stays.
			TForm ownerForm = TComponentHelper.get_Owner(ALang) as TForm;
			if (ownerForm != null)
			{
				for (int i = 0; i <= 8; i++)
					WinApi.SendDlgItemMessage(oldStyle ? Handle : WinApi.GetParent(Handle), Unit.ControlsArray[i], WM_SETFONT, (int)ownerForm.Font.Handle, 1);
			}
		}
	}

	public partial class TsiOpenPictureDialog : TOpenPictureDialog
	{
		/// <summary>
		/// Assigning a language component makes it load every dialog caption. Null just detaches
		/// and leaves the previous component's flag as it was.
		/// </summary>
		internal void SetsiCustomLang(TsiCustomLang Value)
		{
			FsiCustomLang = Unit.NeedAllDlgs(Value);
		}

		/// <summary>
		/// Captions are applied before base.DoShow runs. Any caption whose translation comes back
		/// empty keeps the system text.
		/// </summary>
		protected override void DoShow()
		{
			if (FsiCustomLang != null)
			{
				Unit.SetFileDlgTexts(FsiCustomLang, Handle, (int)Options, "Open", "Open", "Look in:", "Files of type:");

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
		/// A non-null language component is flagged to load all dialog captions. Null only
		/// detaches.
		/// </summary>
		internal void SetsiCustomLang(TsiCustomLang Value)
		{
			FsiCustomLang = Unit.NeedAllDlgs(Value);
		}

		/// <summary>
		/// Translations are applied before base.DoShow, and empty translations keep the system
		/// captions.
		/// </summary>
		protected override void DoShow()
		{
			if (FsiCustomLang != null)
			{
				// The save dialog shares the open dialog's texts but for the title and "Save" on the
				// OK button.
				Unit.SetFileDlgTexts(FsiCustomLang, Handle, (int)Options, "Save As", "Save", "Look in:", "Files of type:");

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
	/// The translated dialogs that siDialog.Unit.Register and siDialog_reg name besides the picture
	/// dialogs, each with the picture dialogs' siLang: DoShow sets the texts of its standard dialog
	/// template from DlgsCaptions before base.DoShow runs. The open dialog's are the picture
	/// dialog's.
	/// </summary>
	public class TsiOpenDialog : TOpenDialog
	{
		internal TsiCustomLang FsiCustomLang;

		protected override void DoShow()
		{
			if (FsiCustomLang != null)
				Unit.SetFileDlgTexts(FsiCustomLang, Handle, (int)Options, "Open", "Open", "Look in:", "Files of type:");
			base.DoShow();
		}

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
			set { FsiCustomLang = Unit.NeedAllDlgs(value); }
		}

		public TsiOpenDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>
	/// The save dialog names its folder and file type labels for saving.
	/// </summary>
	public class TsiSaveDialog : TSaveDialog
	{
		internal TsiCustomLang FsiCustomLang;

		protected override void DoShow()
		{
			if (FsiCustomLang != null)
				Unit.SetFileDlgTexts(FsiCustomLang, Handle, (int)Options, "Save As", "Save", "Save in:", "Save as type:");
			base.DoShow();
		}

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
			set { FsiCustomLang = Unit.NeedAllDlgs(value); }
		}

		public TsiSaveDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>
	/// The font dialog's template: its labels stc1 to stc7, the Effects and Sample groups, the
	/// check boxes and the Apply button.
	/// </summary>
	public class TsiFontDialog : TFontDialog
	{
		internal TsiCustomLang FsiCustomLang;

		protected override void DoShow()
		{
			if (FsiCustomLang != null)
				Unit.SetDlgTexts(FsiCustomLang, Handle, false, new[] { "Font", "Font:", "Font style:", "Size:", "Effects", "Strikeout", "Underline", "Color:", "Sample", "Script:", "Apply", "OK", "Cancel", "Help" },
					new[] { 0, 1088, 1089, 1090, 1072, 1040, 1041, 1091, 1073, 1094, 1026, 1, 2, 1038 });
			base.DoShow();
		}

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
			set { FsiCustomLang = Unit.NeedAllDlgs(value); }
		}

		public TsiFontDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>
	/// The color dialog's template (colordlg.h ids). "Custom colors:" shares the id -1 with
	/// "Basic colors:", so no id reaches it and it keeps the system text.
	/// </summary>
	public class TsiColorDialog : TColorDialog
	{
		internal TsiCustomLang FsiCustomLang;

		protected override void DoShow()
		{
			if (FsiCustomLang != null)
				Unit.SetDlgTexts(FsiCustomLang, Handle, false, new[] { "Color", "Basic colors:", "Define Custom Colors >>", "Add to Custom Colors", "Hue:", "Sat:", "Lum:", "Red:", "Green:", "Blue:", "OK", "Cancel", "Help" },
					new[] { 0, 65535, 719, 712, 723, 724, 725, 726, 727, 728, 1, 2, 1038 });
			base.DoShow();
		}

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
			set { FsiCustomLang = Unit.NeedAllDlgs(value); }
		}

		public TsiColorDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>
	/// The print dialog's template: the printer group, the print range and the copies.
	/// </summary>
	public class TsiPrintDialog : TPrintDialog
	{
		internal TsiCustomLang FsiCustomLang;

		protected override void DoShow()
		{
			if (FsiCustomLang != null)
				Unit.SetDlgTexts(FsiCustomLang, Handle, false, new[] { "Print", "Printer", "Name:", "Properties", "Status:", "Type:", "Where:", "Comment:", "Print to file", "Print range", "All", "Pages", "Selection", "from:", "to:", "Copies", "Number of copies:", "Collate", "OK", "Cancel", "Help" },
					new[] { 0, 1075, 1093, 1025, 1095, 1094, 1097, 1096, 1040, 1072, 1056, 1058, 1057, 1089, 1090, 1073, 1092, 1041, 1, 2, 1038 });
			base.DoShow();
		}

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
			set { FsiCustomLang = Unit.NeedAllDlgs(value); }
		}

		public TsiPrintDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>
	/// The print setup dialog's template: the printer group as in the print dialog, the paper
	/// (its "Size:" is the font dialog's entry) and the orientation.
	/// </summary>
	public class TsiPrinterSetupDialog : TPrinterSetupDialog
	{
		internal TsiCustomLang FsiCustomLang;

		protected override void DoShow()
		{
			if (FsiCustomLang != null)
				Unit.SetDlgTexts(FsiCustomLang, Handle, false, new[] { "Print Setup", "Printer", "Name:", "Properties", "Status:", "Type:", "Where:", "Comment:", "Paper", "Size:", "Source:", "Orientation", "Portrait", "Landscape", "OK", "Cancel", "Help" },
					new[] { 0, 1075, 1093, 1025, 1095, 1094, 1097, 1096, 1073, 1089, 1090, 1072, 1056, 1057, 1, 2, 1038 });
			base.DoShow();
		}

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
			set { FsiCustomLang = Unit.NeedAllDlgs(value); }
		}

		public TsiPrinterSetupDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>
	/// The find dialog's template; "Find what:" is its static with id -1 (65535).
	/// </summary>
	public class TsiFindDialog : TFindDialog
	{
		internal TsiCustomLang FsiCustomLang;

		protected override void DoShow()
		{
			if (FsiCustomLang != null)
				Unit.SetDlgTexts(FsiCustomLang, Handle, false, new[] { "Find", "Find what:", "Match whole word only", "Match case", "Direction", "Up", "Down", "Find Next", "Cancel", "Help" },
					new[] { 0, 65535, 1040, 1041, 1072, 1056, 1057, 1, 2, 1038 });
			base.DoShow();
		}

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
			set { FsiCustomLang = Unit.NeedAllDlgs(value); }
		}

		public TsiFindDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>
	/// The replace dialog's template. "Replace with:" shares the id -1 with "Find what:", so no
	/// id reaches it and it keeps the system text.
	/// </summary>
	public class TsiReplaceDialog : TReplaceDialog
	{
		internal TsiCustomLang FsiCustomLang;

		protected override void DoShow()
		{
			if (FsiCustomLang != null)
				Unit.SetDlgTexts(FsiCustomLang, Handle, false, new[] { "Replace", "Find what:", "Match whole word only", "Match case", "Find Next", "Replace", "Replace All", "Cancel", "Help" },
					new[] { 0, 65535, 1040, 1041, 1, 1024, 1025, 2, 1038 });
			base.DoShow();
		}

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
			set { FsiCustomLang = Unit.NeedAllDlgs(value); }
		}

		public TsiReplaceDialog(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>
	/// The folder browser. It is no common dialog (siDialog.Unit only groups it with them);
	/// BrowseCallbackProc hands it the dialog window on BFFM_INITIALIZED (FHandle, then DoShow),
	/// the selected item on BFFM_SELCHANGED and a refused typed path on BFFM_VALIDATEFAILED.
	/// </summary>
	public class TsiBrowseForFolder : Component, IComponentHooks
	{
		internal IntPtr FHandle;
		internal TsiCustomLang FsiCustomLang;

		public TsiBrowseForFolder(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			RootFolder = TCSIDL.csDesktop;
		}

		/// <summary>The browser's window while it is shown, else 0.</summary>
		public IntPtr Handle { get { return FHandle; } }

		public TBIFlags Options { get; set; }

		public TCSIDL RootFolder { get; set; }

		/// <summary>The folder the user chose in the last Execute that returned true.</summary>
		public string Folder { get; private set; } = "";

		[Browsable(true)]
		public TsiCustomLang siLang
		{
			get { return FsiCustomLang; }
			set { FsiCustomLang = Unit.NeedAllDlgs(value); }
		}

		public TNotifyEvent OnShow { get; set; }

		public TSelectionChangedEvent OnSelectionChanged { get; set; }

		public TValidateFailedEvent OnValidateFailed { get; set; }

		/// <summary>
		/// Shows the browser from RootFolder with the BIF_ flags of Options, the callback getting
		/// this component; true when the user chose a folder (then in Folder).
		/// </summary>
		public bool Execute()
		{
			ShlObj.TBrowseInfo info = new ShlObj.TBrowseInfo();
			ShlObj.Unit.SHGetSpecialFolderLocation(IntPtr.Zero, Unit.CSIDLArray[(int)RootFolder], out info.pidlRoot);
			for (TBIFlag flag = TBIFlag.BrowseForComputer; flag <= TBIFlag.Validate; flag++)
				if (((int)Options & (1 << (int)flag)) != 0)
					info.ulFlags |= Unit.BIFlagsArray[(int)flag];
			info.lpfn = Unit.BrowseCallbackProc;
			GCHandle me = GCHandle.Alloc(this);
			info.lParam = GCHandle.ToIntPtr(me);
			try
			{
				IntPtr pidl = ShlObj.Unit.SHBrowseForFolder(ref info);
				if (pidl == IntPtr.Zero)
					return false;
				string path;
				ShlObj.Unit.SHGetPathFromIDList(pidl, out path);
				Borland.Vcl.ActiveX.Unit.CoTaskMemFree(pidl);
				Folder = path;
				return true;
			}
			finally
			{
				me.Free();
				Borland.Vcl.ActiveX.Unit.CoTaskMemFree(info.pidlRoot);
				FHandle = IntPtr.Zero;
			}
		}

		/// <summary>The window's OK and Cancel get their translations before OnShow runs.</summary>
		protected internal virtual void DoShow()
		{
			if (FsiCustomLang != null)
				Unit.SetDlgTexts(FsiCustomLang, FHandle, false, new[] { "OK", "Cancel" }, new[] { 1, 2 });
			if (OnShow != null) OnShow(this);
		}

		protected internal virtual void DoSelectionChanged(IntPtr PIDL)
		{
			string Path;
			ShlObj.Unit.SHGetPathFromIDList(PIDL, out Path);
			if (OnSelectionChanged != null) OnSelectionChanged(this, Path, PIDL);
		}

		protected internal virtual void DoValidateFailed(string Path)
		{
			if (OnValidateFailed != null) OnValidateFailed(this, Path);
		}

		void IComponentHooks.Notification(Component AComponent, TOperation Operation)
		{
			TComponentHelper.Notification(this, AComponent, Operation);
			if (Operation == TOperation.opRemove && object.Equals(AComponent, FsiCustomLang))
				FsiCustomLang = null;
		}

		void IComponentHooks.Loaded() => TComponentHelper.Loaded(this);
		void IComponentHooks.SetName(string NewName) => TComponentHelper.SetName(this, NewName);
		Component IComponentHooks.GetChildOwner() => TComponentHelper.GetChildOwner(this);
		Component IComponentHooks.GetChildParent() => TComponentHelper.GetChildParent(this);
		void IComponentHooks.GetChildren(TGetChildProc Proc, Component Root) => TComponentHelper.GetChildren(this, Proc, Root);
		void IComponentHooks.PaletteCreated() => TComponentHelper.PaletteCreated(this);
		void IComponentHooks.ReadState(TReader Reader) => TComponentHelper.ReadState(this, Reader);
		void IComponentHooks.SetChildOrder(Component Child, int Order) => TComponentHelper.SetChildOrder(this, Child, Order);
		void IComponentHooks.Updated() => TComponentHelper.Updated(this);
		void IComponentHooks.Updating() => TComponentHelper.Updating(this);
		void IComponentHooks.ValidateContainer(Component AComponent) => TComponentHelper.ValidateContainer(this, AComponent);
		void IComponentHooks.ValidateInsert(Component AComponent) => TComponentHelper.ValidateInsert(this, AComponent);
		void IComponentHooks.ValidateRename(Component AComponent, string CurName, string NewName) => TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		void IComponentHooks.WriteState(TWriter Writer) => TComponentHelper.WriteState(this, Writer);
	}
}
