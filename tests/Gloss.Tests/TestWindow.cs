/*
 * Supplies the shared test harness: a pseudo-terminal that stands in for the meter's serial port,
 * and helpers that open a fresh main window, pump its messages, build and inject frames, and read
 * the grid and settings. Tests share static state, including the global settings, the current
 * port, Prompts and the decoder's event, so parallel test runs are turned off for the whole
 * assembly. Run wraps Open and Close around each window test. Pty.Read and Pump keep messages
 * flowing while a test waits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Communication;
using Gloss_Global;
using WinFrm_Gloss;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gloss.Tests
{
    /// <summary>
    /// A pseudo-terminal: the program opens the slave as the meter's port, the test plays the
    /// meter at the master.
    /// </summary>
    sealed class Pty : IDisposable
    {
        [DllImport("libc")] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int fcntl(int fd, int cmd, int arg);
        [DllImport("libc")] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern int close(int fd);

        /// <summary>
        /// The master side's descriptor, made non-blocking in the constructor, so read returns at
        /// once when the program has sent nothing.
        /// </summary>
        readonly int master;
        /// <summary>
        /// The path of the slave device, which the program opens as its port.
        /// </summary>
        public readonly string Slave;

        public Pty()
        {
            master = posix_openpt(2 | 0x100);
            // The slave cannot be opened until its access is granted and it is unlocked.
            grantpt(master);
            unlockpt(master);
            fcntl(master, 4, 0x800); // F_SETFL, O_NONBLOCK
            Slave = Marshal.PtrToStringAnsi(ptsname(master));
        }

        public void Write(byte[] data)
        {
            write(master, data, (IntPtr)data.Length);
        }

        /// <summary>Reads what the program sent, pumping the window's messages meanwhile.</summary>
        public byte[] Read(int count)
        {
            List<byte> got = new List<byte>();
            byte[] buffer = new byte[256];
            DateTime end = DateTime.Now.AddSeconds(5);
            // The loop stops once count bytes have arrived or five seconds have passed. On timeout
            // it returns fewer bytes, which makes the caller's equality check fail instead of
            // hanging. One read can also return more than count bytes, and all of them are kept.
            while (got.Count < count && DateTime.Now < end)
            {
                int n = (int)read(master, buffer, (IntPtr)buffer.Length);
                if (n > 0)
                    got.AddRange(buffer.Take(n));
                else
                    TestWindow.Pump(10);
            }
            return got.ToArray();
        }

        public void Dispose()
        {
            close(master);
        }
    }

    static class TestWindow
    {
        /// <summary>
        /// The text of each prompt the window asked, in order; it is cleared by every Open.
        /// </summary>
        public static readonly List<string> Prompts = new List<string>();

        /// <summary>
        /// Fresh settings in a new start folder, prompts recorded and answered Yes, and the main
        /// window shown.
        /// </summary>
        static FrmMain Open()
        {
            // Each window gets its own empty start folder, so a settings file or save from an
            // earlier test cannot leak in.
            FileGlobal.StartupPath = Path.Combine(Path.GetTempPath(), "gloss-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(FileGlobal.StartupPath);
            FileGlobal.selectionOfSample = new MeasurementParameters();
            FileGlobal.InstrumentInfo = new[] { "", "20", "60", "85", "" };
            FileGlobal.CalibrationResultVlaue = 0;
            FileGlobal.viewDataLST.Clear();
            FileGlobal.openFilePath = FileGlobal.saveAsPath = "";
            new ReadWriteSysPra();
            Prompts.Clear();
            // Prompts are answered Yes at once, so no modal dialog blocks the test thread.
            FrmMain.Ask = (text, buttons) =>
            {
                Prompts.Add(text);
                return DialogResult.Yes;
            };
            FrmMain form = new FrmMain();
            form.Show();
            // The pause lets the window finish its load handlers before the test acts.
            Pump(50);
            return form;
        }

        /// <summary>Runs a test on a window opened and closed on the test's own thread.</summary>
        public static void Run(Action<FrmMain> test)
        {
            FrmMain form = Open();
            try
            {
                test(form);
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// Closes the port and stops its timer, so none of its ticks runs while the next port is
        /// open (CommPortDO.Opened is shared).
        /// </summary>
        public static void ClosePort(CommPortDO port)
        {
            port.Close();
            // The timer is turned off again after each of three short waits, about 60 ms in all.
            for (int i = 0; i < 3; i++)
            {
                Thread.Sleep(20);
                port.TimeCom.Enabled = false;
            }
        }

        /// <summary>
        /// Messages are pumped at least once even for zero, then until the time runs out.
        /// </summary>
        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            } while (DateTime.Now < end);
        }

        public static string Ini
        {
            // Reads the settings file of the current start folder, so it follows any change to
            // StartupPath.
            get { return File.ReadAllText(Path.Combine(FileGlobal.StartupPath, "SysIni", "config.ini")); }
        }

        public static byte[] Frame(byte code, params byte[] payload)
        {
            byte[] frame = new byte[payload.Length + 5];
            frame[0] = 0x5A;
            frame[1] = 0xA5;
            // The length byte counts the whole frame, header and checksum included. For example,
            // Frame(0xA3, 0x00) is six bytes with 6 here, so a payload can be at most 250 bytes.
            frame[2] = (byte)frame.Length;
            frame[3] = code;
            payload.CopyTo(frame, 4);
            // The checksum covers every byte before it.
            frame[frame.Length - 1] = CommHelper.GetCheck(frame, 0, frame.Length - 1);
            return frame;
        }

        /// <summary>Hands the frames to the program as one read from the port.</summary>
        public static void Receive(params byte[][] frames)
        {
            byte[] data = frames.SelectMany(frame => frame).ToArray();
            // Each call starts with a new one-byte rest, so no bytes held from an earlier call
            // join this read.
            byte[] rest = new byte[1];
            DataDisp.CenterSwitch(data, data.Length, ref rest);
        }

        public static string Text(string key)
        {
            return Language.LanguageInit.GetNameFromKey(key);
        }

        public static string[] GridRow(FrmMain form, int row)
        {
            // Returns every column of the row as text, header row 0 included when asked.
            return Enumerable.Range(0, form.grdTest.Cols).Select(c => form.grdTest.get_TextMatrix(row, c)).ToArray();
        }
    }
}
