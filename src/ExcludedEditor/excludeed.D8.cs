/*
 * Declares the choices an excluded-property editor works with: how properties get added (selected,
 * by type, by type name, by name), what kind a property is described as, and a holder for one name
 * string.
 */
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl.Buttons;
using Borland.Vcl.Classes;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Controls;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Forms;
using Borland.Vcl.Grids;
using Borland.Vcl.Messages;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Windows;
using raltaLia;
using siLangRT;
namespace ExcludedEditor
{
	[StructLayout(LayoutKind.Auto)]
	internal struct PropertyName2
	{
		public string AName;
	}
	public enum TAddbyProperty : byte
	{
		apSelected = 0,
		apByType = 1,
		apByTypeName = 2,
		apByName = 3
	}
	public enum TPropertyDescription : byte
	{
		pdOrdinal = 0,
		pdTStrings = 1,
		pdCollection = 2,
		pdCollectionItem = 3,
		pdPersistent = 4
	}
}
