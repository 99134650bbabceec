// Stand-in for VCL.NET's Borland.Vcl.Grids unit, written from this project's callers: a string
// grid holding its cells' texts, its size and the current cell; drawing only calls OnDrawCell's
// owner back when asked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Types;

namespace Borland.Vcl.Grids
{
	public static partial class Unit
	{
	}

	/// <summary>The state of a cell being drawn: bit 1 &lt;&lt; ordinal, in VCL's order.</summary>
	[Flags]
	public enum TGridDrawState { gdSelected = 1, gdFocused = 2, gdFixed = 4 }

	public delegate void TDrawCellEvent(object Sender, int ACol, int ARow, TRect Rect, TGridDrawState State);

	/// <summary>A grid of texts. Cells outside ColCount x RowCount are dropped when the grid shrinks.</summary>
	public class TStringGrid : TWinControl
	{
		readonly Dictionary<long, string> FCells = new Dictionary<long, string>();
		int FColCount = 5, FRowCount = 5;

		public TStringGrid(Component AOwner) : base(AOwner)
		{
			base.Color = Graphics.Unit.clWindow;
		}

		static long Key(int ACol, int ARow) => ((long)ARow << 32) | (uint)ACol;

		public int ColCount { get => FColCount; set { FColCount = value; Trim(); } }

		public int RowCount { get => FRowCount; set { FRowCount = value; Trim(); } }

		void Trim()
		{
			foreach (long K in new List<long>(FCells.Keys))
				if ((int)(K & 0xFFFFFFFF) >= FColCount || (int)(K >> 32) >= FRowCount) FCells.Remove(K);
		}

		public int FixedCols { get; set; } = 1;

		public int FixedRows { get; set; } = 1;

		public int DefaultRowHeight { get; set; } = 24;

		public int DefaultColWidth { get; set; } = 64;

		public bool DefaultDrawing { get; set; } = true;

		public int Col { get; set; } = 1;

		public int Row { get; set; } = 1;

		public new TFont Font { get => base.Font; set => base.Font = value; }

		public string get_Cells(int ACol, int ARow) => FCells.TryGetValue(Key(ACol, ARow), out string S) ? S : "";

		public void set_Cells(int ACol, int ARow, string Value) => FCells[Key(ACol, ARow)] = Value ?? "";

		public TDrawCellEvent OnDrawCell { get; set; }
	}
}
