/*
 * Provides a class reference for TMemIniValue. The nested IniValueFactory records TMemIniValue's
 * type handle, and its static constructor stores one instance in Instance. CreateInstance builds
 * new TMemIniValue objects with no arguments.
 */
using System;
using Borland.Delphi.System;
using Borland.Vcl.Types;
using Borland.Vcl.Windows;
using Borland.Vcl.SysConst;
using Borland.Vcl.SysUtils;
using Borland.Vcl;
using Borland.Vcl.Math;
using Borland.Vcl.UITypes;

namespace MemIni
{
	public class TMemIniValue
	{
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class IniValueFactory : ClassReference
		{
			public IniValueFactory() : base()
			{
				// Records TMemIniValue as the type this reference describes.
				FInstanceTypeHandle = typeof(TMemIniValue).TypeHandle;
			}
			static IniValueFactory()
			{
				// Stores the single shared class reference in Instance, then runs TMemIniValue's static
				// setup.
				Instance = new TMemIniValue.IniValueFactory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMemIniValue).TypeHandle);
			}
			public virtual object CreateInstance()
			{
				// Each call returns a fresh object; nothing is cached.
				return new TMemIniValue();
			}
		}
	}
}
