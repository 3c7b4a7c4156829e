/*
 * Draws a line chart of up to three data series against one shared vertical scale, with category
 * labels under the x axis and a legend at the top right. OnPaint calls DrawLines, which first
 * finds the largest non-null value among the enabled series to fix the scale. It then draws
 * gridlines, ticks, the series polylines with dot markers, the legend and finally the arrowed
 * axes. GetPointF maps a window of values, starting at IStart and at most XNumbers long, to pixel
 * positions. Each paint also records the legend row bounds in Points20, Points60 and Points85.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Data;

namespace MyControls
{
    public class Control_Lines : System.Windows.Forms.Control
    {
        /// <summary>
        /// These margins fix the origin at (60, Height - 38) and the top of the y axis at y 20; the
        /// right margin sets where the x axis arrow ends.
        /// </summary>
        const int marginLeft = 60;
        const int marginBottom = 38;
        const int marginRight = 60;
        const int marginTop = 20;

        public
        Control_Lines()
        {
            // ResizeRedraw is needed because every coordinate in DrawLines is derived from Width
            // and Height; double buffering keeps the layered drawing from flickering.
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


            DrawLines(e.Graphics);
        }

        /// <summary>
        /// Bounds of the first legend row, overwritten on every paint: x from Width - 105, y 35, 65
        /// wide and 10 high. The area covers the toggle circle and sample line but not the text
        /// label.
        /// </summary>
        Rectangle points20;

        public Rectangle Points20
        {
            get { return points20; }
            set { points20 = value; }
        }
        Rectangle points60;

        public Rectangle Points60
        {
            get { return points60; }
            set { points60 = value; }
        }
        Rectangle points85;

        public Rectangle Points85
        {
            get { return points85; }
            set { points85 = value; }
        }

   
        /// <summary>
        /// When a flag is false, its series is left out of the scale maximum and not plotted, and
        /// its legend circle is drawn hollow instead of filled. The flag setters do not call
        /// Invalidate, so a change shows on the next paint.
        /// </summary>
        private bool _flg20 = true;
       
        public bool Flg20
        {
            get { return _flg20; }
            set { _flg20 = value; }
        }

        bool flg60 = true;

        public bool Flg60
        {
            get { return flg60; }
            set { flg60 = value; }
        }

        bool flg85 = true;

        public bool Flg85
        {
            get { return flg85; }
            set { flg85 = value; }
        }
        /// <summary>
        /// Colour of the first series, used for its polyline, its point markers and its legend
        /// entry; the other two colour properties do the same for their series.
        /// </summary>
        Color degree20;

        public Color Degree20
        {
            get { return degree20; }
            set { degree20 = value; }
        }

        Color degree60;

        public Color Degree60
        {
            get { return degree60; }
            set { degree60 = value; }
        }
        Color degree85;

        public Color Degree85
        {
            get { return degree85; }
            set { degree85 = value; }
        }

        short val45_60_75;

        public short Degree45_60_75
        {
            get { return val45_60_75; }
            set { val45_60_75 = value; }
        }

        /// <summary>
        /// The value is clamped to 1..30, so 0 becomes 1 and 45 becomes 30. Keeping it at least 1
        /// stops widthAxi / XNumbers in DrawLines from dividing by zero and gives the tick array a
        /// positive length.
        /// </summary>
        private int _xNumbers = 15;
        /// <summary>
        /// 获取或设置数据个数(合法范围 1-30)
        /// </summary>
        public int XNumbers
        {
            get { return _xNumbers; }
            set
            {
                if (value < 1)
                {
                    _xNumbers = 1;
                }
                else if (value > 30)
                {
                    _xNumbers = 30;
                }
                else
                {
                    _xNumbers = value;
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// The value is clamped the same way, and the minimum of 1 keeps heightAxi / YNumbers and
        /// iMax / YNumbers defined.
        /// </summary>
        private int _yNumbers=4;
        /// <summary>
        /// 获取和设置纵坐标分区（1-9）
        /// </summary>
        public int YNumbers
        {
            get { return _yNumbers; }
            set
            {
                if (value < 1)
                    _yNumbers = 1;
                else if (value > 9)
                    _yNumbers = 9;
                else
                    _yNumbers = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Values of the first series by category index. Null entries are skipped both when finding
        /// the scale maximum and when plotting, and the list setters do not trigger a repaint.
        /// </summary>
        List<double?> lst20;

        public List<double?> LST_20
        {
            get { return lst20; }
            set { lst20 = value; }
        }
        List<double?> lst60;

        public List<double?> LST_60
        {
            get { return lst60; }
            set { lst60 = value; }
        }
        List<double?> lst85;

        public List<double?> LST_85
        {
            get { return lst85; }
            set { lst85 = value; }
        }


        /// <summary>
        /// Category labels, read with the same IStart offset as the values, so the label under tick
        /// k belongs to the value at index IStart + k in each series.
        /// </summary>
        List<string> lstName;

        public List<string> LST_Name
        {
            get { return lstName; }
            set { lstName = value; }
        }
        /// <summary>
        /// Index of the first category shown; together with XNumbers it selects the visible window
        /// of LST_Name and of each series. Setting it does not call Invalidate.
        /// </summary>
        public int IStart
        {
            get { return iStart; }
            set { iStart = value; }
        }
        int iStart = 0;

        /// <summary>
        /// With Width 600 and Height 400, the origin is (60, 362). widthAxi is 600 - 60 - 120 = 420
        /// and heightAxi is 400 - 38 - 40 = 322, so with 15 columns and 4 rows deltacol is 28 and
        /// delta is 80.
        /// </summary>
        private void DrawLines(Graphics g)
        {
            Point zero = new Point(marginLeft, this.Height - marginBottom);
            Point y = new Point(marginLeft, marginTop);
            Point x = new Point(this.Width - marginRight, this.Height - marginBottom);

            int widthAxi = Width - marginLeft - 120;
            int heightAxi = Height - marginBottom - 40;

            int deltacol = widthAxi / XNumbers;
            int delta = heightAxi / YNumbers;

            // maxValue starts at 0, so the scale never goes below zero, and it stays 0 when every
            // enabled series is null, empty or all null. It is taken over whole lists, not just
            // the IStart window, so the scale does not change as the window moves.
            double? maxValue = 0;


            if (Flg20)
            {
                if (LST_20 != null)
                {
                    List<double?> lstVal = lst20.Where(val => val.HasValue).ToList();
                    if (lstVal.Count >= 1)
                    {
                        if (maxValue < lstVal.Max())
                            maxValue = lstVal.Max();
                    }
                }
            }

            if (Flg60)
            {
                if (LST_60 != null)
                {
                    List<double?> lstVal = LST_60.Where(val => val.HasValue).ToList();
                    if (lstVal.Count >= 1)
                    {
                        if (maxValue < lstVal.Max())
                            maxValue = lstVal.Max();
                    }
                }
            }
            if (Flg85)
            {
                if (LST_85 != null)
                {
                    List<double?> lstVal = LST_85.Where(val => val.HasValue).ToList();
                    if (lstVal.Count >= 1)
                    {
                        if (maxValue < lstVal.Max())
                            maxValue = lstVal.Max();
                    }
                }
            }

            // The maximum is truncated to an int and headroom is added. For a maximum of 73.4,
            // iMax is 73, perShow is 73 / 4 + 10 = 28, and iMax becomes 73 + 40 = 113. Because
            // heightAxi is close to delta * YNumbers, gridline k, labelled perShow * k, lands near
            // where a value of that size is plotted. iMax is at least 10 * YNumbers, so GetPointF
            // never divides by zero.
            int iMax = (int)maxValue.Value;
            int perShow = iMax / YNumbers + 10;
            iMax = iMax + 10*YNumbers;

            

            using (SolidBrush brushLabel = new SolidBrush(Color.Black))
            {
                using (SolidBrush brush20 = new SolidBrush(Degree20))
                {

                    using (SolidBrush brush60 = new SolidBrush(Degree60))
                    {
                        using (SolidBrush brush85 = new SolidBrush(Degree85))
                        {
                            using (System.Drawing.Pen penAxis = new Pen(Brushes.Black, 1.5f))
                            {
                                using (System.Drawing.Pen penLine = new Pen(Brushes.DarkGray, 1f))
                                {
                                    using (System.Drawing.Pen pen20 = new Pen(brush20, 1f))
                                    {
                                        using (System.Drawing.Pen pen60 = new Pen(brush60, 1f))
                                        {
                                            using (System.Drawing.Pen pen85 = new Pen(brush85, 1f))
                                            {
                                                using (Font font = new Font("楷体_GB2312", 12))
                                                {


                                                    g.SmoothingMode = SmoothingMode.HighQuality;
                                                    // A custom pattern of 6 on and 2 off, in units of
                                                    // the pen width, makes the gridlines dashed.
                                                    penLine.DashStyle = DashStyle.Custom;
                                                    penLine.DashPattern = new float[] { 6, 2 };


                                                    string strV = "";
                                                    // Gridline i + 1 sits delta * (i + 1) above the
                                                    // origin and runs from the y axis to Width - 120.
                                                    // Its label is right-aligned 5 pixels left of the
                                                    // axis and centred vertically on the line. With the
                                                    // numbers above, labels 28, 56, 84 and 112 land at y
                                                    // 282, 202, 122 and 42.
                                                    for (int i = 0; i < YNumbers; i++)
                                                    {
                                                        g.DrawLine(penLine, y.X, zero.Y - delta * (i + 1), Width-marginLeft*2, zero.Y - delta * (i + 1));

                                                        strV = (perShow * (i + 1)).ToString();

                                                        SizeF size = g.MeasureString(strV, font);

                                                        g.DrawString(strV, font, brushLabel, y.X - size.Width - 5, zero.Y - delta * (i + 1) - size.Height / 2);
                                                    }
                                                    int[] ptXs = new int[XNumbers];
                                                    int ptX = 0;
                                                    // Tick i sits at zero.X + deltacol * (i + 1), so the
                                                    // first category is one column right of the origin,
                                                    // not on it: 88, 116 and so on up to 480 in the
                                                    // example. The x positions are kept in ptXs for
                                                    // GetPointF, and a label is drawn only if LST_Name
                                                    // has an entry at IStart + i.
                                                    for (int i = 0; i < XNumbers; i++)
                                                    {
                                                        ptX = zero.X + deltacol * (i + 1);
                                                        g.DrawLine(penAxis, ptX, zero.Y, ptX, zero.Y + 3);
                                                        ptXs[i] = ptX;
                                                        if (LST_Name != null)
                                                        {
                                                            if (iStart + i < LST_Name.Count)
                                                            {
                                                                strV = LST_Name[iStart + i];
                                                                SizeF size = g.MeasureString(strV, font);
                                                                g.DrawString(strV, font, brushLabel, ptX - size.Width / 2, zero.Y + 6);
                                                            }
                                                        }
                                                    }

                                                    
                                                    // Each enabled series is plotted the same way. A
                                                    // single point becomes a 4-pixel dot alone, because
                                                    // Graphics.DrawLines needs at least two points. Two
                                                    // or more points get a polyline with a dot on every
                                                    // point, and an empty result draws nothing.
                                                    if (Flg20)
                                                    {
                                                        if (lst20 != null)
                                                        {
                                                            PointF[] ptfs20 = GetPointF(lst20, iStart, ptXs, iMax, heightAxi, zero.Y);
                                                            if (ptfs20.Length == 1)
                                                            {
                                                                g.FillEllipse(brush20, ptfs20[0].X - 2, ptfs20[0].Y - 2, 4, 4);
                                                            }
                                                            else if (ptfs20.Length > 1)
                                                            {
                                                                g.DrawLines(pen20, ptfs20);
                                                                for (int i = 0; i < ptfs20.Length; i++)
                                                                {
                                                                    g.FillEllipse(brush20, ptfs20[i].X - 2, ptfs20[i].Y - 2, 4, 4);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    if (Flg60)
                                                    {
                                                        if (lst60 != null)
                                                        {
                                                            pen60.DashCap = DashCap.Round;
                                                            PointF[] ptfs60 = GetPointF(lst60, iStart, ptXs, iMax,heightAxi, zero.Y);
                                                            if (ptfs60.Length == 1)
                                                            {
                                                                g.FillEllipse(brush60, ptfs60[0].X - 2, ptfs60[0].Y - 2, 4, 4);
                                                            }
                                                            else if (ptfs60.Length > 1)
                                                            {
                                                                g.DrawLines(pen60, ptfs60);
                                                                for (int i = 0; i < ptfs60.Length; i++)
                                                                {
                                                                    g.FillEllipse(brush60, ptfs60[i].X - 2, ptfs60[i].Y - 2, 4, 4);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    if (Flg85)
                                                    {
                                                        if (lst85 != null)
                                                        {
                                                            pen85.DashCap = DashCap.Round;
                                                            PointF[] ptfs85 = GetPointF(lst85, iStart, ptXs, iMax, heightAxi, zero.Y);
                                                            if (ptfs85.Length == 1)
                                                            {
                                                                g.FillEllipse(brush85, ptfs85[0].X - 2, ptfs85[0].Y - 2, 4, 4);
                                                            }
                                                            else if (ptfs85.Length > 1)
                                                            {
                                                                g.DrawLines(pen85, ptfs85);
                                                                for (int i = 0; i < ptfs85.Length; i++)
                                                                {
                                                                    g.FillEllipse(brush85, ptfs85[i].X - 2, ptfs85[i].Y - 2, 4, 4);
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // Legend rows sit at fixed offsets from the right
                                                    // edge at y 40, 70 and 100. Each has a sample line
                                                    // with a dot near its middle, the text label to its
                                                    // right, and a toggle circle at Width - 105 that is
                                                    // filled when the series is shown and hollow when it
                                                    // is hidden.
                                                    g.DrawLine(pen20, Width - 90, 40, Width - 40, 40);
                                                    g.FillEllipse(brush20, Width - 63, 38, 4, 4);

                                                    g.DrawString( "20°", font, brushLabel, Width - 35, 30);
                                                    if (Flg20)
                                                    {
                                                        g.FillEllipse(brush20, Width - 100 - 5, 35, 10, 10);
                                                    }
                                                    else
                                                    {
                                                        g.DrawEllipse(pen20, Width - 100 - 5, 35, 10, 10);
                                                    }
                                                    points20 = new Rectangle(Width - 100 - 5, 35, 65, 10);

                                                    g.DrawLine(pen60, Width - 90, 70, Width - 40, 70);
                                                    g.FillEllipse(brush60, Width - 63, 68, 4, 4);

                                                    g.DrawLine(pen60, Width - 90, 70, Width - 40, 70);
                                                    g.FillEllipse(brush60, Width - 63, 68, 4, 4);

                                                    // The middle row's label is the entry at index 2 of
                                                    // Gloss_Global.FileGlobal.InstrumentInfo followed by
                                                    // a degree sign, while the other two rows have fixed
                                                    // text.
                                                    g.DrawString(Gloss_Global.FileGlobal.InstrumentInfo[2] + "°", font, brushLabel, Width - 35, 60);
                                                    if (Flg60)
                                                    {
                                                        g.FillEllipse(brush60, Width - 100 - 5, 65, 10, 10);
                                                    }
                                                    else
                                                    {
                                                        g.DrawEllipse(pen60, Width - 100 - 5, 65, 10, 10);
                                                    }
                                                    points60 = new Rectangle(Width - 100 - 5, 65, 65, 10);

                                                    g.DrawLine(pen85, Width - 90, 100, Width - 40, 100);
                                                    g.FillEllipse(brush85, Width - 63, 98, 4, 4);

                                                    g.DrawString("85°", font, brushLabel, Width - 35, 90);
                                                    if (Flg85)
                                                    {
                                                        g.FillEllipse(brush85, Width - 100 - 5, 95, 10, 10);
                                                    }
                                                    else
                                                    {
                                                        g.DrawEllipse(pen85, Width - 100 - 5, 95, 10, 10);
                                                    }
                                                    points85 = new Rectangle(Width - 100 - 5, 95, 65, 10);


                                                    // The arrow cap is assigned to penAxis only after
                                                    // the ticks have been drawn with it, so the ticks
                                                    // stay plain. Both axes are drawn last, over the
                                                    // gridlines and series, each ending in an open 5 by
                                                    // 5 arrowhead at its far end.
                                                    using (AdjustableArrowCap arrowCap = new AdjustableArrowCap(5, 5, false))
                                                    {
                                                        penAxis.CustomEndCap = arrowCap;
                                                        g.DrawLine(penAxis, zero, y);
                                                        g.DrawLine(penAxis, zero, x);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Builds the points for one series: index i walks the window starting at start and stops
        /// at the end of lst or after XNumbers entries, whichever comes first. A null value
        /// produces no point, so the polyline joins its neighbours across the gap. With Y 362, max
        /// 113 and lenght 322, a value of 56 maps to y 362 - 56 / 113 * 322 ≈ 202.4. If start is at
        /// or past the end of lst, the array is empty.
        /// </summary>
        private PointF[] GetPointF(List<double?> lst, int start, int[] valueX, double max, int lenght, int Y)
        {
            List<PointF> lstF = new List<PointF>();
            for (int i = 0; i + start < lst.Count; i++)
            {
                if (i >= XNumbers)
                {
                    break;
                }

                if (lst[i + start].HasValue)
                {
                    PointF pfVal = new PointF();
                    pfVal.X = valueX[i];
                    pfVal.Y = (float)(Y - (double)lst[i + start] / max * lenght);
                    lstF.Add(pfVal);
                }
            }

            return lstF.ToArray();
        }
    }
}
