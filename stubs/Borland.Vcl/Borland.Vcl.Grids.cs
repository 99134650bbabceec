// Stand-in for VCL.NET's Borland.Vcl.Grids unit, written from this project's callers: a string
// grid holding its cells' texts and objects, its size, the current cell, column widths and row
// heights, and an in-place editor the user types into; drawing only calls OnDrawCell's owner back
// when asked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Borland.Vcl.Classes;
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

	/// <summary>The grid's options: a set of TGridOption, bit 1 &lt;&lt; ordinal, in VCL's order.</summary>
	public enum TGridOption { goFixedVertLine, goFixedHorzLine, goVertLine, goHorzLine, goRangeSelect, goDrawFocusSelected, goRowSizing, goColSizing, goRowMoving, goColMoving, goEditing, goTabs, goRowSelect, goAlwaysShowEditor, goThumbTracking }

	[Flags]
	public enum TGridOptions
	{
		goFixedVertLine = 1, goFixedHorzLine = 2, goVertLine = 4, goHorzLine = 8, goRangeSelect = 16, goDrawFocusSelected = 32, goRowSizing = 64,
		goColSizing = 128, goRowMoving = 256, goColMoving = 512, goEditing = 1024, goTabs = 2048, goRowSelect = 4096, goAlwaysShowEditor = 8192,
		goThumbTracking = 16384
	}

	/// <summary>A block of cells: columns Left..Right, rows Top..Bottom.</summary>
	public struct TGridRect
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}

	public delegate void TSelectCellEvent(object Sender, int ACol, int ARow, ref bool CanSelect);

	public delegate void TGetEditEvent(object Sender, int ACol, int ARow, ref string Value);

	public delegate void TSetEditEvent(object Sender, int ACol, int ARow, string Value);

	/// <summary>
	/// The grid's in-place editor, a child of the grid while a cell is edited: what the user types
	/// goes to its Text, and each change is handed to the grid's SetEditText for the current cell.
	/// As an edit control it keeps the text before the last change for WM_UNDO.
	/// </summary>
	public class TInplaceEdit : TWinControl
	{
		internal TCustomDrawGrid FGrid;
		bool FLoading;
		string FLastText = "", FUndoText;

		public TInplaceEdit(Component AOwner) : base(AOwner)
		{
		}

		public new string Text { get => base.Text; set => base.Text = value; }

		internal void Load(string Value)
		{
			FLoading = true;
			try { Text = Value; } finally { FLoading = false; }
			FLastText = Text;
			FUndoText = null;
		}

		protected override void TextChanged()
		{
			if (FLoading) return;
			FUndoText = FLastText;
			FLastText = Text;
			if (FGrid != null) FGrid.SetEditText(FGrid.Col, FGrid.Row, Text);
		}

		/// <summary>EM_CANUNDO (0xC6) answers 1 after a change; WM_UNDO (0x304) puts the text before it back (a second undo redoes).</summary>
		public new int Perform(uint Msg, int WParam, int LParam)
		{
			if (Msg == 0xC6) return FUndoText != null ? 1 : 0;
			if (Msg == 0x304 && FUndoText != null) { Text = FUndoText; return 1; }
			return 0;
		}
	}

	/// <summary>
	/// A grid: its size, fixed rows and columns, the current cell and selection, column widths and
	/// row heights, and the in-place editor. Cells are laid out from the top left without
	/// scrolling; drawing only calls OnDrawCell's owner back when asked.
	/// </summary>
	public class TCustomDrawGrid : TWinControl
	{
		int FColCount = 5, FRowCount = 5, FCol = 1, FRow = 1;
		readonly Dictionary<int, int> FColWidths = new Dictionary<int, int>();
		readonly Dictionary<int, int> FRowHeights = new Dictionary<int, int>();
		bool FEditorMode;
		TInplaceEdit FInplaceEdit;

		public TCustomDrawGrid(Component AOwner) : base(AOwner)
		{
			base.Color = Graphics.Unit.clWindow;
		}

		public int ColCount { get => FColCount; set { FColCount = value; SizeChanged(); } }

		public int RowCount { get => FRowCount; set { FRowCount = value; SizeChanged(); } }

		/// <summary>The grid shrank or grew: the current cell stays inside it.</summary>
		protected virtual void SizeChanged()
		{
			if (FCol >= FColCount) FCol = Math.Max(0, FColCount - 1);
			if (FRow >= FRowCount) FRow = Math.Max(0, FRowCount - 1);
			Selection = CellAsRect(FCol, FRow);
		}

		public int FixedCols { get; set; } = 1;

		public int FixedRows { get; set; } = 1;

		public int DefaultRowHeight { get; set; } = 24;

		public int DefaultColWidth { get; set; } = 64;

		public bool DefaultDrawing { get; set; } = true;

		public int GridLineWidth { get; set; } = 1;

		public TGridOptions Options { get; set; } = TGridOptions.goFixedVertLine | TGridOptions.goFixedHorzLine | TGridOptions.goVertLine | TGridOptions.goHorzLine | TGridOptions.goRangeSelect;

		public Menus.TPopupMenu PopupMenu { get; set; }

		/// <summary>The current column; moving to another cell asks OnSelectCell and ends the cell's editing.</summary>
		public int Col { get => FCol; set => MoveCurrent(value, FRow); }

		public int Row { get => FRow; set => MoveCurrent(FCol, value); }

		void MoveCurrent(int ACol, int ARow)
		{
			if (ACol == FCol && ARow == FRow) return;
			if (!SelectCell(ACol, ARow)) return;
			EditorMode = false;
			FCol = ACol;
			FRow = ARow;
			Selection = CellAsRect(ACol, ARow);
		}

		static TGridRect CellAsRect(int ACol, int ARow) => new TGridRect { Left = ACol, Top = ARow, Right = ACol, Bottom = ARow };

		/// <summary>The selected block; the current cell alone unless the user drags over more.</summary>
		public TGridRect Selection { get; set; } = CellAsRect(1, 1);

		protected virtual bool SelectCell(int ACol, int ARow)
		{
			bool CanSelect = true;
			OnSelectCell?.Invoke(this, ACol, ARow, ref CanSelect);
			return CanSelect;
		}

		public int TopRow { get; set; } = 1;

		public int LeftCol { get; set; } = 1;

		public int get_ColWidths(int Index) => FColWidths.TryGetValue(Index, out int W) ? W : DefaultColWidth;

		public void set_ColWidths(int Index, int Value) => FColWidths[Index] = Value;

		public int get_RowHeights(int Index) => FRowHeights.TryGetValue(Index, out int H) ? H : DefaultRowHeight;

		public void set_RowHeights(int Index, int Value) => FRowHeights[Index] = Value;

		/// <summary>The rows below the fixed ones that fit in the grid's height.</summary>
		public int VisibleRowCount
		{
			get
			{
				int Y = 0, N = 0;
				for (int R = 0; R < FixedRows; R++) Y += get_RowHeights(R) + GridLineWidth;
				for (int R = Math.Max(TopRow, FixedRows); R < RowCount && Y + get_RowHeights(R) <= Height; R++, N++) Y += get_RowHeights(R) + GridLineWidth;
				return N;
			}
		}

		/// <summary>The cell's rectangle in the grid's client coordinates.</summary>
		public TRect CellRect(int ACol, int ARow)
		{
			int X = 0, Y = 0;
			for (int C = 0; C < ACol; C++) X += get_ColWidths(C) + GridLineWidth;
			for (int R = 0; R < ARow; R++) Y += get_RowHeights(R) + GridLineWidth;
			return Types.Unit.Rect(X, Y, X + get_ColWidths(ACol), Y + get_RowHeights(ARow));
		}

		/// <summary>The cell at the client point X, Y; -1 when the point is past the last column or row.</summary>
		public void MouseToCell(int X, int Y, ref int ACol, ref int ARow)
		{
			ACol = -1;
			ARow = -1;
			for (int C = 0, Left = 0; C < ColCount; Left += get_ColWidths(C) + GridLineWidth, C++)
				if (X >= Left && X < Left + get_ColWidths(C) + GridLineWidth) { ACol = C; break; }
			for (int R = 0, Top = 0; R < RowCount; Top += get_RowHeights(R) + GridLineWidth, R++)
				if (Y >= Top && Y < Top + get_RowHeights(R) + GridLineWidth) { ARow = R; break; }
		}

		/// <summary>
		/// While set, the current cell is being edited in the in-place editor (goEditing is needed;
		/// fixed cells are never edited): it gets the cell's text through GetEditText and the focus.
		/// </summary>
		public bool EditorMode
		{
			get => FEditorMode;
			set
			{
				if (value && ((Options & TGridOptions.goEditing) == 0 || FCol < FixedCols || FRow < FixedRows)) value = false;
				if (FEditorMode == value) return;
				FEditorMode = value;
				if (value)
				{
					if (FInplaceEdit == null) FInplaceEdit = new TInplaceEdit(this) { FGrid = this, Parent = this };
					FInplaceEdit.Load(GetEditText(FCol, FRow));
					TRect R = CellRect(FCol, FRow);
					FInplaceEdit.SetBounds(R.Left, R.Top, R.Right - R.Left, R.Bottom - R.Top);
					FInplaceEdit.Show();
					FInplaceEdit.SetFocus();
				}
				else if (FInplaceEdit != null)
				{
					FInplaceEdit.Hide();
					if (Forms.Unit.GetParentForm(this)?.ActiveControl == FInplaceEdit) SetFocus();
				}
			}
		}

		/// <summary>The in-place editor, nil until a cell has been edited.</summary>
		protected TInplaceEdit InplaceEditor => FInplaceEdit;

		protected internal virtual string GetEditText(int ACol, int ARow)
		{
			string Value = "";
			OnGetEditText?.Invoke(this, ACol, ARow, ref Value);
			return Value;
		}

		protected internal virtual void SetEditText(int ACol, int ARow, string Value) => OnSetEditText?.Invoke(this, ACol, ARow, Value);

		/// <summary>Removes row ARow; the rows below move up. (VCL's is protected; a public override needs it public.)</summary>
		public virtual void DeleteRow(int ARow)
		{
			MoveRow(ARow, RowCount - 1);
			RowCount = RowCount - 1;
		}

		/// <summary>Moves row FromIndex to ToIndex; the rows between shift by one.</summary>
		protected virtual void MoveRow(int FromIndex, int ToIndex)
		{
		}

		public new TFont Font { get => base.Font; set => base.Font = value; }

		public TDrawCellEvent OnDrawCell { get; set; }

		public TSelectCellEvent OnSelectCell { get; set; }

		public TGetEditEvent OnGetEditText { get; set; }

		public TSetEditEvent OnSetEditText { get; set; }

		public TNotifyEvent OnDblClick { get; set; }

		public TKeyEvent OnKeyDown { get; set; }

		public TKeyEvent OnKeyUp { get; set; }

		public TMouseEvent OnMouseDown { get; set; }

		public TMouseEvent OnMouseUp { get; set; }

		public TNotifyEvent OnTopLeftChanged { get; set; }

		/// <summary>The user double-clicks the current cell: OnDblClick runs.</summary>
		public void DblClick() => OnDblClick?.Invoke(this);

		/// <summary>The user presses and releases a key in the grid: OnKeyDown and OnKeyUp run.</summary>
		public void KeyPress(ushort Key, TShiftState Shift)
		{
			OnKeyDown?.Invoke(this, ref Key, Shift);
			if (Key != 0) OnKeyUp?.Invoke(this, ref Key, Shift);
		}
	}

	public class TDrawGrid : TCustomDrawGrid
	{
		public TDrawGrid(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>A grid of texts and objects. Cells outside ColCount x RowCount are dropped when the grid shrinks.</summary>
	public class TStringGrid : TDrawGrid
	{
		readonly Dictionary<long, string> FCells = new Dictionary<long, string>();
		readonly Dictionary<long, object> FObjects = new Dictionary<long, object>();

		public TStringGrid(Component AOwner) : base(AOwner)
		{
		}

		static long Key(int ACol, int ARow) => ((long)ARow << 32) | (uint)ACol;

		protected override void SizeChanged()
		{
			base.SizeChanged();
			foreach (long K in new List<long>(FCells.Keys))
				if ((int)(K & 0xFFFFFFFF) >= ColCount || (int)(K >> 32) >= RowCount) FCells.Remove(K);
			foreach (long K in new List<long>(FObjects.Keys))
				if ((int)(K & 0xFFFFFFFF) >= ColCount || (int)(K >> 32) >= RowCount) FObjects.Remove(K);
		}

		public string get_Cells(int ACol, int ARow) => FCells.TryGetValue(Key(ACol, ARow), out string S) ? S : "";

		public void set_Cells(int ACol, int ARow, string Value) => FCells[Key(ACol, ARow)] = Value ?? "";

		public object get_Objects(int ACol, int ARow) => FObjects.TryGetValue(Key(ACol, ARow), out object O) ? O : null;

		public void set_Objects(int ACol, int ARow, object Value) => FObjects[Key(ACol, ARow)] = Value;

		/// <summary>Row Index's cells as a list (its current texts; changes go to the cells).</summary>
		public TStrings get_Rows(int Index) => new TStringGridStrings(this, Index, true);

		/// <summary>Column Index's cells as a list.</summary>
		public TStrings get_Cols(int Index) => new TStringGridStrings(this, Index, false);

		/// <summary>The in-place editor shows the cell's text; what the user types goes into the cell, then OnSetEditText runs.</summary>
		protected internal override string GetEditText(int ACol, int ARow)
		{
			string Value = get_Cells(ACol, ARow);
			OnGetEditText?.Invoke(this, ACol, ARow, ref Value);
			return Value;
		}

		protected internal override void SetEditText(int ACol, int ARow, string Value)
		{
			set_Cells(ACol, ARow, Value);
			base.SetEditText(ACol, ARow, Value);
		}

		protected override void MoveRow(int FromIndex, int ToIndex)
		{
			int Step = ToIndex > FromIndex ? 1 : -1;
			for (int R = FromIndex; R != ToIndex; R += Step)
				for (int C = 0; C < ColCount; C++)
				{
					string S = get_Cells(C, R);
					set_Cells(C, R, get_Cells(C, R + Step));
					set_Cells(C, R + Step, S);
					object O = get_Objects(C, R);
					set_Objects(C, R, get_Objects(C, R + Step));
					set_Objects(C, R + Step, O);
				}
		}
	}

	/// <summary>
	/// A row or column of a string grid as a list: it holds the cells' texts when taken; setting a
	/// string sets the cell, Add fills the first empty cell, Clear empties them all, as VCL's does.
	/// </summary>
	class TStringGridStrings : TStrings
	{
		readonly TStringGrid FGrid;
		readonly int FIndex;
		readonly bool FIsRow;

		public TStringGridStrings(TStringGrid Grid, int Index, bool IsRow)
		{
			FGrid = Grid;
			FIndex = Index;
			FIsRow = IsRow;
			int N = IsRow ? Grid.ColCount : Grid.RowCount;
			for (int I = 0; I < N; I++) base.InsertItem(I, Cell(I), IsRow ? Grid.get_Objects(I, Index) : Grid.get_Objects(Index, I));
		}

		string Cell(int I) => FIsRow ? FGrid.get_Cells(I, FIndex) : FGrid.get_Cells(FIndex, I);

		void SetCell(int I, string S)
		{
			if (FIsRow) FGrid.set_Cells(I, FIndex, S); else FGrid.set_Cells(FIndex, I, S);
			FStrings[I] = S ?? "";
		}

		public override void set_Strings(int Index, string Value)
		{
			CheckIndex(Index, Count - 1);
			SetCell(Index, Value);
		}

		public override int AddObject(string S, object O)
		{
			for (int I = 0; I < Count; I++)
				if (FStrings[I] == "")
				{
					SetCell(I, S);
					return I;
				}
			return -1;
		}

		public override void Clear()
		{
			for (int I = 0; I < Count; I++) SetCell(I, "");
		}

		public override void Delete(int Index) => throw new EListError("Grid rows and columns cannot be deleted through their lists");
	}
}
