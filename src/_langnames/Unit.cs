/*
 * Provides a modal dialog for editing a list of language names, plus a helper that reports whether
 * a string list contains an empty entry. ChangeLanguagesDlg loads a copy of the caller's list into
 * the form's list box. It assigns the edited items back only when ShowModal returns 1. The
 * initialization routine _langnames does nothing, so the static constructor only makes the VCL
 * units initialize first.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Types;
using Forms = Borland.Vcl.Forms;
using SysUtils = Borland.Vcl.SysUtils;

namespace _langnames
{
	public class Unit
	{
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Messages.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Graphics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Dialogs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.StdCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Types.Unit).TypeHandle);

			_langnames();
		}

		/// <summary>
		/// Scans the items from index 0 upward and stops at the first one that compares equal to ""
		/// ignoring case. An empty list yields false. For example, ["en", "", "de"] returns true at
		/// i = 1 without looking at "de".
		/// </summary>
		internal static bool ContainsEmptyItems(TStrings AList)
		{
			bool result;

			int i;
			int _stop;
			result = false;
			i = 0;
			_stop = ((AList).Count - 1);
			if (_stop >= i) {
				// This is a Delphi-style for loop: _stop is moved one past the last index so the
				// do/while exits right after index Count - 1.
				_stop  += 1;
				do {
					if (SysUtils.Unit.AnsiCompareText(AList[i], "") == 0) {
						result = true;
						break;
					}

					++i;
				} while (!(i == _stop));
			}
			return result;
		}

		public static ushort ChangeLanguagesDlg(TStrings ALangList)
		{
			ushort Result;

			TfrmLangNames frmLangNames = new TfrmLangNames(Forms.Unit.Application);
			try {
				frmLangNames.lbLanguages.Items.Assign(ALangList);
				// The modal result is narrowed to ushort and returned to the caller. Only the
				// value 1 copies the list box back, so other results leave ALangList as it was.
				Result = (ushort) frmLangNames.ShowModal();
				if (Result == 1)
					ALangList.Assign(frmLangNames.lbLanguages.Items);
			} finally {
				// Freed in finally, so the form does not outlive the call even if Assign throws.
				frmLangNames.Free();
			}

			return Result;
		}

		public static void _langnames() {}
	}
}
