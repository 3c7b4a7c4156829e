/*
 * Prints a list of measurement records as ruled tables through a WinForms PrintDocument. The
 * output goes either to a maximised preview window (print) or straight to a printer chosen in a
 * print dialog (PrintSetting). The constructor stores the records, the layout type, the paper
 * number and the orientation, and hooks printdocument_printpage; the document raises that handler
 * once per page, and it hands the page to one of two layouts by printType. Each layout works out
 * from the page height how many records fit. On the first page it draws a centred title, a
 * three-row block of global print information and the column titles, and on every page it draws a
 * grid with that page's records. currentpageindex, pagecount, startrow and endrow carry the paging
 * from one PrintPage call to the next, and the page index returns to zero after the last page, so
 * every new run starts again at page one.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace WinFrm_Gloss
{
    /// <summary>
    /// Each instance serves one record list. It keeps the list by reference but counts its rows
    /// only once, in the constructor, so the paging always follows the count taken at construction
    /// time.
    /// </summary>
    public class PrintClass
    {
        /// <summary>
        /// The one document that the three dialogs and the page handler share; its
        /// DefaultPageSettings carry the paper and the orientation into every page it raises.
        /// </summary>
        private PrintDocument printdocument;
        private PageSetupDialog pagesetupdialog;
        private PrintPreviewDialog printpreviewdialog;
        /// <summary>
        /// Created anew on each PrintSetting call rather than in the constructor.
        /// </summary>
        private System.Windows.Forms.PrintDialog printDialog;
        /// <summary>
        /// Each entry is one printed record. The test layout reads indexes up to 9 of every entry
        /// and writes entry 0 inside its column-title block; the receive layout reads indexes 0 to
        /// 6.
        /// </summary>
        List<string[]> dataLst;
        /// <summary>
        /// Overwritten on each first page by the language text for PrintTitleName_String, so the
        /// title handed to the constructor is not the text that gets printed.
        /// </summary>
        String title = "";
        /// <summary>
        /// Read on every page by printdocument_printpage. Values other than 0 and 1 match no case,
        /// so the page comes out blank.
        /// </summary>
        int printType = 0;
        /// <summary>
        /// Zero-based index of the page being drawn. It lives across PrintPage calls, is raised by
        /// one at the end of every page, and is set back to 0 when the last page is done.
        /// </summary>
        int currentpageindex = 0;
        /// <summary>
        /// Record count taken in the constructor, 0 for a null list. The paging arithmetic uses it,
        /// while the drawing loops check each index against dataLst.Count.
        /// </summary>
        int rowcount = 0;
        /// <summary>
        /// Total pages, worked out again on each page. It is only assigned when there are more
        /// records than fit on the first page; otherwise it keeps its starting value 0, since
        /// rowcount never changes, and the job ends after one page.
        /// </summary>
        int pagecount = 0;
        /// <summary>
        /// Only added to y below the title to make room for it; the title font itself stays fixed
        /// at arial 14.
        /// </summary>
        int titlesize = 16;
        /// <summary>
        /// Left x of the title: half of the width the title leaves free on the page.
        /// </summary>
        int xoffset = 0;
        /// <summary>
        /// Page size in the printer's units, hundredths of an inch, with A4 portrait (8.27 by 11.69
        /// inches) as the default. Both layouts overwrite these two from e.PageBounds at the start
        /// of every page.
        /// </summary>
        int PrintPageHeight = 1169;
        int PrintPageWidth = 827;
        /// <summary>
        /// Margins, gaps and row heights below use the same units. topmargin is the y of the title
        /// on the first page and the y of the grid's top line on later pages.
        /// </summary>
        int topmargin = 60;
        /// <summary>
        /// Distance from a row's top line down to its text, so in a 30-unit row the text starts 9
        /// units below the line.
        /// </summary>
        int celltopmargin = 9;
        int pagerowcount = 7;
        /// <summary>
        /// Height of every table row. Both the paging formulas and the drawing use it, so a change
        /// here changes how many records a page takes as well as how tall the rows are.
        /// </summary>
        int rowgap = 30;
        int leftmargin = 50;
        /// <summary>
        /// PrintSetUp never changes this one; the right border of every table and every full-width
        /// rule end at PrintPageWidth - rightmargin.
        /// </summary>
        int rightmargin = 50;
        /// <summary>
        /// The orientation that the constructor leaves on the document; print() applies it.
        /// </summary>
        bool PageScape = false;//预设打印方向
        System.Drawing.Font titlefont = new System.Drawing.Font("arial", 14);
        System.Drawing.Font font = new System.Drawing.Font("arial", 10);
        System.Drawing.Brush brush = new SolidBrush(Color.Black);
        System.Drawing.Font headerfont = new System.Drawing.Font("arial", 9, FontStyle.Bold);
        System.Drawing.Brush brushHeaderFont = new SolidBrush(Color.Black);
        /// <summary>
        /// Colour of every grid line that drawline draws.
        /// </summary>
        System.Drawing.Color LineColor = Color.Black;
        /// <summary>
        /// Only used to measure string widths for centring; every label and cell is drawn in
        /// headerfont.
        /// </summary>
        System.Drawing.Font Cellfont = new System.Drawing.Font("arial", 9);

        /// <summary>
        /// Space kept free at the bottom of the page. It lowers both firstrows and pagerows, and
        /// PrintSetUp can replace it.
        /// </summary>
        int buttommargin = 80;
        int HAlignment = 0;
        /// <summary>
        /// Paper number, 1 to 16, that print() turns into a paper name through Page_Size and then
        /// looks up among the printer's papers.
        /// </summary>
        int PageSheet = 0;

        /// <summary>
        /// Half-open range of list indexes for the current page: startrow is printed, endrow is
        /// not.
        /// </summary>
        int startrow = 0;
        int endrow = 0;

        /// <summary>
        /// lst provides the records, PageS the paper number, lendscape the orientation and type the
        /// layout. The orientation is only written when PageS is 0 or more; either branch writes
        /// lendscape itself. A negative PageS keeps the printer's default orientation.
        /// </summary>
        public PrintClass(List<string[]> lst, String title, int titlesize, int PageS, bool lendscape, int type)
        {
            this.title = title;//打印标题
            this.titlesize = titlesize;// 标题大小
            this.printType = type;//打印类型 0表示打印实验数据 1表示打印接收数据
            this.dataLst = lst;

            this.PageSheet = PageS;

            // Binding both dialogs to this document makes the preview and the page setup work on
            // the same page settings the handler prints with.
            printdocument = new PrintDocument();
            pagesetupdialog = new PageSetupDialog();

            pagesetupdialog.Document = printdocument;
            printpreviewdialog = new PrintPreviewDialog();

            printpreviewdialog.Document = printdocument;
            printpreviewdialog.FormBorderStyle = FormBorderStyle.Fixed3D;


            // A null list leaves rowcount at 0.
            if (dataLst != null)
            {
                rowcount = dataLst.Count;//总行数
            }


            if (PageS >= 0)
            {
                if (lendscape == true)
                {
                    printdocument.DefaultPageSettings.Landscape = lendscape;
                }
                else
                {
                    printdocument.DefaultPageSettings.Landscape = lendscape;
                }
            }
            // Read back after the branch so that PageScape also holds the printer's default when
            // PageS is negative and nothing was written.
            PageScape = printdocument.DefaultPageSettings.Landscape;

            pagesetupdialog.Document = printdocument;

            // Attached once here; every later Print call or preview raises it once per page.
            printdocument.PrintPage += new PrintPageEventHandler(printdocument_printpage);
        }

        /// <summary>
        /// 打印设置
        /// </summary>
        public void PrintSetting()
        {
            // Lets the user choose a printer and prints at once on OK; cancelling prints nothing.
            // A failure of the dialog or the print run comes back as print() reports it.
            try
            {
                // Bound to the shared document, so the printer picked in the dialog goes into the
                // document's PrinterSettings before Print runs.
                printDialog = new System.Windows.Forms.PrintDialog();
                printDialog.Document = printdocument;

                //显示对话框 
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    // Runs the same page handler as the preview does, starting at
                    // currentpageindex, which is 0 after any job that reached its last page.
                    printdocument.Print();
                }
            }
            catch (Exception exp)
            {
                throw new Exception("printer error." + exp.Message);
            }
        }

        /// <summary>
        /// Maps paper numbers 1 to 16 to the names that print() compares with the printer's own
        /// paper names, and stores each paper's width and height in hundredths of an inch. Any
        /// other number returns an empty string and leaves the stored size as it was. Example: 13
        /// returns "Letter" with 850 by 1100, that is 8.5 by 11 inches.
        /// </summary>
        public String Page_Size(int n)
        {
            String paperName = "";
            switch (n)
            {
                // The names must equal the printer driver's PaperName strings exactly, because
                // print() compares them with ==.
                case 1: paperName = "A5";
                    PrintPageWidth = 583;
                    PrintPageHeight = 827;
                    break;
                case 2: paperName = "A6";
                    PrintPageWidth = 413;
                    PrintPageHeight = 583;
                    break;
                case 3: paperName = "B5(ISO)";
                    PrintPageWidth = 693;
                    PrintPageHeight = 984;
                    break;
                case 4: paperName = "B5(JIS)";
                    PrintPageWidth = 717;
                    PrintPageHeight = 1012;
                    break;
                case 5: paperName = "Double Post Card";
                    PrintPageWidth = 583;
                    PrintPageHeight = 787;
                    break;
                case 6: paperName = "Envelope #10";
                    PrintPageWidth = 412;
                    PrintPageHeight = 950;
                    break;
                case 7: paperName = "Envelope B5";
                    PrintPageWidth = 693;
                    PrintPageHeight = 984;
                    break;
                case 8: paperName = "Envelope C5";
                    PrintPageWidth = 638;
                    PrintPageHeight = 902;
                    break;
                case 9: paperName = "Envelope DL";
                    PrintPageWidth = 433;
                    PrintPageHeight = 866;
                    break;
                case 10: paperName = "Envelope Monarch";
                    PrintPageWidth = 387;
                    PrintPageHeight = 750;
                    break;
                case 11: paperName = "ExeCutive";
                    PrintPageWidth = 725;
                    PrintPageHeight = 1015;
                    break;
                case 12: paperName = "Legal";
                    PrintPageWidth = 850;
                    PrintPageHeight = 1400;
                    break;
                case 13: paperName = "Letter";
                    PrintPageWidth = 850;
                    PrintPageHeight = 1100;
                    break;
                case 14: paperName = "Post Card";
                    PrintPageWidth = 394;
                    PrintPageHeight = 583;
                    break;
                case 15: paperName = "16K";
                    PrintPageWidth = 775;
                    PrintPageHeight = 1075;
                    break;
                case 16: paperName = "8.5x13";
                    PrintPageWidth = 850;
                    PrintPageHeight = 1300;
                    break;
                // Reached by 0, by negative numbers and by numbers above 16.
                default:
                    break;
            }
            return paperName;
        }

        /// <summary>
        /// Replaces the top, left and bottom margins when the first element is exactly "true"; any
        /// other first value leaves them alone. Elements 1 to 3 are parsed as whole numbers in
        /// hundredths of an inch. Int32.Parse throws FormatException on other text, and an array
        /// with fewer than four entries throws IndexOutOfRangeException. Both layouts read the
        /// margins at every page, so this has to be called before print or PrintSetting.
        /// </summary>
        public void PrintSetUp(String[] SetUp1)
        {
            if (SetUp1[0] == "true")
            {
                topmargin = Int32.Parse(SetUp1[1]);
                leftmargin = Int32.Parse(SetUp1[2]);
                buttommargin = Int32.Parse(SetUp1[3]);
            }
        }
        //水平方向对齐方式
        private int Alignment_Mode(int CellW, int StrW, int colW, int Ali)
        {
            return colW + (CellW - StrW) / 2;
        }

        /// <summary>
        /// Raised by the PrintDocument once per page. The layout it calls sets HasMorePages, and
        /// without a matching case HasMorePages stays false, so the job stops after that empty
        /// page.
        /// </summary>
        private void printdocument_printpage(Object sender, PrintPageEventArgs e)
        {
            switch (printType)
            {
                case 0:
                    PrintTestDataLst(e);
                    break;
                case 1:
                    PrintReciveDataLst(e);
                    break;
            }

        }
        //页面打印的动作都写在此方法中，由系统负责调用，不需要用户去调用他。
        private void PrintTestDataLst(PrintPageEventArgs e)
        {
            // Width and height come from the printer's page every time. Landscape or a different
            // paper therefore moves the right border and the centred title, and changes how many
            // records fit on a page, while the fixed column widths below stay the same.
            PrintPageHeight = e.PageBounds.Height;
            PrintPageWidth = e.PageBounds.Width;
            // Records that fit above the bottom margin: on the first page under the title, the
            // three information rows and the column titles, on later pages under the top margin.
            // On A4 portrait (1169 high) that is 28, then 34.
            int firstrows = (PrintPageHeight - buttommargin - topmargin - titlesize - 40 - rowgap * 4) / rowgap;
            // Example for landscape A4, 827 high: the first page takes (827 - 316) / 30 = 17
            // records, and every later page takes (827 - 140) / 30 = 22.
            int pagerows = (PrintPageHeight - buttommargin - topmargin) / rowgap;
            if (currentpageindex == 0)
                pagerowcount = 30;
            else if (currentpageindex > 0)
                pagerowcount = 35;

            if (rowcount > firstrows)
            {
                // Page count: the first page takes firstrows records and every later page takes
                // pagerows. On A4, for 100 records, (100 - 28) / 34 + 1 = 3, and the check below
                // adds a fourth page because 72 % 34 = 4 leaves records 96 to 99 over.
                pagecount = (rowcount - firstrows) / pagerows + 1;
            }
            // With firstrows records or fewer, rowcount - firstrows is zero or negative, and C# %
            // keeps the sign of the dividend, so no page is added here. pagecount then stays 0 and
            // the first page is also the last.
            if (((rowcount - firstrows) % pagerows) > 0)
            {
                pagecount += 1;
            }


            if (currentpageindex == 0)
            {
                // The first page always begins at index 0, so record 0 is the one written into the
                // header block.
                startrow = 0;
            }
            else if (currentpageindex > 0)
            {
                // Skips the records already placed on earlier pages: firstrows on the first page
                // and pagerows on each page after it. On A4, page index 2 gives 28 + 34 = 62.
                startrow = firstrows + (currentpageindex - 1) * pagerows;
            }
            if (rowcount > firstrows)
            {
                if (currentpageindex == 0)
                {
                    // The first page stops at firstrows. On A4 that is records 0 to 27: record 0
                    // in the header and records 1 to 27 in rows of their own.
                    endrow = firstrows;
                }
                else
                {
                    // Only the last page ends at rowcount; other pages end a full pagerows records
                    // later. On A4, with 100 records, page 2 covers 62 to 96 and page 3 covers 96
                    // to 100.
                    endrow = currentpageindex == (pagecount - 1) ? rowcount : ((firstrows) + currentpageindex * pagerows);
                }
            }
            else
            {
                // With no more records than fit on the first page, that single page runs to the
                // end of the list.
                endrow = dataLst.Count;
            }
            // Number of record rows the borders and column lines must cover on this page: one per
            // index from startrow to endrow.
            int rowCounT = endrow - startrow;//以行为单位，判断划线时，赎罪用的地方

            if (currentpageindex == 0)
            {
                // The first page counts one more row for the column titles. On A4, 28 records plus
                // the title row give 29 rows, which is 29 × 30 = 870 units of height.
                rowCounT += 1;
            }

            // y is the running top edge of the next thing drawn; every block adds its own height
            // to it.
            int y = topmargin;

            // Fixed widths: serial 33, name 104, seven value columns of 66 each, and 126 for the
            // date. With leftmargin 50 the column lines fall at 83, 187, 253, 319, 385, 451, 517,
            // 583 and 649. The date column runs on to the right border, at 777 on A4 portrait, so
            // it is 128 wide there while its text is centred on 126.
            int col0 = 33;
            int col1 = 104;
            int col2 = 66;
            int col4 = 126;

            // leng holds the x from Alignment_Mode for the next string, hstr the title width, and
            // starthang the offset that centres text down the two-row header cells.
            int leng = 0;
            int hstr = 0;
            int starthang = 0;

            if (currentpageindex == 0)
            {
                title = Language.LanguageInit.GetNameFromKey("PrintTitleName_String");//从语言包中取出打印抬头
                // The width comes from this page's Graphics, so the centring follows the printer's
                // font metrics. Example: on the 827-wide A4 page a title 300 wide starts at (827 -
                // 300) / 2 = 263.
                hstr = (int)e.Graphics.MeasureString(title, titlefont).Width;
                xoffset = (PrintPageWidth - hstr) / 2;
                e.Graphics.DrawString(title, titlefont, brush, xoffset, y);

                y += titlesize; //增加表逮到顶端的距离
                y += 10;//打印按钮距离表条的距离
                // A rule across the table width under the title; the information block's top line
                // follows 10 units lower.
                drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(PrintPageWidth - rightmargin, y), e.Graphics, 0);
                y += 10;

                // The information block splits the table width into eight equal units: a one-unit
                // label cell, a three-unit value cell, then one and three again. On A4 portrait
                // 727 / 8 gives 90, so the inner lines stand at 140, 410 and 500, and the last
                // value cell runs from 500 to 777.
                int tableWidth = PrintPageWidth - leftmargin - rightmargin;//打印宽度-左右边距
                int cellwidth = tableWidth / 8;//便于计算列宽
                //import some global data
                drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(PrintPageWidth - rightmargin, y), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(leftmargin, y + rowgap * 3), e.Graphics, 0);
                drawline(new System.Drawing.Point(PrintPageWidth - rightmargin, y), new System.Drawing.Point(PrintPageWidth - rightmargin, y + rowgap * 3), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, y + rowgap), new System.Drawing.Point(PrintPageWidth - rightmargin, y + rowgap), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, y + rowgap * 2), new System.Drawing.Point(PrintPageWidth - rightmargin, y + rowgap * 2), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, y + rowgap * 3), new System.Drawing.Point(PrintPageWidth - rightmargin, y + rowgap * 3), e.Graphics, 0);

                drawline(new System.Drawing.Point(leftmargin + cellwidth, y), new System.Drawing.Point(leftmargin + cellwidth, y + rowgap * 3), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin + cellwidth * 4, y), new System.Drawing.Point(leftmargin + cellwidth * 4, y + rowgap * 3), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin + cellwidth * 5, y), new System.Drawing.Point(leftmargin + cellwidth * 5, y + rowgap * 3), e.Graphics, 0);

                // Each pair of calls draws a label from the language pack and its value from
                // Gloss_Global.FileGlobal.printInfo, each centred in its cell and set
                // celltopmargin below the row's top line.
                leng = Alignment_Mode(cellwidth, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("FileNo_String1"), Cellfont).Width, leftmargin, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("FileNo_String1"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                leng = Alignment_Mode(cellwidth * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.FileNO_String, Cellfont).Width, leftmargin + cellwidth, HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.FileNO_String, headerfont, brushHeaderFont, leng, y + celltopmargin);

                leng = Alignment_Mode(cellwidth, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("UnitName_String1"), Cellfont).Width, leftmargin + cellwidth * 4, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("UnitName_String1"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                leng = Alignment_Mode(cellwidth * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.UnitName_String, Cellfont).Width, leftmargin + cellwidth * 5, HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.UnitName_String, headerfont, brushHeaderFont, leng, y + celltopmargin);

                // Down to the second block row; the third row follows in the same way.
                y += rowgap;
                leng = Alignment_Mode(cellwidth, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Department_String1"), Cellfont).Width, leftmargin, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Department_String1"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                leng = Alignment_Mode(cellwidth * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.Department_String, Cellfont).Width, leftmargin + cellwidth, HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.Department_String, headerfont, brushHeaderFont, leng, y + celltopmargin);

                leng = Alignment_Mode(cellwidth, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Operator_String1"), Cellfont).Width, leftmargin + cellwidth * 4, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Operator_String1"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                leng = Alignment_Mode(cellwidth * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.OperatorR_String, Cellfont).Width, leftmargin + cellwidth * 5, HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.OperatorR_String, headerfont, brushHeaderFont, leng, y + celltopmargin);

                y += rowgap;
                leng = Alignment_Mode(cellwidth, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("ProductNo_String1"), Cellfont).Width, leftmargin, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("ProductNo_String1"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                leng = Alignment_Mode(cellwidth * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.ProductNO_String, Cellfont).Width, leftmargin + cellwidth, HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.ProductNO_String, headerfont, brushHeaderFont, leng, y + celltopmargin);

                leng = Alignment_Mode(cellwidth, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("ProductName_String1"), Cellfont).Width, leftmargin + cellwidth * 4, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("ProductName_String1"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                leng = Alignment_Mode(cellwidth * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.ProductName_String, Cellfont).Width, leftmargin + cellwidth * 5, HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.ProductName_String, headerfont, brushHeaderFont, leng, y + celltopmargin);

                // With the default margins and titlesize 16, the table starts at 60 + 16 + 10 + 10
                // + 90 + 20 = 206, and on A4 its 29 rows end at 1076, above the bottom margin at
                // 1169 - 80 = 1089.
                y += rowgap;
                //import some global data

                y += 20;//表头距离表开始的宽度
                //第二部分start table header
                drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(PrintPageWidth - rightmargin, y), e.Graphics, 0);
                // This line under the first title row leaves out the serial column and the column
                // at col2 * 6. Those two cells therefore span both header rows, and their titles
                // are centred over 60 units by starthang. The second header row between them is
                // where record 0 is written.
                drawline(new System.Drawing.Point(leftmargin + col0, y + rowgap), new System.Drawing.Point(leftmargin + col0 + col1 + col2 * 6, y + rowgap), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 7, y + rowgap), new System.Drawing.Point(PrintPageWidth - rightmargin, y + rowgap), e.Graphics, 0);
                // Borders and column lines reach down rowCounT rows: the two header rows plus one
                // row for each record after record 0. On A4 with 28 first-page records that makes
                // 29 rows.
                drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(leftmargin, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point(PrintPageWidth - rightmargin, y), new System.Drawing.Point(PrintPageWidth - rightmargin, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, (y + rowgap * rowCounT)), new System.Drawing.Point(PrintPageWidth - rightmargin, (y + rowgap * rowCounT)), e.Graphics, 0);

                drawline(new System.Drawing.Point(leftmargin + col0, y), new System.Drawing.Point(leftmargin + col0, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point(((leftmargin + col0) + col1), y), new System.Drawing.Point((leftmargin + col0) + col1, y + rowgap * rowCounT), e.Graphics, 0);

                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 2, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 2, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 3, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 3, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 4, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 4, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 5, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 5, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 6, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 6, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 7, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 7, y + rowgap * rowCounT), e.Graphics, 0);

                // Half of the space two rows leave around the text height, so the text sits midway
                // in 60 units. Example: text 14 units high gets (60 - 14) / 2 = 23.
                starthang = (int)((rowgap * 2 - e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("SerialNumber_Grid"), headerfont).Height) / 2);

                //"序号"
                leng = Alignment_Mode(col0, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("SerialNumber_Grid"), Cellfont).Width, leftmargin, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("SerialNumber_Grid"), headerfont, brushHeaderFont, leng, y + starthang);
                //"名称"
                leng = Alignment_Mode(col1, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Name_Grid"), Cellfont).Width, leftmargin + col0, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Name_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                //"20度"
                leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree20_Grid"), Cellfont).Width, (leftmargin + col0) + col1, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree20_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                // The second angle column's title follows the instrument type: the 75 or 45 degree
                // title when FileGlobal.InstrumentTypes equals the language text for that type,
                // otherwise the 60 degree title. Only the title changes; the cells below always
                // show index 3 of each record.
                if (Gloss_Global.FileGlobal.InstrumentTypes == Language.LanguageInit.GetNameFromKey("InstrumentTypes_WG75"))
                {
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree75_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2, HAlignment);
                    e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree75_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                }
                else if (Gloss_Global.FileGlobal.InstrumentTypes == Language.LanguageInit.GetNameFromKey("InstrumentTypes_WG45"))
                {
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree45_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2, HAlignment);
                    e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree45_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                }
                else
                {
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree60_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2, HAlignment);
                    e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree60_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                }
                leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree85_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 2, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree85_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("DegreeGap20_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 3, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("DegreeGap20_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                // The matching gap title follows the same three-way choice; its cells show index 6
                // of each record.
                if (Gloss_Global.FileGlobal.InstrumentTypes == Language.LanguageInit.GetNameFromKey("InstrumentTypes_WG75"))
                {
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("DegreeGap75_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 4, HAlignment);
                    e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("DegreeGap75_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                }
                else if (Gloss_Global.FileGlobal.InstrumentTypes == Language.LanguageInit.GetNameFromKey("InstrumentTypes_WG45"))
                {
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("DegreeGap45_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 4, HAlignment);
                    e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("DegreeGap45_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                }
                else
                {
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("DegreeGap60_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 4, HAlignment);
                    e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("DegreeGap60_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                }
                leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("DegreeGap85_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 5, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("DegreeGap85_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);

                leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Result_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 6, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Result_Grid"), headerfont, brushHeaderFont, leng, y + starthang);

                // The date and time title sits over the last column and is centred on col4, not on
                // the column's real width.
                leng = Alignment_Mode(col4, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("DataAndTime_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 7, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("DataAndTime_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);

                y += rowgap;
                // Record 0 fills the second header row beside the merged serial and result cells,
                // so its indexes 0 and 8 are not printed. An empty list skips this row.
                if (dataLst.Count > 0)
                {
                    string[] s = dataLst[0];
                    leng = Alignment_Mode(col1, (int)e.Graphics.MeasureString(s[1], Cellfont).Width, leftmargin + col0, HAlignment);
                    e.Graphics.DrawString(s[1], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[2], Cellfont).Width, leftmargin + col0 + col1, HAlignment);
                    e.Graphics.DrawString(s[2], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[3], Cellfont).Width, (leftmargin + col0) + col1 + col2, HAlignment);
                    e.Graphics.DrawString(s[3], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[4], Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 2, HAlignment);
                    e.Graphics.DrawString(s[4], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[5], Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 3, HAlignment);
                    e.Graphics.DrawString(s[5], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[6], Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 4, HAlignment);
                    e.Graphics.DrawString(s[6], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[7], Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 5, HAlignment);
                    e.Graphics.DrawString(s[7], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col4, (int)e.Graphics.MeasureString(s[9], Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 7, HAlignment);
                    e.Graphics.DrawString(s[9], headerfont, brushHeaderFont, leng, y + celltopmargin);

                    // The rule under record 0 closes the header, and the record rows start from
                    // here.
                    y += rowgap;
                    drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(PrintPageWidth - rightmargin, y), e.Graphics, 0);
                }
            }
            else if (currentpageindex > 0)
            {
                // Later pages have no titles, and the grid starts right at the top margin. On A4, 34
                // records take 34 × 30 = 1020 units and end at 1080, above the bottom margin.
                drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(PrintPageWidth - rightmargin, y), e.Graphics, 0);
                // The rule at y + rowgap closes the first record row. The loop below rules under
                // each later record except the last, where the bottom border drawn rowCounT rows
                // down takes its place.
                drawline(new System.Drawing.Point(leftmargin, y + rowgap), new System.Drawing.Point((PrintPageWidth - rightmargin), y + rowgap), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(leftmargin, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point(PrintPageWidth - rightmargin, y), new System.Drawing.Point((PrintPageWidth - rightmargin), y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, (y + rowgap * rowCounT)), new System.Drawing.Point((PrintPageWidth - rightmargin), (y + rowgap * rowCounT)), e.Graphics, 0);

                drawline(new System.Drawing.Point(leftmargin + col0, y), new System.Drawing.Point(leftmargin + col0, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point(((leftmargin + col0) + col1), y), new System.Drawing.Point((leftmargin + col0) + col1, y + rowgap * rowCounT), e.Graphics, 0);

                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 2, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 2, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 3, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 3, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 4, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 4, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 5, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 5, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 6, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 6, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 7, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 7, y + rowgap * rowCounT), e.Graphics, 0);
            }

            // On the first page the loop starts one index later because record 0 is already in the
            // header; later pages start at startrow itself. Each pass draws ten fields of one
            // record, moves down a row and rules the line under it, except under the page's last
            // record.
            for (int i = startrow + ((currentpageindex > 0) ? 0 : 1); i < endrow; i++)
            {
                // rowcount was taken at construction, so if the list has shrunk since, indexes
                // past its current end are skipped instead of read.
                if (i < dataLst.Count)//用于判断最后一行数据是否打印完了
                {
                    string[] s = dataLst[i];
                    leng = Alignment_Mode(col0, (int)e.Graphics.MeasureString(s[0], Cellfont).Width, leftmargin, HAlignment);                     //"序号"
                    e.Graphics.DrawString(s[0], headerfont, brushHeaderFont, leng, y + celltopmargin);                                          //"序号"
                    leng = Alignment_Mode(col1, (int)e.Graphics.MeasureString(s[1], Cellfont).Width, leftmargin + col0, HAlignment);
                    e.Graphics.DrawString(s[1], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[2], Cellfont).Width, leftmargin + col0 + col1, HAlignment);
                    e.Graphics.DrawString(s[2], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[3], Cellfont).Width, (leftmargin + col0) + col1 + col2, HAlignment);
                    e.Graphics.DrawString(s[3], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[4], Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 2, HAlignment);
                    e.Graphics.DrawString(s[4], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[5], Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 3, HAlignment);
                    e.Graphics.DrawString(s[5], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[6], Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 4, HAlignment);
                    e.Graphics.DrawString(s[6], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[7], Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 5, HAlignment);
                    e.Graphics.DrawString(s[7], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[8], Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 6, HAlignment);
                    e.Graphics.DrawString(s[8], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col4, (int)e.Graphics.MeasureString(s[9], Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 7, HAlignment);
                    e.Graphics.DrawString(s[9], headerfont, brushHeaderFont, leng, y + celltopmargin);

                    y += rowgap;
                    if (i != (endrow - 1))
                    {
                        drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(PrintPageWidth - rightmargin, y), e.Graphics, 0);
                    }
                }
            }
            // Advances the page and tells the PrintDocument whether to raise PrintPage again.
            // Example with 100 records on A4: after page index 3 the index becomes 4, equal to
            // pagecount, so HasMorePages turns false.
            currentpageindex++;
            if (currentpageindex < pagecount)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
                // Back to 0 so that the next preview or print, which raises PrintPage from its
                // first page again, does not start in the middle of the list.
                currentpageindex = 0;
            }

        }

        /// <summary>
        /// Uses the same paging as the test layout: as many records as fit above the bottom margin,
        /// 28 on the first A4 page, then 34 per page. Here the title row holds no record, so every
        /// record gets its own row.
        /// </summary>
        private void PrintReciveDataLst(PrintPageEventArgs e)
        {
            PrintPageHeight = e.PageBounds.Height;
            PrintPageWidth = e.PageBounds.Width;
            // The same formulas as the test layout, so both layouts fit 28 records on the first A4
            // portrait page and 34 on each later one. In landscape they fit 17 and 22.
            int firstrows = (PrintPageHeight - buttommargin - topmargin - titlesize - 40 - rowgap * 4) / rowgap;
            int pagerows = (PrintPageHeight - buttommargin - topmargin) / rowgap;

            if (currentpageindex == 0)
                pagerowcount = 30;
            else if (currentpageindex > 0)
                pagerowcount = 35;

            if (rowcount > firstrows)
            {
                // Example with 30 records on A4: (30 - 28) / 34 + 1 = 1, and 2 % 34 = 2 is above
                // 0, so there are two pages, with 28 records and then 2.
                pagecount = (rowcount - firstrows) / pagerows + 1;
            }
            if (((rowcount - firstrows) % pagerows) > 0)
            {
                pagecount += 1;
            }


            // Page index 1 starts at 28 and each later page starts 34 records further on, as in
            // the test layout.
            if (currentpageindex == 0)
            {
                startrow = 0;
            }
            else if (currentpageindex > 0)
            {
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
                    // In the 30-record example, page index 1 is the last page, so it ends at
                    // rowcount, 30.
                    endrow = currentpageindex == (pagecount - 1) ? rowcount : ((firstrows) + currentpageindex * pagerows);
                }
            }
            else
            {
                // All records fit on the first page, so it runs to the end of the list.
                endrow = dataLst.Count;
            }
            // Counts only record rows; on the first page the drawing adds the single header row as
            // rowCounT + 1.
            int rowCounT = endrow - startrow;//以行为单位，判断划线时，赎罪用的地方

            int y = topmargin;

            // Serial 40, type 47, then four columns of 125 for the name and three values; the date
            // column takes what is left of the table width. On A4 portrait that is 727 - 40 - 47 -
            // 500 = 140, from x 637 to the right border at 777; in landscape, with a 1069 table,
            // it grows to 482. Unlike the test layout, this date cell therefore always matches the
            // width its text is centred on.
            int col0 = 40;
            int col1 = 47;
            int col2 = 125;
            int col3 = (PrintPageWidth - rightmargin - leftmargin) - col0 - col1 - col2 * 4;

            int leng = 0;

            if (currentpageindex == 0)
            {
                title = Language.LanguageInit.GetNameFromKey("PrintTitleName_String");//从语言包中取出打印抬头
                // Same centring as the test layout: half of what the title leaves on the full page
                // width.
                int hstr = (int)e.Graphics.MeasureString(title, titlefont).Width;
                xoffset = (PrintPageWidth - hstr) / 2;
                e.Graphics.DrawString(title, titlefont, brush, xoffset, y);

                y += titlesize; //增加表逮到顶端的距离
                y += 10;//打印按钮距离表条的距离
                drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(PrintPageWidth - rightmargin, y), e.Graphics, 0);
                y += 10;

                // The same eight-unit split of the information block as in the test layout.
                int tableWidth = PrintPageWidth - leftmargin - rightmargin;//打印宽度-左右边距
                int cellwidth = tableWidth / 8;
                //import some global data
                drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(PrintPageWidth - rightmargin, y), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(leftmargin, y + rowgap * 3), e.Graphics, 0);
                drawline(new System.Drawing.Point(PrintPageWidth - rightmargin, y), new System.Drawing.Point(PrintPageWidth - rightmargin, y + rowgap * 3), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, y + rowgap), new System.Drawing.Point(PrintPageWidth - rightmargin, y + rowgap), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, y + rowgap * 2), new System.Drawing.Point(PrintPageWidth - rightmargin, y + rowgap * 2), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, y + rowgap * 3), new System.Drawing.Point(PrintPageWidth - rightmargin, y + rowgap * 3), e.Graphics, 0);

                drawline(new System.Drawing.Point(leftmargin + cellwidth, y), new System.Drawing.Point(leftmargin + cellwidth, y + rowgap * 3), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin + cellwidth * 4, y), new System.Drawing.Point(leftmargin + cellwidth * 4, y + rowgap * 3), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin + cellwidth * 5, y), new System.Drawing.Point(leftmargin + cellwidth * 5, y + rowgap * 3), e.Graphics, 0);

                // Each label comes from the language pack and each value from
                // Gloss_Global.FileGlobal.printInfo, both centred in their cells.
                leng = Alignment_Mode(cellwidth, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("FileNo_String1"), Cellfont).Width, leftmargin, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("FileNo_String1"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                leng = Alignment_Mode(cellwidth * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.FileNO_String, Cellfont).Width, leftmargin + cellwidth, HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.FileNO_String, headerfont, brushHeaderFont, leng, y + celltopmargin);

                leng = Alignment_Mode(cellwidth, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("UnitName_String1"), Cellfont).Width, leftmargin + cellwidth * 4, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("UnitName_String1"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                leng = Alignment_Mode(cellwidth * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.UnitName_String, Cellfont).Width, leftmargin + cellwidth * 5, HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.UnitName_String, headerfont, brushHeaderFont, leng, y + celltopmargin);

                y += rowgap;
                leng = Alignment_Mode(cellwidth, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Department_String1"), Cellfont).Width, leftmargin, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Department_String1"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                leng = Alignment_Mode(cellwidth * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.Department_String, Cellfont).Width, leftmargin + cellwidth, HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.Department_String, headerfont, brushHeaderFont, leng, y + celltopmargin);

                leng = Alignment_Mode(cellwidth, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Operator_String1"), Cellfont).Width, leftmargin + cellwidth * 4, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Operator_String1"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                leng = Alignment_Mode(cellwidth * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.OperatorR_String, Cellfont).Width, leftmargin + cellwidth * 5, HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.OperatorR_String, headerfont, brushHeaderFont, leng, y + celltopmargin);

                y += rowgap;
                leng = Alignment_Mode(cellwidth, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("ProductNo_String1"), Cellfont).Width, leftmargin, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("ProductNo_String1"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                leng = Alignment_Mode(cellwidth * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.ProductNO_String, Cellfont).Width, leftmargin + cellwidth, HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.ProductNO_String, headerfont, brushHeaderFont, leng, y + celltopmargin);

                leng = Alignment_Mode(cellwidth, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("ProductName_String1"), Cellfont).Width, leftmargin + cellwidth * 4, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("ProductName_String1"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                leng = Alignment_Mode(cellwidth * 3, (int)e.Graphics.MeasureString(Gloss_Global.FileGlobal.printInfo.ProductName_String, Cellfont).Width, leftmargin + cellwidth * 5, HAlignment);
                e.Graphics.DrawString(Gloss_Global.FileGlobal.printInfo.ProductName_String, headerfont, brushHeaderFont, leng, y + celltopmargin);

                // Below the third block row; with the 20 added next, the grid starts at 206 on the
                // default margins, exactly as in the test layout.
                y += rowgap;
                //import some global data

                y += 20;//表头距离表开始的宽度
                //第二部分start table header
                drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(PrintPageWidth - rightmargin, y), e.Graphics, 0);
                // One header row only, so the grid spans that row plus one per record, rowCounT +
                // 1 rows. On A4 with 28 records that is 29 × 30 = 870 units, the same height as
                // the test layout's first page.
                drawline(new System.Drawing.Point(leftmargin, y + rowgap), new System.Drawing.Point((PrintPageWidth - rightmargin), y + rowgap), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(leftmargin, y + rowgap * (rowCounT + 1)), e.Graphics, 0);
                drawline(new System.Drawing.Point(PrintPageWidth - rightmargin, y), new System.Drawing.Point((PrintPageWidth - rightmargin), y + rowgap * (rowCounT + 1)), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, (y + rowgap * (rowCounT + 1))), new System.Drawing.Point((PrintPageWidth - rightmargin), (y + rowgap * (rowCounT + 1))), e.Graphics, 0);

                drawline(new System.Drawing.Point(leftmargin + col0, y), new System.Drawing.Point(leftmargin + col0, y + rowgap * (rowCounT + 1)), e.Graphics, 0);
                drawline(new System.Drawing.Point(((leftmargin + col0) + col1), y), new System.Drawing.Point((leftmargin + col0) + col1, y + rowgap * (rowCounT + 1)), e.Graphics, 0);

                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2, y + rowgap * (rowCounT + 1)), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 2, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 2, y + rowgap * (rowCounT + 1)), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 3, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 3, y + rowgap * (rowCounT + 1)), e.Graphics, 0);
                // Five column lines: after serial, after type, and after the name and each of the
                // first two value columns; the date column ends at the right border.
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 4, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 4, y + rowgap * (rowCounT + 1)), e.Graphics, 0);

                //"序号"
                leng = Alignment_Mode(col0, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("SerialNumber_Grid"), Cellfont).Width, leftmargin, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("SerialNumber_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                //"试样类型"
                leng = Alignment_Mode(col1, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("SampleType_Grid"), Cellfont).Width, leftmargin + col0, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("SampleType_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                //"名称"
                leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Name_Grid"), Cellfont).Width, (leftmargin + col0) + col1, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Name_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                //"20度"
                leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree20_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree20_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                // The second angle title depends on FileGlobal.InstrumentTypes just as in the test
                // layout, with the 60 degree title when neither type matches; the cells show index
                // 4 whatever the title.
                if (Gloss_Global.FileGlobal.InstrumentTypes == Language.LanguageInit.GetNameFromKey("InstrumentTypes_WG75"))
                {
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree75_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 2, HAlignment);
                    e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree75_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                }
                else if (Gloss_Global.FileGlobal.InstrumentTypes == Language.LanguageInit.GetNameFromKey("InstrumentTypes_WG45"))
                {
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree45_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 2, HAlignment);
                    e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree45_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                }
                else
                {
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree60_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 2, HAlignment);
                    e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree60_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                }
                leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("Degree85_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 3, HAlignment);
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("Degree85_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);
                //"日期和时间"
                leng = Alignment_Mode(col3, (int)e.Graphics.MeasureString(Language.LanguageInit.GetNameFromKey("DataAndTime_Grid"), Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 4, HAlignment);
                // Centred on col3, which here equals the real width of the last cell.
                e.Graphics.DrawString(Language.LanguageInit.GetNameFromKey("DataAndTime_Grid"), headerfont, brushHeaderFont, leng, y + celltopmargin);

                // The records begin directly under the single header row.
                y += rowgap;
            }
            else if (currentpageindex > 0)
            {
                // Later pages have no title or information block; the grid starts at the top
                // margin and spans exactly rowCounT record rows.
                drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(PrintPageWidth - rightmargin, y), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, y + rowgap), new System.Drawing.Point((PrintPageWidth - rightmargin), y + rowgap), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(leftmargin, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point(PrintPageWidth - rightmargin, y), new System.Drawing.Point((PrintPageWidth - rightmargin), y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point(leftmargin, (y + rowgap * rowCounT)), new System.Drawing.Point((PrintPageWidth - rightmargin), (y + rowgap * rowCounT)), e.Graphics, 0);

                drawline(new System.Drawing.Point(leftmargin + col0, y), new System.Drawing.Point(leftmargin + col0, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point(((leftmargin + col0) + col1), y), new System.Drawing.Point((leftmargin + col0) + col1, y + rowgap * rowCounT), e.Graphics, 0);

                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 2, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 2, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 3, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 3, y + rowgap * rowCounT), e.Graphics, 0);
                drawline(new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 4, y), new System.Drawing.Point((leftmargin + col0) + col1 + col2 * 4, y + rowgap * rowCounT), e.Graphics, 0);

            }

            // Starts at startrow on every page, so on the first page record 0 gets a row of its
            // own.
            for (int i = startrow; i < endrow; i++)
            {
                // Skips indexes past the list's current end, as in the test layout.
                if (i < dataLst.Count)//用于判断最后一行数据是否打印完了
                {
                    string[] s = dataLst[i];
                    leng = Alignment_Mode(col0, (int)e.Graphics.MeasureString(s[0], Cellfont).Width, leftmargin, HAlignment);                     //"序号"
                    e.Graphics.DrawString(s[0], headerfont, brushHeaderFont, leng, y + celltopmargin);                                        //"序号"
                    leng = Alignment_Mode(col1, (int)e.Graphics.MeasureString(s[1], Cellfont).Width, leftmargin + col0, HAlignment);           //"类型" 
                    e.Graphics.DrawString(s[1], headerfont, brushHeaderFont, leng, y + celltopmargin);                                        //"类型" 
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[2], Cellfont).Width, leftmargin + col0 + col1, HAlignment);      //"名称"  
                    e.Graphics.DrawString(s[2], headerfont, brushHeaderFont, leng, y + celltopmargin);                                        //"名称" 
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[3], Cellfont).Width, ((leftmargin + col0) + col1) + col2, HAlignment);   //"20度"
                    e.Graphics.DrawString(s[3], headerfont, brushHeaderFont, leng, y + celltopmargin);                                                  //"20度" 
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[4], Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 2, HAlignment); //"60度" 
                    e.Graphics.DrawString(s[4], headerfont, brushHeaderFont, leng, y + celltopmargin);                                                  //"60度" 
                    leng = Alignment_Mode(col2, (int)e.Graphics.MeasureString(s[5], Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 3, HAlignment);
                    e.Graphics.DrawString(s[5], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    leng = Alignment_Mode(col3, (int)e.Graphics.MeasureString(s[6], Cellfont).Width, ((leftmargin + col0) + col1) + col2 * 4, HAlignment);
                    e.Graphics.DrawString(s[6], headerfont, brushHeaderFont, leng, y + celltopmargin);
                    y += rowgap;

                    // No rule under the page's last record, because the bottom border already lies
                    // there.
                    if (i != (endrow - 1))
                    {
                        drawline(new System.Drawing.Point(leftmargin, y), new System.Drawing.Point(PrintPageWidth - rightmargin, y), e.Graphics, 0);
                    }
                }
            }
            // Same page advance and reset as the test layout: HasMorePages stays true until the
            // index reaches pagecount.
            currentpageindex++;
            if (currentpageindex < pagecount)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
                currentpageindex = 0;
            }
        }
        /// <summary>
        /// 划线操作
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="ep"></param>
        /// <param name="gp"></param>
        /// <param name="n"></param>
        private void drawline(System.Drawing.Point sp, System.Drawing.Point ep, Graphics gp, int n)
        {
            // Every rule of both layouts is drawn here: each call makes a 1.3-wide pen in
            // LineColor and disposes of it when the line is done.
            using (System.Drawing.Pen pen = new Pen(LineColor, 1.3f))
                gp.DrawLine(pen, sp, ep);
        }

        private void drawrectangle(System.Drawing.Brush ColorB, System.Drawing.Point P1, System.Drawing.Point P2, Graphics gp)
        {
            // FillRectangle reads P2.X and P2.Y as width and height, not as the opposite corner.
            gp.FillRectangle(ColorB, P1.X, P1.Y, P2.X, P2.Y);
        }

        #region 提供给类外部调用的函数
        /// <summary>
        /// 提供一个打印预览的方法
        /// </summary>
        public void print()
        {
            // Resolves PageSheet to a paper name; the same call also stores that paper's size in
            // the width and height fields.
            String PageSize = Page_Size(PageSheet);
            PageSettings pagesettings = printdocument.DefaultPageSettings;

            // Compares the name with every paper the selected printer offers. The loop does not
            // stop at a match, so the last exact match wins, and with no match the document keeps
            // the printer's own paper.
            foreach (PaperSize size in printdocument.PrinterSettings.PaperSizes)
            {
                if (PageSize == size.PaperName)
                {
                    pagesettings.PaperSize = size;
                }
            }
            try
            {
                //打印方向
                printdocument.DefaultPageSettings.Landscape = PageScape;

                // Rebinds the setup dialog. The preview's ShowDialog then runs the page handler
                // for every page to build the preview, and printing from the preview window runs
                // it again from page 0.
                pagesetupdialog.Document = printdocument;
                printpreviewdialog.WindowState = FormWindowState.Maximized;
                printpreviewdialog.ShowDialog();

            }
            catch (Exception exp)
            {
                // Any exception from the orientation or the preview is rethrown as a plain
                // Exception whose message is "printer error." followed by the original message;
                // the original exception is not attached.
                throw new Exception("printer error." + exp.Message);
            }




        }
        #endregion
    }
}
