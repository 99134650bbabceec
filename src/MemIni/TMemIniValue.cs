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
		/// <summary>
		/// Class reference for TMemIniValue, letting the runtime create a value holder with no
		/// arguments.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class ad : __na21253d601aa31a4612b438b
		{
			public ad() : base()
			{
				FInstanceTypeHandle = typeof(TMemIniValue).TypeHandle;
			}
			static ad()
			{
				// Stores the single shared class reference in es, then runs TMemIniValue's static
				// setup.
				es = new TMemIniValue.ad();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMemIniValue).TypeHandle);
			}
			public virtual object __n44d8890f883820620ec58307()
			{
				return new TMemIniValue();
			}
		}
	}
}
