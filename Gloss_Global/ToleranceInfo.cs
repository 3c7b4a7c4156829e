/*
 * Holds three nullable readings, one for each of the 20, 60 and 85 degree angles; FileGlobal keeps
 * one instance for tolerances and another for calibration values.
 */
namespace Gloss_Global
{
    public class ToleranceInfo
    {
        double? degree20;       //20度测量的实数参数

        public double? Degree20
        {
            get { return degree20; }
            set { degree20 = value; }
        }
        double? degree60;       //60度测量的实数参数

        public double? Degree60
        {
            get { return degree60; }
            set { degree60 = value; }
        }
        double? degree85;       //85度测量的实数参数

        public double? Degree85
        {
            get { return degree85; }
            set { degree85 = value; }
        }
    }
}
