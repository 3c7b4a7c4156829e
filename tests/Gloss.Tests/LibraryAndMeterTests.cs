/*
 * Drives the main window through its standard-library, meter-record and calibration handlers, and
 * feeds it meter frames through Receive. It checks the grids, the prompts, the settings text and
 * the bytes written to a pseudo-terminal opened as the instrument port. Prompts collects the
 * messages in order, so later asserts skip the entries already checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Communication;
using Gloss.DAL;
using Gloss_Global;
using WinFrm_Gloss;
using Xunit;
using static Gloss.Tests.TestWindow;

namespace Gloss.Tests
{
    /// <summary>The standard library, the meter's records and calibration, through the main window.</summary>
    public class LibraryAndMeterTests
    {

        static string[] LibraryNames(FrmMain form)
        {
            // Column 1 of each library row holds the entry's name.
            return form.dgvStandard.Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells[1].Value).ToArray();
        }

        static void SelectLibraryRow(FrmMain form, int row)
        {
            // Selects tab index 1 and makes the given row's first cell current, so handlers that
            // act on the current library row see that row.
            form.tabs.SelectedIndex = 1;
            form.dgvStandard.CurrentCell = form.dgvStandard.Rows[row].Cells[0];
        }

        [Fact]
        public void TheLibraryKeepsAddsRenamesDeletesAndGivesTheStandard()
        {
            Run(form =>
            {
                string path = Path.Combine(FileGlobal.StartupPath, "library.mdb");
                form.SetLibraryPath(path);
                Assert.True(File.Exists(path));
                // Setting the path both creates the database file and records the path as FilePath
                // in the settings text.
                Assert.Contains("FilePath=" + path, Ini);

                MeasurementParameters sample = new MeasurementParameters { Degree20 = 51.5, Degree60 = 82.0, DateTime = "2026-12-01 10:00:00" };
                form.AddToLibrary(sample, "A");
                form.AddToLibrary(sample, "B");
                form.RenameLibrary("B", "C");
                Assert.Equal(new[] { "A", "C" }, LibraryNames(form));
                // Cells 2 to 4 hold the three angles: 51.5 gives "51.5", 82.0 keeps one decimal as
                // "82.0", and the unset third angle is an empty string.
                Assert.Equal(new[] { "51.5", "82.0", "" }, Enumerable.Range(2, 3).Select(c => (string)form.dgvStandard.Rows[0].Cells[c].Value));

                SelectLibraryRow(form, 1);
                // Using library row 1 makes "C" the chosen standard, shows it with its 20-degree
                // value in grid row 1, and saves that value as Degree20S.
                form.UseLibraryEntry(null, EventArgs.Empty);
                Assert.Equal("C", FileGlobal.selectionOfSample.TempName);
                Assert.Equal(new[] { "C", "51.5" }, GridRow(form, 1).Skip(1).Take(2));
                Assert.Contains("Degree20S=51.5", Ini);

                string excel = Path.Combine(FileGlobal.StartupPath, "library.xls");
                form.dgvStandard.Rows[0].Cells[5].Value = null;
                new ExportExcel().CreateStandardGrd(form.dgvStandard, excel);
                using (FileStream file = File.OpenRead(excel))
                {
                    var sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(file).GetSheetAt(0);
                    // Sheet rows sit one below grid rows: sheet row 2 holds grid row 1's name "C",
                    // and sheet row 1 column 5 holds grid row 0's nulled cell, written as an empty
                    // string.
                    Assert.Equal(new[] { "C", "" }, new[] { sheet.GetRow(2).GetCell(1).StringCellValue, sheet.GetRow(1).GetCell(5).StringCellValue });
                }

                // Row 1 is still current, so "C" is deleted from both the grid and the database,
                // leaving "A".
                form.DeleteLibraryEntry(null, EventArgs.Empty);
                Assert.Equal(new[] { "A" }, LibraryNames(form));
                Assert.Equal(new[] { "A" }, StandardDAL.GetALL().Select(mp => mp.TempName));
            });
        }

        [Fact]
        public void TakenNamesAMissingPathAndAMissingFileAreRefused()
        {
            Run(form =>
            {
                form.SaveToLibrary(null, EventArgs.Empty);
                // Saving before any library path is set only prompts for the path.
                Assert.Equal(new[] { Text("SetStandardLibPathFrist_String") }, Prompts);

                form.SetLibraryPath(Path.Combine(FileGlobal.StartupPath, "library.mdb"));
                form.AddToLibrary(new MeasurementParameters { DateTime = "2026-12-01 10:00:00" }, "A");
                form.AddToLibrary(new MeasurementParameters { DateTime = "2026-12-01 10:00:00" }, "B");
                // The second "A" and the rename of "B" to the taken name "A" are both refused with
                // their own prompts, so the list stays "A", "B".
                form.AddToLibrary(new MeasurementParameters { DateTime = "2026-12-01 10:00:00" }, "A");
                form.RenameLibrary("B", "A");
                Assert.Equal(new[] { Text("DuplicationNamePrompt_StandardLib"), Text("RecRenameRepeat_Prompt") }, Prompts.Skip(1));
                Assert.Equal(new[] { "A", "B" }, LibraryNames(form));

                File.Delete(FileGlobal.filePath);
                // Once the file is gone, listing prompts that it cannot be opened and leaves the
                // grid empty.
                form.ListLibrary();
                Assert.Equal(Text("StandardLibFileNotOpen_String"), Prompts.Last());
                Assert.Empty(LibraryNames(form));
            });
        }

        [Fact]
        public void TheMeterRecordsAreReadIntoTheirTabAndPrinted()
        {
            Run(form =>
            {
                // The A7 payload is the standard count and the test count, each as a high and a
                // low byte; both zero gives the no-records prompt.
                Receive(Frame(0xA7, 0, 0, 0, 0));
                Assert.Equal(new[] { Text("NoDataRecordInInstrument__Prompt") }, Prompts);

                using (Pty meter = new Pty())
                {
                    CommGlobal.instrumentPort = new CommPortDO(meter.Slave, 9600, 0, 0);
                    FileGlobal.viewDataLST.Add(new MeasurementParameters());
                    // With one standard and one test record, the window writes the 5-byte general
                    // order for ProtocolType.DoMeasurement and empties viewDataLST.
                    Receive(Frame(0xA7, 0, 1, 0, 1));
                    Assert.Equal(AssemblyProtocolPC.AssemblyGeneralOrder(ProtocolType.DoMeasurement), meter.Read(5));
                    Assert.Empty(FileGlobal.viewDataLST);
                    ClosePort(CommGlobal.instrumentPort);
                }
                // These are the year's high and low bytes, then month, day, hour, minute and
                // second, in the same layout that the meter's Transfer sends.
                byte[] date = { 0x07, 0xEA, 12, 1, 9, 30, 0 };
                // Each value is a count of tenths in two bytes: 0x01F9 is 505, shown as "50.5",
                // 0x038E is 910, shown as "91.0", and FF FF is an empty cell. The last byte is 1
                // only on the final record.
                Receive(Frame(0xA6, new byte[] { 1, (byte)'S', (byte)'0', (byte)'0', (byte)'1', 0x01, 0xF4, 0xFF, 0xFF, 0x03, 0x84 }.Concat(date).Concat(new byte[] { 0 }).ToArray()),
                    Frame(0xA6, new byte[] { 2, (byte)'T', (byte)'0', (byte)'0', (byte)'1', 0x01, 0xF9, 0xFF, 0xFF, 0x03, 0x8E }.Concat(date).Concat(new byte[] { 1 }).ToArray()));

                // After the final record the received tab is shown, with the standard in row 0 and
                // the test record in row 1.
                Assert.Same(form.tabReceived, form.tabs.SelectedTab);
                Assert.Equal(new object[] { "2", "Test", "T001", "50.5", "", "91.0", "2026-12-01 09:30:00" }, form.dgvReceived.Rows[1].Cells.Cast<DataGridViewCell>().Select(cell => cell.Value));
                Assert.Equal("Standard", form.dgvReceived.Rows[0].Cells[1].Value);
                // The private printType field of the print object is read by reflection and must
                // be 1 once received records are shown.
                Assert.Equal(1, typeof(PrintClass).GetField("printType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form.CreatePrint()));
            });
        }

        [Fact]
        public void CalibrationValuesAreWrittenOnlyInTheCalibrationState()
        {
            Run(form =>
            {
                // Changing the calibration before the meter has entered the calibration state only
                // prompts to click calibration.
                form.ModifyCalibration(null, EventArgs.Empty);
                Assert.Equal(new[] { Text("PlsClickCalibrationToOpreate") }, Prompts);

                // An A2 frame with 1 sets CalibrationResultVlaue to 1 and prompts "Calibration:
                // Done.".
                Receive(Frame(0xA2, 0x01));
                Assert.Equal(1, FileGlobal.CalibrationResultVlaue);
                Assert.Equal("Calibration: Done.", Prompts.Last());

                using (Pty meter = new Pty())
                {
                    CommGlobal.instrumentPort = new CommPortDO(meter.Slave, 9600, 0, 0);
                    form.WriteCalibration(new[] { "95.5", "", "99.8" });
                    // Skip(4) drops 5A A5, the length and the code, and the six bytes that follow
                    // are the three values in tenths: 95.5 gives 0x03BB (955), the empty entry
                    // gives FF FF, and 99.8 gives 0x03E6 (998). With the check byte that makes 11.
                    Assert.Equal(new byte[] { 0x03, 0xBB, 0xFF, 0xFF, 0x03, 0xE6 }, meter.Read(11).Skip(4).Take(6));
                    ClosePort(CommGlobal.instrumentPort);
                }
                // The empty entry is saved as an empty Degree60C.
                Assert.Contains("[Calibration]\nDegree20C=95.5\nDegree60C=\nDegree85C=99.8", Ini);

                Receive(Frame(0xA3, 0x01), Frame(0xA3, 0x00));
                // A3 with 1 gives the success prompt and A3 with 0 the failure prompt; Skip(2)
                // passes over the first two prompts checked above.
                Assert.Equal(new[] { Text("CalibrationWriteInSuccessful_Prompt"), Text("CalibrationWriteInFail_Prompt") }, Prompts.Skip(2));
            });
        }
    }
}
