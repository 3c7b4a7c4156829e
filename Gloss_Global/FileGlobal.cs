/*
 * Holds the program's shared state as public static fields, along with the delegate types for UI
 * callbacks and the ProtocolType enumeration. ReadWriteSysPra fills the print, tolerance, sample,
 * database-path, timing and calibration fields from config.ini. ObtainPath stores a connection
 * string in sqlPath. OrderToEnum turns command bytes into ProtocolType values, which
 * MyDelegateEvent passes to UI handlers through TrasferDataToUI.
 */
using System;
using System.Collections.Generic;
using Language;

namespace Gloss_Global
{
    /// <summary>
    /// Signature of MyDelegateEvent.TrasferDataFromInstument: the command type, a success flag and
    /// an optional payload that may be null.
    /// </summary>
    public delegate void TrasferDataToUI(ProtocolType itype,bool isok, object obj);
    public delegate void ProcessBoolPramsData(bool isOK);
    public delegate void FindKeyFromGrd(string key, bool flg);

    /// <summary>
    /// Explicit values run from 0 to 18. The members from BatteryExit on have none, so they
    /// continue from 18, giving BatteryExit the value 19 and ReturnInstrumentName the value 28.
    /// </summary>
    public enum ProtocolType
    {
        pro_Null = 0,            //空

        pro_HandshakePC_MCU = 1, //PC到MCU握手命令

        pro_HandshakeMCU_PC = 2, //MCU到PC握手应答


        pro_ReadModelPC_MCU = 3, //读取样板值PC到MCU
        pro_ReadModelMCU_PC = 4, //读取样板值MCU到PC


        pro_CalibrationPC_MCU = 5,   //校验PC到MCU
        pro_CalibrationMCU_PC = 6,   //校验MCU到PC

        pro_ModifyCalibrationValuesPC_MCU = 7,   //修改校验值PC到MCU
        pro_ModifyCalibrationValuesMCU_PC = 8,   //修改校验值MCU到PC

        pro_TestPC_MCU = 9,      //测试PC到MCU
        pro_TestMCU_PC = 10,      //测试MCU到PC

        /// <summary>
        /// Declaration order does not set the values: this member is 13 although it comes before 11
        /// and 12.
        /// </summary>
        pro_TranferPC_MCU_Answer = 13,      //下传应答PC到MCU
        pro_TranferPC_MCU = 11,      //下传PC到MCU
        pro_TranferMCU_PC = 12,      //下传MCU到PC

        pro_TranferPC_MCU_Stop = 14,      //下传终止PC到MCU

        pro_ReadNumberPC_MCU = 15,      //读取记录数PC到MCU
        pro_ReadNumberMCU_PC = 16,      //读取记录数MCU到PC
        pro_ReadCalibrationPC_MCU = 17,      //读取校验值PC到MCU
        pro_ReadCalibrationMCU_PC = 18,    //读取校验值MCU到PC

        BatteryExit,            //退出
        GetInstrumentName,      //获取仪器名称
        SetCalibrationState,    //设置仪器进入校表状态
        ClearCalibrationData,   //清除校表数据
        DoMeasurement,          //开始下传储存的数据
        GetMeasurementValue,    //停止下传
        ClearMeasurementData,   //清除测量数据
        GetDataNumbers,         //获取储存的数据数量
        BatteryHandshake,       //退出应答
        ReturnInstrumentName,   //仪器名称应答
    }

    public class FileGlobal
    {
        public FileGlobal()
        {

        }
        public const string Vid_Pid = "VID_0483&PID_5732";
        public static string InstrumentTypes = "";    //设备类型
        /// <summary>
        /// Evaluated once, when FileGlobal's statics are first initialized, so the first entry
        /// keeps the text LanguageInit returns at that moment and does not follow a later language
        /// change.
        /// </summary>
        public static string[] InstrumentInfo = new string[] { LanguageInit.GetNameFromKey("DeviceClass_String_Three"), "25", "60", "85", "" };//设备信息

        public static bool DataToPcInterfaceIsShowFlag = false; 
        public static bool PcConnectionSuccessfulFlag = false; //PC连接仪器完成标志
        public static bool firstConnected = true;//防止第一次打开串口时发送接收校验数据导致程序崩溃
        public static bool otherOrderFlg = false;//防止发送和接收其它数据导致程序崩溃

        public static PrintInfo printInfo = new PrintInfo();    //打印参数类
        public static ToleranceInfo toleranceInfo = new ToleranceInfo();    //设置公差参数类
        public static MeasurementParameters selectionOfSample = new MeasurementParameters();    //模板参数类
        public static List<MeasurementParameters> viewDataLST = new List<MeasurementParameters>();  //数据查看列表

        public static string StartupPath = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Written by ObtainPath.GetSqlPath each time it builds a connection string.
        /// </summary>
        public static string sqlPath = "";                  //保存数据库连接字符串

        public static string filePath = "";                 //保存数据库路径
        public static string standardName = "";             //标定名称
        public static bool standardTestFlg = true;       //T:锁定；F:未锁定


        public static string openFilePath = "";             //保存打开文件地址
        public static string saveAsPath = "";               //保存另存文件地址
        public static string standardExcelPath = "";        //保存导出的Excel路径

        public static byte CalibrationResultVlaue = 0x00;   //校验结果
        public static bool toolMenuBarStopFlg = true;       //true:下传停止按键
        /// <summary>
        /// A new DateTime is DateTime.MinValue, which these fields hold until they are first
        /// assigned.
        /// </summary>
        public static DateTime test_RecTime = new DateTime();       //手动接收数据时间
        public static DateTime test_JudeTime = new DateTime();       //手动判断数据是否接收完成时间
        /// <summary>
        /// These two initial values equal the defaults ReadWriteSysPra writes to config.ini, and
        /// they are replaced when it loads the file.
        /// </summary>
        public static double autoTestSecond = 2.0;           //自动测试间隔时间
        public static int autoTestTimes = 100;              //自动测试次数
        public static ToleranceInfo CalibrationValues = new ToleranceInfo(); //修改校验值


    }
}
