/*
 * Declares the translation editor's small holder structs, delegates and enums, including
 * TShowFlags, the bit-set form of TShowFlag in which each flag is 1 shifted by its ordinal.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl.Buttons;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Forms;
using Borland.Vcl.Messages;
using Borland.Vcl.Printers;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Variants;
using Borland.Vcl.Windows;
using siDialog;
using raltaLia;
using siConsts;
using siLangRT;
using ExcludedEditor;
namespace siTransEditor
{
	[StructLayout(LayoutKind.Auto)]
	internal struct DelimiterHolder
	{
		public string Delims;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct PropertySkipList
	{
		public TStrings SkipProps;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct PropertyFlags
	{
		public TStringsType AProperty;
		public bool IsExtended;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct ComponentDelimiter
	{
		public string ACompName;
		public char delim;
	}
	/// <summary>
	/// AToID is passed by reference, so a handler can replace the target string ID it receives.
	/// </summary>
	public delegate void TChangeStrIDEvent(string AOwnerName, string AFromID, ref string AToID);
	public enum TExclActionResult : byte
	{
		eaUndefined = 0,
		eaOnlyProperty = 1,
		eaNotTranslate = 2,
		eaAll = 3
	}
	public enum TMemoReturnText : byte
	{
		mrtCommaText = 0,
		mrtText = 1
	}
	public delegate bool TNavigateToSource(string StringID, bool ShowEditor);
	public enum TShowFlag : byte
	{
		sfFull = 0,
		sfSelected = 1,
		sfDesignTime = 2,
		sfRunTime = 3,
		sfDisableLoad = 4,
		sfDisableSave = 5,
		sfSaveAsClose = 6,
		sfExtended = 7,
		sfHideExtended = 8
	}
	[Serializable]
	[TSetElementType(typeof(TShowFlag))]
	[Flags]
	public enum TShowFlags : ushort
	{
		/// <summary>
		/// sfFull has ordinal 0 and bit 1. sfHideExtended, ordinal 8, is 256, which is too large
		/// for a byte, so the set uses a ushort.
		/// </summary>
		sfFull = 1,
		sfSelected = 2,
		sfDesignTime = 4,
		sfRunTime = 8,
		sfDisableLoad = 16,
		sfDisableSave = 32,
		sfSaveAsClose = 64,
		sfExtended = 128,
		sfHideExtended = 256
	}
}
