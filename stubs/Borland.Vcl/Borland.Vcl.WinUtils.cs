// Stand-in for VCL.NET's Borland.Vcl.WinUtils unit, written from this project's callers: the
// module handle of the calling assembly, whose embedded resources stand for its Windows resources.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Borland.Vcl.WinUtils
{
	public static partial class Unit
	{
		static readonly List<Assembly> Modules = new List<Assembly>();

		/// <summary>The handle of the module that calls: a plain value standing for its assembly.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IntPtr HInstance()
		{
			Assembly A = Assembly.GetCallingAssembly();
			lock (Modules)
			{
				if (!Modules.Contains(A)) Modules.Add(A);
				return new IntPtr(0x400000 + Modules.IndexOf(A) * 0x10000);
			}
		}

		/// <summary>The assembly a module handle from HInstance stands for, or nil.</summary>
		internal static Assembly ModuleOf(IntPtr Instance)
		{
			int I = (int)((Instance.ToInt64() - 0x400000) / 0x10000);
			lock (Modules) return I >= 0 && I < Modules.Count ? Modules[I] : null;
		}
	}
}
