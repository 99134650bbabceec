using System;
using System.Runtime.CompilerServices;
using Borland.Vcl.Grids;
using Forms = Borland.Vcl.Forms;

namespace _WidthsTooltip
{
	/// <summary>
	/// Unit holding the single widths tooltip of the translation editor. It measures the row being
	/// edited in EditorGrid: row 0 names the languages from column 1 on, and each language's text
	/// is its cell in the current row, except the one being typed, which the caller passes.
	/// </summary>
	public class Unit
	{
		public static TfrmWidthsTooltip frmWidthsTooltip;

		/// <summary>The editor's grid; the editor sets it when it opens and clears it when it closes.</summary>
		public static TStringGrid EditorGrid;

		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof (_deffonts.Unit).TypeHandle);
		}

		/// <summary>Hides the tooltip if it is shown; the form is kept for the next update.</summary>
		public static void HideWidthTooltip()
		{
			if (frmWidthsTooltip != null)
				frmWidthsTooltip.Hide();
		}

		/// <summary>
		/// Shows, for every language of EditorGrid, the width and height of its text in the
		/// language's default font (the grid's font when the language has none), ALangIndex
		/// (0-based) taking AText instead of its cell. A multi-line text is as wide as its widest
		/// line and as high as its lines; an empty text measures 0. Without a grid nothing is shown.
		/// </summary>
		public static void UpdateLanguageWidthTooltip(int ALangIndex, string AText)
		{
			if (EditorGrid == null)
				return;
			if (frmWidthsTooltip == null)
				frmWidthsTooltip = new TfrmWidthsTooltip(Forms.Unit.Application);
			TfrmWidthsTooltip F = frmWidthsTooltip;
			int Count = EditorGrid.ColCount - 1;
			F.FValues = new string[Count];
			F.FWidths = new int[Count];
			F.FHeights = new int[Count];
			F.sgInfo.RowCount = Count + 1;
			for (int i = 0; i < Count; i++) {
				string LangName = EditorGrid.get_Cells(i + 1, 0);
				F.FValues[i] = (i == ALangIndex) ? AText : EditorGrid.get_Cells(i + 1, EditorGrid.Row);
				F.sgInfo.set_Cells(0, i + 1, LangName);

				_deffonts.TLangName Lang;
				byte[] tmp_d = new byte[256];
				Borland.Delphi.System.Unit.StrToShortStr(ref tmp_d, 255, LangName);
				Lang.Data = tmp_d;
				F.Canvas.Font = EditorGrid.Font;
				string FontName = _deffonts.Unit.DefFontsList.GetLangFontName(Lang);
				if (!string.IsNullOrEmpty(FontName)) {
					F.Canvas.Font.Name = FontName;
					F.Canvas.Font.Charset = _deffonts.Unit.DefFontsList.GetLangCharset(Lang);
				}

				if (!string.IsNullOrEmpty(F.FValues[i])) {
					string[] Lines = F.FValues[i].Replace("\r\n", "\n").Split('\n');
					foreach (string Line in Lines)
						F.FWidths[i] = Math.Max(F.FWidths[i], F.Canvas.TextWidth(Line));
					F.FHeights[i] = F.Canvas.TextHeight("H") * Lines.Length;
				}
			}
			F.UpdatePercentage();
			// A tooltip: shown without taking the activation from the editor being typed in.
			Borland.Vcl.Windows.Unit.ShowWindow(F.Handle, Borland.Vcl.Windows.Unit.SW_SHOWNOACTIVATE);
			F.Visible = true;
		}
	}
}
