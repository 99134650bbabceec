/*
 * Provides the dialog package's static support: a callback that passes browse-dialog messages on
 * to a TsiBrowseForFolder, lookup tables of Windows values, and registration of the dialog
 * components. The static constructor forces the class constructors of the units it depends on,
 * then runs siDialog() to place TsiBrowseForFolder in TCommonDialog's class group. The file also
 * declares the folder-browse flag and special-folder enums and the event signatures the browse
 * component raises.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl.ActiveX;
using Borland.Vcl.Buttons;
using Borland.Vcl.Classes;
using Borland.Vcl.CommDlg;
using Borland.Vcl.Controls;
using Borland.Vcl.Dialogs;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.ExtDlgs;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
using Borland.Vcl.Messages;
using Borland.Vcl.Registry;
using Borland.Vcl.ShellAPI;
using Borland.Vcl.ShlObj;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.SysUtils;
using Borland.Vcl.TypInfo;
using Borland.Vcl.Types;
using Borland.Vcl.Variants;
using Borland.Vcl.Windows;
using siConsts;
using raltaLia;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using siTransEditor;
using siLangRT;
using ExcludedEditor;
namespace siDialog
{
	public partial class Unit
	{
		internal static ushort[] ControlsArray = {1089, 1090, 1091, 1040, 1038, 65535, 1136, 1, 2};
		/// <summary>
		/// Holds twelve values, as many as TBIFlag has members.
		/// </summary>
		internal static ushort[] BIFlagsArray = {4096, 8192, 16384, 128, 2, 16, 64, 8, 1, 32768, 4, 32};
		/// <summary>
		/// Holds 42 values, as many as TCSIDL has members.
		/// </summary>
		internal static ushort[] CSIDLArray = {48, 29, 26, 10, 47, 35, 25, 46, 6, 23, 22, 24, 21, 3, 33, 0, 16, 17, 6, 20, 34, 1, 32, 28, 50, 39, 19, 18, 5, 4, 27, 40, 38, 43, 2, 8, 9, 11, 7, 37, 21, 36};
		/// <summary>
		/// This is the browse callback. lpData carries the TsiBrowseForFolder instance (a GCHandle),
		/// and a zero lpData makes it a no-op that returns 0. Handles and pointers are IntPtr, so
		/// they hold a 64-bit process's values.
		/// </summary>
		internal static int BrowseCallbackProc(IntPtr hDlg, uint uMsg, IntPtr lParam, IntPtr lpData)
		{
			int result;
			// Starting at 0 means any message other than the three handled below, and a zero
			// lpData, returns 0.
			result = 0;
			if (lpData != IntPtr.Zero)
			{
				// lpData is read back as a GCHandle and its Target taken as the component, so the
				// handle must still be allocated when the dialog calls in.
				TsiBrowseForFolder Me = GCHandle.FromIntPtr(lpData).Target as TsiBrowseForFolder;
				switch (uMsg)
				{
					case 1:
						// The dialog window handle is stored before DoShow runs, so DoShow and
						// later calls can address the window.
						Me.FHandle = hDlg;
						Me.DoShow();
						break;
					case 2:
						Me.DoSelectionChanged(lParam);
						break;
					case 3:
						// lParam points to a text string read with PtrToStringAuto. This is the
						// one case that returns 1; the others leave the result at 0.
						Me.DoValidateFailed(Marshal.PtrToStringAuto(lParam));
						result = 1;
						break;
				}
			}
			return result;
		}
		public static void Register()
		{
			// Registers eleven dialog classes on the "siDialogs" palette page; a dialog class not
			// in this array is not registered here.
			Borland.Vcl.Classes.Unit.RegisterComponents("siDialogs", new ClassReference[] {ClassReference.Of(typeof(TsiOpenDialog)), ClassReference.Of(typeof(TsiSaveDialog)), ClassReference.Of(typeof(TsiOpenPictureDialog)), ClassReference.Of(typeof(TsiSavePictureDialog)), ClassReference.Of(typeof(TsiFontDialog)), ClassReference.Of(typeof(TsiColorDialog)), ClassReference.Of(typeof(TsiPrintDialog)), ClassReference.Of(typeof(TsiPrinterSetupDialog)), ClassReference.Of(typeof(TsiFindDialog)), ClassReference.Of(typeof(TsiReplaceDialog)), ClassReference.Of(typeof(TsiBrowseForFolder))});
		}
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Messages.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Dialogs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::raltaLia.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.CommDlg.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.ExtDlgs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.StdCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Buttons.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.ShellAPI.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.ShlObj.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.ActiveX.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.ExtCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Variants.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Graphics.Unit).TypeHandle);
			// siDialog() runs last, after every unit above is initialized.
			siDialog();
		}
		public static void siDialog()
		{
			// Places TsiBrowseForFolder and its descendants in TCommonDialog's class group.
			Borland.Vcl.Classes.Unit.GroupDescendentsWith(ClassReference.Of(typeof(TsiBrowseForFolder)), ClassReference.Of(typeof(TCommonDialog)));
		}
	}
	public enum TBIFlag : byte
	{
		BrowseForComputer = 0,
		BrowseForPrinter = 1,
		BrowseIncludeFiles = 2,
		BrowseIncludeURLs = 3,
		DontGoBelowDomain = 4,
		EditBox = 5,
		NewDialogStyle = 6,
		ReturnFSAncestors = 7,
		ReturnOnlyFSDirs = 8,
		Shareable = 9,
		StatusText = 10,
		Validate = 11
	}
	[Serializable]
	[Flags]
	[TSetElementType(typeof(TBIFlag))]
	public enum TBIFlags : ushort
	{
		/// <summary>
		/// Each value is 1 shifted left by its TBIFlag ordinal: EditBox has ordinal 5, so its bit
		/// is 32, and Validate, ordinal 11, is 2048.
		/// </summary>
		BrowseForComputer = 1,
		BrowseForPrinter = 2,
		BrowseIncludeFiles = 4,
		BrowseIncludeURLs = 8,
		DontGoBelowDomain = 16,
		EditBox = 32,
		NewDialogStyle = 64,
		ReturnFSAncestors = 128,
		ReturnOnlyFSDirs = 256,
		Shareable = 512,
		StatusText = 1024,
		Validate = 2048
	}
	public enum TCSIDL : byte
	{
		csAdminTools = 0,
		csAltStartUp = 1,
		csAppData = 2,
		csBitBucket = 3,
		csCommon_AdminTools = 4,
		csCommon_AppData = 5,
		csCommon_DesktopDirectory = 6,
		csCommon_Documents = 7,
		csCommon_Favorites = 8,
		csCommon_Programs = 9,
		csCommon_StartMenu = 10,
		csCommon_Startup = 11,
		csCommon_Templates = 12,
		csControls = 13,
		csCookies = 14,
		csDesktop = 15,
		csDesktopDirectory = 16,
		csDrives = 17,
		csFavories = 18,
		csFonts = 19,
		csHistory = 20,
		csInternet = 21,
		csInernet_Cashe = 22,
		csLocal_AppData = 23,
		csMyMusic = 24,
		csMyPictures = 25,
		csNetHood = 26,
		csNetwork = 27,
		csPersonal = 28,
		csPrinters = 29,
		csPrintHood = 30,
		csProfile = 31,
		csProgram_Files = 32,
		csProgram_Files_Common = 33,
		csPrograms = 34,
		csRecent = 35,
		csSendTo = 36,
		csStartMenu = 37,
		csStartUp = 38,
		csSystemDir = 39,
		csTemplates = 40,
		csWindowsDir = 41
	}
	/// <summary>
	/// The PIDL comes as an IntPtr alongside the path text.
	/// </summary>
	public delegate void TSelectionChangedEvent(object Sender, string Path, IntPtr PIDL);
	public delegate void TValidateFailedEvent(object Sender, string Path);
}
