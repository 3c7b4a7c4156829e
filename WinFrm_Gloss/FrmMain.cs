/*
 * Runs the main window of a three-angle measuring program that drives a meter over a serial port,
 * keeps a list of tests compared against a standard, and manages a standard library and the
 * meter's stored records. The constructor builds every control and subscribes to the static
 * MyDelegateEvent hooks, and OnLoad then opens the port. The meter's answers arrive through
 * FromInstrument, are moved to the UI thread and are dispatched by ProtocolType in
 * ShowInstrumentData. The shared `tests` list always holds the standard at index 0, and
 * RefreshTestGrid rebuilds the grid and the chart from it after each change. Settings are written
 * to config.ini and mirrored in FileGlobal, and library rows are read through StandardDAL into an
 * array that matches the library grid row for row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AxVSFlex8L;
using Communication;
using Gloss.DAL;
using Gloss_Global;
using Language;
using Microsoft.Win32;
using MyControls;

namespace WinFrm_Gloss
{
    /// <summary>
    /// The main window: the menus, the measurement tab (test grid, chart, print information), the
    /// standard library tab, the tab of records received from the meter, and the status bar.
    /// </summary>
    public class FrmMain : Form
    {
        /// <summary>
        /// Shows a prompt and returns the answer; every message of the window goes through it.
        /// </summary>
        internal static Func<string, MessageBoxButtons, DialogResult> Ask = (text, buttons) => MessageBox.Show(text, LanguageInit.GetNameFromKey("Prompt_String"), buttons);

        /// <summary>
        /// The list behind the test grid: the standard sample at index 0, then the tests.
        /// </summary>
        internal readonly List<MeasurementParameters> tests = new List<MeasurementParameters> { FileGlobal.selectionOfSample };
        /// <summary>
        /// Row 0 holds the titles and row r holds tests[r - 1], so row 1 is the standard;
        /// SaveToLibrary and CreatePrint depend on this mapping.
        /// </summary>
        internal readonly AxVSFlexGrid grdTest = new AxVSFlexGrid { Dock = DockStyle.Fill };
        /// <summary>
        /// The three value lists and the start index are assigned by RefreshTestGrid; the colours
        /// mark the 20, 60 and 85 series.
        /// </summary>
        internal readonly Control_Lines chart = new Control_Lines { Dock = DockStyle.Fill, BackColor = Color.White, Degree20 = Color.Red, Degree60 = Color.Green, Degree85 = Color.Blue };
        internal readonly Contro_InfoView infoView = new Contro_InfoView { Dock = DockStyle.Right, Width = 320 };
        /// <summary>
        /// Each column's Name is the language key, so RefreshTestGrid can re-title the headers
        /// later by reading column.Name.
        /// </summary>
        internal readonly DataGridView dgvStandard = NewGrid("SerialNumber_Grid", "Name_Grid", "Degree20_Grid", "Degree60_Grid", "Degree85_Grid", "DataAndTime_Grid");
        internal readonly DataGridView dgvReceived = NewGrid("SerialNumber_Grid", "SampleType_Grid", "Name_Grid", "Degree20_Grid", "Degree60_Grid", "Degree85_Grid", "DataAndTime_Grid");
        internal readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        /// <summary>
        /// Kept as a field so CreatePrint can compare it with the selected tab and ShowReceived can
        /// select it.
        /// </summary>
        internal readonly TabPage tabReceived = new TabPage(LanguageInit.GetNameFromKey("Menu_DataTransmission"));
        internal readonly ToolStripStatusLabel lblState = new ToolStripStatusLabel();
        internal readonly ToolStripStatusLabel lblInstrument = new ToolStripStatusLabel();
        /// <summary>
        /// A Windows Forms timer, so AutoTick runs on the UI thread.
        /// </summary>
        internal readonly Timer autoTimer = new Timer();
        /// <summary>
        /// The number of measurement orders still to send in the current automatic run; AutoTick
        /// decrements it and stops the timer at zero.
        /// </summary>
        int autoLeft;
        /// <summary>
        /// Rows from the last ListLibrary, in the same order as the dgvStandard rows;
        /// SelectedLibraryEntry indexes it with the grid row index.
        /// </summary>
        MeasurementParameters[] library = new MeasurementParameters[0];
        /// <summary>
        /// Set by Connect from FindPort, so it is null when no port was found.
        /// </summary>
        string portName = "";

        /// <summary>
        /// Every setting this window writes goes to SysIni\config.ini under the startup path.
        /// </summary>
        static string IniPath
        {
            get { return Path.Combine(FileGlobal.StartupPath, "SysIni", "config.ini"); }
        }

        /// <summary>
        /// tabs is added before the status strip and the menu, and chart and dgvStandard before
        /// their docked neighbours, so that each Fill control takes only the space the Top, Bottom
        /// or Right controls leave.
        /// </summary>
        public FrmMain()
        {
            Text = Caption("SoftwareName_String");
            Size = new Size(1150, 750);
            MenuStrip menu = BuildMenus();

            // The orientation is horizontal, so the distance is the height of the top panel that
            // holds the test grid.
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, SplitterDistance = 300 };
            split.Panel1.Controls.Add(grdTest);
            split.Panel2.Controls.Add(chart);
            split.Panel2.Controls.Add(infoView);
            TabPage tabMeasure = new TabPage(Caption("Measurement_TabPageCaption"));
            tabMeasure.Controls.Add(split);

            FlowLayoutPanel libraryButtons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            libraryButtons.Controls.Add(NewButton("SaveDataToStandLibrary", SaveToLibrary));
            libraryButtons.Controls.Add(NewButton("Rename_String", RenameLibraryEntry));
            libraryButtons.Controls.Add(NewButton("Delete_String", DeleteLibraryEntry));
            libraryButtons.Controls.Add(NewButton("CreatNewStandard_String", UseLibraryEntry));
            TabPage tabLibrary = new TabPage(Caption("StandardLibrary_TabPageCaption"));
            tabLibrary.Controls.Add(dgvStandard);
            tabLibrary.Controls.Add(libraryButtons);
            tabReceived.Controls.Add(dgvReceived);
            tabs.TabPages.AddRange(new[] { tabMeasure, tabLibrary, tabReceived });

            StatusStrip status = new StatusStrip();
            status.Items.Add(lblState);
            status.Items.Add(lblInstrument);
            Controls.Add(tabs);
            Controls.Add(status);
            Controls.Add(menu);
            MainMenuStrip = menu;

            chart.MouseClick += (sender, e) => SwitchSeries(e.Location);
            autoTimer.Tick += AutoTick;
            // These handlers are detached in OnFormClosing. SetConnected is assigned rather than
            // added to, so it replaces any earlier handler.
            MyDelegateEvent.TrasferDataFromInstument += FromInstrument;
            MyDelegateEvent.AddMPToUIGrd += SetStandard;
            MyDelegateEvent.SetConnected = () => OnUiThread(LinkDown);

            // At this point tests holds only the standard, so the grid shows the title row and the
            // standard row.
            ShowPrintInfo();
            RefreshTestGrid();
            // The library is listed only when a path is already set, and ObtainPath.GetSqlPath
            // gets the path before StandardDAL is queried, the same order SetLibraryPath uses.
            if (FileGlobal.filePath != "")
            {
                ObtainPath.GetSqlPath(FileGlobal.filePath);
                ListLibrary();
            }
        }

        #region 菜单与控件
        /// <summary>
        /// Items built with a null handler act only as parents for their sub-items.
        /// </summary>
        MenuStrip BuildMenus()
        {
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = AddItem(menu.Items, "Menu_File", null);
            AddItem(file.DropDownItems, "Menu_CreatNewFile", (sender, e) => NewFile());
            AddItem(file.DropDownItems, "Menu_OpenFile", OpenFile);
            AddItem(file.DropDownItems, "Menu_SaveFile", (sender, e) => SaveFile(false));
            AddItem(file.DropDownItems, "Menu_FileSaveAs", (sender, e) => SaveFile(true));
            ToolStripMenuItem export = AddItem(file.DropDownItems, "Menu_ExportExcel", null);
            AddItem(export.DropDownItems, "ExportTestSampleData", ExportTestGrid);
            AddItem(export.DropDownItems, "ExportSandardSampleData", ExportLibrary);
            AddItem(export.DropDownItems, "SelectDataSourceFileToExport", ExportDataFile);
            AddItem(file.DropDownItems, "Menu_PrintView", (sender, e) => CreatePrint().print());
            AddItem(file.DropDownItems, "Menu_Print", (sender, e) => CreatePrint().PrintSetting());
            AddItem(file.DropDownItems, "Menu_PrintInfoSetting", PrintInfoSetting);
            AddItem(file.DropDownItems, "Menu_Quit", (sender, e) => Close());

            ToolStripMenuItem measure = AddItem(menu.Items, "Menu_Measurement", null);
            // The meter's answer arrives later as pro_TestMCU_PC and is appended to tests in
            // ShowInstrumentData.
            AddItem(measure.DropDownItems, "Menu_ManualMeasurement", (sender, e) => CommSendClass.SendOrderToInstrument(AssemblyProtocolPC.AssemblyMeasurement()));
            AddItem(measure.DropDownItems, "Menu_AutoMeasurement", AutoMeasurement);
            AddItem(measure.DropDownItems, "Menu_ManualInputStandard", ManualStandard);

            ToolStripMenuItem transfer = AddItem(menu.Items, "Menu_DataTransmission", null);
            // This starts a chain. The count answer (pro_ReadNumberMCU_PC) leads to a
            // DoMeasurement order, and the later pro_TranferMCU_PC answer fills the received tab.
            AddItem(transfer.DropDownItems, "Menu_DataTransmissionToPc", (sender, e) => SendOrder(ProtocolType.GetDataNumbers));
            AddItem(transfer.DropDownItems, "Pause_Button", (sender, e) => SendOrder(ProtocolType.GetMeasurementValue));
            AddItem(transfer.DropDownItems, "Delete_String", ClearInstrumentData);

            ToolStripMenuItem calibration = AddItem(menu.Items, "Menu_Calibration", null);
            AddItem(calibration.DropDownItems, "Calibration_String", (sender, e) => SendOrder(ProtocolType.SetCalibrationState));
            AddItem(calibration.DropDownItems, "Menu_ModifyCalibrationValues", ModifyCalibration);
            // The same key is used by the transfer menu, so the calibration caption is appended to
            // tell the two Delete items apart.
            AddItem(calibration.DropDownItems, "Delete_String", (sender, e) => SendOrder(ProtocolType.ClearCalibrationData)).Text += " " + Caption("Calibration_String");

            ToolStripMenuItem setting = AddItem(menu.Items, "Menu_Setting", null);
            AddItem(setting.DropDownItems, "Menu_ToleranceSetting", ToleranceSetting);
            AddItem(setting.DropDownItems, "Menu_SpecifyStandardLibraryPath", LibraryPath);
            return menu;
        }

        /// <summary>
        /// The item is returned so that callers can add sub-items to it or change its text.
        /// </summary>
        static ToolStripMenuItem AddItem(ToolStripItemCollection items, string key, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Caption(key));
            if (click != null)
                item.Click += click;
            items.Add(item);
            return item;
        }

        static Button NewButton(string key, EventHandler click)
        {
            Button button = new Button { Text = Caption(key), AutoSize = true };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Each column's Name is set to the key and its header to the translated title.
        /// </summary>
        static DataGridView NewGrid(params string[] keys)
        {
            DataGridView dgv = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, RowHeadersVisible = false };
            foreach (string key in keys)
                dgv.Columns.Add(key, Title(key));
            return dgv;
        }

        static string Caption(string key)
        {
            return LanguageInit.GetNameFromKey(key);
        }

        /// <summary>
        /// A grid title, with the middle angle of the connected meter in place of 60.
        /// </summary>
        static string Title(string key)
        {
            // Every "60" in the caption is replaced, and InstrumentInfo is read on each call, so
            // the titles follow the connected meter whenever RefreshTestGrid re-applies them.
            return Caption(key).Replace("60", FileGlobal.InstrumentInfo[2]);
        }

        static void Prompt(string key)
        {
            // The dialog result is ignored; the prompt only informs.
            Ask(Caption(key), MessageBoxButtons.OK);
        }

        static void SendOrder(ProtocolType type)
        {
            CommSendClass.SendOrderToInstrument(AssemblyProtocolPC.AssemblyGeneralOrder(type));
        }
        #endregion

        #region 连接仪器
        /// <summary>
        /// Connecting here rather than in the constructor means the window handle exists, which
        /// BeginInvoke in OnUiThread needs once the answers come in.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Connect();
        }

        /// <summary>
        /// The static events are detached so the closed window is no longer called, and BatteryExit
        /// is sent while the port is still open, before it is closed and cleared.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            MyDelegateEvent.TrasferDataFromInstument -= FromInstrument;
            MyDelegateEvent.AddMPToUIGrd -= SetStandard;
            MyDelegateEvent.SetConnected = null;
            if (CommGlobal.instrumentPort != null)
            {
                SendOrder(ProtocolType.BatteryExit);
                CommGlobal.instrumentPort.Close();
                CommGlobal.instrumentPort = null;
            }
        }

        /// <summary>
        /// Opens the meter's port, found where Windows records the USB serial device, and asks the
        /// meter for its name.
        /// </summary>
        internal void Connect()
        {
            // FindPort returns null when the device key or its PortName value is missing.
            portName = FindPort();
            if (portName == null)
            {
                lblState.Text = Caption("PortsError_Prompt");
                return;
            }
            try
            {
                // If the constructor throws, the status shows the failure and
                // CommGlobal.instrumentPort is left as it was.
                CommGlobal.instrumentPort = new CommPortDO(portName, 9600, 0, 0);
            }
            catch (Exception)
            {
                lblState.Text = Caption("PortConnectFail");
                return;
            }
            lblState.Text = Caption("StatusBar_ViewPortInfo") + " " + portName;
            // PcConnectionSuccessfulFlag is set only when the ReturnInstrumentName answer to this
            // order arrives.
            SendOrder(ProtocolType.GetInstrumentName);
        }

        /// <summary>
        /// The port is looked up under HKLM\SYSTEM\CurrentControlSet\Enum\USB\&lt;Vid_Pid&gt;. The
        /// first instance subkey, in GetSubKeyNames order, whose Device Parameters hold a string
        /// PortName wins.
        /// </summary>
        static string FindPort()
        {
            using (RegistryKey usb = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB\" + FileGlobal.Vid_Pid))
            {
                if (usb == null)
                    return null;
                foreach (string instance in usb.GetSubKeyNames())
                {
                    using (RegistryKey parameters = usb.OpenSubKey(instance + @"\Device Parameters"))
                    {
                        // The type pattern skips a PortName value that is not a string, and also a
                        // missing one, which is null.
                        if (parameters != null && parameters.GetValue("PortName") is string port)
                            return port;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reached through SetConnected and through a BatteryHandshake answer.
        /// </summary>
        void LinkDown()
        {
            FileGlobal.PcConnectionSuccessfulFlag = false;
            lblState.Text = Caption("PortConnectFail");
        }

        /// <summary>
        /// BeginInvoke queues the action without waiting, so the port's thread is not blocked; on
        /// the UI thread the action runs at once.
        /// </summary>
        void OnUiThread(Action action)
        {
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        /// <summary>
        /// The meter's answers come on the port's timer thread; they are handled on the window's.
        /// </summary>
        void FromInstrument(ProtocolType type, bool isOk, object obj)
        {
            OnUiThread(() => ShowInstrumentData(type, isOk, obj));
        }

        void ShowInstrumentData(ProtocolType type, bool isOk, object obj)
        {
            // ProtocolType values not listed here are ignored.
            switch (type)
            {
                case ProtocolType.ReturnInstrumentName:
                    FileGlobal.InstrumentTypes = (string)obj;
                    FileGlobal.PcConnectionSuccessfulFlag = true;
                    // Items 1 to 3 of InstrumentInfo are joined by "/" with empty ones skipped;
                    // for example, items "A", "B", "" give "A/B".
                    string angles = string.Join("/", FileGlobal.InstrumentInfo.Skip(1).Take(3).Where(angle => angle != ""));
                    lblState.Text = Caption("PortConnectSuccessful") + "  " + Caption("StatusBar_ViewPortInfo") + " " + portName;
                    lblInstrument.Text = Caption("StatusBar_InstrumentType") + " " + FileGlobal.InstrumentTypes + "  " + FileGlobal.InstrumentInfo[0] + " " + angles + "°";
                    // The grid is rebuilt so that the titles pick up InstrumentInfo[2] through
                    // Title.
                    RefreshTestGrid();
                    break;
                case ProtocolType.BatteryHandshake:
                    LinkDown();
                    break;
                case ProtocolType.pro_TestMCU_PC:
                    // The new result goes after the standard and the earlier tests and gets the
                    // next serial number.
                    tests.Add((MeasurementParameters)obj);
                    RefreshTestGrid();
                    break;
                case ProtocolType.pro_CalibrationMCU_PC:
                    Ask(Caption("Calibration_String") + ": " + Caption(isOk ? "OperateSuccessful_String" : "Fail_String"), MessageBoxButtons.OK);
                    break;
                case ProtocolType.pro_ModifyCalibrationValuesMCU_PC:
                    Prompt(isOk ? "CalibrationWriteInSuccessful_Prompt" : "CalibrationWriteInFail_Prompt");
                    break;
                case ProtocolType.pro_ReadNumberMCU_PC:
                    // A count of zero only gives the prompt. Otherwise the received list is
                    // emptied before DoMeasurement is sent, so ShowReceived later lists nothing
                    // from an earlier transfer.
                    if ((int)obj == 0)
                    {
                        Prompt("NoDataRecordInInstrument__Prompt");
                        break;
                    }
                    FileGlobal.viewDataLST.Clear();
                    SendOrder(ProtocolType.DoMeasurement);
                    break;
                case ProtocolType.pro_TranferMCU_PC:
                    // A failed transfer leaves the received tab unchanged.
                    if (isOk)
                        ShowReceived();
                    break;
            }
        }
        #endregion

        #region 测量
        /// <summary>
        /// Fills the test grid and the chart from the list: row 0 the titles, row 1 the standard
        /// with the tolerances in the gap columns, then a row a test with its gaps and result.
        /// </summary>
        void RefreshTestGrid()
        {
            string[] titles = { "SerialNumber_Grid", "Name_Grid", "Degree20_Grid", "Degree60_Grid", "Degree85_Grid", "DegreeGap20_Grid", "DegreeGap60_Grid", "DegreeGap85_Grid", "Result_Grid", "DataAndTime_Grid" };
            // There are ten columns, and one more row than tests for the titles; for example, a
            // standard and three tests give five rows.
            grdTest.Cols = titles.Length;
            grdTest.Rows = tests.Count + 1;
            for (int c = 0; c < titles.Length; c++)
                grdTest.set_TextMatrix(0, c, Title(titles[c]));
            // The other two grids are re-titled here too, so every header follows the current
            // meter.
            foreach (DataGridViewColumn column in dgvStandard.Columns.Cast<DataGridViewColumn>().Concat(dgvReceived.Columns.Cast<DataGridViewColumn>()))
                column.HeaderText = Title(column.Name);

            MeasurementParameters standard = tests[0];
            ToleranceInfo tolerance = FileGlobal.toleranceInfo;
            // In the standard's row, the serial cell repeats the column-0 title, the result cell
            // repeats the column-8 title, and the gap columns show the tolerances instead of gaps.
            SetGridRow(1, grdTest.get_TextMatrix(0, 0), standard, tolerance.Degree20, tolerance.Degree60, tolerance.Degree85, grdTest.get_TextMatrix(0, 8));
            for (int i = 1; i < tests.Count; i++)
            {
                MeasurementParameters mp = tests[i];
                // The gap is test minus standard, rounded to one decimal; for example, 92.36
                // against 90.1 gives 2.3.
                double? gap20 = Gap(mp.Degree20, standard.Degree20);
                double? gap60 = Gap(mp.Degree60, standard.Degree60);
                double? gap85 = Gap(mp.Degree85, standard.Degree85);
                // A missing gap or tolerance counts as within, so a test without values passes.
                // For example, a gap of -2.3 against a tolerance of 2.0 fails, and a gap of
                // exactly 2.0 passes.
                bool pass = Within(gap20, tolerance.Degree20) && Within(gap60, tolerance.Degree60) && Within(gap85, tolerance.Degree85);
                // Test i goes into row i + 1 with serial number i.
                SetGridRow(i + 1, i.ToString(), mp, gap20, gap60, gap85, Caption(pass ? "Pass_String" : "Fail_String"));
            }

            List<MeasurementParameters> measured = tests.Skip(1).ToList();
            // The chart leaves out the standard and labels the points "1" to "n".
            chart.LST_Name = Enumerable.Range(1, measured.Count).Select(i => i.ToString()).ToList();
            chart.LST_20 = measured.Select(mp => mp.Degree20).ToList();
            chart.LST_60 = measured.Select(mp => mp.Degree60).ToList();
            chart.LST_85 = measured.Select(mp => mp.Degree85).ToList();
            // The view starts so that the last XNumbers points show; for example, 25 tests with
            // XNumbers 20 give IStart 5, and fewer tests than XNumbers give 0.
            chart.IStart = Math.Max(0, measured.Count - chart.XNumbers);
            chart.Invalidate();
        }

        void SetGridRow(int row, string serial, MeasurementParameters mp, double? gap20, double? gap60, double? gap85, string result)
        {
            // The order matches the ten titles, and null texts are written as "".
            string[] texts = { serial, mp.TempName, GlobalHelper.AllowNullToString(mp.Degree20), GlobalHelper.AllowNullToString(mp.Degree60), GlobalHelper.AllowNullToString(mp.Degree85),
                GlobalHelper.AllowNullToString(gap20), GlobalHelper.AllowNullToString(gap60), GlobalHelper.AllowNullToString(gap85), result, mp.DateTime };
            for (int c = 0; c < texts.Length; c++)
                grdTest.set_TextMatrix(row, c, texts[c] ?? "");
        }

        /// <summary>
        /// The gap is null when either value is missing.
        /// </summary>
        static double? Gap(double? test, double? standard)
        {
            if (test == null || standard == null)
                return null;
            return Math.Round(test.Value - standard.Value, 1);
        }

        static bool Within(double? gap, double? tolerance)
        {
            return gap == null || tolerance == null || Math.Abs(gap.Value) <= tolerance.Value;
        }

        /// <summary>
        /// A series is toggled only when the click lands exactly on one of its stored points. The
        /// checks run 20, then 60, then 85, and the first match wins. The chart is repainted even
        /// when nothing matches.
        /// </summary>
        internal void SwitchSeries(Point location)
        {
            if (chart.Points20.Contains(location))
                chart.Flg20 = !chart.Flg20;
            else if (chart.Points60.Contains(location))
                chart.Flg60 = !chart.Flg60;
            else if (chart.Points85.Contains(location))
                chart.Flg85 = !chart.Flg85;
            chart.Invalidate();
        }

        void AutoMeasurement(object sender, EventArgs e)
        {
            // The dialog is prefilled with the last saved interval and count; a null result means
            // it was cancelled.
            string[] texts = InputDialog.Ask(Caption("Menu_AutoMeasurement"), new[] { Caption("TimeTicks_String"), Caption("MeasureTimes_String") }, FileGlobal.autoTestSecond.ToString(), FileGlobal.autoTestTimes.ToString());
            if (texts != null)
                StartAutoMeasurement(texts[0], texts[1]);
        }

        /// <summary>
        /// Measures every given number of seconds, the given number of times; both are kept in the
        /// ini file.
        /// </summary>
        internal void StartAutoMeasurement(string second, string times)
        {
            double seconds;
            int count;
            // Seconds must lie between 0.001 and int.MaxValue / 1000 (integer division, 2147483).
            // The lower bound keeps the interval at 1 ms or more, and the upper bound keeps
            // seconds * 1000 within int. For example, 0.5 gives 500 ms.
            if (!double.TryParse(second, out seconds) || seconds < 0.001 || seconds > int.MaxValue / 1000)
            {
                Prompt("InvalidValueOfTimeTicks_Prompt");
                return;
            }
            if (!int.TryParse(times, out count) || count < 1)
            {
                Prompt("InvalidValueOfTestTimes_Prompt");
                return;
            }
            windowsApi ini = new windowsApi();
            // The globals take the values WriteSysInitFile returns, converted, rather than the
            // parsed numbers.
            FileGlobal.autoTestSecond = Convert.ToDouble(ini.WriteSysInitFile("Times", "AutoTestSecond", second, IniPath));
            FileGlobal.autoTestTimes = Convert.ToInt32(ini.WriteSysInitFile("Times", "AutoTestTimes", times, IniPath));
            // The first order is sent at once and counts toward the total. With three
            // measurements, the immediate tick leaves two, and two timer ticks later the timer
            // stops. With one, the timer is stopped before it ever fires.
            autoLeft = count;
            autoTimer.Interval = (int)(seconds * 1000);
            autoTimer.Start();
            AutoTick(null, EventArgs.Empty);
        }

        /// <summary>
        /// A new run resets autoLeft and the interval, replacing one already running.
        /// </summary>
        void AutoTick(object sender, EventArgs e)
        {
            CommSendClass.SendOrderToInstrument(AssemblyProtocolPC.AssemblyMeasurement());
            if (--autoLeft <= 0)
                autoTimer.Stop();
        }
        #endregion

        #region 标准样板与公差
        /// <summary>
        /// Reads three angle values from the dialog's texts: empty is no value; text that is not a
        /// number gives the prompt and null.
        /// </summary>
        static double?[] ReadValues(string[] texts, int first)
        {
            try
            {
                // texts must hold at least first + 3 items; only a FormatException is caught here.
                return new[] { GlobalHelper.GetValueFromString(texts[first]), GlobalHelper.GetValueFromString(texts[first + 1]), GlobalHelper.GetValueFromString(texts[first + 2]) };
            }
            catch (FormatException)
            {
                Prompt("InputDegreeValueNotNumber_Prompt");
                return null;
            }
        }

        /// <summary>
        /// The key is the angle plus the suffix; for example, section "Standard" with suffix "S"
        /// writes Degree20S, and the tolerance uses an empty suffix, giving Degree20.
        /// </summary>
        static void WriteAngles(string section, string suffix, double? degree20, double? degree60, double? degree85)
        {
            windowsApi ini = new windowsApi();
            ini.WriteSysInitFile(section, "Degree20" + suffix, GlobalHelper.AllowNullToString(degree20), IniPath);
            ini.WriteSysInitFile(section, "Degree60" + suffix, GlobalHelper.AllowNullToString(degree60), IniPath);
            ini.WriteSysInitFile(section, "Degree85" + suffix, GlobalHelper.AllowNullToString(degree85), IniPath);
        }

        /// <summary>
        /// Only the middle caption goes through Title, so it shows the meter's angle.
        /// </summary>
        static string[] AngleCaptions(string first, string second, string third)
        {
            return new[] { Caption(first), Title(second), Caption(third) };
        }

        /// <summary>
        /// Asks the three values of a tolerance or of the calibration; null when cancelled.
        /// </summary>
        static string[] AskAngles(string titleKey, string first, string second, string third, ToleranceInfo values)
        {
            return InputDialog.Ask(Caption(titleKey), AngleCaptions(first, second, third),
                GlobalHelper.AllowNullToString(values.Degree20), GlobalHelper.AllowNullToString(values.Degree60), GlobalHelper.AllowNullToString(values.Degree85));
        }

        /// <summary>
        /// Sets the three values from the texts and keeps them in the ini section; false, after the
        /// prompt, on text that is not a number.
        /// </summary>
        static bool SetAngles(string[] texts, ToleranceInfo target, string section, string suffix)
        {
            double?[] values = ReadValues(texts, 0);
            if (values == null)
                return false;
            // The target object is changed in place, so FileGlobal's own tolerance or calibration
            // object carries the new values before they are written to the ini file.
            target.Degree20 = values[0];
            target.Degree60 = values[1];
            target.Degree85 = values[2];
            WriteAngles(section, suffix, values[0], values[1], values[2]);
            return true;
        }

        /// <summary>
        /// Makes the sample the standard of the test grid and keeps it in the ini file; the
        /// window's handler of MyDelegateEvent.AddMPToUIGrd.
        /// </summary>
        internal void SetStandard(MeasurementParameters mp)
        {
            // Both the global and tests[0] are replaced, keeping the rule that index 0 of tests is
            // the standard.
            FileGlobal.selectionOfSample = mp;
            tests[0] = mp;
            windowsApi ini = new windowsApi();
            // A null name or date is written as an empty value.
            ini.WriteSysInitFile("Standard", "TempName", mp.TempName ?? "", IniPath);
            WriteAngles("Standard", "S", mp.Degree20, mp.Degree60, mp.Degree85);
            ini.WriteSysInitFile("Standard", "DateTime", mp.DateTime ?? "", IniPath);
            RefreshTestGrid();
        }

        /// <summary>
        /// The dialog's first field is the name and the next three are the angles, which is why
        /// InputStandard reads the values from index 1.
        /// </summary>
        void ManualStandard(object sender, EventArgs e)
        {
            MeasurementParameters standard = FileGlobal.selectionOfSample;
            string[] texts = InputDialog.Ask(Caption("Menu_ManualInputStandard"), new[] { Caption("PlsInputStandardName_String") }.Concat(AngleCaptions("Degree20_String", "Degree60_String", "Degree85_String")).ToArray(),
                standard.TempName, GlobalHelper.AllowNullToString(standard.Degree20), GlobalHelper.AllowNullToString(standard.Degree60), GlobalHelper.AllowNullToString(standard.Degree85));
            if (texts != null)
                InputStandard(texts);
        }

        internal void InputStandard(string[] texts)
        {
            double?[] values = ReadValues(texts, 1);
            if (values != null)
                SetStandard(new MeasurementParameters { TempName = texts[0], Degree20 = values[0], Degree60 = values[1], Degree85 = values[2], DateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
        }

        void ToleranceSetting(object sender, EventArgs e)
        {
            string[] texts = AskAngles("Menu_ToleranceSetting", "Degree20_String", "Degree60_String", "Degree85_String", FileGlobal.toleranceInfo);
            if (texts != null)
                SetTolerance(texts);
        }

        /// <summary>
        /// The grid is rebuilt so that every test's pass or fail is judged against the new
        /// tolerances.
        /// </summary>
        internal void SetTolerance(string[] texts)
        {
            if (SetAngles(texts, FileGlobal.toleranceInfo, "Tolerance", ""))
                RefreshTestGrid();
        }
        #endregion

        #region 文件
        /// <summary>
        /// The standard at index 0 is kept and only the tests are removed. Clearing the paths makes
        /// the next Save ask for a file.
        /// </summary>
        void NewFile()
        {
            tests.RemoveRange(1, tests.Count - 1);
            FileGlobal.openFilePath = FileGlobal.saveAsPath = "";
            RefreshTestGrid();
        }

        void OpenFile(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = Caption("GlossFile_Type") })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    OpenTests(dialog.FileName);
            }
        }

        internal void OpenTests(string path)
        {
            List<MeasurementParameters> data = LoadData(path);
            if (data == null)
                return;
            // The file's list replaces tests entirely, so its first item becomes the standard of
            // the grid, while FileGlobal.selectionOfSample is left unchanged.
            tests.Clear();
            tests.AddRange(data);
            // An empty file falls back to the current global standard, so index 0 always exists.
            if (tests.Count == 0)
                tests.Add(FileGlobal.selectionOfSample);
            FileGlobal.openFilePath = path;
            RefreshTestGrid();
        }

        /// <summary>
        /// The measurement list in a data file, or null, after a message, when the file holds none.
        /// </summary>
        static List<MeasurementParameters> LoadData(string path)
        {
            List<MeasurementParameters> data = null;
            try
            {
                // Any exception while reading is treated like a file with no list, and gets the
                // message below.
                data = SerializationClass.DeserializeData(path);
            }
            catch (Exception)
            {
            }
            if (data == null)
                Ask(Caption("Unknow_String") + ": " + path, MessageBoxButtons.OK);
            return data;
        }

        internal void SaveFile(bool saveAs)
        {
            string path = FileGlobal.openFilePath;
            // A path is asked for when saving as, or when nothing is open yet. The chosen path
            // becomes the open path, so a later Save reuses it.
            if (saveAs || path == "")
            {
                using (SaveFileDialog dialog = new SaveFileDialog { Filter = Caption("GlossFile_Type") })
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                    path = FileGlobal.saveAsPath = FileGlobal.openFilePath = dialog.FileName;
                }
            }
            // The whole list is written, standard included, which matches OpenTests reading index
            // 0 back as the standard.
            SerializationClass.SerializationData(tests, path);
            Prompt("SaveSeccessful_String");
        }

        /// <summary>
        /// Returns null when the dialog is cancelled.
        /// </summary>
        static string AskExcelPath()
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Excel (*.xls)|*.xls" })
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
        }

        void ExportTestGrid(object sender, EventArgs e)
        {
            string path = AskExcelPath();
            if (path == null)
                return;
            // The grid is exported as it is shown, title row included.
            new ExportExcel().CreateTestGrd(grdTest, path);
            Prompt("ExportExcelSuccessful");
        }

        void ExportLibrary(object sender, EventArgs e)
        {
            // Without a library path, the prompt is shown and no dialog opens.
            string path = LibraryReady() ? AskExcelPath() : null;
            if (path == null)
                return;
            new ExportExcel().CreateStandardGrd(dgvStandard, path);
            Prompt("ExportExcelSuccessful");
        }

        void ExportDataFile(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Title = Caption("SelectDataSourceFileToExport"), Filter = Caption("GlossFile_Type") })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                List<MeasurementParameters> data = LoadData(dialog.FileName);
                // The Excel dialog opens only when the data file could be read.
                string path = data == null ? null : AskExcelPath();
                if (path == null)
                    return;
                new ExportExcel().CreateRecData(data, path);
                Prompt("ExportExcelSuccessful");
            }
        }
        #endregion

        #region 打印
        /// <summary>
        /// A print of the received records when their tab is shown (type 1), else of the test
        /// grid's rows from the standard on (type 0).
        /// </summary>
        internal PrintClass CreatePrint()
        {
            List<string[]> rows = new List<string[]>();
            if (tabs.SelectedTab == tabReceived)
            {
                for (int i = 0; i < FileGlobal.viewDataLST.Count; i++)
                    rows.Add(ReceivedRow(i));
                return new PrintClass(rows, Caption("PrintTitleName_String"), 16, 0, false, 1);
            }
            // Starting at row 1 leaves out the title row, so the standard's row is printed first.
            for (int r = 1; r < grdTest.Rows; r++)
                rows.Add(Enumerable.Range(0, grdTest.Cols).Select(c => grdTest.get_TextMatrix(r, c)).ToArray());
            return new PrintClass(rows, Caption("PrintTitleName_String"), 16, 0, false, 0);
        }

        void PrintInfoSetting(object sender, EventArgs e)
        {
            PrintInfo info = FileGlobal.printInfo;
            string[] captions = { "FileNo_String", "UnitName_String", "Department_String", "Operator_String", "ProductNo_String", "ProductName_String" };
            // The six fields are in the order SetPrintInfo reads them, texts[0] to texts[5].
            string[] texts = InputDialog.Ask(Caption("Menu_PrintInfoSetting"), captions.Select(Caption).ToArray(),
                info.FileNO_String, info.UnitName_String, info.Department_String, info.OperatorR_String, info.ProductNO_String, info.ProductName_String);
            if (texts != null)
                SetPrintInfo(texts);
        }

        internal void SetPrintInfo(string[] texts)
        {
            PrintInfo info = FileGlobal.printInfo;
            windowsApi ini = new windowsApi();
            // Each field takes the value WriteSysInitFile returns, and the text order must match
            // the captions in PrintInfoSetting.
            info.FileNO_String = ini.WriteSysInitFile("Print", "FileNO", texts[0], IniPath);
            info.UnitName_String = ini.WriteSysInitFile("Print", "UnitName", texts[1], IniPath);
            info.Department_String = ini.WriteSysInitFile("Print", "Department", texts[2], IniPath);
            info.OperatorR_String = ini.WriteSysInitFile("Print", "OperatorR", texts[3], IniPath);
            info.ProductNO_String = ini.WriteSysInitFile("Print", "ProductNO", texts[4], IniPath);
            info.ProductName_String = ini.WriteSysInitFile("Print", "ProductName", texts[5], IniPath);
            ShowPrintInfo();
        }

        void ShowPrintInfo()
        {
            PrintInfo info = FileGlobal.printInfo;
            infoView.FileNO = info.FileNO_String;
            infoView.CompanyTile = info.UnitName_String;
            infoView.Depart = info.Department_String;
            infoView.Optor = info.OperatorR_String;
            infoView.ProductNo = info.ProductNO_String;
            infoView.ProductsName = info.ProductName_String;
        }
        #endregion

        #region 标准库
        /// <summary>
        /// Only checks that a path is set, not that the file exists.
        /// </summary>
        bool LibraryReady()
        {
            if (FileGlobal.filePath != "")
                return true;
            Prompt("SetStandardLibPathFrist_String");
            return false;
        }

        void LibraryPath(object sender, EventArgs e)
        {
            // OverwritePrompt is off, so an existing .mdb can be chosen without a warning, while a
            // new name is also accepted and the file is created later.
            using (SaveFileDialog dialog = new SaveFileDialog { OverwritePrompt = false, Filter = "Access (*.mdb)|*.mdb", FileName = FileGlobal.filePath })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    SetLibraryPath(dialog.FileName);
            }
        }

        /// <summary>
        /// Uses the file as the standard library, creating it when it is new, and lists it.
        /// </summary>
        internal void SetLibraryPath(string path)
        {
            // The global keeps the value the write returns.
            FileGlobal.filePath = new windowsApi().WriteSysInitFile("SQL", "FilePath", path, IniPath);
            ObtainPath.GetSqlPath(path);
            // CreatDB runs only for a missing file and is given FileGlobal.sqlPath, which is read
            // after GetSqlPath has been given the path.
            if (!File.Exists(path))
                SqlHelper.CreatDB(FileGlobal.sqlPath);
            ListLibrary();
        }

        internal void ListLibrary()
        {
            // On failure the array is emptied, so the grid and SelectedLibraryEntry stay in step
            // with no rows.
            try
            {
                library = StandardDAL.GetALL();
            }
            catch (Exception)
            {
                library = new MeasurementParameters[0];
                Prompt("StandardLibFileNotOpen_String");
            }
            dgvStandard.Rows.Clear();
            for (int i = 0; i < library.Length; i++)
            {
                MeasurementParameters mp = library[i];
                // The serial numbers count from 1 by position, independent of any database value.
                dgvStandard.Rows.Add((i + 1).ToString(), mp.TempName, GlobalHelper.AllowNullToString(mp.Degree20), GlobalHelper.AllowNullToString(mp.Degree60), GlobalHelper.AllowNullToString(mp.Degree85), mp.DateTime);
            }
        }

        MeasurementParameters SelectedLibraryEntry()
        {
            // Relies on the grid rows matching the library array index for index; users cannot add
            // or delete rows.
            return dgvStandard.CurrentRow == null ? null : library[dgvStandard.CurrentRow.Index];
        }

        internal void SaveToLibrary(object sender, EventArgs e)
        {
            // Rows 0 (titles) and 1 (the standard) are refused; grid row r is tests[r - 1], so row
            // 3 saves the second test.
            if (!LibraryReady() || grdTest.Row < 2)
                return;
            MeasurementParameters mp = tests[grdTest.Row - 1];
            string[] texts = InputDialog.Ask(Caption("SaveDataToStandLibrary"), new[] { Caption("PlsInputStandardName_String") }, mp.TempName);
            if (texts != null)
                AddToLibrary(mp, texts[0]);
        }

        internal void AddToLibrary(MeasurementParameters mp, string name)
        {
            // A false answer from StandardDAL.JudgeTempName is treated as a duplicate name.
            if (!StandardDAL.JudgeTempName(name))
            {
                Prompt("DuplicationNamePrompt_StandardLib");
                return;
            }
            // A copy with the new name is stored, so the test in the grid keeps its own name.
            StandardDAL.AddMeasurementParm(new MeasurementParameters { TempName = name, Degree20 = mp.Degree20, Degree60 = mp.Degree60, Degree85 = mp.Degree85, DateTime = mp.DateTime });
            ListLibrary();
        }

        void RenameLibraryEntry(object sender, EventArgs e)
        {
            MeasurementParameters mp = LibraryReady() ? SelectedLibraryEntry() : null;
            // The dialog opens only when the library is ready and a row is selected.
            string[] texts = mp == null ? null : InputDialog.Ask(Caption("Rename_String"), new[] { Caption("PlsInputNewName_String") }, mp.TempName);
            if (texts != null)
                RenameLibrary(mp.TempName, texts[0]);
        }

        internal void RenameLibrary(string oldName, string newName)
        {
            if (!StandardDAL.JudgeTempName(newName))
            {
                Prompt("RecRenameRepeat_Prompt");
                return;
            }
            // The entry is renamed by the id looked up from its old name.
            StandardDAL.RefreshMeasurementParm(newName, StandardDAL.GetIDByName(oldName).Value);
            ListLibrary();
        }

        internal void DeleteLibraryEntry(object sender, EventArgs e)
        {
            MeasurementParameters mp = LibraryReady() ? SelectedLibraryEntry() : null;
            if (mp != null && Ask(Caption("MakeSureDelete_String"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The entry is deleted by its name.
                StandardDAL.DeleteMeasurementParm(mp.TempName);
                ListLibrary();
            }
        }

        internal void UseLibraryEntry(object sender, EventArgs e)
        {
            MeasurementParameters mp = LibraryReady() ? SelectedLibraryEntry() : null;
            if (mp != null)
                MyDelegateEvent.TrasferToUiGrd(mp);
        }
        #endregion

        #region 仪器记录与校准
        /// <summary>
        /// Records with IType 1 are labelled as standard samples and all others as test samples;
        /// numbering starts at 1.
        /// </summary>
        string[] ReceivedRow(int i)
        {
            MeasurementParameters mp = FileGlobal.viewDataLST[i];
            return new[] { (i + 1).ToString(), Caption(mp.IType == 1 ? "StandarSample_Grid" : "TestSample_Grid"), mp.TempName,
                GlobalHelper.AllowNullToString(mp.Degree20), GlobalHelper.AllowNullToString(mp.Degree60), GlobalHelper.AllowNullToString(mp.Degree85), mp.DateTime };
        }

        void ShowReceived()
        {
            // The grid is rebuilt from FileGlobal.viewDataLST, and selecting the tab also makes
            // CreatePrint print these records.
            dgvReceived.Rows.Clear();
            for (int i = 0; i < FileGlobal.viewDataLST.Count; i++)
                dgvReceived.Rows.Add(ReceivedRow(i));
            tabs.SelectedTab = tabReceived;
        }

        void ClearInstrumentData(object sender, EventArgs e)
        {
            // Only the clear order is sent; the local received list and grid are left as they are.
            if (Ask(Caption("MakeSureDelete_String"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                SendOrder(ProtocolType.ClearMeasurementData);
        }

        internal void ModifyCalibration(object sender, EventArgs e)
        {
            // Values can be edited only while FileGlobal.CalibrationResultVlaue is 1; otherwise
            // the prompt asks for a calibration first.
            if (FileGlobal.CalibrationResultVlaue != 1)
            {
                Prompt("PlsClickCalibrationToOpreate");
                return;
            }
            string[] texts = AskAngles("Menu_ModifyCalibrationValues", "CalibrationValue20_String", "CalibrationValue60_String", "CalibrationValue85_String", FileGlobal.CalibrationValues);
            if (texts != null)
                WriteCalibration(texts);
        }

        internal void WriteCalibration(string[] texts)
        {
            ToleranceInfo values = FileGlobal.CalibrationValues;
            // The values are stored in FileGlobal and under the Calibration section with suffix
            // "C" before the order is sent; text that is not a number sends nothing.
            if (SetAngles(texts, values, "Calibration", "C"))
                CommSendClass.SendOrderToInstrument(AssemblyProtocolPC.AssemblyModifyCalibrationValues(values.Degree20, values.Degree60, values.Degree85));
        }
        #endregion
    }
}
