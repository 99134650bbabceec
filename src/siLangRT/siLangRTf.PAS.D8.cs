/*
 * Declares the options of the run-time translation editor as an enum and its bit-set form, where
 * each option's bit is 1 shifted by its ordinal; for example eoSaveWorksAsClose, ordinal 2, is 4.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl.Buttons;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Forms;
using Borland.Vcl.Messages;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.SysUtils;
using Borland.Vcl.TypInfo;
using Borland.Vcl.Variants;
using Borland.Vcl.Windows;
using raltaLia;
using siConsts;
using siLangRT;
namespace siLangRT
{
	public enum TRTEditorOption : byte
	{
		eoDisableLoad = 0,
		eoDisableSave = 1,
		eoSaveWorksAsClose = 2
	}
	[Serializable]
	[Flags]
	[TSetElementType(typeof(TRTEditorOption))]
	public enum TRTEditorOptions : byte
	{
		eoDisableLoad = 1,
		eoDisableSave = 2,
		eoSaveWorksAsClose = 4
	}
}
