// Stand-in for the VSFlexGrid 8 ActiveX control (AxVSFlex8L.AxVSFlexGrid), a commercial COM control
// that can't be had here: a scrollable text matrix with the members the program calls. Row 0 is
// drawn as the title row; a click selects a row (Row).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AxVSFlex8L
{
    public class AxVSFlexGrid : Panel
    {
        const int rowHeight = 22;
        const int colWidth = 96;
        string[,] cells = new string[0, 0];

        public AxVSFlexGrid()
        {
            AutoScroll = true;
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public int Rows
        {
            get { return cells.GetLength(0); }
            set { SetSize(value, Cols); }
        }

        public int Cols
        {
            get { return cells.GetLength(1); }
            set { SetSize(Rows, value); }
        }

        /// <summary>The selected row, -1 for none.</summary>
        public int Row { get; set; } = -1;

        public string get_TextMatrix(int row, int col)
        {
            // An unset cell gives null in this stub.
            return cells[row, col];
        }

        public void set_TextMatrix(int row, int col, string text)
        {
            cells[row, col] = text;
            Invalidate();
        }

        void SetSize(int rows, int cols)
        {
            string[,] resized = new string[rows, cols];
            for (int r = 0; r < Math.Min(rows, Rows); r++)
                for (int c = 0; c < Math.Min(cols, Cols); c++)
                    resized[r, c] = cells[r, c];
            cells = resized;
            if (Row >= rows)
                Row = -1;
            AutoScrollMinSize = new Size(cols * colWidth, rows * rowHeight);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int row = (e.Y - AutoScrollPosition.Y) / rowHeight;
            Row = row > 0 && row < Rows ? row : -1;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            int x = 0;
            for (int c = 0; c < Cols; c++)
            {
                int width = colWidth;
                // Columns here widen to fit their widest text; VSFlexGrid keeps each column at its
                // set width and clips longer text.
                for (int r = 0; r < Rows; r++)
                    width = Math.Max(width, (int)g.MeasureString(cells[r, c], Font).Width + 10);
                for (int r = 0; r < Rows; r++)
                {
                    Rectangle cell = new Rectangle(x, r * rowHeight, width, rowHeight);
                    if (r == 0 || r == Row)
                        g.FillRectangle(r == 0 ? SystemBrushes.Control : SystemBrushes.Highlight, cell);
                    g.DrawRectangle(Pens.Gray, cell);
                    g.DrawString(cells[r, c], Font, r == Row ? SystemBrushes.HighlightText : Brushes.Black, cell, center);
                }
                x += width;
            }
        }
    }
}
