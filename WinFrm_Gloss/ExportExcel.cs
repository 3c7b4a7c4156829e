/*
 * Writes grid or list data into an Excel .xls workbook built with NPOI, one sheet per export
 * method. The constructor creates the workbook and a single centred style. Each Create method adds
 * a sheet, fills it row by row through WriteCell and then writes the whole workbook to the given
 * path. Because the workbook belongs to the instance, a second Create call on the same object adds
 * its sheet next to the earlier ones and saves them all together. A fresh instance is needed for a
 * file that holds only one sheet.
 */
using AxVSFlex8L;
using Gloss_Global;
using Language;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;

namespace WinFrm_Gloss
{
    class ExportExcel
    {
        /// <summary>
        /// An HSSF workbook, so the output is the binary .xls format, whatever extension the path
        /// has.
        /// </summary>
        IWorkbook workBook;
        /// <summary>
        /// The one centred style that every written cell shares; a workbook holds only about 4000
        /// styles.
        /// </summary>
        ICellStyle cellStyle;

        public ExportExcel()
        {
             workBook = new HSSFWorkbook();   
             // The font height is 15 * 15 = 225 in twentieths of a point, which is 11.25 pt.
             cellStyle = GetCellStyle(15, 15);
        }

        public void CreateTestGrd(AxVSFlexGrid grd, string filePath)
        {
            var sheet = workBook.CreateSheet(LanguageInit.GetNameFromKey("ExportExcelTestDataSheetName"));
            // The width is counted in characters, and it applies to every column that has no width
            // of its own.
            sheet.DefaultColumnWidth = 17;
            // Sheet row i is grid row i, so the grid's own header rows are copied as data.
            for (int i = 0; i < grd.Rows; i++)
            {
                if (grd.get_TextMatrix(i,0) != null)
                {
                    var row = sheet.CreateRow(i);
                    for (int j = 0; j < grd.Cols; j++)
                    {
                        WriteCell(j, row, grd.get_TextMatrix(i, j));
                    }
                }
                else
                    break;//如果这行第一列为Null,说明无内容 
            }
            // Joins A1:A2 and I1:I2 so the first and ninth columns span the grid's two top rows.
            // The value written into row 2 of each pair is hidden under the merged cell.
            sheet.AddMergedRegion(new CellRangeAddress(0, 1, 0, 0));
            sheet.AddMergedRegion(new CellRangeAddress(0, 1, 8, 8));
            // FileMode.Create replaces any existing file at this path.
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                workBook.Write(fs);
                fs.Close();
            }
        }
        public void CreateStandardGrd(DataGridView dgv, string filePath)
        {
            var sheet = workBook.CreateSheet(LanguageInit.GetNameFromKey("ExportExcelStandarLibSheetName"));
            sheet.DefaultColumnWidth = 17;
            // The header takes sheet row 0, so grid row i lands on sheet row i + 1.
            var title = sheet.CreateRow(0);
            WriteCell(0, title, LanguageInit.GetNameFromKey("SerialNumber_Grid"));//编号
            WriteCell(1, title, LanguageInit.GetNameFromKey("Name_Grid"));//名称
            WriteCell(2, title, LanguageInit.GetNameFromKey("Degree20_Grid")); //20度光泽
            // Every "60" in the localized label is replaced with the third entry of
            // FileGlobal.InstrumentInfo.
            WriteCell(3, title, LanguageInit.GetNameFromKey("Degree60_Grid").Replace("60",FileGlobal.InstrumentInfo[2]));//60度光泽
            WriteCell(4, title, LanguageInit.GetNameFromKey("Degree85_Grid")); //85度光泽
            WriteCell(5, title, LanguageInit.GetNameFromKey("DataAndTime_Grid")); //日期时间
            
            for (int i = 0; i < dgv.RowCount; i++)
            {
                // Copying stops at the first grid row whose first cell is null.
                if (dgv.Rows[i].Cells[0].Value != null)
                {
                    var row = sheet.CreateRow(i + 1);
                    for (int j = 0; j < dgv.Columns.Count; j++)
                    {
                        // An empty later cell is written as an empty cell.
                        WriteCell(j, row, dgv.Rows[i].Cells[j].Value?.ToString());
                    }
                }
                else
                    break;//如果这行第一列为Null,说明无内容 
            }
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                workBook.Write(fs);
                fs.Close();
            }
        }
        public void CreateRecData(List<MeasurementParameters> lst,string path)
        {
            var sheet = workBook.CreateSheet(LanguageInit.GetNameFromKey("ExportExcelTestDataSheetName"));
            sheet.DefaultColumnWidth = 17;
            var title = sheet.CreateRow(0);
            WriteCell(0, title, LanguageInit.GetNameFromKey("SerialNumber_Grid"));//编号
            WriteCell(1, title, LanguageInit.GetNameFromKey("Name_Grid"));//名称
            WriteCell(2, title, LanguageInit.GetNameFromKey("SampleType_Grid"));//测量样品的类型
            WriteCell(3, title, LanguageInit.GetNameFromKey("Degree20_Grid"));//20度光泽
            WriteCell(4, title, LanguageInit.GetNameFromKey("Degree60_Grid").Replace("60", FileGlobal.InstrumentInfo[2]));//60度光泽
            WriteCell(5, title, LanguageInit.GetNameFromKey("Degree85_Grid"));//85度光泽
            WriteCell(6, title, LanguageInit.GetNameFromKey("DataAndTime_Grid"));//测量时间

            for (int i = 0; i < lst.Count; i++)
            {
                // A null entry is skipped but still uses up its row and serial number. For
                // example, if lst[1] is null, sheet row 2 stays empty and lst[2] is written to row
                // 3 as number 3.
                if (lst[i] != null)
                {
                    var row = sheet.CreateRow(i + 1);
                    WriteCell(0, row, (i + 1).ToString()); //编号
                    WriteCell(1, row, lst[i].TempName); //名称
                    // Only the first entry is labelled as the standard sample; all later entries
                    // are test samples.
                    WriteCell(2, row, i == 0 ? LanguageInit.GetNameFromKey("StandarSample_Grid") : LanguageInit.GetNameFromKey("TestSample_Grid")); //测量样品的类型
                    WriteCell(3, row, GlobalHelper.AllowNullToString(lst[i].Degree20));//20度光泽
                    WriteCell(4, row, GlobalHelper.AllowNullToString(lst[i].Degree60));//60度光泽
                    WriteCell(5, row, GlobalHelper.AllowNullToString(lst[i].Degree85));//85度光泽
                    WriteCell(6, row, lst[i].DateTime);//测量时间
                }
            }
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                workBook.Write(fs);
                fs.Close();
            }
        }
        /// <summary>
        /// Every value, numbers included, is stored as a text cell in column i with the shared
        /// style.
        /// </summary>
        void WriteCell(int i, IRow row, string note)
        {
            ICell cell = row.CreateCell(i);
            cell.CellStyle = cellStyle;
            cell.SetCellValue(note);
        }

        ICellStyle GetCellStyle(short x, short y)
        {
            // Every call makes a new style and font in the workbook, so it is called once per
            // workbook.
            var style = workBook.CreateCellStyle();
            //水平对齐   
            style.Alignment = HorizontalAlignment.Center;
            //垂直对齐  
            style.VerticalAlignment = VerticalAlignment.Center;
            var font = workBook.CreateFont();
            // x and y are multiplied to give the height in twentieths of a point.
            font.FontHeight = (short)(x * y);
            style.SetFont(font);
            return style;
        }
    }
}
