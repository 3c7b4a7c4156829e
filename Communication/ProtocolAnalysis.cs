/*
 * Routes a checked frame by its command byte at index 3. Reply codes 0xA0, 0xA1, 0xA2, 0xA3, 0xA4,
 * 0xA6 and 0xA7 go to their ProtocolAnalysisPC parser. The 0xC-range command codes, 0xA5 and any
 * unlisted code do nothing. Exceptions thrown by the parsers are swallowed, so a malformed frame
 * is dropped without any event.
 */
namespace Communication
{
    class ProtocolAnalysis
    {
        #region 数据解析
        public static void ReciveDateAnalysis(byte[] buff)
        {
            try
            {
                switch (buff[3])
                {
                    case 0xC0://退出握手                            
                        {
                            break;
                        }
                    case 0xA0://退出应答
                        {
                            // The 0xA0 reply raises the handshake event; the payload is not read.
                            ProtocolAnalysisPC.GetHandshake();
                            break;
                        }
                    case 0xC1://读取仪器名称
                        {
                            break;
                        }
                    case 0xA1://读取仪器名称应答
                        {
                            // The name text takes up the payload between the command byte and the
                            // checksum.
                            ProtocolAnalysisPC.GetModelName(buff);
                            break;
                        }
                    case 0xC2://设置校正状态
                    case 0xC3://开始校正
                        {
                            break;
                        }
                    case 0xA2://设置校正状态应答
                    case 0xA3://开始校正应答
                        {
                            // 0xA2 and 0xA3 share GetResult, which tells them apart by buff[3].
                            ProtocolAnalysisPC.GetResult(buff);
                            break;
                        }
                    case 0xC4://开始测量
                        {
                            break;
                        }
                    case 0xA4://三角度的测量值
                        {
                            // The payload holds three big-endian readings, one for each of the 20,
                            // 60 and 85 degree angles.
                            ProtocolAnalysisPC.GetMeasurementValues(buff);
                            break;
                        }
                    case 0xC5://指定区域测量
                    case 0xC6://指定区域测量
                        {
                            break;
                        }
                    case 0xA6://指定区域测量的数据
                        {
                            // Each 0xA6 frame carries one stored record.
                            ProtocolAnalysisPC.GetInstrumentData(buff);
                            break;
                        }
                    case 0xC7:
                    case 0xca://停止
                        {
                            break;
                        }
                    case 0xc8:
                        {
                            break;
                        }
                    case 0xa7:
                        {
                            // The 0xa7 reply carries the count of stored records.
                            ProtocolAnalysisPC.GetDataNumbers(buff);
                            break;
                        }
                    case 0xa5:
                        {
                            break;
                        }
                    case 0xc9:
                        {
                            break;
                        }

                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
