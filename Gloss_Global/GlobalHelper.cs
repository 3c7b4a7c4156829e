/*
 * Converts nullable doubles to one-decimal text and back, with null written as "" or "-" and both
 * read back as null.
 */
namespace Gloss_Global
{
    public class GlobalHelper
    {
        //将实数转换为字符
        public static string AllowNullToString(double? value)
        {
            if (value == null)
            {
                return "";
            }
            else
            {
                // Rounds to one decimal, so 12.36 gives "12.4"; the current culture picks the
                // decimal mark.
                return ((double)value).ToString("0.0");
            }
        }

        /// <summary>
        /// Same as above, but null shows as "-", which GetValueFromString turns back into null.
        /// </summary>
        public static string AllowNullToDash(double? value)
        {
            if (value == null)
            {
                return "-";
            }
            else
            {
                return ((double)value).ToString("0.0");
            }
        }

        //将字符转换为实数
        public static double? GetValueFromString(string str)
        {
            if ((str != null && str != "") && (str != "-"))
            {
                // Text that is not a number throws FormatException, which callers must handle.
                return System.Convert.ToDouble(str);
            }
            else
                return null;
        }


    }
}
