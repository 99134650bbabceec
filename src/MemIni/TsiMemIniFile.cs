/*
 * Supplies the class reference for TsiMemIniFile, a subclass of TsiCustomIniFile. MemIniFileRef
 * records TsiMemIniFile's type handle and links to the parent's class reference. Its static
 * constructor stores one instance in Instance and then runs TsiMemIniFile's static constructor.
 * CreateInstance builds a file object from a file name.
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
using IniFiles;

namespace MemIni
{
	public partial class TsiMemIniFile : IniFiles.TsiCustomIniFile, System.IDisposable
	{
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MemIniFileRef : TsiCustomIniFile.CustomIniFileRef
		{
			public MemIniFileRef() : base()
			{
				FInstanceTypeHandle = typeof(TsiMemIniFile).TypeHandle;
				// Links this class reference to its parent's class reference; CustomIniFileRef.Instance must be set
				// before this constructor runs.
				FClassParent = TsiCustomIniFile.CustomIniFileRef.Instance;
			}
			static MemIniFileRef()
			{
				Instance = new TsiMemIniFile.MemIniFileRef();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TsiMemIniFile).TypeHandle);
			}
			public override object CreateInstance([System.Runtime.InteropServices.In] string FileName)
			{
				// Passes FileName unchanged to the TsiMemIniFile constructor; every call yields a
				// new object.
				return new TsiMemIniFile(FileName);
			}
		}
	}

}
