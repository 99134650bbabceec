/*
 * Manages one shared splash form, frmSplash, which shows a message, an optional image and a
 * progress bar while long work runs. Every Splash* method creates the form lazily if it is
 * missing, so they can be called in any order. NoSplash frees the form and clears the field, so
 * the next call builds a new one. Splash switches the screen cursor to the hourglass and NoSplash
 * restores the default. Updates repaint the form and pump the message queue, so the text and bar
 * appear while the caller keeps the UI thread busy.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Controls;
using Borland.Vcl.Classes;
using Borland.Vcl.Messages;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
using Forms = Borland.Vcl.Forms;
using Controls = Borland.Vcl.Controls;

namespace _splash
{
	public class Unit
	{
		public static TfrmSplash frmSplash;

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
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.ExtCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.ComCtrls.Unit).TypeHandle);

			_splash();
		}

		public static void Splash(string Text, byte Flag)
		{
			if(frmSplash == null)
				frmSplash = new TfrmSplash(Forms.Unit.Application);

			Forms.Unit.Screen.Cursor = Controls.Unit.crHourGlass;

			// Flag 0 shows the scan image and 1 the write image; any other value shows neither.
			// Nothing here hides an image again, so it stays visible until NoSplash frees the
			// form.
			switch (Flag) {
				case 0: // search
					frmSplash.imScan.Visible = true;
					break;
				case 1: // write
					frmSplash.imWrite.Visible = true;
					break;
			}

			frmSplash.lbText.Caption = Text;
			frmSplash.Show();
			frmSplash.Update();
			// ProcessMessages handles pending messages, including input, so event handlers can run
			// inside this call.
			Forms.Unit.Application.ProcessMessages();
		}


		/// <summary>
		/// A second call skips Free because the field is already null, but it still resets the
		/// cursor.
		/// </summary>
		public static void NoSplash()
		{
			Forms.Unit.Screen.Cursor = Controls.Unit.crDefault;
			if(frmSplash != null) {
				frmSplash.Free();
				frmSplash = null;
			}
		}

		public static void SplashInitProgress([In] int AMax)
		{
			if(frmSplash == null)
				frmSplash = new TfrmSplash(Forms.Unit.Application);

			frmSplash.ProgressBar1.Visible = true;
			// Position is zeroed so a bar reused from an earlier run starts empty.
			frmSplash.ProgressBar1.Position = 0;
			frmSplash.ProgressBar1.Max = AMax;
			frmSplash.Update();
			Forms.Unit.Application.ProcessMessages();
		}

		public static void SplashProgress([In] int APos)
		{
			if(frmSplash == null)
				frmSplash = new TfrmSplash(Forms.Unit.Application);

			// APos is read against the Max set by SplashInitProgress; GetStatistics uses Max 12
			// and then positions 1 and N + 2.
			frmSplash.ProgressBar1.Position = APos;
			frmSplash.Update();
			Forms.Unit.Application.ProcessMessages();
		}

		public static void SplashHideProgress()
		{
			if(frmSplash == null)
				frmSplash = new TfrmSplash(Forms.Unit.Application);

			// Only the bar is hidden; the form stays shown until NoSplash.
			frmSplash.ProgressBar1.Visible = false;
		}


		public static void _splash()
		{
		}
	}
}
