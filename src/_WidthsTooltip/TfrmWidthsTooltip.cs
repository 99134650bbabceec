/*
 * Shows a three-column grid of widths and heights, each scaled against the smallest positive
 * value. FormCreate sizes the rows and fills the header captions. sgInfoDrawCell paints every
 * cell. UpdatePercentage fills column 1 with each width and column 2 with each height, taken from
 * the FWidths and FHeights arrays, which the caller fills before calling it. Grid row N (from 1)
 * reads array index N - 1, so the grid needs one data row per array entry.
 */
namespace _WidthsTooltip {
    using Borland.Vcl;
    using Borland.Vcl.Controls;
    using Borland.Vcl.Grids;
    using Borland.Vcl.ExtCtrls;
    using Borland.Vcl.Forms;
    using Borland.Vcl.StdCtrls;
    using Borland.Vcl.ComCtrls;
    using Borland.Vcl.Dialogs;

    public partial class TfrmWidthsTooltip : TForm {
        // system colours: button face (header row) and window (data rows)
        private const int HeaderColor = unchecked((int)0xFF00000F);
        private const int CellColor = unchecked((int)0xFF000005);

        public Borland.Vcl.Grids.TStringGrid sgInfo;
        /// <summary>
        /// FValues, FWidths and FHeights are parallel arrays, but here FValues only supplies the
        /// entry count for the minimum search.
        /// </summary>
        internal string[] FValues;
        internal int[] FWidths;
        internal int[] FHeights;
        
        /// <summary>
        /// The row height is the form canvas's text height plus 4, which leaves room for the
        /// 2-pixel top offset used when drawing each cell.
        /// </summary>
        public void FormCreate(object Sender) {

            // calculate the right row height
            sgInfo.DefaultRowHeight = Canvas.TextHeight("H") + 4;

            // Header captions come from localized resource strings, so the text changes with the
            // selected language.
            sgInfo.set_Cells(0, 0, siLangLinked1.GetTextOrDefault("IDS_2"));
            sgInfo.set_Cells(1, 0, siLangLinked1.GetTextOrDefault("IDS_3"));
            sgInfo.set_Cells(2, 0, siLangLinked1.GetTextOrDefault("IDS_4"));
        }
        
        /// <summary>
        /// Row 0 gets the header colour and bold text, and every other row gets the cell colour and
        /// regular text, with the text inset 4 pixels from the left and 2 from the top.
        /// </summary>
        public void sgInfoDrawCell(object Sender, int ACol, int ARow, Borland.Vcl.Types.TRect Rect, Borland.Vcl.Grids.TGridDrawState State) {
            if (ARow == 0) {
                sgInfo.Canvas.Brush.Color = unchecked((Borland.Vcl.Graphics.TColor)(HeaderColor));
                sgInfo.Canvas.FillRect(Rect);
                sgInfo.Canvas.Font.Color = sgInfo.Font.Color;
                sgInfo.Canvas.Font.Style = Borland.Vcl.Graphics.TFontStyles.fsBold;
                sgInfo.Canvas.TextOut(Rect.Left + 4, Rect.Top + 2, sgInfo.get_Cells(ACol, ARow));
            } else {
                sgInfo.Canvas.Brush.Color = unchecked((Borland.Vcl.Graphics.TColor)(CellColor));
                sgInfo.Canvas.FillRect(Rect);
                sgInfo.Canvas.Font.Color = sgInfo.Font.Color;
                // The grid canvas keeps its font between cells, so the bold style set for the
                // header must be cleared here or data rows would draw bold.
                sgInfo.Canvas.Font.Style = 0;
                sgInfo.Canvas.TextOut(Rect.Left + 4, Rect.Top + 2, sgInfo.get_Cells(ACol, ARow));
            }
        }
        
        /// <summary>
        /// First finds the smallest positive width and height, skipping zeros, then writes each
        /// row's value and its ratio to that minimum into the grid.
        /// </summary>
        internal void UpdatePercentage() {
            int i;
            int MinWidth = int.MaxValue;
            int MinHeight = int.MaxValue;
            int Count = (FValues != null) ? FValues.Length : 0;
            for (i = 0; i < Count; (i)++) {
                if ((FWidths)[i] > 0 && (FWidths)[i] < MinWidth) MinWidth = (FWidths)[i];
                if ((FHeights)[i] > 0 && (FHeights)[i] < MinHeight) MinHeight = (FHeights)[i];
            }
            // A width minimum still at int.MaxValue means no entry had a positive width, including
            // the case of no entries, so every data row gets the IDS_0 text.
            if (MinWidth == int.MaxValue) {
                int Stop;
                int Row = 1;
                Stop = sgInfo.RowCount - 1;
                if (Stop >= Row) {
                    Stop = Stop + 1;
                    do {
                        sgInfo.set_Cells(1, Row, siLangLinked1.GetTextOrDefault("IDS_0"));
                        Row = Row + 1;
                    } while (!(Row == Stop));
                }
            } else {
                int Stop;
                int Row = 1;
                Stop = sgInfo.RowCount - 1;
                // A grid with only the header row (RowCount 1) makes Stop 0, so the loop body
                // never runs.
                if (Stop >= Row) {
                    Stop = Stop + 1;
                    do {
                        // For widths 40, 40 and 80 the minimum is 40: the zero-width case shows
                        // IDS_0, both 40 entries use the IDS_7 format, and the 80 entry shows "80
                        // (x 2.00)".
                        if ((FWidths)[Row - 1] == 0) sgInfo.set_Cells(1, Row, siLangLinked1.GetTextOrDefault("IDS_0")); else if ((FWidths)[Row - 1] == MinWidth) sgInfo.set_Cells(1, Row, Borland.Vcl.SysUtils.Unit.Format(siLangLinked1.GetTextOrDefault("IDS_7"), new object[] {
                                                (FWidths)[Row - 1]})); else sgInfo.set_Cells(1, Row, Borland.Vcl.SysUtils.Unit.Format("%d (x %.2f)", new object[] {
                                                (FWidths)[Row - 1],
                                                ((double)((FWidths)[Row - 1])) / MinWidth}));
                        // Heights always show a ratio to the smallest positive height, with no
                        // special text for zero or for the minimum itself.
                        sgInfo.set_Cells(2, Row, Borland.Vcl.SysUtils.Unit.Format("%d (x %.2f)", new object[] {
                                        (FHeights)[Row - 1],
                                        ((double)((FHeights)[Row - 1])) / MinHeight}));
                        Row = Row + 1;
                    } while (!(Row == Stop));
                }
            }
        }
        
        public TfrmWidthsTooltip(System.ComponentModel.Component AOwner) : 
                base(AOwner) {
        }
        
        public TfrmWidthsTooltip(System.ComponentModel.Component AOwner, int Dummy = 0, Borland.Vcl.Forms.FormCreateOptions CreateOptions = 0) : 
                base(AOwner, Dummy, CreateOptions) {
        }
    }
}
