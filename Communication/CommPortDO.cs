/*
 * Drives a Windows serial port through kernel32 calls. The constructor stores the line settings,
 * opens the port and starts a timer that polls it. Open creates the handle and applies the read
 * timeout and DCB settings, and Read, Write and the purge methods all work through the shared
 * hComm handle, which holds INVALID_HANDLE_VALUE whenever the port is closed. Each timer tick
 * reads up to 1000 bytes and passes them to DataDisp.CenterSwitch together with comCenterBuff,
 * which carries unparsed bytes from one tick to the next. Opened is static, so all instances share
 * it.
 */
using System;
using System.Runtime.InteropServices;

namespace Communication
{
    public class CommPortDO
    {
        private const string DLLPATH = "kernel32";// 动态链接库系统组件文件名(微软的系统文件)

        private const uint GENERIC_READ = 0x80000000;// 读取串口方式的标识值
        private const uint GENERIC_WRITE = 0x40000000;// 写入串口方式的标识值

        private const int OPEN_EXISTING = 3;// 串口打开方式。CreateFile 方法的一个参数 铭确地显示打开现存的串口
        private const int INVALID_HANDLE_VALUE = -1;// 串口初始化句柄 CreateFile 方法返回值与这个值相同则为打开失败

        private const int PURGE_RXABORT = 0x2; // 终止所有的读取操作，并立即返回，即使读取尚未完成    
        private const int PURGE_RXCLEAR = 0x8;// 清除输入缓冲区（如果可行）    
        private const int PURGE_TXABORT = 0x1;// 终止所有的写入操作，并立即返回，即使写入操作尚未完成    
        private const int PURGE_TXCLEAR = 0x4; // 清除输出缓冲区（如果可行）
        /// <summary>
        /// Port name passed to CreateFile; the constructor overwrites this default.
        /// </summary>
        public string Port = "COM1";
        public int BaudRate = 9600;// 波特率设置
        public byte ByteSize = 8; // 字节大小
        /// <summary>
        /// Copied into DCB.Parity; 0 is the Win32 no-parity value, and any nonzero value also turns
        /// on parity checking in Open.
        /// </summary>
        public byte Parity = 0;   // 奇偶校验
        /// <summary>
        /// Copied into DCB.StopBits, where the Win32 value 0 means one stop bit.
        /// </summary>
        public byte StopBits = 0; // 停止位
        /// <summary>
        /// Becomes ReadTotalTimeoutConstant in milliseconds with a multiplier of 0, so a Read of
        /// any size gives up after about this long.
        /// </summary>
        public int ReadTimeout = 10; // 读取超时
        /// <summary>
        /// Handle returned by CreateFile. INVALID_HANDLE_VALUE marks a closed port, and Read, Write
        /// and both purge methods check it before they use it.
        /// </summary>
        private int hComm = INVALID_HANDLE_VALUE;// 串口设备句柄
        /// <summary>
        /// Laid out field by field like the Win32 COMMTIMEOUTS structure, so it can be passed by
        /// ref to GetCommTimeouts and SetCommTimeouts.
        /// </summary>
        private struct COMMTIMEOUTS // 串口超时结构
        {
            public int ReadIntervalTimeout;// 读取超时
            public int ReadTotalTimeoutMultiplier;// 读取合计超时系数
            public int ReadTotalTimeoutConstant;//读取合计超时常数
            public int WriteTotalTimeoutMultiplier; // 写入合计超时系数
            public int WriteTotalTimeoutConstant;// 写入合计超时常数
        }
        /// <summary>
        /// Mirrors the Win32 DCB layout: flags packs the bit fields that SetDcbFlag writes, and
        /// DCBlength must hold the marshalled size of the struct.
        /// </summary>
        public struct DCB
        {
            public int DCBlength;                           //一定是结构体的大小
            public int BaudRate;                            //波特率
            public uint flags;                              //标志位
            public ushort wReserved;
            public ushort XonLim;
            public ushort XoffLim;
            public byte ByteSize;
            public byte Parity;
            public byte StopBits;
            public byte XonChar;
            public byte XoffChar;
            public byte ErrorChar;
            public byte EofChar;
            public byte EvtChar;
            public ushort wReserved1;
        }
        /// <summary>
        /// Passed zeroed to ReadFile and WriteFile. CreateFile gets no overlapped flag, so both
        /// calls block until they finish or time out.
        /// </summary>
        private struct OVERLAPPED // 结构 Overlapped 包含输入和输出 (I/O) 的信息
        {
            public int Internal;
            public int InternalHigh;
            public int Offset;
            public int OffsetHigh;
            public int hEvent;
        }
        // 调用WINDOWS系统函数 CreateFile 来初始化串口设备
        [DllImport(DLLPATH)]
        private static extern int CreateFile
            (
                string lpFileName,                         // 端口名0    
                uint dwDesiredAccess,                      // 访问模式0    
                int dwShareMode,                           // 共享模式0    
                int lpSecurityAttributes,                  // Security 安全信息0    
                int dwCreationDisposition,                 // 创建型态0    
                int dwFlagsAndAttributes,                  // 文件属性0    
                int hTemplateFile                          // 模板文件句柄0
            );
        // 调用WINDOWS系统函数 GetCommState 读取串口Dcb 属性
        [DllImport(DLLPATH)]
        private static extern bool GetCommState(int hFile, ref DCB lpDCB);
        // 调用WINDOWS系统函数 SetCommState 设置串口Dcb 属性
        [DllImport(DLLPATH)]
        private static extern bool SetCommState(int hFile, ref DCB lpDCB);
        // 调用WINDOWS系统函数 GetCommTimeouts 读取串口超时属性
        [DllImport(DLLPATH)]
        private static extern bool GetCommTimeouts(int hFile, ref COMMTIMEOUTS lpCommTimeouts);
        // 调用WINDOWS系统函数 SetCommTimeouts 设置串口超时属性
        [DllImport(DLLPATH)]
        private static extern bool SetCommTimeouts(int hFile, ref COMMTIMEOUTS lpCommTimeouts);
        // 调用WINDOWS系统函数 ReadFile 从串口读取给定数量的字节
        [DllImport(DLLPATH)]
        private static extern bool ReadFile(int hFile, byte[] lpBuffer, int nNumberOfBytesToRead, ref int lpNumberOfBytesRead, ref OVERLAPPED lpOverlapped);
        // 调用WINDOWS系统函数 WriteFile 向串口写入数据
        [DllImport(DLLPATH)]
        private static extern bool WriteFile(int hFile, byte[] lpBuffer, int nNumberOfBytesToWrite, ref int lpNumberOfBytesWritten, ref OVERLAPPED lpOverlapped);
        //刷新串口数据
        [DllImport(DLLPATH, SetLastError = true)]
        private static extern bool FlushFileBuffers(int hFile);
        //清空缓冲区
        [DllImport(DLLPATH, SetLastError = true)]
        private static extern bool PurgeComm(int hFile, uint dwFlags);
        // 调用WINDOWS系统函数 CloseHandle 关闭当前串口操作的初始化值
        [DllImport(DLLPATH)]
        private static extern bool CloseHandle(int hObject);
        // 调用WINDOWS系统函数 GetLastError 获取最后呼叫的失败信息
        [DllImport(DLLPATH)]
        private static extern uint GetLastError();
        /// <summary>
        /// Static, so it is shared by every CommPortDO and is also cleared by CommSendClass;
        /// ReadTime polls the port only while it is true.
        /// </summary>
        public static bool Opened = false;
        public System.Timers.Timer TimeCom;
        /// <summary>
        /// Leftover bytes between CenterSwitch calls. It starts as a single zero byte, which is
        /// prepended to the first read and skipped by the header scan.
        /// </summary>
        byte[] comCenterBuff = new byte[1];
        #region  端口初始化
        /// <summary>
        /// The port is opened before the timer is created, so if Open throws, the exception leaves
        /// the constructor and polling never starts. ByteSize and ReadTimeout keep their field
        /// defaults.
        /// </summary>
        public CommPortDO(string portname,int baud,byte parity,byte stopbit)
        {
            Port = portname;
            BaudRate = baud;
            Parity = parity;
            StopBits = stopbit;
            Open();
            TimeCom = new System.Timers.Timer();
            TimeCom.Elapsed += new System.Timers.ElapsedEventHandler(ReadTime);
            // The timer fires once per start, and the handler starts it again when it is done, so
            // with a 1 ms interval the polls do not overlap.
            TimeCom.AutoReset = false;
            TimeCom.Interval = 1;
            // With no SynchronizingObject set, System.Timers.Timer raises Elapsed on a thread-pool
            // thread, so parsing and the UI events run off the caller's thread.
            TimeCom.Enabled = true;
        }
        #endregion
        #region  对结构体参数的赋值
        /// <summary>
        /// Sets one field of the dcb's flags, which Open then hands to SetCommState. Mask widths
        /// are 2 bits at offsets 4 and 12, 17 bits at offset 15, and 1 bit elsewhere. Example:
        /// whichFlag 12 clears bits 12 and 13.
        /// </summary>
        internal void SetDcbFlag(int whichFlag, int setting, ref DCB dcb)
        {
            //该字段参数设置
            setting = setting << whichFlag;
            // setting has already been shifted to the field's offset; the mask chosen below only
            // decides which bits are cleared first.
            uint mask;
            if ((whichFlag == 4) || (whichFlag == 12))
            {
                mask = 0x03;
            }
            else if (whichFlag == 15)
            {
                mask = 0x1ffff;
            }
            else
            {
                mask = 0x01;
            }
            //根据掩码初始化该字段的值
            dcb.flags &= ~(mask << whichFlag);
            // Example: whichFlag 1 with setting 1 clears bit 1, then ORs in 0x2.
            dcb.flags |= (uint)setting;
        }
        #endregion
        #region  打开指定的已经初始化的串口
        /// <summary>
        /// Opens Port for exclusive read and write, then applies the timeouts and the line
        /// settings. It throws ApplicationException if the port cannot be opened or SetCommState
        /// rejects the settings.
        /// </summary>
        public void Open()
        {
            DCB dcb = new DCB();
            COMMTIMEOUTS ctoTimeouts = new COMMTIMEOUTS();
            //-----第一步：  参考函数 CreateFile() ----------
            hComm = CreateFile(
                                Port,                        // 端口名0    
                                GENERIC_READ | GENERIC_WRITE,// 访问模式0    
                                0x0,                         // 共享模式0    
                                0x0,                         // Security 安全信息0    
                                OPEN_EXISTING,               // 创建型态0    
                                0x0,                         // 文件属性0    
                                0x0                          // 模板文件句柄0
                               );
            // CreateFile reports failure as -1. Share mode 0 asks for exclusive access, so a port
            // already open elsewhere also fails here.
            if (hComm == INVALID_HANDLE_VALUE)
            {
                throw new System.ApplicationException("串口被占用或没有找到！");
            }
            //-----第二步：  参考　GetCommTimeouts() ----------
            GetCommTimeouts(hComm, ref ctoTimeouts);
            // The current timeouts are read first, so ReadIntervalTimeout keeps the driver's
            // value. When both write values are 0, Windows applies no total timeout to writes.
            ctoTimeouts.ReadTotalTimeoutConstant = ReadTimeout;
            ctoTimeouts.ReadTotalTimeoutMultiplier = 0;
            ctoTimeouts.WriteTotalTimeoutMultiplier = 0;
            ctoTimeouts.WriteTotalTimeoutConstant = 0;
            SetCommTimeouts(hComm, ref ctoTimeouts);
            //-----第三步：  参考　GetCommState() ----------
            GetCommState(hComm, ref dcb);

            // DCBlength is set from the marshalled size, and the line settings read by
            // GetCommState are replaced below.
            dcb.DCBlength = Marshal.SizeOf(dcb);
            dcb.BaudRate = BaudRate; // 波特率
            // Every flag bit starts at 0; the SetDcbFlag calls below set fBinary (bit 0) and the
            // others that SetCommState receives.
            dcb.flags = 0;          // 初始化flags,所以的标志位都是从0开始
            dcb.ByteSize = ByteSize;    // 字节大小
            dcb.StopBits = StopBits;  // 停止位
            dcb.Parity = Parity;      // 奇偶校验
            //-----------以下这些值很少改变------
            this.SetDcbFlag(0, 1, ref dcb);
            this.SetDcbFlag(1, Parity == 0 ? 0 : 1, ref dcb);
            this.SetDcbFlag(2, 0, ref dcb);
            this.SetDcbFlag(3, 0, ref dcb);
            this.SetDcbFlag(4, 0, ref dcb);
            this.SetDcbFlag(6, 0, ref dcb);
            // Bit 9 is fInX, the only flow-control bit set to 1 here; bit 8 (fOutX) stays 0, and
            // bit 7 keeps the 0 from the flags reset.
            this.SetDcbFlag(9, 1, ref dcb);
            this.SetDcbFlag(8, 0, ref dcb);
            // Bits 10, 11, 12 to 13 and 14 turn off error-character replacement, null stripping,
            // RTS control and abort-on-error.
            this.SetDcbFlag(10, 0, ref dcb);
            this.SetDcbFlag(11, 0, ref dcb);
            this.SetDcbFlag(12, 0, ref dcb);
            this.SetDcbFlag(14, 0, ref dcb);

            dcb.wReserved = 0;                  //该字段为保留字段。此值必须为0
            dcb.XonLim = 0;                     //XON空间占用最小字节
            dcb.XoffLim = 0;                    //XOFF空间占用最小字节
            dcb.XonChar = 0;                   //XON字符
            dcb.XoffChar = 0;                  //XOFF字符
            dcb.ErrorChar = 0;                 //用于代替出错字符
            dcb.EofChar = 0;                    //数据块结束字符
            dcb.EvtChar = 0;                   //事件字符
            dcb.wReserved1 = 0;                 //此值必须为0
            //-----第四步：  参考　SetCommState() ----------
            if (!SetCommState(hComm, ref dcb))
            {
                // The handle is released, so the port is free for the next Open.
                CloseHandle(hComm);
                hComm = INVALID_HANDLE_VALUE;
                throw new System.ApplicationException("串口被占用或没有找到！");
            }
            // Opened is set only after SetCommState succeeds, so a throw above leaves it
            // unchanged.
            Opened = true;
        }
        #endregion

        #region  关闭当前操作的串口设备
        /// <summary>
        /// The handle is reset after closing, so a second call does nothing more. Because Opened is
        /// static, it is cleared for every instance. The timer keeps firing, but ReadTime skips
        /// reading while Opened is false.
        /// </summary>
        public void Close()
        {
            //参考CloseHandle()
            if (hComm != INVALID_HANDLE_VALUE)
            {
                CloseHandle(hComm);
                hComm = INVALID_HANDLE_VALUE;
            }
            Opened = false;
        }
        #endregion

        #region  从串口指定的字节数组
        /// <summary>
        /// Turns the timer off while it works, reads up to 1000 bytes within the read timeout and
        /// passes any bytes it got to CenterSwitch. The timer is turned back on only at the end, so
        /// if Read throws, it stays off and polling stops.
        /// </summary>
        public void ReadTime(object sender, System.Timers.ElapsedEventArgs e)
        {
            TimeCom.Enabled = false;
            byte[] temp = new byte[1];
            if (Opened)
            {
                temp = Read(1000);
                if (temp.Length > 0)
                {
                    DataDisp.CenterSwitch(temp, temp.Length, ref comCenterBuff);
                }
            }
            TimeCom.Enabled = true;
        }

        /// <summary>
        /// 从串口同步读取数据
        /// </summary>
        /// <param name="NumBytes">需要读取字节</param>
        /// <returns>返回读取数据字节数组</returns>
        public byte[] Read(int NumBytes)
        {
            // ReadFile may return fewer bytes than asked for, and only the dwBytesRead bytes
            // actually received are copied out. Example: Read(1000) with 7 bytes arriving returns
            // a 7-byte array; a timeout with nothing received returns an empty one.
            byte[] buffer = new byte[NumBytes];
            byte[] temp;
            if (hComm != INVALID_HANDLE_VALUE)
            {
                OVERLAPPED os = new OVERLAPPED();
                //从指定的串口中读取信息流
                int dwBytesRead = 0;
                ReadFile(hComm, buffer, NumBytes, ref dwBytesRead, ref os);
                temp = new byte[dwBytesRead];
                Array.Copy(buffer, temp, dwBytesRead);
            }
            else
            {
                throw new System.ApplicationException("串口未打开！");
            }
            return temp;
        }
        #endregion

        #region 向串口写入指定数据长度的字节数组
        /// <summary>
        /// Returns the number of bytes written, or -1 when the port is not open. intSize must not
        /// exceed WriteBytes.Length. When WriteFile fails, the handle is closed, the static Opened
        /// is cleared and an exception is thrown, so Open must run again before further writes.
        /// </summary>
        public int Write(byte[] WriteBytes,int intSize)
        {
            if (hComm != INVALID_HANDLE_VALUE)
            {
                OVERLAPPED os = new OVERLAPPED();
                int nBytesWritten = 0;
                bool bWriteStatus =WriteFile(hComm, WriteBytes, intSize, ref nBytesWritten, ref os);
                if (bWriteStatus)
                    return nBytesWritten;
                else
                {
                    CloseHandle(hComm);
                    hComm = INVALID_HANDLE_VALUE;
                    Opened = false;
                    throw new System.Exception("串口异常");
                }
            }
            else
            {
                return -1;
            }
        }
        #endregion
        /// <summary>
        /// Aborts pending reads and discards bytes still in the driver's input buffer; bytes
        /// already held in comCenterBuff remain. It does nothing when the port is closed.
        /// </summary>
        public void ClearReceiveBuf()
        {
            if (hComm != INVALID_HANDLE_VALUE)
            {
                // 清空串口
                PurgeComm(hComm, PURGE_RXABORT|PURGE_RXCLEAR);
            }
        }
        /// <summary>
        /// Aborts pending writes and discards unsent output; it does nothing when the port is
        /// closed.
        /// </summary>
        public void ClearSendBuf()
        {
            if (hComm != INVALID_HANDLE_VALUE)
            {
                // 清空串口
                PurgeComm(hComm, PURGE_TXCLEAR | PURGE_TXABORT);
            }
        }
        #region 辅助函数(这里可以根据需要添加任意个人需要的方法)
        // 将接收的16进制字符串转换成ASCII(因为数据传输都是以ASCII格式传输的)
        // "2D35353846412D3634373036333641" --> -558FA-647063A
        public byte[] StrToByte(string str)
        {
            byte[] byteArray;
            // Each pair of hex digits becomes one byte, and an odd trailing character is ignored.
            // Example: "2D35" gives {0x2D, 0x35}. Convert.ToInt32 with base 16 accepts the 0x
            // prefix, and a non-hex pair throws FormatException.
            int byteLength = str.Length / 2;
            byteArray = new byte[byteLength];
            for (int i = 0; i < byteLength; i++)
            {
                byteArray[i] = (byte)Convert.ToInt32("0x" + str.Substring(i * 2, 2), 16);
            }
            return byteArray;
        }
        #endregion
    }
}
