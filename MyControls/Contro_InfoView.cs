/*
 * Draws a fixed six-row information card: each row pairs a bold caption with a plain value. The
 * caption text is looked up by key through Language.LanguageInit.GetNameFromKey, and the value
 * comes from one of six string properties. Every property setter stores its value and calls
 * Invalidate, so the card is redrawn through OnPaint, which hands the Graphics to DrawDataView.
 * DrawDataView recomputes the whole layout from the current Width and Height on each paint, and
 * ResizeRedraw makes a resize trigger that paint too.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace MyControls
{
    public class Contro_InfoView : System.Windows.Forms.Control
    {
        public Contro_InfoView()
        {
            // ResizeRedraw repaints the whole control when it is resized, which the proportional
            // layout in DrawDataView relies on. AllPaintingInWmPaint with OptimizedDoubleBuffer
            // draws into an off-screen buffer, so the border, fills and text appear together
            // instead of flickering.
            this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw |
               System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
               System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            DrawDataView(e.Graphics);
        }

        private string _fileNo;
        /// <summary>
        /// Each of the six value properties feeds one row, top to bottom in declaration order.
        /// Setting any of them schedules a repaint through Invalidate, and the getter returns
        /// exactly what was set.
        /// </summary>
        public string FileNO
        {
            get { return _fileNo; }
            set
            {
                _fileNo = value;
                this.Invalidate();
            }
        }

        private string _companyTile;
        public string CompanyTile
        {
            get { return _companyTile; }
            set
            {
                _companyTile = value;
                this.Invalidate();
            }
        }

        private string _depart;
        public string Depart
        {
            get { return _depart; }
            set
            {
                _depart = value;
                this.Invalidate();
            }
        }

        private string _optor;
        public string Optor
        {
            get { return _optor; }
            set
            {
                _optor = value;
                this.Invalidate();
            }
        }

        string _productNo;
        public string ProductNo
        {
            get { return _productNo; }
            set
            {
                _productNo = value;
                this.Invalidate();
            }
        }

        string _productsName;
        public string ProductsName
        {
            get { return _productsName; }
            set
            {
                _productsName = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Splits the client area into six equal rows and a caption column one third wide. With
        /// Width 302 and Height 122, width is 300 and height is 120, so lineSize is 20 and
        /// titleWidth is 100. The divider then sits at x 102, the white value area starts at x 103
        /// and is 195 wide, and value text starts at x 108. Integer division leaves any remainder
        /// of the height below the last row.
        /// </summary>
        private void DrawDataView(Graphics g)
        {
            int height = this.Height-2;
            int width = this.Width - 2;

            int lineSize = height / 6;
            int titleWidth = width / 3;

            using (SolidBrush brush = new SolidBrush(Color.Black))
            {
                using (SolidBrush brushBack = new SolidBrush(Color.White))
                {
                    using (Pen pen = new Pen(Brushes.Gray))
                    {
                        // Captions use the bold font and values the regular one, both of the same
                        // family and size, so a caption and its value share a row height.
                        using (Font font = new Font("楷体_GB2312", 12, System.Drawing.FontStyle.Bold))
                        {
                            using (Font fontV = new Font("楷体_GB2312", 12))
                            {
                                g.SmoothingMode = SmoothingMode.HighQuality;
                                g.DrawRectangle(pen, 1,1,this.Width - 3, this.Height - 3);
                                // The divider between the caption and value columns is drawn two
                                // pixels wide, then the width goes back to 1 for the row
                                // separators.
                                pen.Width = 2;
                                g.DrawLine(pen, titleWidth + 2, 1, titleWidth + 2, Height - 2);
                                // The white fill is painted before the row separators so that the
                                // five horizontal lines stay visible across the value column.
                                g.FillRectangle(brushBack, titleWidth + 3, 2, titleWidth * 2 - 5, Height - 5);

                                pen.Width = 1;
                                // Five separators at multiples of lineSize split the card into six
                                // rows; with lineSize 20 they fall at y 21, 41, 61, 81 and 101.
                                g.DrawLine(pen, 2,1+lineSize, Width-3,1+ lineSize);
                                g.DrawLine(pen, 2, 1 + lineSize * 2, Width - 3, 1 + lineSize*2);
                                g.DrawLine(pen, 2, 1 + lineSize * 3, Width - 3, 1 + lineSize*3);
                                g.DrawLine(pen, 2, 1 + lineSize * 4, Width - 3, 1 + lineSize*4);
                                g.DrawLine(pen, 2, 1 + lineSize * 5, Width - 3, 1 + lineSize*5);


                                // Each row repeats the same pattern. The caption is measured,
                                // centred in the caption column at 1 + (titleWidth - width) / 2,
                                // and centred vertically in its row, and the value is drawn at the
                                // same y from stxtX. For row 0 with a 16-pixel-high caption and
                                // lineSize 20, y is 1 + (20 - 16) / 2 = 3.
                                SizeF size = g.MeasureString(Language.LanguageInit.GetNameFromKey("FileNo_String"), font);
                                // stxtX is set once and reused for every row, so all values line
                                // up on the left edge of the value column.
                                float stxtX = titleWidth + 8;
                                float stxtY = 1 + (lineSize - size.Height) / 2;

                                g.DrawString(Language.LanguageInit.GetNameFromKey("FileNo_String"), font, brush, 1 + (titleWidth - size.Width) / 2, stxtY);
                                g.DrawString(FileNO, fontV, brush, stxtX, stxtY);

                                
                                size = g.MeasureString(Language.LanguageInit.GetNameFromKey("UnitName_String"), font);
                                stxtY = 1 + lineSize + (lineSize - size.Height) / 2;

                                g.DrawString(Language.LanguageInit.GetNameFromKey("UnitName_String"), font, brush, 1 + (titleWidth - size.Width) / 2, stxtY);
                                g.DrawString(CompanyTile, fontV, brush, stxtX,stxtY);

                                size = g.MeasureString(Language.LanguageInit.GetNameFromKey("Department_String"), font);
                                stxtY = 1 + lineSize * 2 + (lineSize - size.Height) / 2;

                                g.DrawString(Language.LanguageInit.GetNameFromKey("Department_String"), font, brush, 1 + (titleWidth - size.Width) / 2, stxtY);
                                g.DrawString(Depart, fontV, brush, stxtX,stxtY);

                                size = g.MeasureString(Language.LanguageInit.GetNameFromKey("Operator_String"), font);
                                stxtY = 1 + lineSize * 3 + (lineSize - size.Height) / 2;

                                g.DrawString(Language.LanguageInit.GetNameFromKey("Operator_String"), font, brush, 1 + (titleWidth - size.Width) / 2, stxtY);
                                g.DrawString(Optor, fontV, brush, stxtX,stxtY);

                                size = g.MeasureString(Language.LanguageInit.GetNameFromKey("ProductNo_String"), font);
                                stxtY = 1 + lineSize * 4 + (lineSize - size.Height) / 2;

                                g.DrawString(Language.LanguageInit.GetNameFromKey("ProductNo_String"), font, brush, 1 + (titleWidth - size.Width) / 2, stxtY);
                                g.DrawString(ProductNo, fontV, brush, stxtX,stxtY);


                                size = g.MeasureString(Language.LanguageInit.GetNameFromKey("ProductName_String"), font);
                                stxtY = 1 + lineSize * 5 + (lineSize - size.Height) / 2;

                                g.DrawString(Language.LanguageInit.GetNameFromKey("ProductName_String"), font, brush, 1 + (titleWidth - size.Width) / 2, stxtY);
                                g.DrawString(ProductsName, fontV, brush, stxtX,stxtY);
                            }
                        }
                    }
                }
            }
        }

    }
}
