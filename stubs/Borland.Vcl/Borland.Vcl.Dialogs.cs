// Stand-in for VCL.NET's Borland.Vcl.Dialogs unit, written from this project's callers: the
// message and input dialogs build a real form (label, edit, one button per choice, each with its
// modal result) and go through TCustomForm.ShowModal. A common dialog's window holds the items of
// Windows' dialog template for it (ids of dlgs.h and colordlg.h) with their English texts; of two
// static texts with id -1 (65535) in one template the window holds the first.
using System;
using Borland.Vcl.Controls;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;

namespace Borland.Vcl.Dialogs
{
	public enum TMsgDlgType { mtWarning, mtError, mtInformation, mtConfirmation, mtCustom }

	public enum TMsgDlgBtn { mbYes, mbNo, mbOK, mbCancel, mbAbort, mbRetry, mbIgnore, mbAll, mbNoToAll, mbYesToAll, mbHelp }

	/// <summary>A set of TMsgDlgBtn: bit 1 &lt;&lt; ordinal, the same names.</summary>
	[Flags]
	public enum TMsgDlgButtons
	{
		mbYes = 1, mbNo = 2, mbOK = 4, mbCancel = 8, mbAbort = 16, mbRetry = 32, mbIgnore = 64, mbAll = 128,
		mbNoToAll = 256, mbYesToAll = 512, mbHelp = 1024
	}

	public static partial class Unit
	{
		static readonly string[] Captions = { "Warning", "Error", "Information", "Confirm", "" };
		static readonly string[] ButtonNames = { "Yes", "No", "OK", "Cancel", "Abort", "Retry", "Ignore", "All", "NoToAll", "YesToAll", "Help" };
		static readonly string[] ButtonCaptions = { "&Yes", "&No", "OK", "Cancel", "&Abort", "&Retry", "&Ignore", "&All", "N&o to All", "Yes to &All", "&Help" };
		static readonly int[] ModalResults = { 6, 7, 1, 2, 3, 4, 5, 8, 9, 10, 0 };

		/// <summary>
		/// The message form: owned by Application, captioned by the type (mtCustom: the application
		/// title), an "Image" for the types with an icon, a "Message" label, and per button one
		/// TButton named as the button ("OK", "Yes", …) with its modal result. The default button
		/// is OK, else Yes, else the first; the cancel button is Cancel, else No, else OK.
		/// </summary>
		public static TForm CreateMessageDialog(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons)
		{
			TForm Form = new TForm(Forms.Unit.Application, 0, default(FormCreateOptions));
			Form.BorderStyle = TFormBorderStyle.bsDialog;
			Form.Position = TPosition.poScreenCenter;
			Form.Caption = DlgType == TMsgDlgType.mtCustom ? Forms.Unit.Application.Title : Captions[(int)DlgType];
			int CharW = Form.Canvas.TextWidth("0"), LineH = Form.Canvas.TextHeight("0");
			int Margin = 2 * CharW, Left = Margin;
			if (DlgType != TMsgDlgType.mtCustom)
			{
				TImage Image = new TImage(Form) { Name = "Image", Parent = Form };
				Image.SetBounds(Margin, Margin, 32, 32);
				Left += 32 + Margin;
			}
			TLabel Message = new TLabel(Form) { Name = "Message", Parent = Form, WordWrap = true };
			Message.Constraints.MaxWidth = (TConstraintSize)(Forms.Unit.Screen.Width / 2);
			Message.Caption = Msg;
			Message.SetBounds(Left, Margin, Message.Width, Message.Height);
			int ButtonTop = Margin + Math.Max(Message.Height, Left > Margin ? 32 : 0) + Margin;
			TMsgDlgBtn DefaultBtn = (Buttons & TMsgDlgButtons.mbOK) != 0 ? TMsgDlgBtn.mbOK : (Buttons & TMsgDlgButtons.mbYes) != 0 ? TMsgDlgBtn.mbYes : (TMsgDlgBtn)(-1);
			TMsgDlgBtn CancelBtn = (Buttons & TMsgDlgButtons.mbCancel) != 0 ? TMsgDlgBtn.mbCancel : (Buttons & TMsgDlgButtons.mbNo) != 0 ? TMsgDlgBtn.mbNo : TMsgDlgBtn.mbOK;
			int X = Margin, ButtonW = 0;
			foreach (string C in ButtonCaptions) ButtonW = Math.Max(ButtonW, Form.Canvas.TextWidth(C) + 2 * Margin);
			for (TMsgDlgBtn B = TMsgDlgBtn.mbYes; B <= TMsgDlgBtn.mbHelp; B++)
			{
				if (((int)Buttons & (1 << (int)B)) == 0) continue;
				if ((int)DefaultBtn < 0) DefaultBtn = B;
				TButton Button = new TButton(Form) { Name = ButtonNames[(int)B], Parent = Form, Caption = ButtonCaptions[(int)B], ModalResult = ModalResults[(int)B] };
				Button.Default = B == DefaultBtn;
				Button.Cancel = B == CancelBtn;
				if (Button.Default) Form.ActiveControl = Button;
				if (B == TMsgDlgBtn.mbHelp) Button.OnClick = Sender => Forms.Unit.Application.HelpContext(Form.HelpContext);
				Button.SetBounds(X, ButtonTop, ButtonW, LineH * 2);
				X += ButtonW + CharW;
			}
			Form.ClientWidth = Math.Max(X, Message.Left + Message.Width + Margin);
			Form.ClientHeight = ButtonTop + LineH * 2 + Margin;
			Form.Left = (Forms.Unit.Screen.Width - Form.Width) / 2;
			Form.Top = (Forms.Unit.Screen.Height - Form.Height) / 2;
			return Form;
		}

		public static int MessageDlg(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx) =>
			MessageDlgPosHelp(Msg, DlgType, Buttons, HelpCtx, -1, -1, "");

		public static int MessageDlgPos(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx, int X, int Y) =>
			MessageDlgPosHelp(Msg, DlgType, Buttons, HelpCtx, X, Y, "");

		/// <summary>Shows the message form modally (X, Y ≥ 0 place it) and returns the pressed button's modal result.</summary>
		public static int MessageDlgPosHelp(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx, int X, int Y, string HelpFileName)
		{
			TForm Form = CreateMessageDialog(Msg, DlgType, Buttons);
			try
			{
				Form.HelpContext = (Borland.Vcl.Classes.THelpContext)HelpCtx;
				Form.HelpFile = HelpFileName;
				if (X >= 0) Form.Left = X;
				if (Y >= 0) Form.Top = Y;
				return Form.ShowModal();
			}
			finally
			{
				Form.Free();
			}
		}

		public static void ShowMessage(string Msg) => MessageDlg(Msg, TMsgDlgType.mtCustom, TMsgDlgButtons.mbOK, 0);

		/// <summary>
		/// Asks for a text on a form with a "Prompt" label, an "Edit" holding Value and the buttons
		/// "OK" and "Cancel"; OK copies the edit's text to Value and returns true.
		/// </summary>
		public static bool InputQuery(string ACaption, string APrompt, ref string Value)
		{
			TForm Form = new TForm(Forms.Unit.Application, 0, default(FormCreateOptions));
			try
			{
				Form.BorderStyle = TFormBorderStyle.bsDialog;
				Form.Position = TPosition.poScreenCenter;
				Form.Caption = ACaption;
				int CharW = Form.Canvas.TextWidth("0"), LineH = Form.Canvas.TextHeight("0"), Margin = 2 * CharW;
				Form.ClientWidth = 45 * CharW;
				TLabel Prompt = new TLabel(Form) { Name = "Prompt", Parent = Form, Caption = APrompt };
				Prompt.Left = Margin;
				Prompt.Top = Margin;
				TEdit Edit = new TEdit(Form) { Name = "Edit", Parent = Form, MaxLength = 255, Text = Value };
				Edit.SetBounds(Margin, Prompt.Top + Prompt.Height + 5, Form.ClientWidth - 2 * Margin, LineH + 8);
				int ButtonTop = Edit.Top + Edit.Height + 15, ButtonW = 12 * CharW;
				TButton OK = new TButton(Form) { Name = "OK", Parent = Form, Caption = "OK", ModalResult = Controls.Unit.mrOk, Default = true };
				OK.SetBounds(Form.ClientWidth / 2 - ButtonW - 4, ButtonTop, ButtonW, LineH * 2);
				TButton Cancel = new TButton(Form) { Name = "Cancel", Parent = Form, Caption = "Cancel", ModalResult = Controls.Unit.mrCancel, Cancel = true };
				Cancel.SetBounds(Form.ClientWidth / 2 + 4, ButtonTop, ButtonW, LineH * 2);
				Form.ClientHeight = ButtonTop + Cancel.Height + 13;
				Form.ActiveControl = Edit;
				if (Form.ShowModal() != Controls.Unit.mrOk) return false;
				Value = Edit.Text;
				return true;
			}
			finally
			{
				Form.Free();
			}
		}

		public static string InputBox(string ACaption, string APrompt, string ADefault)
		{
			string Result = ADefault;
			InputQuery(ACaption, APrompt, ref Result);
			return Result;
		}
	}

	/// <summary>The file dialogs' options: a set of TOpenOption, bit 1 &lt;&lt; ordinal; the named ones are those the callers use.</summary>
	[Flags]
	public enum TOpenOptions
	{
		ofOldStyleDialog = 1 << 16
	}

	/// <summary>
	/// A common dialog. Execute opens its window (Handle), runs DoShow, then waits on
	/// Application.HandleMessage until the window gets a result from Windows.EndDialog (the user,
	/// acting in OnIdle); with no OnIdle handler nobody is there and it ends cancelled. DoClose
	/// runs and the window closes; the result is true for IDOK (1).
	/// </summary>
	public class TCommonDialog : System.ComponentModel.Component, Borland.Vcl.Classes.IComponentHooks
	{
		public TCommonDialog(System.ComponentModel.Component AOwner)
		{
			Borland.Vcl.Classes.TComponentHelper.Create(this, AOwner);
		}

		public string Name { get => Borland.Vcl.Classes.TComponentHelper.get_Name(this); set => Borland.Vcl.Classes.TComponentHelper.SetName(this, value); }

		/// <summary>The dialog's window while it is shown, else 0.</summary>
		public IntPtr Handle { get; private set; }

		public Borland.Vcl.Classes.TNotifyEvent OnShow { get; set; }

		public Borland.Vcl.Classes.TNotifyEvent OnClose { get; set; }

		public System.ComponentModel.Component FindComponent(string AName) => Borland.Vcl.Classes.TComponentHelper.FindComponent(this, AName);

		/// <summary>Opens the dialog's window; the file dialogs open an Explorer window holding it.</summary>
		protected virtual IntPtr CreateHandle() => Windows.Unit.CreateDialog(IntPtr.Zero);

		protected virtual void DoShow() => OnShow?.Invoke(this);

		protected virtual void DoClose() => OnClose?.Invoke(this);

		public virtual bool Execute()
		{
			Handle = CreateHandle();
			IntPtr Top = Handle;
			while (Windows.Unit.GetParent(Top) != IntPtr.Zero) Top = Windows.Unit.GetParent(Top);
			try
			{
				DoShow();
				int? Result = Windows.Unit.WaitDialog(Handle, Top);
				DoClose();
				return Result == 1;
			}
			finally
			{
				Windows.Unit.DestroyWindow(Top);
				Handle = IntPtr.Zero;
			}
		}

		public void Free() => Borland.Delphi.System.TObjectHelper.Free(this);

		protected virtual void Loaded() => Borland.Vcl.Classes.TComponentHelper.Loaded(this);

		protected virtual void Notification(System.ComponentModel.Component AComponent, Borland.Vcl.Classes.TOperation Operation) =>
			Borland.Vcl.Classes.TComponentHelper.Notification(this, AComponent, Operation);

		void Borland.Vcl.Classes.IComponentHooks.Loaded() => Loaded();
		void Borland.Vcl.Classes.IComponentHooks.Notification(System.ComponentModel.Component AComponent, Borland.Vcl.Classes.TOperation Operation) => Notification(AComponent, Operation);
		void Borland.Vcl.Classes.IComponentHooks.SetName(string NewName) => Borland.Vcl.Classes.TComponentHelper.SetName(this, NewName);
		System.ComponentModel.Component Borland.Vcl.Classes.IComponentHooks.GetChildOwner() => Borland.Vcl.Classes.TComponentHelper.GetChildOwner(this);
		System.ComponentModel.Component Borland.Vcl.Classes.IComponentHooks.GetChildParent() => Borland.Vcl.Classes.TComponentHelper.GetChildParent(this);
		void Borland.Vcl.Classes.IComponentHooks.GetChildren(Borland.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root) => Borland.Vcl.Classes.TComponentHelper.GetChildren(this, Proc, Root);
		void Borland.Vcl.Classes.IComponentHooks.PaletteCreated() => Borland.Vcl.Classes.TComponentHelper.PaletteCreated(this);
		void Borland.Vcl.Classes.IComponentHooks.ReadState(Borland.Vcl.Classes.TReader Reader) => Borland.Vcl.Classes.TComponentHelper.ReadState(this, Reader);
		void Borland.Vcl.Classes.IComponentHooks.SetChildOrder(System.ComponentModel.Component Child, int Order) => Borland.Vcl.Classes.TComponentHelper.SetChildOrder(this, Child, Order);
		void Borland.Vcl.Classes.IComponentHooks.Updated() => Borland.Vcl.Classes.TComponentHelper.Updated(this);
		void Borland.Vcl.Classes.IComponentHooks.Updating() => Borland.Vcl.Classes.TComponentHelper.Updating(this);
		void Borland.Vcl.Classes.IComponentHooks.ValidateContainer(System.ComponentModel.Component AComponent) => Borland.Vcl.Classes.TComponentHelper.ValidateContainer(this, AComponent);
		void Borland.Vcl.Classes.IComponentHooks.ValidateInsert(System.ComponentModel.Component AComponent) => Borland.Vcl.Classes.TComponentHelper.ValidateInsert(this, AComponent);
		void Borland.Vcl.Classes.IComponentHooks.ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName) => Borland.Vcl.Classes.TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		void Borland.Vcl.Classes.IComponentHooks.WriteState(Borland.Vcl.Classes.TWriter Writer) => Borland.Vcl.Classes.TComponentHelper.WriteState(this, Writer);
	}

	/// <summary>
	/// A file dialog: Explorer style (Handle is a child of the Explorer window, which holds the
	/// items) unless Options has ofOldStyleDialog; the save dialogs have the save texts.
	/// </summary>
	public class TOpenDialog : TCommonDialog
	{
		public TOpenDialog(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		public TOpenOptions Options { get; set; }

		public string FileName { get; set; } = "";

		/// <summary>"Name|*.ext|Name|*.ext"; FilterIndex (from 1) is the pair chosen.</summary>
		public string Filter { get; set; } = "";

		public int FilterIndex { get; set; } = 1;

		public Borland.Vcl.Classes.TNotifyEvent OnSelectionChange { get; set; }

		internal virtual bool Saves => false;

		protected override IntPtr CreateHandle()
		{
			string Caption = Saves ? "Save As" : "Open";
			if ((Options & TOpenOptions.ofOldStyleDialog) != 0)
				return Windows.Unit.CreateDialog(IntPtr.Zero, Caption, 1090, "File &name:", 65535, "&Folders:", 1089, Saves ? "Save file as &type:" : "List files of &type:",
					1091, "Dri&ves:", 1040, "&Read only", 1037, "Net&work...", 1, "OK", 2, "Cancel", 1038, "&Help");
			return Windows.Unit.CreateDialog(Windows.Unit.CreateDialog(IntPtr.Zero, Caption, 1091, Saves ? "Save &in:" : "Look &in:", 1090, "File &name:",
				1089, Saves ? "Save as &type:" : "Files of &type:", 1040, "Open as &read-only", 1, Saves ? "&Save" : "&Open", 2, "Cancel", 1038, "&Help"));
		}

		protected virtual void DoSelectionChange() => OnSelectionChange?.Invoke(this);
	}

	public class TSaveDialog : TOpenDialog
	{
		public TSaveDialog(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		internal override bool Saves => true;
	}

	public class TFontDialog : TCommonDialog
	{
		public TFontDialog(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		protected override IntPtr CreateHandle() =>
			Windows.Unit.CreateDialog(IntPtr.Zero, "Font", 1088, "&Font:", 1089, "Font st&yle:", 1090, "&Size:", 1, "OK", 2, "Cancel", 1026, "&Apply", 1038, "&Help",
				1072, "Effects", 1040, "Stri&keout", 1041, "&Underline", 1091, "&Color:", 1073, "Sample", 1094, "Sc&ript:");
	}

	public class TColorDialog : TCommonDialog
	{
		public TColorDialog(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		protected override IntPtr CreateHandle() =>
			Windows.Unit.CreateDialog(IntPtr.Zero, "Color", 65535, "&Basic colors:", 719, "&Define Custom Colors >>", 1, "OK", 2, "Cancel", 1038, "&Help",
				723, "Hu&e:", 724, "&Sat:", 725, "&Lum:", 726, "&Red:", 727, "&Green:", 728, "Bl&ue:", 712, "&Add to Custom Colors");

		public Borland.Vcl.Graphics.TColor Color { get; set; }
	}

	public class TPrintDialog : TCommonDialog
	{
		public TPrintDialog(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		protected override IntPtr CreateHandle() =>
			Windows.Unit.CreateDialog(IntPtr.Zero, "Print", 1075, "Printer", 1093, "&Name:", 1025, "&Properties", 1095, "Status:", 1094, "Type:", 1097, "Where:",
				1096, "Comment:", 1040, "Print to fi&le", 1072, "Print range", 1056, "&All", 1058, "Pa&ges", 1057, "&Selection", 1089, "&from:", 1090, "&to:",
				1073, "Copies", 1092, "Number of &copies:", 1041, "C&ollate", 1, "OK", 2, "Cancel", 1038, "&Help");
	}

	public class TPrinterSetupDialog : TCommonDialog
	{
		public TPrinterSetupDialog(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		protected override IntPtr CreateHandle() =>
			Windows.Unit.CreateDialog(IntPtr.Zero, "Print Setup", 1075, "Printer", 1093, "&Name:", 1025, "&Properties", 1095, "Status:", 1094, "Type:",
				1097, "Where:", 1096, "Comment:", 1073, "Paper", 1089, "Si&ze:", 1090, "&Source:", 1072, "Orientation", 1056, "P&ortrait", 1057, "L&andscape",
				1, "OK", 2, "Cancel", 1038, "&Help");
	}

	public class TFindDialog : TCommonDialog
	{
		public TFindDialog(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		public string FindText { get; set; } = "";

		public TFindOptions Options { get; set; } = TFindOptions.frDown;

		public Borland.Vcl.Classes.TNotifyEvent OnFind { get; set; }

		protected override IntPtr CreateHandle() =>
			Windows.Unit.CreateDialog(IntPtr.Zero, "Find", 65535, "Fi&nd what:", 1040, "Match &whole word only", 1041, "Match &case", 1072, "Direction",
				1056, "&Up", 1057, "&Down", 1, "&Find Next", 2, "Cancel", 1038, "&Help");

		/// <summary>The user presses Find Next in the shown dialog: OnFind runs. (VCL's is protected.)</summary>
		public void Find() => OnFind?.Invoke(this);
	}

	public class TReplaceDialog : TFindDialog
	{
		public TReplaceDialog(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		protected override IntPtr CreateHandle() =>
			Windows.Unit.CreateDialog(IntPtr.Zero, "Replace", 65535, "Fi&nd what:", 1040, "Match &whole word only", 1041, "Match &case", 1, "&Find Next",
				1024, "&Replace", 1025, "Replace &All", 2, "Cancel", 1038, "&Help");
	}

	/// <summary>The find dialog's options: bit 1 &lt;&lt; ordinal; the named ones are those the callers use.</summary>
	[Flags]
	public enum TFindOptions { frDown = 1, frFindNext = 2, frHideMatchCase = 4, frHideWholeWord = 8, frHideUpDown = 16, frMatchCase = 32, frWholeWord = 64 }

	public static partial class Unit
	{
		public const TMsgDlgButtons mbYesNoCancel = TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo | TMsgDlgButtons.mbCancel;
	}
}
