/*
 * Prints a list of string-array rows as a ruled table through one PrintDocument. The first page
 * carries a centred title, a three-row information block and the column headings, and later pages
 * carry only data rows. The constructor binds the document to a page setup dialog and a preview
 * dialog and hooks the PrintPage event. print() picks a paper size by name and opens the preview,
 * and PrintSetting() opens the printer dialog and prints. On each PrintPage event, printType
 * selects one of two renderers, and both keep their paging position in the shared fields
 * currentpageindex, pagecount, startrow and endrow, resetting the index after the last page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace WinFrm_Gloss
{
    /// <summary>
    /// Each instance owns its own document, dialogs and row list, and the paging fields carry state
    /// from one PrintPage event to the next, so pages must be requested in order starting from the
    /// first for the row ranges to line up.
    /// </summary>
    public class PrintClass
    {
        /// <summary>
        /// The one document used by the preview, the printer dialog and printing; its PrintPage
        /// event is the only way either table renderer runs.
        /// </summary>
        PrintDocument printdocument;
        PageSetupDialog pagesetupdialog;
        /// <summary>
        /// Shown maximized by print(); showing it renders every page through the PrintPage handler.
        /// </summary>
        PrintPreviewDialog printpreviewdialog;
        /// <summary>
        /// Created anew on every PrintSetting() call and bound to the same document, so printer
        /// choices there change the settings that printing uses.
        /// </summary>
        PrintDialog printDialog;
        /// <summary>
        /// The renderers overwrite this with the localized title before drawing each first page, so
        /// the text passed to the constructor is what sits here only until the first page is
        /// rendered.
        /// </summary>
        string title = "";
        /// <summary>
        /// Vertical space in page units left below the title, and subtracted again in the
        /// first-page row count; the title's glyph size comes from titlefont, not from this value.
        /// </summary>
        int titlesize = 16;
        /// <summary>
        /// Left edge of the title, computed per first page so the title is centred across the full
        /// page width.
        /// </summary>
        int xoffset = 0;
        /// <summary>
        /// The defaults are A4 portrait in hundredths of an inch (8.27 by 11.69 inches). Page_Size
        /// overwrites them, and each rendered page replaces them again with e.PageBounds, so only
        /// PageBounds governs the layout.
        /// </summary>
        int PrintPageHeight = 1169;   
         int PrintPageWidth = 827;
        /// <summary>
        /// The fonts and brushes live for the whole instance and are reused on every page.
        /// </summary>
        Font titlefont = new Font("arial", 14);
        Font font = new Font("arial", 10);
        Brush brush = new SolidBrush(Color.Black);
        Font headerfont = new Font("arial", 9, FontStyle.Bold);
        Brush brushHeaderFont = new SolidBrush(Color.Black);
        /// <summary>
        /// Both the y of the first item drawn on every page and a term in the row-count formulas,
        /// so changing it through PrintSetUp changes how many rows fit.
        /// </summary>
        int topmargin = 60;
        Color LineColor = Color.Black;
        /// <summary>
        /// Used only in MeasureString calls that centre cell text; the text itself is drawn with
        /// headerfont.
        /// </summary>
        Font Cellfont = new Font("arial", 9);
        /// <summary>
        /// Space kept free below the last band; it appears only in the row-count formulas, which
        /// decide how many bands are drawn.
        /// </summary>
        int buttommargin = 80;
        /// <summary>
        /// Offset from a band's top rule down to the text baseline box, shared by every single-band
        /// cell.
        /// </summary>
        int celltopmargin = 9;
        /// <summary>
        /// Set once from the row list's Count in the constructor and read by both renderers to
        /// compute the page count.
        /// </summary>
        int rowcount = 0;
        /// <summary>
        /// Recomputed on every page; when all rows fit the first page it keeps its earlier value,
        /// which for a new instance is 0, so the first page ends the job.
        /// </summary>
        int pagecount = 0;
        int pagerowcount = 7;
        /// <summary>
        /// Height of every band: information rows, column headings and data rows all advance by
        /// this amount, and the row-count formulas divide by it.
        /// </summary>
        int rowgap = 30;
        /// <summary>
        /// Only leftmargin, with top and bottom, can be replaced by PrintSetUp; rightmargin keeps
        /// its initial value.
        /// </summary>
        int leftmargin = 50;
        int rightmargin = 50;
        /// <summary>
        /// Orientation captured in the constructor and reapplied by print() just before the preview
        /// opens.
        /// </summary>
        private Boolean PageScape = false;
        /// <summary>
        /// One string array per table row; the test renderer reads indices 0 to 9 and the receive
        /// renderer reads 0 to 6.
        /// </summary>
        private List<string[]> dataLst;
        /// <summary>
        /// 0 selects the test table renderer and 1 the receive table renderer; any other value
        /// draws nothing.
        /// </summary>
        int printType = 0;
        /// <summary>
        /// Zero-based index of the page the next PrintPage event will draw; advanced at the end of
        /// each page and set back to 0 after the last.
        /// </summary>
        int currentpageindex = 0;
        int HAlignment = 0;
        /// <summary>
        /// Index passed to Page_Size by print(); it also gates the orientation setup in the
        /// constructor.
        /// </summary>
        int PageSheet = 0;
        /// <summary>
        /// Row range of the current page, half-open: rows startrow up to but not including endrow
        /// are drawn.
        /// </summary>
        int startrow = 0;
        int endrow = 0;
        /// <summary>
        /// lst becomes the row source, type chooses the renderer, PageS is the Page_Size index that
        /// print() uses later, and lendscape is the orientation; the title and titlesize arguments
        /// set the matching fields.
        /// </summary>
        public PrintClass( List<string[]> lst,string title, int titlesize, int PageS, Boolean lendscape, int type)//封存检案
        {
            this.title = title;
            this.titlesize = titlesize;
            this.printType = type;
            dataLst = lst;
            PageSheet = PageS;

            // The page setup and preview dialogs are bound to this same document, so page settings
            // edited in one are the ones the others use.
            printdocument = new PrintDocument();
            pagesetupdialog = new PageSetupDialog();
            pagesetupdialog.Document = printdocument;
            printpreviewdialog = new PrintPreviewDialog();
            printpreviewdialog.Document = printdocument;
            printpreviewdialog.FormBorderStyle = FormBorderStyle.Fixed3D;
            // Only the row count is guarded against a null list; the page renderers read dataLst
            // directly.
            if (dataLst != null)
            {
                this.rowcount = dataLst.Count;
            }
            // This orientation is applied only when PageS is not negative. PageScape keeps the
            // orientation the document has then, and print() applies it before the preview.
            if (PageSheet >= 0)
            {
                if (lendscape == true)
                    printdocument.DefaultPageSettings.Landscape = lendscape;
                else printdocument.DefaultPageSettings.Landscape = lendscape; 
            }
            // Read back from the document, so when PageS is negative this keeps whatever
            // orientation the document started with.
            PageScape = printdocument.DefaultPageSettings.Landscape;
            pagesetupdialog.Document = printdocument;
            // Hooked once here; every Print() call and every preview render raises this event once
            // per page until HasMorePages comes back false.
            printdocument.PrintPage += new PrintPageEventHandler(printdocument_printpage);
        }


        /// <summary>
        /// Shows the printer choice dialog and prints straight away on OK. Any exception from the
        /// dialog or from printing is rethrown with a "printer error." prefix, as print() does.
        /// </summary>
        public void PrintSetting()
        {
            // The catch covers both the dialog and the full print run, since Print() renders all
            // pages synchronously inside this call.
            try
            {
                printDialog = new PrintDialog();
                printDialog.Document = printdocument;
                // Printing from here does not call Page_Size, so the paper is whatever
                // DefaultPageSettings already holds, for example a size chosen by an earlier
                // print() call.
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    printdocument.Print();
                }
            }
            catch (Exception ex)
            {
                // The new exception keeps only the original message text, after the prefix.
                throw new Exception("printer error." + ex.Message);
            }
        }
        /*根据所选纸张大小进行纸张设置*/
        public string  Page_Size(int n)
        {
            // Values are in hundredths of an inch, the same unit as PageBounds; for example n = 13
            // returns "Letter" and sets 850 by 1100, that is 8.5 by 11 inches. print() then looks
            // up the returned name among the printer's sizes.
            string Papername = "";
            switch (n)
            {
                case 1://A5
                    Papername = "A5";
                    PrintPageWidth = 583;
                    PrintPageHeight = 827;
                    break;
                case 2://A6
                    Papername = "A6";
                    PrintPageWidth = 413;
                    PrintPageHeight = 583;
                    break;
                case 3://B5(ISO)
                    Papername = "B5(ISO)";
                    PrintPageWidth = 693;
                    PrintPageHeight = 984;
                    break;
                case 4://B5(JIS)
                    Papername = "B5(JIS)";
                    PrintPageWidth = 717;
                    PrintPageHeight = 1012;
                    break;
                case 5://Double Post Card
                    Papername = "Double Post Card";
                    PrintPageWidth = 583;
                    PrintPageHeight = 787;
                    break;
                case 6://Envelope #10
                    Papername = "Envelope #10";
                    PrintPageWidth = 412;
                    PrintPageHeight = 950;
                    break;
                case 7://Envelope B5
                    Papername = "Envelope B5";
                    PrintPageWidth = 693;
                    PrintPageHeight = 984;
                    break;
                case 8://Envelope C5
                    Papername = "Envelope C5";
                    PrintPageWidth = 638;
                    PrintPageHeight = 902;
                    break;
                case 9://Envelope DL
                    Papername = "Envelope DL";
                    PrintPageWidth = 433;
                    PrintPageHeight = 866;
                    break;
                case 10://Envelope Monarch
                    Papername = "Envelope Monarch";
                    PrintPageWidth = 387;
                    PrintPageHeight = 750;
                    break;
                case 11://ExeCutive
                    Papername = "ExeCutive";
                    PrintPageWidth = 725;
                    PrintPageHeight = 1015;
                    break;
                case 12://Legal
                    Papername = "Legal";
                    PrintPageWidth = 850;
                    PrintPageHeight = 1400;
                    break;
                case 13://Letter
                    Papername = "Letter";
                    PrintPageWidth = 850;
                    PrintPageHeight = 1100;
                    break;
                case 14:// Post Card
                    Papername = "Post Card";
                    PrintPageWidth = 394;
                    PrintPageHeight = 583;
                    break;
                case 15:// 16K
                    Papername = "16K";
                    PrintPageWidth = 775;
                    PrintPageHeight = 1075;
                    break;
                case 16://8.5x13
                    Papername = "8.5x13";
                    PrintPageWidth = 850;
                    PrintPageHeight = 1300;
                    break;
                // Any other n, including 0 and negative values, returns an empty name and leaves
                // both size fields unchanged.
                default: break;
            }
            // The width and height set above are replaced by e.PageBounds on the next rendered
            // page, so the returned name is the value that matters to print().
            return Papername;
        }

        //PrintSetUp
        public void PrintSetUp(string[] SetUp1)
        {
            // When the flag is "true", the array needs at least four elements; int.Parse throws
            // FormatException on non-numeric text and IndexOutOfRangeException on a shorter array.
            // The new margins take effect on the next rendered page because the renderers read
            // them every time.
            if (SetUp1[0] == "true")
            {
                this.topmargin = int.Parse(SetUp1[1]);
                this.leftmargin = int.Parse(SetUp1[2]);
                this.buttommargin = int.Parse(SetUp1[3]);
            }
            
        }
        /// <summary>
        /// Returns the x that centres a text of width StrW in a cell CellW wide whose left rule is
        /// at colW. For example, a 66-wide cell at 300 with a 40-wide text gives 300 + 26 / 2 =
        /// 313. A text wider than the cell gets a negative half, e.g. 80 wide gives 300 + (-14) / 2
        /// = 293, so it starts left of the rule.
        /// </summary>
        int Alignment_Mode(int CellW, int StrW, int colW,int Ali)
        {
            return colW + (CellW - StrW) / 2;
        
        }
        
        /// <summary>
        /// 标准机检测数据打印
        /// </summary>
        /// <param name="e"></param>
        private void printdocument_printpage(object sender, PrintPageEventArgs e)//重绘节码打印界面
        {
            // Each event draws exactly one page; the selected renderer sets HasMorePages, and an
            // unknown printType leaves it at its default of false, so the job ends with one blank
            // page.
            switch (printType)
            {
                case 0: PrintTestDataLst(e);
                    break;
                case 1: PrintReciveDataLst(e); 
                    break;
                default: break;
            }
        }
        /// <summary>
        /// Renders one page of the test table. The first page holds the rows that fit above the
        /// bottom margin under the title and info block, 0 to 27 on A4, and each later page the
        /// rows that fit under the top margin, 34 on A4.
        /// </summary>
        private void PrintTestDataLst(PrintPageEventArgs e)
        {
            // Page size is taken from the page being printed, so orientation and paper chosen in
            // any dialog feed straight into the row counts below.
            this.PrintPageHeight = e.PageBounds.Height;   //获取纸张的宽度和长度,cUSTOM PAPER 
            this.PrintPageWidth = e.PageBounds.Width;
            // The first page reserves titlesize plus 40 fixed units (10 below the title, 10 below
            // the separator, 20 above the table) and four bands (three information rows and the
            // heading). On A4 portrait, (1169 - 80 - 60 - 16 - 40 - 120) / 30 = 28; on A4
            // landscape, (827 - 316) / 30 = 17.
            int firstrows = (PrintPageHeight - buttommargin - topmargin - titlesize - 40 - rowgap * 4) / rowgap;
            // Later pages only lose the two margins: on A4 portrait (1169 - 140) / 30 = 34, and in
            // landscape 687 / 30 = 22. The page height must leave at least one band, since the
            // modulo below divides by this value.
            int pagerows = (PrintPageHeight - buttommargin - topmargin) / rowgap;
            if (currentpageindex == 0) this.pagerowcount = 30;
            else if (currentpageindex > 0) this.pagerowcount = 35;
            // Page count is one first page of firstrows rows plus ceiling((rowcount - firstrows) /
            // pagerows). For example on A4, 100 rows give 72 / 34 = 2, plus 1 for the first page,
            // plus 1 for the remainder of 4, which makes 4 pages: 28 + 34 + 34 + 4. With firstrows
            // rows or fewer, the negative C# remainder adds nothing, so one page results.
            if (rowcount > firstrows)
            {
                pagecount = (rowcount - firstrows) / pagerows + 1;
            }
            // In landscape, for example, 50 rows give (50 - 17) / 22 + 1 = 2 and a remainder of
            // 11, so 3 pages hold 17, 22 and 11 rows.
            if ((rowcount - firstrows) % pagerows > 0) pagecount++;
            if (currentpageindex == 0)
            {
                // The first page always starts at row 0, whichever branch sets its end below.
                startrow = 0;
            }
            else if (currentpageindex > 0)
            {
                // Page n (n >= 1) starts after the firstrows first-page rows and n - 1 full pages
                // of pagerows. For example on A4, page 2 starts at row 28 + 34 = 62.
                startrow = firstrows + (currentpageindex - 1) * pagerows;
            }
            // In the landscape example, page 2 runs from 17 + 22 = 39 to rowcount, 50, because it
            // is the last page.
            if (rowcount > firstrows)
            {
                if (currentpageindex == 0)
                {
                    endrow = firstrows;
                }
                else
                {
                    // The last page stops at rowcount. Earlier pages stop pagerows rows past their
                    // start.
                    endrow = currentpageindex == pagecount - 1 ? rowcount : firstrows + currentpageindex * pagerows;
                }
            }
            else
                endrow = dataLst.Count;
            // Bands of data on this page; it also sets the height of the frame and of every column
            // rule.
            int rows = endrow - startrow;
            // On the first page the frame height counts one extra band for the column headings.
            // Data row 0 sits in the heading's second band, so on A4 28 rows plus the heading make
            // 29 bands.
            if (currentpageindex == 0) rows++;
            // Every page starts drawing at the top margin; on the first page the title and
            // information block push the table further down.
            int ypos = this.topmargin;
            // Column widths are fixed: serial 33, name 104, seven 66-wide value columns and date
            // 126, 725 in all, which fills A4 portrait's 727 between margins. On wider paper the
            // date column simply stretches to the right frame rule, since the frame follows page
            // width but the column rules do not.
            int SerialNo_Width = 33, grid2_Width = 104, grid_Width = 66, grid3_Width = 126, SerialNO_Str = 10;
            int W_Mode = 0;
            int big_w = 0;
            int avg_Width=0;
            // The first page draws the title, the information block, the heading and row 0; later
            // pages draw only a frame with column rules.
            if (currentpageindex == 0)// 首页
            {
                // The title is looked up again on every first page, replacing whatever the field
                // held.
                title = Language.LanguageInit.GetNameFromKey("PrintTitleName_String");
                int title_Width = (int)e.Graphics.MeasureString(this.title, titlefont).Width;
                // Centred across the whole page width, not between the margins, so unequal margins
                // move it off the table's centre.
                xoffset = (PrintPageWidth - title_Width) / 2;

                e.Graphics.DrawString(this.title, titlefont, brush, xoffset, ypos);

                // On A4 with default margins, ypos goes 60 for the title, 86 for the separator and
                // 96 for the top of the information block.
                ypos += titlesize;
                ypos += 10;

                this.drawline(new Point(this.leftmargin, ypos), new Point(PrintPageWidth - this.rightmargin, ypos), e.Graphics, 0);//分界线
                ypos += 10;

                // Splits the printable width into eighths; on A4, 727 / 8 = 90. Integer division
                // leaves the remainder in the last value cell.
                big_w = PrintPageWidth - this.leftmargin - this.rightmargin;
                avg_Width = big_w / 8;


                // Three bands framed top, bottom and both sides, with vertical rules at one, four
                // and five eighths, giving label, value, label and value cells one, three, one and
                // three eighths wide.
                this.drawline(new Point(this.leftmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos), e.Graphics, 0);//检案基本信息             
                this.drawline(new Point(this.leftmargin, ypos), new Point(this.leftmargin, ypos + this.rowgap * 3), e.Graphics, 0);
                this.drawline(new Point(this.PrintPageWidth - this.rightmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap * 3), e.Graphics, 0);

                this.drawline(new Point(this.leftmargin, ypos + this.rowgap), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin, ypos + this.rowgap * 2), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap * 2), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin, ypos + this.rowgap * 3), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap * 3), e.Graphics, 0);


                this.drawline(new Point(this.leftmargin + avg_Width, ypos), new Point(this.leftmargin + avg_Width, ypos + this.rowgap * 3), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + avg_Width * 4, ypos), new Point(this.leftmargin + avg_Width * 4, ypos + this.rowgap * 3), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + avg_Width * 5, ypos), new Point(this.leftmargin + avg_Width * 5, ypos + this.rowgap * 3), e.Graphics, 0);
                 // 定义对齐方式               
                W_Mode = Alignment_Mode(avg_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("FileNo_String1"), this.Cellfont).Width, this.leftmargin, this.HAlignment); 
                // Each information cell follows the same pattern: measure the text, centre it in
                // its cell with Alignment_Mode, and draw it celltopmargin below the band's top.
                // Labels come from the language table and values from
                // Gloss_Global.FileGlobal.printInfo.
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("FileNo_String1"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode( avg_Width * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.FileNO_String, this.Cellfont).Width, this.leftmargin + avg_Width, this.HAlignment); 
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.FileNO_String, headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode(avg_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("UnitName_String1"), this.Cellfont).Width, this.leftmargin + avg_Width * 4, this.HAlignment); 
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("UnitName_String1"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode( avg_Width * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.UnitName_String, this.Cellfont).Width, this.leftmargin + avg_Width * 5, this.HAlignment); 
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.UnitName_String, headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                
                // Moves to the second information band; the rules for all three bands were drawn
                // above.
                ypos += this.rowgap;
                W_Mode = Alignment_Mode(avg_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Department_String1"), this.Cellfont).Width, this.leftmargin, this.HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Department_String1"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode(avg_Width * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.Department_String, this.Cellfont).Width, this.leftmargin + avg_Width, this.HAlignment); 
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.Department_String, headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode(avg_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Operator_String1"), this.Cellfont).Width, this.leftmargin + avg_Width * 4, this.HAlignment); 
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Operator_String1"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode( avg_Width * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.OperatorR_String, this.Cellfont).Width, this.leftmargin + avg_Width * 5, this.HAlignment); 
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.OperatorR_String, headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                
                // Third information band.
                ypos += this.rowgap;
                W_Mode = Alignment_Mode(avg_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("ProductNo_String1"), this.Cellfont).Width, this.leftmargin, this.HAlignment); 
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("ProductNo_String1"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode( avg_Width * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.ProductNO_String, this.Cellfont).Width, this.leftmargin + avg_Width, this.HAlignment); 
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.ProductNO_String, headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode(avg_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("ProductName_String1"), this.Cellfont).Width, this.leftmargin + avg_Width * 4, this.HAlignment); 
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("ProductName_String1"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode( avg_Width * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.ProductName_String, this.Cellfont).Width, this.leftmargin + avg_Width * 5, this.HAlignment); 
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.ProductName_String, headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin); 
                
                // Leaves the bottom rule of the information block; the table's top rule follows 20
                // units lower, at 206 on A4 with the defaults.
                ypos += this.rowgap;


                ypos += 20;
                // Top rule of the table; the frame below hangs from this y.
                this.drawline(new Point(this.leftmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos), e.Graphics, 0);

                // This rule under the first heading band stops before the result column and skips
                // the serial column, so those two heading cells span two bands while the other
                // headings occupy only the upper band.
                this.drawline(new Point(this.leftmargin + SerialNo_Width, ypos + rowgap ), new Point(this.leftmargin + SerialNo_Width + grid2_Width + 6 * grid_Width, ypos + this.rowgap), e.Graphics, 0);

                // The date column gets its own under-heading rule, resuming after the result
                // column's right edge.
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width +  7 * grid_Width, ypos + this.rowgap ), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap), e.Graphics, 0);


                // The frame is rows bands tall, counting the heading band; on A4 with 28 rows it
                // runs from 206 to 206 + 29 * 30 = 1076, inside the 1089 limit set by the bottom
                // margin.
                this.drawline(new Point(this.leftmargin, ypos), new Point(this.leftmargin, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.PrintPageWidth - this.rightmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin, ypos + this.rowgap * rows), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap * rows), e.Graphics, 0);

                // Column rules at fixed offsets from the left margin; on A4 they fall at 83, 187,
                // then every 66 up to 649.
                this.drawline(new Point(this.leftmargin + SerialNo_Width, ypos), new Point(this.leftmargin + SerialNo_Width, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin +SerialNo_Width + grid2_Width, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width  + grid_Width, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width , ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 2, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 2, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 3, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 3, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 4, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 4, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 5, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 5, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 6, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 6, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 7, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 7, ypos + this.rowgap * rows), e.Graphics, 0);
                // 定义对齐方式   
                SerialNO_Str = (int)((this.rowgap * 2 - e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("SerialNumber_Grid"), this.headerfont).Height) / 2);
                W_Mode = Alignment_Mode(SerialNo_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("SerialNumber_Grid"), this.Cellfont).Width, this.leftmargin, this.HAlignment); 
                // Drawn at SerialNO_Str instead of celltopmargin, which centres the text over the
                // merged two-band cell; a text 14 high, for example, gets (60 - 14) / 2 = 23.
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("SerialNumber_Grid"), headerfont, brushHeaderFont, W_Mode, ypos + SerialNO_Str);

                W_Mode = Alignment_Mode(grid2_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Name_Grid"), this.Cellfont).Width, this.leftmargin + SerialNo_Width, this.HAlignment); 
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Name_Grid"), headerfont, brushHeaderFont,W_Mode, ypos + this.celltopmargin);

                W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree20_Grid"), this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width, this.HAlignment); 
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree20_Grid"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);

                // The literal "60" in the localized heading is replaced with element 2 of
                // InstrumentInfo; the measured and drawn strings must be built the same way or the
                // centering will not match the text.
                W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree60_Grid").Replace("60",Gloss_Global.FileGlobal.InstrumentInfo[2]), this.Cellfont).Width,  this.leftmargin + SerialNo_Width + grid2_Width + grid_Width, this.HAlignment); 
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree60_Grid").Replace("60", Gloss_Global.FileGlobal.InstrumentInfo[2]), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);

                W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree85_Grid"), this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 2, this.HAlignment); 
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree85_Grid"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);

                W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("DegreeGap20_Grid"), this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 3, this.HAlignment); 
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("DegreeGap20_Grid"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);

                W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("DegreeGap60_Grid").Replace("60", Gloss_Global.FileGlobal.InstrumentInfo[2]), this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width  * 4, this.HAlignment); 
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("DegreeGap60_Grid").Replace("60",Gloss_Global.FileGlobal.InstrumentInfo[2]), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);

                W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("DegreeGap85_Grid"), this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 5, this.HAlignment); 
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("DegreeGap85_Grid"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);

                W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Result_Grid"), this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 6, this.HAlignment); 
                // The result heading shares the serial heading's vertical offset because its cell
                // is also merged over two bands.
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Result_Grid"), headerfont, brushHeaderFont, W_Mode, ypos + SerialNO_Str);
                W_Mode = Alignment_Mode(grid3_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("DataAndTime_Grid"), this.Cellfont).Width, 
                    this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 7, this.HAlignment); 
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("DataAndTime_Grid"), headerfont, brushHeaderFont,W_Mode, ypos + this.celltopmargin);

                ypos += this.rowgap;
                // Row 0 sits in the heading's second band. Its serial (lst[0]) and result (lst[8])
                // are not drawn, because those cells are occupied by the merged headings; an empty
                // list skips this block and leaves the heading alone in the frame.
                if (dataLst.Count > 0)
                {
                    string[] lst = dataLst[0];
                    // 定义对齐方式    
                    W_Mode = Alignment_Mode(grid2_Width, (int)e.Graphics.MeasureString(lst[1], this.Cellfont).Width, this.leftmargin + SerialNo_Width, this.HAlignment); 
                    e.Graphics.DrawString(lst[1], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[2], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width, this.HAlignment); 
                    e.Graphics.DrawString(lst[2], headerfont, brushHeaderFont,W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[3], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width, this.HAlignment); 
                    e.Graphics.DrawString(lst[3], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[4], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 2, this.HAlignment); 
                    e.Graphics.DrawString(lst[4], headerfont, brushHeaderFont,W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[5], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 3, this.HAlignment); 
                    e.Graphics.DrawString(lst[5], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[6], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 4, this.HAlignment); 
                    e.Graphics.DrawString(lst[6], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[7], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 5, this.HAlignment); 
                    e.Graphics.DrawString(lst[7], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid3_Width, (int)e.Graphics.MeasureString(lst[9], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 7, this.HAlignment); 
                    e.Graphics.DrawString(lst[9], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);


                    // After row 0 a full-width rule closes the heading, and the loop below
                    // continues from row 1.
                    ypos += this.rowgap;

                    this.drawline(new Point(this.leftmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos), e.Graphics, 0);
                }

            }
            else if (currentpageindex > 0)// Drawing the frame & title for Page 2
            {//依次检面的标题
                // Later pages have no heading text: the first data row sits between the top rule
                // and the rule one band below, which the row loop draws again after that row.
                this.drawline(new Point(this.leftmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos), e.Graphics, 0);//检案基本信息             
                this.drawline(new Point(this.leftmargin, ypos + this.rowgap), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap), e.Graphics, 0);

                // The frame spans exactly rows bands from the top margin; on A4 portrait a full
                // page of 34 rows reaches 60 + 34 * 30 = 1080.
                this.drawline(new Point(this.leftmargin, ypos), new Point(this.leftmargin, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.PrintPageWidth - this.rightmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin, ypos + this.rowgap * rows), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap * rows), e.Graphics, 0);

                this.drawline(new Point(this.leftmargin + SerialNo_Width, ypos), new Point(this.leftmargin + SerialNo_Width, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 2, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 2, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 3, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 3, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 4, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 4, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 5, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 5, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 6, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 6, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 7, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 7, ypos + this.rowgap * rows), e.Graphics, 0);
            }
            // On the first page row 0 was already drawn in the heading band, so the loop starts
            // one row later.
            int adr = 0;
            if (currentpageindex == 0) adr++;
            for (int i = startrow + adr; i < endrow; i++)
            {
                // Guards against an endrow past the end of the list.
                if (i < dataLst.Count)
                {
                    string[] lst = dataLst[i];
                    // 定义对齐方式    
                    W_Mode = Alignment_Mode(SerialNo_Width, (int)e.Graphics.MeasureString(lst[0], this.Cellfont).Width, this.leftmargin, this.HAlignment);
                    // Each row needs ten strings, lst[0] to lst[9]; a shorter array throws
                    // IndexOutOfRangeException partway through the page. Every cell is centred in
                    // its column by the same measure-then-align step.
                    e.Graphics.DrawString(lst[0], headerfont, brushHeaderFont,W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid2_Width, (int)e.Graphics.MeasureString(lst[1], this.Cellfont).Width, this.leftmargin + SerialNo_Width, this.HAlignment);  
                    e.Graphics.DrawString(lst[1], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[2], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width, this.HAlignment);
                    e.Graphics.DrawString(lst[2], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[3], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width, this.HAlignment);  
                    e.Graphics.DrawString(lst[3], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[4], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 2, this.HAlignment);  
                    e.Graphics.DrawString(lst[4], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[5], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 3, this.HAlignment);  
                    e.Graphics.DrawString(lst[5], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[6], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 4, this.HAlignment);  
                    e.Graphics.DrawString(lst[6], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[7], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 5, this.HAlignment);  
                    e.Graphics.DrawString(lst[7], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[8], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 6, this.HAlignment);    
                    e.Graphics.DrawString(lst[8], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid3_Width, (int)e.Graphics.MeasureString(lst[9], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 7, this.HAlignment);     
                    e.Graphics.DrawString(lst[9], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    // Rows advance by one band, matching the fixed band height used in the
                    // page-count formulas.
                    ypos += this.rowgap;

                    // The last row on the page gets no separator because the frame's bottom rule
                    // already sits there.
                    if (i != endrow - 1)
                    {
                        this.drawline(new Point(this.leftmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos), e.Graphics, 0);
                    }
                }

            }
            // The index moves on before HasMorePages is set, so the next event draws the following
            // page.
            currentpageindex++;
            if (currentpageindex < pagecount)
            {
                e.HasMorePages = true;
            }

            else
            {
                e.HasMorePages = false;
                // Resetting lets a later print or preview of the same instance start again from
                // the first page.
                currentpageindex = 0;
            }
        }


        /// <summary>
        /// Renders one page of the receive table with seven columns: serial, type, name, three
        /// angles and date. It uses the same page-height paging as the test table, but the first
        /// page has no row sharing the heading band.
        /// </summary>
        private void PrintReciveDataLst(PrintPageEventArgs e)
        {
            // Size is read from each page, as in the test table, so the row counts follow the
            // actual paper and orientation.
            this.PrintPageHeight = e.PageBounds.Height;   //获取纸张的宽度和长度,cUSTOM PAPER 
            this.PrintPageWidth = e.PageBounds.Width;
            // Same budget as the test table: here the four reserved bands are the three
            // information rows and a single-band heading, so on A4 portrait the first page again
            // holds 28 rows.
            int firstrows = (PrintPageHeight - buttommargin - topmargin - titlesize - 40 - rowgap * 4) / rowgap;
            int pagerows = (PrintPageHeight - buttommargin - topmargin) / rowgap;
            if (currentpageindex == 0) this.pagerowcount = 30;
            else if (currentpageindex > 0) this.pagerowcount = 35;
            // Page count follows the same rule as the test table: a first page, full later pages,
            // and one more page for any remainder.
            if (rowcount > firstrows)
            {
                pagecount = (rowcount - firstrows) / pagerows + 1;
            }
            if ((rowcount - firstrows) % pagerows > 0) pagecount++;
            if (currentpageindex == 0)
            {
                startrow = 0;
            }
            else if (currentpageindex > 0)
            {
                // Page n starts after the first page's rows and n - 1 full later pages.
                startrow = firstrows + (currentpageindex - 1) * pagerows;
            }
            if (rowcount > firstrows)
            {
                if (currentpageindex == 0)
                {
                    endrow = firstrows;
                }
                else
                {
                    // The last page ends at rowcount; earlier pages end one full page past their
                    // start.
                    endrow = currentpageindex == pagecount - 1 ? rowcount : firstrows + currentpageindex * pagerows;
                }
            }
            else
                endrow = dataLst.Count;
            // Unlike the test table, no band is added here; the first-page frame adds the heading
            // band itself with rows + 1.
            int rows = endrow - startrow;
            int ypos = this.topmargin;
            // The date column takes whatever width is left: on A4 portrait 827 - 50 - 50 - 40 - 47
            // - 500 = 140, and in landscape 1169 - 687 = 482, so this table's last column fits the
            // page exactly.
            int SerialNo_Width = 40, grid2_Width = 47, grid_Width = 125, grid3_Width = PrintPageWidth - rightmargin - leftmargin - SerialNo_Width - grid2_Width - grid_Width * 4;

            int W_Mode = 0;
            int big_w = 0;
            int avg_Width = 0;
            if (currentpageindex == 0)// 首页
            {
                // As in the test table, the title field is replaced by the localized title on
                // every first page.
                title = Language.LanguageInit.GetNameFromKey("PrintTitleName_String");
                int title_Width = (int)e.Graphics.MeasureString(this.title, titlefont).Width;
                // Centred across the full page width.
                xoffset = (PrintPageWidth - title_Width) / 2;

                e.Graphics.DrawString(this.title, titlefont, brush, xoffset, ypos);

                ypos += titlesize;
                ypos += 10;

                this.drawline(new Point(this.leftmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos), e.Graphics, 0);//检案基本信息
                ypos += 10;
                // One eighth of the printable width, 90 on A4, sizes the label and value cells of
                // the information block.
                big_w = PrintPageWidth - this.leftmargin - this.rightmargin;
                avg_Width = big_w / 8;
                // The same three-band information grid as the test table, with vertical rules at
                // one, four and five eighths.
                this.drawline(new Point(this.leftmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos), e.Graphics, 0);//检案基本信息             
                this.drawline(new Point(this.leftmargin, ypos), new Point(this.leftmargin, ypos + this.rowgap * 3), e.Graphics, 0);
                this.drawline(new Point(this.PrintPageWidth - this.rightmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap * 3), e.Graphics, 0);

                this.drawline(new Point(this.leftmargin, ypos + this.rowgap), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin, ypos + this.rowgap * 2), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap * 2), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin, ypos + this.rowgap * 3), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap * 3), e.Graphics, 0);


                this.drawline(new Point(this.leftmargin + avg_Width, ypos), new Point(this.leftmargin + avg_Width, ypos + this.rowgap * 3), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + avg_Width * 4, ypos), new Point(this.leftmargin + avg_Width * 4, ypos + this.rowgap * 3), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + avg_Width * 5, ypos), new Point(this.leftmargin + avg_Width * 5, ypos + this.rowgap * 3), e.Graphics, 0);


                // Each information cell is measured with Cellfont, centred, and drawn with
                // headerfont, as in the test table.
                W_Mode = Alignment_Mode(avg_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("FileNo_String1"), this.Cellfont).Width, this.leftmargin, this.HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("FileNo_String1"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode(avg_Width * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.FileNO_String, this.Cellfont).Width, this.leftmargin + avg_Width, this.HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.FileNO_String, headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode(avg_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("UnitName_String1"), this.Cellfont).Width, this.leftmargin + avg_Width * 4, this.HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("UnitName_String1"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode(avg_Width * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.UnitName_String, this.Cellfont).Width, this.leftmargin + avg_Width * 5, this.HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.UnitName_String, headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);

                // Second information band.
                ypos += this.rowgap;
                W_Mode = Alignment_Mode(avg_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Department_String1"), this.Cellfont).Width, this.leftmargin, this.HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Department_String1"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode(avg_Width * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.Department_String, this.Cellfont).Width, this.leftmargin + avg_Width, this.HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.Department_String, headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode(avg_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Operator_String1"), this.Cellfont).Width, this.leftmargin + avg_Width * 4, this.HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Operator_String1"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode(avg_Width * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.OperatorR_String, this.Cellfont).Width, this.leftmargin + avg_Width * 5, this.HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.OperatorR_String, headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);

                // Third information band.
                ypos += this.rowgap;
                W_Mode = Alignment_Mode(avg_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("ProductNo_String1"), this.Cellfont).Width, this.leftmargin, this.HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("ProductNo_String1"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode(avg_Width * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.ProductNO_String, this.Cellfont).Width, this.leftmargin + avg_Width, this.HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.ProductNO_String, headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode(avg_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("ProductName_String1"), this.Cellfont).Width, this.leftmargin + avg_Width * 4, this.HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("ProductName_String1"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                W_Mode = Alignment_Mode(avg_Width * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.ProductName_String, this.Cellfont).Width, this.leftmargin + avg_Width * 5, this.HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.ProductName_String, headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                ypos += this.rowgap;
                // Gap of 20 units before the table; on A4 the table top sits at 206.
                ypos += 20;
                this.drawline(new Point(this.leftmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos), e.Graphics, 0);

                // A full-width rule closes the heading after one band; no heading cell is merged
                // here.
                this.drawline(new Point(this.leftmargin, ypos + this.rowgap), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap), e.Graphics, 0);

                // The frame covers the heading plus rows bands; with 28 rows on A4 it spans 29
                // bands, from 206 to 1076.
                this.drawline(new Point(this.leftmargin, ypos), new Point(this.leftmargin, ypos + this.rowgap * (rows + 1)), e.Graphics, 0);
                this.drawline(new Point(this.PrintPageWidth - this.rightmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap * (rows + 1)), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin, ypos + this.rowgap * (rows + 1)), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap * (rows + 1)), e.Graphics, 0);

                // Inner rules at 40, 87 and then every 125 from the left margin; the right frame
                // rule closes the date column.
                this.drawline(new Point(this.leftmargin + SerialNo_Width, ypos), new Point(this.leftmargin + SerialNo_Width, ypos + this.rowgap * (rows + 1)), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width, ypos + this.rowgap * (rows + 1)), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width, ypos + this.rowgap * (rows + 1)), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 2, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 2, ypos + this.rowgap * (rows + 1)), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 3, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 3, ypos + this.rowgap * (rows + 1)), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 4, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 4, ypos + this.rowgap * (rows + 1)), e.Graphics, 0);

                // Every heading is a single-band cell drawn celltopmargin below the table top.
                W_Mode = Alignment_Mode(SerialNo_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("SerialNumber_Grid"), this.Cellfont).Width, this.leftmargin, this.HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("SerialNumber_Grid"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);

                W_Mode = Alignment_Mode(grid2_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("SampleType_Grid"), this.Cellfont).Width, this.leftmargin + SerialNo_Width, this.HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("SampleType_Grid"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);


                W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Name_Grid"), this.Cellfont).Width,  this.leftmargin + SerialNo_Width + grid2_Width, this.HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Name_Grid"), headerfont, brushHeaderFont,W_Mode, ypos + this.celltopmargin);

                W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree20_Grid"), this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width, this.HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree20_Grid"), headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);

                // As in the test table, "60" in the heading text is replaced by element 2 of
                // InstrumentInfo in both the measured and the drawn string.
                W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree60_Grid").Replace("60", Gloss_Global.FileGlobal.InstrumentInfo[2]), this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 2, this.HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree60_Grid").Replace("60", Gloss_Global.FileGlobal.InstrumentInfo[2]), headerfont, brushHeaderFont, W_Mode,ypos + this.celltopmargin);

                W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree85_Grid"), this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 3, this.HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree85_Grid"), headerfont, brushHeaderFont, W_Mode,ypos + this.celltopmargin);

                W_Mode = Alignment_Mode(grid3_Width, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("DataAndTime_Grid"), this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 4, this.HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("DataAndTime_Grid"), headerfont, brushHeaderFont,W_Mode, ypos + this.celltopmargin);

                // Data rows begin in the band right under the heading.
                ypos += this.rowgap;

            }
            else if (currentpageindex > 0)// Drawing the frame & title for Page 2
            {//依次检面的标题
                // Later pages mirror the test table: frame and column rules only, with the first
                // data row at the top margin.
                this.drawline(new Point(this.leftmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos), e.Graphics, 0);//检案基本信息             
                this.drawline(new Point(this.leftmargin, ypos + this.rowgap), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap), e.Graphics, 0);

                // Frame height is rows bands, 22 full rows in A4 landscape for example.
                this.drawline(new Point(this.leftmargin, ypos), new Point(this.leftmargin, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.PrintPageWidth - this.rightmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin, ypos + this.rowgap * rows), new Point(this.PrintPageWidth - this.rightmargin, ypos + this.rowgap * rows), e.Graphics, 0);

                this.drawline(new Point(this.leftmargin + SerialNo_Width, ypos), new Point(this.leftmargin + SerialNo_Width, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 2, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 2, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 3, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 3, ypos + this.rowgap * rows), e.Graphics, 0);
                this.drawline(new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 4, ypos), new Point(this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 4, ypos + this.rowgap * rows), e.Graphics, 0);
            }

            // All rows from startrow are drawn, including row 0 on the first page, since no row
            // shares the heading band.
            for (int i = startrow; i < endrow; i++)
            {
                if (i < dataLst.Count)
                {
                    string[] lst = dataLst[i];
                    // Each row needs seven strings, lst[0] to lst[6]; a shorter array throws
                    // IndexOutOfRangeException. The date in lst[6] is centred in the width left
                    // over by grid3_Width.
                    W_Mode = Alignment_Mode(SerialNo_Width, (int)e.Graphics.MeasureString(lst[0], this.Cellfont).Width, this.leftmargin, this.HAlignment);
                    e.Graphics.DrawString(lst[0], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid2_Width, (int)e.Graphics.MeasureString(lst[1], this.Cellfont).Width,  this.leftmargin + SerialNo_Width, this.HAlignment);
                    e.Graphics.DrawString(lst[1], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[2], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width, this.HAlignment);
                    e.Graphics.DrawString(lst[2], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[3], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width, this.HAlignment);
                    e.Graphics.DrawString(lst[3], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[4], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 2, this.HAlignment);
                    e.Graphics.DrawString(lst[4], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid_Width, (int)e.Graphics.MeasureString(lst[5], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 3, this.HAlignment);
                    e.Graphics.DrawString(lst[5], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);
                    W_Mode = Alignment_Mode(grid3_Width, (int)e.Graphics.MeasureString(lst[6], this.Cellfont).Width, this.leftmargin + SerialNo_Width + grid2_Width + grid_Width * 4, this.HAlignment);
                    e.Graphics.DrawString(lst[6], headerfont, brushHeaderFont, W_Mode, ypos + this.celltopmargin);

                    // One band per row, matching the divisor in the page-count formulas.
                    ypos += this.rowgap;

                    // The last row on the page relies on the frame's bottom rule.
                    if (i != endrow - 1)
                    {
                        this.drawline(new Point(this.leftmargin, ypos), new Point(this.PrintPageWidth - this.rightmargin, ypos), e.Graphics, 0);
                    }
                }

            }
            // Advance to the next page, or end the job and reset as the test table does.
            currentpageindex++;
            if (currentpageindex < pagecount)
            {
                e.HasMorePages = true;
            }

            else
            {
                e.HasMorePages = false;
                // Reset so a repeated print or preview from the same instance starts at the first
                // page.
                currentpageindex = 0;
            }
        }




        /// <summary>
        /// Draws one 1.3-wide rule in LineColor, which all table rules share. A new Pen is created
        /// and released on each call.
        /// </summary>
        private void drawline(Point sp, Point ep, Graphics gp, int n)//绘画检行下划线 
        {
            // A fresh pen per rule is disposed by the using block as soon as the line is drawn.
            using (Pen pen = new Pen(LineColor, 1.3f))
                gp.DrawLine(pen, sp, ep);
        }
        private void drawrectangle(Brush ColorB, Point P1, Point P2, Graphics gp)
        {
            // FillRectangle takes x, y, width and height, so P2's X and Y are used as the size,
            // not as an opposite corner.
            gp.FillRectangle(ColorB, P1.X, P1.Y, P2.X, P2.Y);
        }

        public void print()
        {
            // PageSheet picks the paper name; for indexes outside 1 to 16 the name is empty and no
            // size is meant to be picked.
            string PaperName = Page_Size(PageSheet);
            PageSettings PST = printdocument.DefaultPageSettings;
            // The loop does not stop at the first match, so if the driver lists a name twice the
            // last matching size is the one kept.
            foreach (PaperSize Papersize in printdocument.PrinterSettings.PaperSizes)
            {
                // Names must match the driver's strings exactly. If no size matches, the document
                // keeps its paper.
                if (PaperName == Papersize.PaperName)
                {
                    // PST is the document's DefaultPageSettings object itself, so this assignment
                    // changes the paper that the preview renders on.
                    PST.PaperSize = Papersize;
                }
            }
            try
            {
                // Orientation is taken from PageScape, the constructor's choice.
                printdocument.DefaultPageSettings.Landscape = PageScape;
                // Rebinding keeps the page setup dialog on the same document after the paper and
                // orientation change.
                pagesetupdialog.Document = printdocument;
                printpreviewdialog.WindowState = FormWindowState.Maximized;
                // Blocks until the preview window closes; opening it renders all pages through the
                // PrintPage handler, using the paging fields from the first page.
                printpreviewdialog.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors from the preview or from rendering inside it come back to the caller with
                // the same prefix and message as PrintSetting uses.
                throw new Exception("printer error." + ex.Message);
            }
        }



    }
}
