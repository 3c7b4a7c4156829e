/*
 * Drives the main window through measurement scenarios and checks what the user would see: the
 * grid, chart, prompts and settings file. Each test runs inside TestWindow.Run on a fresh window
 * and settings folder. Readings are injected as decoded frames through Measure. Where a real port
 * is needed, a pseudo-terminal plays the meter, and the test stops its port with ClosePort before
 * the window goes. A registry entry under UsbKey tells Connect which port to open, and every test
 * that writes it deletes the whole tree in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.Windows.Forms;
using Communication;
using Gloss_Global;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using WinFrm_Gloss;
using Xunit;
using static Gloss.Tests.TestWindow;

namespace Gloss.Tests
{
    /// <summary>The measurement tab, files, export and print, through the main window.</summary>
    public class MeasurementTests
    {
        /// <summary>Where Windows records the meter's USB serial device.</summary>
        const string UsbKey = @"SYSTEM\CurrentControlSet\Enum\USB\" + FileGlobal.Vid_Pid;

        /// <summary>
        /// Returns the byte length of a symbolic link's target, with no terminating zero written;
        /// HeldOpen uses it on the entries of /proc/self/fd.
        /// </summary>
        [DllImport("libc")] static extern int readlink(string path, byte[] buffer, int size);

        /// <summary>Whether this process holds the file open.</summary>
        static bool HeldOpen(string path)
        {
            // One buffer is shared by all descriptors, since each readlink call overwrites it from
            // the start.
            byte[] target = new byte[4096];
            // A descriptor matches when its link target has as many bytes as the path has
            // characters and those bytes read back as the path.
            return Directory.GetFileSystemEntries("/proc/self/fd").Any(fd => readlink(fd, target, target.Length) == path.Length && System.Text.Encoding.UTF8.GetString(target, 0, path.Length) == path);
        }

        /// <summary>
        /// Hands the window one measurement frame with code 0xA4. Each angle takes two payload
        /// bytes, high first, in tenths, so 0x02, 0x08 is 520, which shows as 52.0. 0xFF, 0xFF
        /// leaves that angle empty.
        /// </summary>
        void Measure(params byte[] values)
        {
            Receive(Frame(0xA4, values));
        }

        [Fact]
        public void ConnectsToTheMeterInTheRegistryAndShowsItsAngles()
        {
            Run(form =>
            {
                using (Pty meter = new Pty())
                {
                    // Connect looks up the port name here, so it opens the pseudo-terminal's slave
                    // as the meter.
                    using (RegistryKey parameters = Registry.LocalMachine.CreateSubKey(UsbKey + @"\0001\Device Parameters"))
                        parameters.SetValue("PortName", meter.Slave);
                    try
                    {
                        form.Connect();
                        CommPortDO port = CommGlobal.instrumentPort;
                        // Connecting must send exactly this five-byte frame before anything else.
                        Assert.Equal(new byte[] { 0x5A, 0xA5, 0x05, 0xC1, 0x3A }, meter.Read(5));
                        meter.Write(Frame(0xA1, System.Text.Encoding.ASCII.GetBytes("WG75")));
                        // The meter's name frame is answered here. Waiting for one more byte pumps
                        // the window's messages, so the reply is handled before the checks.
                        meter.Read(1);

                        Assert.True(FileGlobal.PcConnectionSuccessfulFlag);
                        Assert.Equal("WG75", FileGlobal.InstrumentTypes);
                        Assert.Contains("WG75", form.lblInstrument.Text);
                        // The model name replaces the middle angle, so the third grid header reads
                        // 75° instead of 60°.
                        Assert.Equal("75° gloss", form.grdTest.get_TextMatrix(0, 3));

                        form.Close();
                        // Closing the window sends a second five-byte frame to the meter.
                        Assert.Equal(new byte[] { 0x5A, 0xA5, 0x05, 0xC0, 0x3B }, meter.Read(5));
                        // The port was taken while the window was still open, so its timer can
                        // still be stopped after Close.
                        ClosePort(port);
                    }
                    finally
                    {
                        // Passing false means the cleanup raises no error if the key is already
                        // gone.
                        Registry.LocalMachine.DeleteSubKeyTree(UsbKey, false);
                    }
                }
            });
        }

        [Fact]
        public void NoPortOrALostLinkShowsTheLinkDown()
        {
            Run(form =>
            {
                // With no registry entry at all, the window starts with the no-port message.
                Assert.Equal(Text("PortsError_Prompt"), form.lblState.Text);

                string notAPort = Path.Combine(FileGlobal.StartupPath, "not-a-port");
                // An ordinary file stands where a port should be, so opening it as a serial port
                // fails.
                File.WriteAllText(notAPort, "");
                using (RegistryKey parameters = Registry.LocalMachine.CreateSubKey(UsbKey + @"\0001\Device Parameters"))
                    parameters.SetValue("PortName", notAPort);
                try
                {
                    form.Connect();
                    Assert.Equal(Text("PortConnectFail"), form.lblState.Text);
                    // A failed connect must not leave the file open in this process.
                    Assert.False(HeldOpen(notAPort));
                }
                finally
                {
                    Registry.LocalMachine.DeleteSubKeyTree(UsbKey, false);
                }

                // This simulates a lost link: the flag says connected but there is no port.
                // Sending an order must then clear the flag and show the failure.
                FileGlobal.PcConnectionSuccessfulFlag = true;
                CommGlobal.instrumentPort = null;
                CommSendClass.SendOrderToInstrument(AssemblyProtocolPC.AssemblyMeasurement());
                Assert.False(FileGlobal.PcConnectionSuccessfulFlag);
                Assert.Equal(Text("PortConnectFail"), form.lblState.Text);
            });
        }

        [Fact]
        public void AReadingBecomesATestRowWithItsGapsAndResult()
        {
            Run(form =>
            {
                // The entries are the standard's name and its three angle values; an empty entry
                // leaves that angle without a standard.
                form.InputStandard(new[] { "STD", "50", "80", "" });
                Measure(0x02, 0x08, 0x03, 0x52, 0x03, 0x84);

                // Row 1 is the standard row. Columns 5 to 7 hold the tolerances, each 10.0 by
                // default.
                Assert.Equal(new[] { "STD", "50.0", "80.0", "", "10.0", "10.0", "10.0" }, GridRow(form, 1).Skip(1).Take(7));
                // The reading 52.0, 85.0, 90.0 against the standard 50, 80 gives gaps of 2.0 and
                // 5.0. The 85° gap stays empty because it has no standard. Both gaps are within
                // 10, so the row passes.
                Assert.Equal(new[] { "1", "", "52.0", "85.0", "90.0", "2.0", "5.0", "", "Pass" }, GridRow(form, 2).Take(9));
                Assert.Equal(new double?[] { 52.0 }, form.chart.LST_20);
                Assert.Contains("TempName=STD", Ini);

                // Here 0x038E is 910, so 91.0 against 80 gives a gap of 11.0, over the tolerance
                // of 10.
                Measure(0x02, 0x08, 0x03, 0x8E, 0xFF, 0xFF);
                // Columns 6 to 8 are the 60° gap, the 85° gap and the result; the empty 85° gap is
                // filtered out.
                Assert.Equal(new[] { "11.0", "Fail" }, GridRow(form, 3).Skip(6).Take(3).Where(text => text != ""));
            });
        }

        [Fact]
        public void ToleranceAndStandardInputsAreNumbersOrEmpty()
        {
            Run(form =>
            {
                form.InputStandard(new[] { "STD", "50", "80", "" });
                // The reading 100.0 at 60° is 20 above the standard of 80, which fails against the
                // default tolerance of 10.
                Measure(0x01, 0xF4, 0x03, 0xE8, 0xFF, 0xFF);
                Assert.Equal("Fail", GridRow(form, 2)[8]);

                // Only the 60° tolerance is raised, to 25. The existing row is judged again, so it
                // now passes.
                form.SetTolerance(new[] { "", "25", "" });
                Assert.Equal("Pass", GridRow(form, 2)[8]);
                Assert.Contains("Degree60=25.0", Ini);

                // Each input holds one entry that is not a number, and each raises one prompt. The
                // whole input is refused, so the valid "1" is not applied either, and the standard
                // stays STD.
                form.SetTolerance(new[] { "x", "1", "" });
                form.InputStandard(new[] { "NEW", "", "abc", "" });
                Assert.Equal(new[] { Text("InputDegreeValueNotNumber_Prompt"), Text("InputDegreeValueNotNumber_Prompt") }, Prompts);
                Assert.Equal(25.0, FileGlobal.toleranceInfo.Degree60);
                Assert.Equal("STD", GridRow(form, 1)[1]);
            });
        }

        [Fact]
        public void ALegendClickSwitchesItsSeries()
        {
            Run(form =>
            {
                // The chart's tab is shown and given time to lay out, so the legend point has its
                // final location before the click.
                form.tabs.SelectedIndex = 0;
                Pump(100);
                // A click on the 60° legend entry hides only that series.
                form.SwitchSeries(form.chart.Points60.Location);

                Assert.False(form.chart.Flg60);
                Assert.True(form.chart.Flg20 && form.chart.Flg85);
            });
        }

        [Fact]
        public void AutomaticMeasurementSendsTheAskedNumberOfMeasurements()
        {
            Run(form =>
            {
                // Zero seconds and a negative count are each refused with their own prompt, in
                // that order.
                form.StartAutoMeasurement("0", "5");
                form.StartAutoMeasurement("1", "-2");
                Assert.Equal(new[] { Text("InvalidValueOfTimeTicks_Prompt"), Text("InvalidValueOfTestTimes_Prompt") }, Prompts);

                using (Pty meter = new Pty())
                {
                    // The port is set directly, so no registry entry or connect frame is needed.
                    CommGlobal.instrumentPort = new CommPortDO(meter.Slave, 9600, 0, 0);
                    form.StartAutoMeasurement("0.1", "3");
                    // Three measurement orders arrive back to back, each of them nine bytes.
                    byte[] sent = meter.Read(27);
                    // The wait lets the timer tick past its last measurement and stop itself.
                    Pump(300);

                    Assert.Equal(Enumerable.Repeat(AssemblyProtocolPC.AssemblyMeasurement(), 3).SelectMany(frame => frame), sent);
                    Assert.False(form.autoTimer.Enabled);
                    Assert.Contains("AutoTestSecond=0.1\nAutoTestTimes=3", Ini);
                    ClosePort(CommGlobal.instrumentPort);
                }
            });
        }

        [Fact]
        public void SavedTestsOpenAgainAndOtherFilesAreRefused()
        {
            Run(form =>
            {
                form.InputStandard(new[] { "STD", "50", "", "" });
                // A reading of 52.0 at 20° only, so the saved file holds one standard and one
                // test.
                Measure(0x02, 0x08, 0xFF, 0xFF, 0xFF, 0xFF);
                string path = Path.Combine(FileGlobal.StartupPath, "tests.gls");
                FileGlobal.openFilePath = path;
                // SaveFile writes to openFilePath, which is set just before.
                form.SaveFile(false);

                // The standard is changed first, so the check below shows that the file itself
                // restored STD.
                form.InputStandard(new[] { "OTHER", "", "", "" });
                form.OpenTests(path);
                Assert.Equal(new[] { "STD", "52.0" }, new[] { GridRow(form, 1)[1], GridRow(form, 2)[2] });

                File.WriteAllText(path + ".txt", "not a list");
                form.OpenTests(path + ".txt");
                // The prompt joins the unknown-file text and the path with ": ".
                Assert.Equal(Text("Unknow_String") + ": " + path + ".txt", Prompts.Last());
                // The refused file leaves the grid as it was: a header, the standard row and one
                // test.
                Assert.Equal(3, form.grdTest.Rows);
            });
        }

        [Fact]
        public void TheTestGridAndADataFileExportToExcel()
        {
            Run(form =>
            {
                form.InputStandard(new[] { "STD", "50", "", "" });
                Measure(0x02, 0x08, 0xFF, 0xFF, 0xFF, 0xFF);
                string grid = Path.Combine(FileGlobal.StartupPath, "grid.xls"), data = Path.Combine(FileGlobal.StartupPath, "data.xls");
                new ExportExcel().CreateTestGrd(form.grdTest, grid);
                new ExportExcel().CreateRecData(form.tests, data);

                using (FileStream file = File.OpenRead(grid))
                {
                    var sheet = new HSSFWorkbook(file).GetSheetAt(0);
                    // Row 0 gives the 20° header from column 2, row 1 the standard name from
                    // column 1, and row 2 the reading from column 2.
                    Assert.Equal(new[] { "20° gloss", "STD", "52.0" }, new[] { 0, 1, 2 }.Select(r => sheet.GetRow(r).GetCell(r == 1 ? 1 : 2).StringCellValue));
                    Assert.Equal(2, sheet.NumMergedRegions);
                }
                using (FileStream file = File.OpenRead(data))
                {
                    var sheet = new HSSFWorkbook(file).GetSheetAt(0);
                    // The data export writes one record per row under a header, with each record's
                    // kind in column 2.
                    Assert.Equal(new[] { "Standard", "Test" }, new[] { 1, 2 }.Select(r => sheet.GetRow(r).GetCell(2).StringCellValue));
                }

                // With 600 copies of the test record, the last one lands on row 600, just below
                // the header's 600 rows.
                new ExportExcel().CreateRecData(Enumerable.Repeat(form.tests[1], 600).ToList(), data);
                using (FileStream file = File.OpenRead(data))
                    Assert.Equal("52.0", new HSSFWorkbook(file).GetSheetAt(0).GetRow(600).GetCell(3).StringCellValue);
            });
        }

        [Fact]
        public void PrintsTheTestsUnderThePrintInformation()
        {
            Run(form =>
            {
                form.SetPrintInfo(new[] { "F-1", "Lab", "QA", "Ann", "P-9", "Paint" });
                // Only the first, second and fourth of the six entries are checked on the
                // information view.
                Assert.Equal(new[] { "F-1", "Lab", "Ann" }, new[] { form.infoView.FileNO, form.infoView.CompanyTile, form.infoView.Optor });
                Assert.Contains("OperatorR=Ann", Ini);

                for (int i = 0; i < 40; i++)
                    Measure(0x02, 0x08, 0xFF, 0xFF, 0xFF, 0xFF);
                // The print document is a private field of PrintClass, so it is read by
                // reflection.
                Func<PrintClass, PrintDocument> documentOf = print => (PrintDocument)typeof(PrintClass).GetField("printdocument", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(print);
                PrintDocument document = documentOf(form.CreatePrint());
                // The preview controller renders pages in memory, so no printer is used and the
                // page count can be read back.
                PreviewPrintController preview = new PreviewPrintController();
                document.PrintController = preview;
                document.Print();
                // The standard row and 40 readings, 41 rows in all, fill two default pages.
                Assert.Equal(2, preview.GetPreviewPageInfo().Length);

                // A smaller paper holds fewer rows, so the same 41 rows take a third page.
                document.DefaultPageSettings.PaperSize = document.PrinterSettings.PaperSizes.Cast<PaperSize>().First(paper => paper.PaperName == "A5");
                document.Print();
                Assert.Equal(3, preview.GetPreviewPageInfo().Length);

                PrintClass a5 = new PrintClass(new List<string[]>(), "", 16, 1, true, 0);
                // PrintClass.print shows a preview dialog that blocks until it closes. The idle
                // handler closes any open preview so the call returns.
                EventHandler close = (sender, e) => Application.OpenForms.OfType<PrintPreviewDialog>().ToList().ForEach(dialog => dialog.Close());
                Application.Idle += close;
                a5.print();
                Application.Idle -= close;
                Assert.Equal(new object[] { "A5", true }, new object[] { documentOf(a5).DefaultPageSettings.PaperSize.PaperName, documentOf(a5).DefaultPageSettings.Landscape });
            });
        }
    }
}
