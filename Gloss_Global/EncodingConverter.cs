/*
 * Decodes bytes that mix single-byte ASCII with two-byte GBK characters, taking one or two bytes
 * per step. A byte up to 127 is appended as the char of the same value. A byte from 0x81 to 0xFE
 * that has a byte after it is decoded with that byte through the GBK encoding. Any other byte,
 * such as 0x80, 0xFF or a lead byte at the very end, becomes the fallback string.
 */
using System.Text;

namespace Gloss_Global
{
    public class EncodingConverter
    {
        public static string ConvertMixedEncoding(byte[] bytes)
        {
            StringBuilder result = new StringBuilder();
            int i = 0;

            // 先尝试GBK解码
            Encoding gbk = Encoding.GetEncoding("GBK");
            while (i < bytes.Length)
            {
                if (bytes[i] <= 127) // ASCII字符
                {
                    result.Append((char)bytes[i]);
                    i++;
                }
                else if (i + 1 < bytes.Length && IsGBKLeadByte(bytes[i]))
                {
                    // GBK双字节字符
                    try
                    {
                        result.Append(gbk.GetString(bytes, i, 2));
                        i += 2;
                    }
                    catch
                    {
                        // 解码失败则跳过
                        result.Append("�");
                        // Both bytes are skipped even when decoding fails, so the walk stays on
                        // two-byte boundaries.
                        i += 2;
                    }
                }
                else
                {
                    // 无效字符
                    result.Append("�");
                    i++;
                }
            }

            return result.ToString();
        }

        private static bool IsGBKLeadByte(byte b)
        {
            // GBK双字节的首字节范围
            return b >= 0x81 && b <= 0xFE;
        }

    }
}
