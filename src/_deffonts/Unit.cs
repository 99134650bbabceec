/*
 * Holds one process-wide default-fonts list and offers a modal dialog to edit such a list. The
 * list is created when the class is first touched and freed by a finalizer registered with the
 * Delphi runtime. DefFontsDlg copies the list into the dialog's list view and shows the form. Only
 * an OK result copies the view back, so any other result leaves the list unchanged.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.Dialogs;
using Forms = Borland.Vcl.Forms;

namespace _deffonts
{
	public class Unit
	{
		public static TDefFontsList DefFontsList;

		static Unit()
		{
			// The dependent units' static constructors are forced to run first, so their globals
			// exist before _deffonts creates DefFontsList.
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Graphics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Dialogs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.StdCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.ExtCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.ComCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Registry.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (siConsts.Unit).TypeHandle);
			// Registering Finalization here pairs the Free of DefFontsList with the creation in
			// _deffonts, which runs right after.
			Borland.Delphi.System.Unit.RegisterFinalizer(new Borland.Delphi.System._FinalizeHandler(Finalization));

			_deffonts();
		}

		public static TModalResult DefFontsDlg(TDefFontsList ADefFontsList)
		{
			TModalResult Result;

			TfrmDefFonts frmDefFonts = new TfrmDefFonts(Forms.Unit.Application);
			try {
				// The dialog edits a copy in the list view, not ADefFontsList itself.
				ADefFontsList.PopulateListView(frmDefFonts.ListView1);

				Result = (TModalResult) frmDefFonts.ShowModal();

				if (Result == TModalResult.mrOk)
					ADefFontsList.CopyFromListView(frmDefFonts.ListView1);
			} finally {
				// The form is freed whether ShowModal returns normally or throws, so each call
				// builds a fresh dialog.
				frmDefFonts.Free();
			}

			return Result;
		}

		public static void Finalization()
		{
			try {
				DefFontsList.Free();
			}
			finally {}
		}

		public static void _deffonts() => DefFontsList = new TDefFontsList();
	}
}
