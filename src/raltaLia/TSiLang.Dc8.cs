/*
 * Declares the translation runtime's shared enumerations, set types, a sort delegate and small
 * holder structs. Each Flags enum is the bit-set form of the enum named in its TSetElementType
 * attribute. Each member's value is 1 shifted left by its element's ordinal, so a set is the OR of
 * its bits.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.Messages;
using Borland.Vcl.Printers;
using Borland.Vcl.SysUtils;
using Borland.Vcl.TypInfo;
using Borland.Vcl.Variants;
using Borland.Vcl.Windows;
using raltaLia;
using siConsts;
using siLangRT;
namespace raltaLia
{
	public enum SettingKind : byte
	{
		Unspecified = 0
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct FilerState
	{
		public TFiler Filer;
	}
	[Serializable]
	[Flags]
	[TSetElementType(typeof(TTypeKind))]
	public enum TypeKindFlags : uint
	{
		/// <summary>
		/// Each value is a single bit, from 1 for tkUnknown up to 131072 (2 to the 17th) for
		/// tkDynArray, so any mix of kinds fits in a uint. TypeKindSet below uses the same bits.
		/// </summary>
		tkUnknown = 1u,
		tkInteger = 2u,
		tkChar = 4u,
		tkEnumeration = 8u,
		tkFloat = 16u,
		tkString = 32u,
		tkSet = 64u,
		tkClass = 128u,
		tkMethod = 256u,
		tkWChar = 512u,
		tkLString = 1024u,
		tkWString = 2048u,
		tkVariant = 4096u,
		tkArray = 8192u,
		tkRecord = 16384u,
		tkInterface = 32768u,
		tkInt64 = 65536u,
		tkDynArray = 131072u
	}
	[Serializable]
	[TSetElementType(typeof(TTypeKind))]
	[Flags]
	public enum TypeKindSet : uint
	{
		tkUnknown = 1u,
		tkInteger = 2u,
		tkChar = 4u,
		tkEnumeration = 8u,
		tkFloat = 16u,
		tkString = 32u,
		tkSet = 64u,
		tkClass = 128u,
		tkMethod = 256u,
		tkWChar = 512u,
		tkLString = 1024u,
		tkWString = 2048u,
		tkVariant = 4096u,
		tkArray = 8192u,
		tkRecord = 16384u,
		tkInterface = 32768u,
		tkInt64 = 65536u,
		tkDynArray = 131072u
	}
	[Serializable]
	[Flags]
	[TSetElementType(typeof(TStringsType))]
	internal enum StringsFlags : ushort
	{
		/// <summary>
		/// The bits cover only the first twelve TStringsType members: stCaptions (ordinal 0, value
		/// 1) through stListView_TreeView_Items (ordinal 11, value 2048). stMenus and later members
		/// have no bit here.
		/// </summary>
		stCaptions = 1,
		stHints = 2,
		stDisplayLabels = 4,
		stFonts = 8,
		stMultiLines = 16,
		stDlgsCaptions = 32,
		stStrings = 64,
		stOtherStrings = 128,
		stLocales = 256,
		stCollections = 512,
		stCharSets = 1024,
		stListView_TreeView_Items = 2048
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct LanguageResult
	{
		public int RetLang;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct FilerContext
	{
		public TFiler Filer;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct MemberHolder
	{
		public MemberInfo Member;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct TestModeState
	{
		public bool TestMode;
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct StringRename
	{
		public TStrings AStrings;
		public string OldName;
		public string NewName;
	}
	public enum TMyHKeyType : byte
	{
		siHKEY_CURRENT_USER = 0,
		siHKEY_CLASSES_ROOT = 1,
		siHKEY_LOCAL_MACHINE = 2,
		siHKEY_USERS = 3,
		siHKEY_CURRENT_CONFIG = 4,
		siHKEY_DYN_DATA = 5
	}
	public enum TStringsType : byte
	{
		stCaptions = 0,
		stHints = 1,
		stDisplayLabels = 2,
		stFonts = 3,
		stMultiLines = 4,
		stDlgsCaptions = 5,
		stStrings = 6,
		stOtherStrings = 7,
		stLocales = 8,
		stCollections = 9,
		stCharSets = 10,
		stListView_TreeView_Items = 11,
		stMenus = 12,
		stGlyphs = 13,
		stRecords = 14,
		stActionsVisibility = 15,
		stWebDispatcherItems = 16,
		stCurrentSLangs = 17,
		/// <summary>
		/// stCount is 18, the number of members declared before it.
		/// </summary>
		stCount = 18
	}
	public enum TTestModeKind : byte
	{
		tmkExpandWidth = 0,
		tmkFlipCase = 1,
		tmkExpandChars = 2
	}
	public enum TTextStyle : byte
	{
		tsNone = 0,
		tsRaised = 1,
		tsRecessed = 2,
		tsShadow = 3
	}
	public enum TTranslateType : byte
	{
		ttNoChange = 0,
		ttGetDefault = 1
	}
	/// <summary>
	/// Compares two collection items and returns an int that orders them.
	/// </summary>
	public delegate int TsiItemSortCompare(TCollectionItem Item1, TCollectionItem Item2);
	public enum TsiLangOption : byte
	{
		loUseExtUDStrings = 0,
		loUseExtCommonStrings = 1
	}
	[Serializable]
	[Flags]
	[TSetElementType(typeof(TsiLangOption))]
	public enum TsiLangOptions : byte
	{
		/// <summary>
		/// loUseExtUDStrings has ordinal 0 in TsiLangOption, so its bit is 1. loUseExtCommonStrings
		/// has ordinal 1, so its bit is 2, and both together give 3.
		/// </summary>
		loUseExtUDStrings = 1,
		loUseExtCommonStrings = 2
	}
}
