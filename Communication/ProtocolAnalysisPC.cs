/*
 * Turns reply frames into values and passes them to the UI through
 * MyDelegateEvent.TrasferDataFromInstumenToUI. The payload starts at index 4, after the two header
 * bytes, the length byte and the command byte, and the last byte is the checksum. Gloss readings
 * are big-endian 16-bit counts of tenths, and 0xFFFF means no value for that angle. Most events
 * take their type from OrderToEnum.GetProtocolTypeFromOrder(buff[3]), and some parsers also store
 * results in FileGlobal before raising the event.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Gloss_Global;
namespace Communication
{
    class ProtocolAnalysisPC//pc端数据解析
    {
        #region 握手
        public static void GetHandshake()
        {
            Gloss_Global.MyDelegateEvent.TrasferDataFromInstumenToUI(Gloss_Global.ProtocolType.BatteryHandshake, true);
        }
        #endregion
        #region 读取仪器名称
        public static void GetModelName(byte[] buff)
        {
            int skipLenth = 4;
            // Skips the four leading bytes and leaves out the checksum. Example: a 12-byte frame
            // yields 7 name bytes.
            int takeLenth = buff.Length - 5;
            byte[] temp = buff.Skip(skipLenth).Take(takeLenth).ToArray();
            string model = Gloss_Global.EncodingConverter.ConvertMixedEncoding(temp);
            int index = model.IndexOf('(');
            // The model name is the text before the first '('; if there is none, the whole string
            // is used.
            string modelName = index >= 0 ? model.Substring(0, index) : model;
            // The first non-empty parenthesised group is the comma-separated instrument info. When
            // it is missing or "()", the "defect" marker is used instead.
            string infostr = Regex.Match(model, @"\((.+?)\)").Groups[1].Value == "" ? "defect" : Regex.Match(model, @"\((.+?)\)").Groups[1].Value;
            // Without info, known model names map to fixed info: a class string and three angle
            // slots. Example: the 75 model gives {class, "", "75", ""}. An unknown model leaves
            // InstrumentInfo as it was.
            if (infostr == "defect")
            {
                if (model == Language.LanguageInit.GetNameFromKey("InstrumentTypes_WG60A") ||
                    model == Language.LanguageInit.GetNameFromKey("InstrumentTypes_WG60T") ||
                    model == Language.LanguageInit.GetNameFromKey("InstrumentTypes_WG60") ||
                    model == Language.LanguageInit.GetNameFromKey("InstrumentTypes_WG60G"))
                {
                    Gloss_Global.FileGlobal.InstrumentInfo = (Language.LanguageInit.GetNameFromKey("DeviceClass_String_Single") + ",,60," + "").Split(new char[] { ',' });
                }
                else if (model == Language.LanguageInit.GetNameFromKey("InstrumentTypes_WG75"))
                {
                    Gloss_Global.FileGlobal.InstrumentInfo = (Language.LanguageInit.GetNameFromKey("DeviceClass_String_Single") + ",,75," + "").Split(new char[] { ',' });
                }
                else if (model == Language.LanguageInit.GetNameFromKey("InstrumentTypes_WG45"))
                {
                    Gloss_Global.FileGlobal.InstrumentInfo = (Language.LanguageInit.GetNameFromKey("DeviceClass_String_Single") + ",,45," + "").Split(new char[] { ',' });
                }
                else if (model == Language.LanguageInit.GetNameFromKey("InstrumentTypes_WG68"))
                {
                    Gloss_Global.FileGlobal.InstrumentInfo = (Language.LanguageInit.GetNameFromKey("DeviceClass_String_Three") + ",20,60,85").Split(new char[] { ',' });
                }
            }
            else
                Gloss_Global.FileGlobal.InstrumentInfo = infostr.Split(new char[] { ',' });
            // Raised after InstrumentInfo is set, so the UI shows the angles of this meter.
            Gloss_Global.MyDelegateEvent.TrasferDataFromInstumenToUI(Gloss_Global.ProtocolType.ReturnInstrumentName, true, modelName);
        }
        #endregion
        #region 执行命令的返回
        /// <summary>
        /// buff[4] equal to 1 counts as success, and any other value as failure. For 0xa2 the raw
        /// status byte is also stored in CalibrationResultVlaue.
        /// </summary>
        public static void GetResult(byte[] buff)
        {
            bool result = false;
            if (buff[4] == 0x01)
                result = true;
            if(buff[3]==0xa2)
                Gloss_Global.FileGlobal.CalibrationResultVlaue = buff[4];
            Gloss_Global.MyDelegateEvent.TrasferDataFromInstumenToUI(Gloss_Global.OrderToEnum.GetProtocolTypeFromOrder(buff[3]), result);
        }
        #endregion
        #region 获取测量值
        public static void GetMeasurementValues(byte[] buff)
        {
            Gloss_Global.MeasurementParameters mp = new Gloss_Global.MeasurementParameters();
            mp.IType = -1;
            mp.TempName = "";
            // Example: bytes 0x02 0x1C give (2*256+28)/10 = 54.0, while 0xFF 0xFF gives null.
            if ((buff[4] == 0xff) && (buff[5] == 0xff))
                mp.Degree20 = null;
            else
                mp.Degree20 = (double?)(buff[4] * 256 + buff[5]) / 10;
            if ((buff[6] == 0xff) && (buff[7] == 0xff))
                mp.Degree60 = null;
            else
                mp.Degree60 = (double?)(buff[6] * 256 + buff[7]) / 10;
            if ((buff[8] == 0xff) && (buff[9] == 0xff))
                mp.Degree85 = null;
            else
                mp.Degree85 = (double?)(buff[8] * 256 + buff[9]) / 10;
            // The frame carries no time, so the PC's local time at parsing is used.
            mp.DateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Gloss_Global.MyDelegateEvent.TrasferDataFromInstumenToUI(Gloss_Global.OrderToEnum.GetProtocolTypeFromOrder(buff[3]), true, mp);
        }
        #endregion
        #region 获取仪器储存的数据
        public static void GetInstrumentData(byte[] buff)
        {
            // Only record types 1 and 2 are parsed; any other frame is dropped without an event.
            if ((buff[4] == 0x01) || (buff[4] == 0x02))
            {
                Gloss_Global.MeasurementParameters mp = new Gloss_Global.MeasurementParameters();
                mp.IType = buff[4];
                // Bytes 5 to 8 hold a 4-character ASCII name.
                mp.TempName = Encoding.ASCII.GetString(buff, 5, 4);
                if ((buff[9] == 0xff) && (buff[10] == 0xff))
                    mp.Degree20 = null;
                else
                    mp.Degree20 = (double?)(buff[9] * 256 + buff[10]) / 10;
                if ((buff[11] == 0xff) && (buff[12] == 0xff))
                    mp.Degree60 = null;
                else
                    mp.Degree60 = (double?)(buff[11] * 256 + buff[12]) / 10;
                if ((buff[13] == 0xff) && (buff[14] == 0xff))
                    mp.Degree85 = null;
                else
                    mp.Degree85 = (double?)(buff[13] * 256 + buff[14]) / 10;
                // The year is buff[15]*256+buff[16], followed by month, day, hour, minute and
                // second, each padded to two digits.
                mp.DateTime = (buff[15] * 256 + buff[16]).ToString() + "-" + buff[17].ToString("00") + "-" + buff[18].ToString("00") + " " + buff[19].ToString("00") + ":" + buff[20].ToString("00") + ":" + buff[21].ToString("00");
                // The record is added before any event fires. buff[22] 0 raises the event with
                // false, 1 raises it with true, and any other value raises nothing.
                Gloss_Global.FileGlobal.viewDataLST.Add(mp);
                if (buff[22] == 0x00)
                    Gloss_Global.MyDelegateEvent.TrasferDataFromInstumenToUI(Gloss_Global.OrderToEnum.GetProtocolTypeFromOrder(buff[3]), false);
                else if (buff[22] == 0x01)//仪器返回一条数据完成
                    Gloss_Global.MyDelegateEvent.TrasferDataFromInstumenToUI(Gloss_Global.OrderToEnum.GetProtocolTypeFromOrder(buff[3]), true);
            }
        }
        #endregion
        #region 获取数据数量
        public static void GetDataNumbers(byte[] buff)
        {
            // Bytes 4 and 6 are added as high bytes and bytes 5 and 7 as low bytes, giving the sum
            // of two big-endian 16-bit counts. Example: 00 03 01 02 gives (0+1)*256+3+2 = 261,
            // which is 3 plus 258.
            int len = (buff[4] + buff[6]) * 256 + buff[5]+buff[7];
            Gloss_Global.MyDelegateEvent.TrasferDataFromInstumenToUI(Gloss_Global.OrderToEnum.GetProtocolTypeFromOrder(buff[3]), true, len);
        }
        #endregion
    }
}
