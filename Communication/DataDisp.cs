/*
 * Rebuilds frames from the serial byte stream. New bytes are appended to the leftover from the
 * previous call, and the result is scanned for the header 0x5A 0xA5. The third byte of a frame is
 * its total length, and its last byte must equal CommHelper.GetCheck over all the bytes before it.
 * Each frame that checks out goes to ProtocolAnalysis.ReciveDateAnalysis, and an incomplete tail
 * is saved in comCenterBuff for the next call.
 */
namespace Communication
{
    class DataDisp//数据分离
    {
        #region 记录遥测数据及发往遥测客户端
        /// <summary>
        /// comCenterBuff holds the remainder that has not been consumed. It is prepended to the new
        /// bytes, and on return it holds the unparsed tail.
        /// </summary>
        public static void CenterSwitch(byte[] tempBuff, int len, ref byte[] comCenterBuff)
        {
            byte[] temp;
            int templength = 0;
            try
            {
                // If copying fails, for example because len exceeds tempBuff, the data becomes a
                // single zero byte and both old and new bytes are dropped.
                temp = new byte[len + comCenterBuff.Length];
                for (int i = 0; i < comCenterBuff.Length; i++)
                {
                    temp[i] = comCenterBuff[i];
                }
                for (int i = 0; i < len; i++)
                {
                    temp[comCenterBuff.Length + i] = tempBuff[i];
                }
            }
            catch
            {
                temp = new byte[1];
            }
            try
            {
                for (int j = 0; j < temp.Length; j++)
                    {
                        templength = temp.Length - j;
                        // A frame needs at least 5 bytes: two header bytes, length, command and
                        // check. So the last 4 or fewer bytes are always kept as the new
                        // remainder, header or not. Example: with 10 bytes and no header, bytes 6
                        // to 9 are saved.
                        if (templength < 5)
                        {
                            if (templength > 0)
                            {
                                comCenterBuff = new byte[templength];
                                for (int i = 0; i < templength; i++)
                                {
                                    comCenterBuff[i] = temp[i + j];
                                }
                            }
                            break;
                        }
                        if (((temp[j] == 0x5A) && (temp[j + 1] == 0xA5)))
                        {
                            // The length byte counts the whole frame, header and check included.
                            int lenn = temp[j + 2];
                            // When the frame runs past the data, everything from the header on is
                            // kept for the next call. Example: length 0x10 with 9 bytes left saves
                            // those 9 bytes.
                            if (templength < lenn)
                            {
                                if (templength > 0)
                                {
                                    comCenterBuff = new byte[templength];
                                    for (int i = 0; i < templength; i++)
                                    {
                                        comCenterBuff[i] = temp[i + j];
                                    }
                                }
                                else
                                {
                                    comCenterBuff = new byte[1];
                                }
                                break;
                            }
                            // The check covers bytes j to j+lenn-2 and is compared with the byte
                            // at j+lenn-1. On a mismatch the scan moves on by one byte and looks
                            // for another header.
                            byte check = CommHelper.GetCheck(temp, j, lenn - 1);
                            if (temp[j + lenn - 1] == check)
                            {
                                byte[] buff = new byte[lenn];
                                for (int i = 0; i < lenn; i++)
                                {
                                    buff[i] = temp[i + j];
                                }
                                ProtocolAnalysis.ReciveDateAnalysis(buff);
                                // j lands on the frame's last byte, so the loop's j++ goes on
                                // at the byte after the frame.
                                j += (lenn - 1);
                                // comCenterBuff is only reset when the data ends exactly here.
                                // Otherwise the old remainder survives unless a later branch
                                // replaces it.
                                if (j+1== temp.Length)
                                    comCenterBuff = new byte[1];
                            }
                            else
                                continue;
                        }
                    }
            }
            catch
            {
                // Any exception in the scan, including an out-of-range index from a bad length
                // byte or an uncaught error from the parsers, drops the remainder.
                comCenterBuff = new byte[1];
            }
        }
        #endregion
    }
}
