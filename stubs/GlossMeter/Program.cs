// Stand-in for the gloss meter, a device that isn't here: a console program on a pseudo-terminal.
// It records the terminal's path as the port of the USB device FileGlobal.Vid_Pid in the registry
// (where Windows keeps it; Mono keeps its registry in files) and answers the PC's frames
// (5A A5 LEN CODE payload CHK) as the meter does. Usage: GlossMeter.exe [model] [20/60/85 ...],
// with "-" for an angle without a value. It ends with its standard input, or on Ctrl+C.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Communication;
using Gloss_Global;
using Microsoft.Win32;

namespace GlossMeter
{
    class Record
    {
        public byte Type;
        public string Name;
        public double?[] Values;
        public DateTime Date;
    }

    static class Program
    {
        [DllImport("libc")] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int open(string path, int flags);
        [DllImport("libc")] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern IntPtr write(int fd, byte[] buffer, IntPtr count);

        const string DeviceKey = @"SYSTEM\CurrentControlSet\Enum\USB\" + FileGlobal.Vid_Pid + @"\0001\Device Parameters";
        static readonly object sending = new object();
        static int master;
        static string model = "WG68";
        static List<double?[]> readings = new List<double?[]>();
        static int next;
        static readonly List<Record> records = new List<Record>();
        static bool calibrationState;
        static double?[] calibration;
        static volatile bool transferring;

        static void Main(string[] args)
        {
            if (args.Length > 0)
                model = args[0];
            readings = args.Skip(1).Select(ParseReading).ToList();
            if (readings.Count == 0)
                readings = new[] { "50.2/81.4/92.0", "51.0/82.3/93.1", "49.6/80.9/91.5" }.Select(ParseReading).ToList();
            DateTime now = DateTime.Now;
            // Unlike a meter, whose memory holds what was measured on it, these records are made
            // up at start: one standard from the first reading, then one test record for each
            // reading, all stamped with the start time.
            records.Add(new Record { Type = 1, Name = "S001", Values = readings[0], Date = now });
            for (int i = 0; i < readings.Count; i++)
                records.Add(new Record { Type = 2, Name = "T" + (i + 1).ToString("000"), Values = readings[i], Date = now });

            // A pseudo-terminal takes the place of the meter's USB serial port, and its slave path
            // is written to the registry as PortName, where Windows would record the plugged-in
            // device's port.
            master = posix_openpt(2 | 0x100); // O_RDWR | O_NOCTTY
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new InvalidOperationException("No pseudo-terminal.");
            string slave = Marshal.PtrToStringAnsi(ptsname(master));
            int keepOpen = open(slave, 2 | 0x100); // the terminal stays up while the PC's side closes and opens it
            Process.Start("stty", "-F " + slave + " raw -echo").WaitForExit();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(DeviceKey))
                key.SetValue("PortName", slave);
            Console.CancelKeyPress += (sender, e) => RemovePort();
            Console.WriteLine(slave);
            new Thread(() =>
            {
                Console.In.ReadToEnd(); // ends with standard input
                RemovePort();
                Environment.Exit(0);
            }) { IsBackground = true }.Start();

            byte[] buffer = new byte[256];
            List<byte> pending = new List<byte>();
            while (true)
            {
                int n = (int)read(master, buffer, (IntPtr)buffer.Length);
                if (n <= 0)
                {
                    Thread.Sleep(20);
                    continue;
                }
                pending.AddRange(buffer.Take(n));
                while (pending.Count >= 5)
                {
                    if (pending[0] != 0x5A || pending[1] != 0xA5)
                    {
                        pending.RemoveAt(0);
                        continue;
                    }
                    int length = pending[2];
                    if (length < 5)
                    {
                        pending.RemoveAt(0);
                        continue;
                    }
                    if (pending.Count < length)
                        break;
                    byte[] frame = pending.Take(length).ToArray();
                    pending.RemoveRange(0, length);
                    if (frame[length - 1] == CommHelper.GetCheck(frame, 0, length - 1))
                        Answer(frame);
                }
            }
        }

        static void RemovePort()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(DeviceKey, true))
                key?.DeleteValue("PortName", false);
        }

        static double?[] ParseReading(string text)
        {
            return text.Split('/').Select(value => value == "-" ? (double?)null : double.Parse(value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        }

        static IEnumerable<byte> Value(double? value)
        {
            if (value == null)
                return new byte[] { 0xFF, 0xFF };
            int tenths = (int)Math.Round(value.Value * 10);
            return new[] { (byte)(tenths / 256), (byte)(tenths % 256) };
        }

        static void Send(byte code, IEnumerable<byte> payload)
        {
            List<byte> frame = new List<byte> { 0x5A, 0xA5, 0, code };
            frame.AddRange(payload);
            frame[2] = (byte)(frame.Count + 1);
            frame.Add(CommHelper.GetCheck(frame.ToArray(), 0, frame.Count));
            lock (sending)
                write(master, frame.ToArray(), (IntPtr)frame.Count);
        }

        static void Answer(byte[] frame)
        {
            switch (frame[3])
            {
                case 0xC0:
                    Send(0xA0, new byte[0]);
                    break;
                case 0xC1:
                    Send(0xA1, Encoding.GetEncoding("GBK").GetBytes(model));
                    break;
                case 0xC2:
                    calibrationState = true;
                    Send(0xA2, new byte[] { 1 });
                    break;
                case 0xC3:
                    if (calibrationState)
                        calibration = new[] { 4, 6, 8 }.Select(i => frame[i] == 0xFF && frame[i + 1] == 0xFF ? (double?)null : (frame[i] * 256 + frame[i + 1]) / 10.0).ToArray();
                    Send(0xA3, new byte[] { (byte)(calibrationState ? 1 : 0) });
                    calibrationState = false;
                    break;
                case 0xC4:
                    // Unlike a meter, which measures, this answers C4 with the given readings in
                    // turn, wrapping round through next modulo their count: with three readings
                    // the fourth C4 repeats the first. Each answer is also stored as a new test
                    // record.
                    double?[] reading = readings[next++ % readings.Count];
                    records.Add(new Record { Type = 2, Name = "T" + (records.Count(r => r.Type == 2) + 1).ToString("000"), Values = reading, Date = DateTime.Now });
                    Send(0xA4, reading.SelectMany(Value));
                    break;
                case 0xC5:
                    transferring = true;
                    new Thread(Transfer) { IsBackground = true }.Start(records.ToList());
                    break;
                case 0xCA:
                    transferring = false;
                    break;
                case 0xC6:
                    calibration = null;
                    break;
                case 0xC7:
                    records.Clear();
                    break;
                case 0xC8:
                    int standards = records.Count(r => r.Type == 1), testRecords = records.Count - standards;
                    Send(0xA7, new[] { (byte)(standards / 256), (byte)(standards % 256), (byte)(testRecords / 256), (byte)(testRecords % 256) });
                    break;
            }
        }

        /// <summary>
        /// Sends every stored record as an A6 frame, a little apart so that CA can stop it.
        /// </summary>
        static void Transfer(object list)
        {
            List<Record> all = (List<Record>)list;
            for (int i = 0; i < all.Count && transferring; i++)
            {
                Record r = all[i];
                List<byte> payload = new List<byte> { r.Type };
                payload.AddRange(Encoding.ASCII.GetBytes(r.Name.PadRight(4).Substring(0, 4)));
                payload.AddRange(r.Values.SelectMany(Value));
                payload.AddRange(new[] { (byte)(r.Date.Year / 256), (byte)(r.Date.Year % 256), (byte)r.Date.Month, (byte)r.Date.Day, (byte)r.Date.Hour, (byte)r.Date.Minute, (byte)r.Date.Second });
                payload.Add((byte)(i == all.Count - 1 ? 1 : 0));
                Send(0xA6, payload);
                Thread.Sleep(50);
            }
            transferring = false;
        }
    }
}
