/*
 * A serializable record of one sample or measurement: a type number, a display name, nullable
 * readings for 20, 60 and 85 degrees, and a time kept as text. SerializationClass writes lists of
 * it with BinaryFormatter, which stores the private fields by name, so renaming a field changes
 * the format of saved files.
 */
using System;
using Gloss_Global;

namespace Gloss_Global
{
    [Serializable]
    public class MeasurementParameters
    {
        int type20_60_80;
        public int IType
        {
            get { return type20_60_80; }
            set { type20_60_80 = value; }
        }
        string tempName;        //参与显示的样板名

        public string TempName
        {
            get { return tempName; }
            set { tempName = value; }
        }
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
        double? degree85;       //80/85度测量的实数参数

        public double? Degree85
        {
            get { return degree85; }
            set { degree85 = value; }
        }
        string dateTime;        //测量时间

        public string DateTime
        {
            get { return dateTime; }
            set { dateTime = value; }
        }
    }
}
