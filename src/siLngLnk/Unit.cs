/*
 * Registers TsiLangLinked in the VCL class registry when this class is first initialized, so
 * GetClass can find it by name. The GetClass check avoids registering the class a second time.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Controls;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using Borland.Vcl.Messages;
using Borland.Vcl.TypInfo;
using Borland.Vcl.Registry;
using Borland.Vcl.Graphics;
using Borland.Vcl.Windows;
using Classes = Borland.Vcl.Classes;

namespace siLngLnk
{
	public class Unit
	{
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Messages.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (raltaLia.Unit).TypeHandle);

			siLngLnk();
		}


		public static void siLngLnk()
		{
			if (Classes.Unit.GetClass("TsiLangLinked") == null)
				Classes.Unit.RegisterClass((ClassReference) TsiLangLinked.LinkedComponentFactory.linkedComponentSingleton);
		}
	}
}
