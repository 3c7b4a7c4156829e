/*
 * Builds command frames for the instrument as new byte arrays, with no shared state apart from the
 * two header constants, so the methods can be called in any order. Each method writes the header,
 * the total frame length in byte 2, and a command code in byte 3. It then adds any payload and
 * puts CommHelper.GetCheck over all earlier bytes into the last byte. The arrays fit
 * CommSendClass.SendOrderToInstrument, which reads byte 3 to pick the exit case.
 */
using Gloss_Global;
namespace Communication
{
    /// <summary>
    /// Builds outgoing frames: 5A A5, the total length, the command, the payload, then the
    /// checksum.
    /// </summary>
    public class AssemblyProtocolPC//组装pc端数据协议
    {
        #region 数据头部
        private const byte headdata1 = 0x5a;
        private const byte headdata2 = 0xa5;
        #endregion
        #region 常规命令设置
        public static byte[] AssemblyGeneralOrder(ProtocolType itype)
        {
            // General commands are 5 bytes with no payload.
            byte[] buff = new byte[5];
            buff[0] = AssemblyProtocolPC.headdata1;
            buff[1] = AssemblyProtocolPC.headdata2;
            // Byte 2 is the full frame length, including header and checksum, and must equal the
            // array size, because the receiving splitter uses this byte to find where a frame
            // ends.
            buff[2] = 0x05;
            switch (itype)
            {
                case ProtocolType.BatteryExit://退出
                    {
                        buff[3] = 0xc0;
                        break;
                    }
                case ProtocolType.GetInstrumentName://获取仪器名称
                    {
                        buff[3] = 0xc1;
                        break;
                    }
                case ProtocolType.SetCalibrationState://设置仪器进入校表状态
                    {
                        buff[3] = 0xc2;
                        break;
                    }
                case ProtocolType.ClearCalibrationData://清除校表数据
                    {
                        buff[3] = 0xc6;
                        break;
                    }
                case ProtocolType.DoMeasurement://开始测量
                    {
                        buff[3] = 0xc5;
                        break;
                    }
                case ProtocolType.GetMeasurementValue://开始获取测量值
                    {
                        buff[3] = 0xca;
                        break;
                    }
                case ProtocolType.ClearMeasurementData://清除测量数据
                    {
                        buff[3] = 0xc7;
                        break;
                    }
                case ProtocolType.GetDataNumbers://获取--储存的数据
                    {
                        buff[3] = 0xc8;
                        break;
                    }

                // An unmapped type leaves the command byte at 0 but still gets a valid checksum.
                default:
                    { break; }
            }
            // The checksum covers bytes 0 to 3 and fills the final byte, so resizing the frame
            // means changing both the count and this index.
            buff[4] = CommHelper.GetCheck(buff, 0, 4);
            return buff;
        }
        #endregion
        #region 修改表面校正值
        public static byte[] AssemblyModifyCalibrationValues(double? degree20, double? degree60, double? degree85)
        {
            byte[] buff = new byte[11];
            buff[0] = AssemblyProtocolPC.headdata1;
            buff[1] = AssemblyProtocolPC.headdata2;
            // 0x0B is 11: two header bytes, length, command, three 2-byte angle values and the
            // checksum.
            buff[2] = 0x0B;
            buff[3] = 0xc3;
            if (degree20 == null)
            {
                // FF FF marks no value for this angle, the same marker the reply decoder turns
                // back into null.
                buff[4] = 0xff;
                buff[5] = 0xff;
            }
            else
            {
                // Values are sent in tenths, truncated. Example: 92.37 becomes 923, sent as 03 9B.
                // Nulls are sent as FF FF.
                int degre20 = (int)(degree20.Value * 10);
                // High byte first. Example: 923 / 256 = 3 and 923 % 256 = 155, so 03 9B.
                buff[4] = (byte)(degre20 / 256);
                buff[5] = (byte)(degre20 % 256);
            }
            if (degree60 == null)
            {
                buff[6] = 0xff;
                buff[7] = 0xff;
            }
            else
            {
                int degre60 = (int)(degree60.Value * 10);
                buff[6] = (byte)(degre60 / 256);
                buff[7] = (byte)(degre60 % 256);
            }
            if (degree85 == null)
            {
                buff[8] = 0xff;
                buff[9] = 0xff;
            }
            else
            {
                int degre85 = (int)(degree85.Value * 10);
                buff[8] = (byte)(degre85 / 256);
                buff[9] = (byte)(degre85 % 256);
            }
            buff[10] = CommHelper.GetCheck(buff, 0, 10);
            return buff;
        }
        #endregion
        #region 获取测量值(三角度)
        public static byte[] AssemblyMeasurement()
        {
            // Sends FF FF FF FF, which the value encoding treats as three null angles.
            byte[] buff = new byte[9];
            buff[0] = AssemblyProtocolPC.headdata1;
            buff[1] = AssemblyProtocolPC.headdata2;
            // 0x09 equals the 9-byte array: header, length, command 0xC4, four FF bytes and the
            // checksum.
            buff[2] = 0x09;
            buff[3] = 0xc4;
            buff[4] = 0xff;
            buff[5] = 0xff;
            buff[6] = 0xff;
            buff[7] = 0xff;
            // Checksum over bytes 0 to 7, stored in the ninth and last byte.
            buff[8] = CommHelper.GetCheck(buff, 0, 8);
            return buff;
        }
        #endregion
    }
}
