namespace Language {
    /// <summary>
    ///    使用强类型或类型参数强制指定类型安全的资源类型。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LanguageTxt {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LanguageTxt() {
        }
        
        /// <summary>
        ///    返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Language.LanguageTxt", typeof(LanguageTxt).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///    使用此强类型资源类，为所有资源查找
        ///    重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AboutSoftware_String {
            get {
                return ResourceManager.GetString("AboutSoftware_String", resourceCulture);
            }
        }
        
        internal static string AdjustStandLibrary_String {
            get {
                return ResourceManager.GetString("AdjustStandLibrary_String", resourceCulture);
            }
        }
        
        internal static string AllowTolerance_String {
            get {
                return ResourceManager.GetString("AllowTolerance_String", resourceCulture);
            }
        }
        
        internal static string Begin_Button {
            get {
                return ResourceManager.GetString("Begin_Button", resourceCulture);
            }
        }
        
        internal static string Calibration_String {
            get {
                return ResourceManager.GetString("Calibration_String", resourceCulture);
            }
        }
        
        internal static string CalibrationningPlsWait_String {
            get {
                return ResourceManager.GetString("CalibrationningPlsWait_String", resourceCulture);
            }
        }
        
        internal static string CalibrationValue20_String {
            get {
                return ResourceManager.GetString("CalibrationValue20_String", resourceCulture);
            }
        }
        
        internal static string CalibrationValue60_String {
            get {
                return ResourceManager.GetString("CalibrationValue60_String", resourceCulture);
            }
        }
        
        internal static string CalibrationValue85_String {
            get {
                return ResourceManager.GetString("CalibrationValue85_String", resourceCulture);
            }
        }
        
        internal static string CalibrationWriteInFail_Prompt {
            get {
                return ResourceManager.GetString("CalibrationWriteInFail_Prompt", resourceCulture);
            }
        }
        
        internal static string CalibrationWriteInSuccessful_Prompt {
            get {
                return ResourceManager.GetString("CalibrationWriteInSuccessful_Prompt", resourceCulture);
            }
        }
        
        internal static string Cancel_Button {
            get {
                return ResourceManager.GetString("Cancel_Button", resourceCulture);
            }
        }
        
        internal static string CloseSofewaveWhetherSave_String {
            get {
                return ResourceManager.GetString("CloseSofewaveWhetherSave_String", resourceCulture);
            }
        }
        
        internal static string Copyright_String {
            get {
                return ResourceManager.GetString("Copyright_String", resourceCulture);
            }
        }
        
        internal static string CreateAndSave_String {
            get {
                return ResourceManager.GetString("CreateAndSave_String", resourceCulture);
            }
        }
        
        internal static string CreateOrReplace_String {
            get {
                return ResourceManager.GetString("CreateOrReplace_String", resourceCulture);
            }
        }
        
        internal static string CreatNewStandard_String {
            get {
                return ResourceManager.GetString("CreatNewStandard_String", resourceCulture);
            }
        }
        
        internal static string DataAndTime_Grid {
            get {
                return ResourceManager.GetString("DataAndTime_Grid", resourceCulture);
            }
        }
        
        internal static string Degree20_Grid {
            get {
                return ResourceManager.GetString("Degree20_Grid", resourceCulture);
            }
        }
        
        internal static string Degree20_String {
            get {
                return ResourceManager.GetString("Degree20_String", resourceCulture);
            }
        }
        
        internal static string Degree60_Grid {
            get {
                return ResourceManager.GetString("Degree60_Grid", resourceCulture);
            }
        }
        
        internal static string Degree60_String {
            get {
                return ResourceManager.GetString("Degree60_String", resourceCulture);
            }
        }
        
        internal static string Degree85_Grid {
            get {
                return ResourceManager.GetString("Degree85_Grid", resourceCulture);
            }
        }
        
        internal static string Degree85_String {
            get {
                return ResourceManager.GetString("Degree85_String", resourceCulture);
            }
        }
        
        internal static string DegreeGap20_Grid {
            get {
                return ResourceManager.GetString("DegreeGap20_Grid", resourceCulture);
            }
        }
        
        internal static string DegreeGap60_Grid {
            get {
                return ResourceManager.GetString("DegreeGap60_Grid", resourceCulture);
            }
        }
        
        internal static string DegreeGap85_Grid {
            get {
                return ResourceManager.GetString("DegreeGap85_Grid", resourceCulture);
            }
        }
        
        internal static string Delete_String {
            get {
                return ResourceManager.GetString("Delete_String", resourceCulture);
            }
        }
        
        internal static string Department_String {
            get {
                return ResourceManager.GetString("Department_String", resourceCulture);
            }
        }
        
        internal static string Department_String1 {
            get {
                return ResourceManager.GetString("Department_String1", resourceCulture);
            }
        }
        
        internal static string DeviceClass_String_Single {
            get {
                return ResourceManager.GetString("DeviceClass_String_Single", resourceCulture);
            }
        }
        
        internal static string DeviceClass_String_Three {
            get {
                return ResourceManager.GetString("DeviceClass_String_Three", resourceCulture);
            }
        }
        
        internal static string DuplicationNamePrompt_StandardLib {
            get {
                return ResourceManager.GetString("DuplicationNamePrompt_StandardLib", resourceCulture);
            }
        }
        
        internal static string Export_String {
            get {
                return ResourceManager.GetString("Export_String", resourceCulture);
            }
        }
        
        internal static string ExportExcel_String {
            get {
                return ResourceManager.GetString("ExportExcel_String", resourceCulture);
            }
        }
        
        internal static string ExportExcelStandarLibSheetName {
            get {
                return ResourceManager.GetString("ExportExcelStandarLibSheetName", resourceCulture);
            }
        }
        
        internal static string ExportExcelSuccessful {
            get {
                return ResourceManager.GetString("ExportExcelSuccessful", resourceCulture);
            }
        }
        
        internal static string ExportExcelTestDataSheetName {
            get {
                return ResourceManager.GetString("ExportExcelTestDataSheetName", resourceCulture);
            }
        }
        
        internal static string ExportSandardSampleData {
            get {
                return ResourceManager.GetString("ExportSandardSampleData", resourceCulture);
            }
        }
        
        internal static string ExportTestSampleData {
            get {
                return ResourceManager.GetString("ExportTestSampleData", resourceCulture);
            }
        }
        
        internal static string Fail_String {
            get {
                return ResourceManager.GetString("Fail_String", resourceCulture);
            }
        }
        
        internal static string FileNo_String {
            get {
                return ResourceManager.GetString("FileNo_String", resourceCulture);
            }
        }
        
        internal static string FileNo_String1 {
            get {
                return ResourceManager.GetString("FileNo_String1", resourceCulture);
            }
        }
        
        internal static string Find_String {
            get {
                return ResourceManager.GetString("Find_String", resourceCulture);
            }
        }
        
        internal static string FindFormCaption {
            get {
                return ResourceManager.GetString("FindFormCaption", resourceCulture);
            }
        }
        
        internal static string FindKeys_String {
            get {
                return ResourceManager.GetString("FindKeys_String", resourceCulture);
            }
        }
        
        internal static string FindOver_String {
            get {
                return ResourceManager.GetString("FindOver_String", resourceCulture);
            }
        }
        
        internal static string GlossFile_Type {
            get {
                return ResourceManager.GetString("GlossFile_Type", resourceCulture);
            }
        }
        
        internal static string InputDegree20Over_Prompt {
            get {
                return ResourceManager.GetString("InputDegree20Over_Prompt", resourceCulture);
            }
        }
        
        internal static string InputDegree60Over_Prompt {
            get {
                return ResourceManager.GetString("InputDegree60Over_Prompt", resourceCulture);
            }
        }
        
        internal static string InputDegree85Over_Prompt {
            get {
                return ResourceManager.GetString("InputDegree85Over_Prompt", resourceCulture);
            }
        }
        
        internal static string InputDegreeValueNotNumber_Prompt {
            get {
                return ResourceManager.GetString("InputDegreeValueNotNumber_Prompt", resourceCulture);
            }
        }
        
        internal static string InstrumentTypes_WG45 {
            get {
                return ResourceManager.GetString("InstrumentTypes_WG45", resourceCulture);
            }
        }
        
        internal static string InstrumentTypes_WG60A {
            get {
                return ResourceManager.GetString("InstrumentTypes_WG60A", resourceCulture);
            }
        }
        
        internal static string InstrumentTypes_WG60T {
            get {
                return ResourceManager.GetString("InstrumentTypes_WG60T", resourceCulture);
            }
        }
        
        internal static string InstrumentTypes_WG68 {
            get {
                return ResourceManager.GetString("InstrumentTypes_WG68", resourceCulture);
            }
        }
        
        internal static string InstrumentTypes_WG75 {
            get {
                return ResourceManager.GetString("InstrumentTypes_WG75", resourceCulture);
            }
        }
        
        internal static string InvalidValueOfTestTimes_Prompt {
            get {
                return ResourceManager.GetString("InvalidValueOfTestTimes_Prompt", resourceCulture);
            }
        }
        
        internal static string InvalidValueOfTimeTicks_Prompt {
            get {
                return ResourceManager.GetString("InvalidValueOfTimeTicks_Prompt", resourceCulture);
            }
        }
        
        internal static string LinkURL {
            get {
                return ResourceManager.GetString("LinkURL", resourceCulture);
            }
        }
        
        internal static string MakeSureDelete_String {
            get {
                return ResourceManager.GetString("MakeSureDelete_String", resourceCulture);
            }
        }
        
        internal static string MakeSureDelete_String1 {
            get {
                return ResourceManager.GetString("MakeSureDelete_String1", resourceCulture);
            }
        }
        
        internal static string MakeSureDelete_String2 {
            get {
                return ResourceManager.GetString("MakeSureDelete_String2", resourceCulture);
            }
        }
        
        internal static string MakeSureDelete_String3 {
            get {
                return ResourceManager.GetString("MakeSureDelete_String3", resourceCulture);
            }
        }
        
        internal static string Measure_Button {
            get {
                return ResourceManager.GetString("Measure_Button", resourceCulture);
            }
        }
        
        internal static string MeasureFinish_Button {
            get {
                return ResourceManager.GetString("MeasureFinish_Button", resourceCulture);
            }
        }
        
        internal static string Measurement_TabPageCaption {
            get {
                return ResourceManager.GetString("Measurement_TabPageCaption", resourceCulture);
            }
        }
        
        internal static string MeasureTimes_String {
            get {
                return ResourceManager.GetString("MeasureTimes_String", resourceCulture);
            }
        }
        
        internal static string Menu_AboutSoft {
            get {
                return ResourceManager.GetString("Menu_AboutSoft", resourceCulture);
            }
        }
        
        internal static string Menu_AutoMeasurement {
            get {
                return ResourceManager.GetString("Menu_AutoMeasurement", resourceCulture);
            }
        }
        
        internal static string Menu_Calibration {
            get {
                return ResourceManager.GetString("Menu_Calibration", resourceCulture);
            }
        }
        
        internal static string Menu_CreatNewFile {
            get {
                return ResourceManager.GetString("Menu_CreatNewFile", resourceCulture);
            }
        }
        
        internal static string Menu_DataTransmission {
            get {
                return ResourceManager.GetString("Menu_DataTransmission", resourceCulture);
            }
        }
        
        internal static string Menu_DataTransmissionToPc {
            get {
                return ResourceManager.GetString("Menu_DataTransmissionToPc", resourceCulture);
            }
        }
        
        internal static string Menu_ExportExcel {
            get {
                return ResourceManager.GetString("Menu_ExportExcel", resourceCulture);
            }
        }
        
        internal static string Menu_File {
            get {
                return ResourceManager.GetString("Menu_File", resourceCulture);
            }
        }
        
        internal static string Menu_FileSaveAs {
            get {
                return ResourceManager.GetString("Menu_FileSaveAs", resourceCulture);
            }
        }
        
        internal static string Menu_Help {
            get {
                return ResourceManager.GetString("Menu_Help", resourceCulture);
            }
        }
        
        internal static string Menu_ManualInputStandard {
            get {
                return ResourceManager.GetString("Menu_ManualInputStandard", resourceCulture);
            }
        }
        
        internal static string Menu_ManualMeasurement {
            get {
                return ResourceManager.GetString("Menu_ManualMeasurement", resourceCulture);
            }
        }
        
        internal static string Menu_Measurement {
            get {
                return ResourceManager.GetString("Menu_Measurement", resourceCulture);
            }
        }
        
        internal static string Menu_ModifyCalibrationValues {
            get {
                return ResourceManager.GetString("Menu_ModifyCalibrationValues", resourceCulture);
            }
        }
        
        internal static string Menu_OpenFile {
            get {
                return ResourceManager.GetString("Menu_OpenFile", resourceCulture);
            }
        }
        
        internal static string Menu_Print {
            get {
                return ResourceManager.GetString("Menu_Print", resourceCulture);
            }
        }
        
        internal static string Menu_PrintInfoSetting {
            get {
                return ResourceManager.GetString("Menu_PrintInfoSetting", resourceCulture);
            }
        }
        
        internal static string Menu_PrintView {
            get {
                return ResourceManager.GetString("Menu_PrintView", resourceCulture);
            }
        }
        
        internal static string Menu_Quit {
            get {
                return ResourceManager.GetString("Menu_Quit", resourceCulture);
            }
        }
        
        internal static string Menu_SaveFile {
            get {
                return ResourceManager.GetString("Menu_SaveFile", resourceCulture);
            }
        }
        
        internal static string Menu_Setting {
            get {
                return ResourceManager.GetString("Menu_Setting", resourceCulture);
            }
        }
        
        internal static string Menu_SpecifyStandardLibraryPath {
            get {
                return ResourceManager.GetString("Menu_SpecifyStandardLibraryPath", resourceCulture);
            }
        }
        
        internal static string Menu_StandardLibrary {
            get {
                return ResourceManager.GetString("Menu_StandardLibrary", resourceCulture);
            }
        }
        
        internal static string Menu_ToleranceSetting {
            get {
                return ResourceManager.GetString("Menu_ToleranceSetting", resourceCulture);
            }
        }
        
        internal static string Menu_UseInstructions {
            get {
                return ResourceManager.GetString("Menu_UseInstructions", resourceCulture);
            }
        }
        
        internal static string Menu_View {
            get {
                return ResourceManager.GetString("Menu_View", resourceCulture);
            }
        }
        
        internal static string Menu_ViewStatusBar {
            get {
                return ResourceManager.GetString("Menu_ViewStatusBar", resourceCulture);
            }
        }
        
        internal static string Menu_ViewToolBar {
            get {
                return ResourceManager.GetString("Menu_ViewToolBar", resourceCulture);
            }
        }
        
        internal static string Name_Grid {
            get {
                return ResourceManager.GetString("Name_Grid", resourceCulture);
            }
        }
        
        internal static string NoDataRecordInInstrument__Prompt {
            get {
                return ResourceManager.GetString("NoDataRecordInInstrument__Prompt", resourceCulture);
            }
        }
        
        internal static string NoFind_String {
            get {
                return ResourceManager.GetString("NoFind_String", resourceCulture);
            }
        }
        
        internal static string Open_Button {
            get {
                return ResourceManager.GetString("Open_Button", resourceCulture);
            }
        }
        
        internal static string OperateSuccessful_String {
            get {
                return ResourceManager.GetString("OperateSuccessful_String", resourceCulture);
            }
        }
        
        internal static string Operator_String {
            get {
                return ResourceManager.GetString("Operator_String", resourceCulture);
            }
        }
        
        internal static string Operator_String1 {
            get {
                return ResourceManager.GetString("Operator_String1", resourceCulture);
            }
        }
        
        internal static string Pass_String {
            get {
                return ResourceManager.GetString("Pass_String", resourceCulture);
            }
        }
        
        internal static string Pause_Button {
            get {
                return ResourceManager.GetString("Pause_Button", resourceCulture);
            }
        }
        
        internal static string PlsClickCalibrationToOpreate {
            get {
                return ResourceManager.GetString("PlsClickCalibrationToOpreate", resourceCulture);
            }
        }
        
        internal static string PlsInputDegree20_Prompt {
            get {
                return ResourceManager.GetString("PlsInputDegree20_Prompt", resourceCulture);
            }
        }
        
        internal static string PlsInputDegree60_Prompt {
            get {
                return ResourceManager.GetString("PlsInputDegree60_Prompt", resourceCulture);
            }
        }
        
        internal static string PlsInputDegree85_Prompt {
            get {
                return ResourceManager.GetString("PlsInputDegree85_Prompt", resourceCulture);
            }
        }
        
        internal static string PlsInputFindKeys_String {
            get {
                return ResourceManager.GetString("PlsInputFindKeys_String", resourceCulture);
            }
        }
        
        internal static string PlsInputNewName_Prompt {
            get {
                return ResourceManager.GetString("PlsInputNewName_Prompt", resourceCulture);
            }
        }
        
        internal static string PlsInputNewName_String {
            get {
                return ResourceManager.GetString("PlsInputNewName_String", resourceCulture);
            }
        }
        
        internal static string PlsInputStandardName_String {
            get {
                return ResourceManager.GetString("PlsInputStandardName_String", resourceCulture);
            }
        }
        
        internal static string PlsInputStandardValue_Prompt {
            get {
                return ResourceManager.GetString("PlsInputStandardValue_Prompt", resourceCulture);
            }
        }
        
        internal static string PlsInputStandardValue_String {
            get {
                return ResourceManager.GetString("PlsInputStandardValue_String", resourceCulture);
            }
        }
        
        internal static string PlsInputThePrefixOfName_Prompt {
            get {
                return ResourceManager.GetString("PlsInputThePrefixOfName_Prompt", resourceCulture);
            }
        }
        
        internal static string PortConnectFail {
            get {
                return ResourceManager.GetString("PortConnectFail", resourceCulture);
            }
        }
        
        internal static string PortConnectSuccessful {
            get {
                return ResourceManager.GetString("PortConnectSuccessful", resourceCulture);
            }
        }
        
        internal static string PortsError_Prompt {
            get {
                return ResourceManager.GetString("PortsError_Prompt", resourceCulture);
            }
        }
        
        internal static string PreFixOfTheName_String {
            get {
                return ResourceManager.GetString("PreFixOfTheName_String", resourceCulture);
            }
        }
        
        internal static string PrintTitleName_String {
            get {
                return ResourceManager.GetString("PrintTitleName_String", resourceCulture);
            }
        }
        
        internal static string ProductName_String {
            get {
                return ResourceManager.GetString("ProductName_String", resourceCulture);
            }
        }
        
        internal static string ProductName_String1 {
            get {
                return ResourceManager.GetString("ProductName_String1", resourceCulture);
            }
        }
        
        internal static string ProductNo_String {
            get {
                return ResourceManager.GetString("ProductNo_String", resourceCulture);
            }
        }
        
        internal static string ProductNo_String1 {
            get {
                return ResourceManager.GetString("ProductNo_String1", resourceCulture);
            }
        }
        
        internal static string Prompt_String {
            get {
                return ResourceManager.GetString("Prompt_String", resourceCulture);
            }
        }
        
        internal static string Quit_Button {
            get {
                return ResourceManager.GetString("Quit_Button", resourceCulture);
            }
        }
        
        internal static string RecRenameRepeat_Prompt {
            get {
                return ResourceManager.GetString("RecRenameRepeat_Prompt", resourceCulture);
            }
        }
        
        internal static string RefreshError_Prompt {
            get {
                return ResourceManager.GetString("RefreshError_Prompt", resourceCulture);
            }
        }
        
        internal static string Rename_String {
            get {
                return ResourceManager.GetString("Rename_String", resourceCulture);
            }
        }
        
        internal static string Result_Grid {
            get {
                return ResourceManager.GetString("Result_Grid", resourceCulture);
            }
        }
        
        internal static string SampleType_Grid {
            get {
                return ResourceManager.GetString("SampleType_Grid", resourceCulture);
            }
        }
        
        internal static string Save_Button {
            get {
                return ResourceManager.GetString("Save_Button", resourceCulture);
            }
        }
        
        internal static string SaveDataToStandLibrary {
            get {
                return ResourceManager.GetString("SaveDataToStandLibrary", resourceCulture);
            }
        }
        
        internal static string SaveSeccessful_String {
            get {
                return ResourceManager.GetString("SaveSeccessful_String", resourceCulture);
            }
        }
        
        internal static string SelectDataSourceFileToExport {
            get {
                return ResourceManager.GetString("SelectDataSourceFileToExport", resourceCulture);
            }
        }
        
        internal static string SerialNumber_Grid {
            get {
                return ResourceManager.GetString("SerialNumber_Grid", resourceCulture);
            }
        }
        
        internal static string SetStandardLibPathFrist_String {
            get {
                return ResourceManager.GetString("SetStandardLibPathFrist_String", resourceCulture);
            }
        }
        
        internal static string SoftwareDescription_String {
            get {
                return ResourceManager.GetString("SoftwareDescription_String", resourceCulture);
            }
        }
        
        internal static string SoftwareName_String {
            get {
                return ResourceManager.GetString("SoftwareName_String", resourceCulture);
            }
        }
        
        internal static string StandardLibFileNotOpen_String {
            get {
                return ResourceManager.GetString("StandardLibFileNotOpen_String", resourceCulture);
            }
        }
        
        internal static string StandardLibrary_TabPageCaption {
            get {
                return ResourceManager.GetString("StandardLibrary_TabPageCaption", resourceCulture);
            }
        }
        
        internal static string StandardLibraryPathErr_String {
            get {
                return ResourceManager.GetString("StandardLibraryPathErr_String", resourceCulture);
            }
        }
        
        internal static string StandardLibraryPathErr_String1 {
            get {
                return ResourceManager.GetString("StandardLibraryPathErr_String1", resourceCulture);
            }
        }
        
        internal static string StandarSample_Grid {
            get {
                return ResourceManager.GetString("StandarSample_Grid", resourceCulture);
            }
        }
        
        internal static string Start_Button {
            get {
                return ResourceManager.GetString("Start_Button", resourceCulture);
            }
        }
        
        internal static string StartRunning_Prompt {
            get {
                return ResourceManager.GetString("StartRunning_Prompt", resourceCulture);
            }
        }
        
        internal static string StatusBar_InstrumentType {
            get {
                return ResourceManager.GetString("StatusBar_InstrumentType", resourceCulture);
            }
        }
        
        internal static string StatusBar_ViewPortInfo {
            get {
                return ResourceManager.GetString("StatusBar_ViewPortInfo", resourceCulture);
            }
        }
        
        internal static string Sure_Button {
            get {
                return ResourceManager.GetString("Sure_Button", resourceCulture);
            }
        }
        
        internal static string TestSample_Grid {
            get {
                return ResourceManager.GetString("TestSample_Grid", resourceCulture);
            }
        }
        
        internal static string TimeTicks_String {
            get {
                return ResourceManager.GetString("TimeTicks_String", resourceCulture);
            }
        }
        
        internal static string Tolerance_String {
            get {
                return ResourceManager.GetString("Tolerance_String", resourceCulture);
            }
        }
        
        internal static string UnitName_String {
            get {
                return ResourceManager.GetString("UnitName_String", resourceCulture);
            }
        }
        
        internal static string UnitName_String1 {
            get {
                return ResourceManager.GetString("UnitName_String1", resourceCulture);
            }
        }
        
        internal static string Unknow_String {
            get {
                return ResourceManager.GetString("Unknow_String", resourceCulture);
            }
        }
        
        internal static string Version_String {
            get {
                return ResourceManager.GetString("Version_String", resourceCulture);
            }
        }
        
        internal static string WhetherSaveFile_1 {
            get {
                return ResourceManager.GetString("WhetherSaveFile_1", resourceCulture);
            }
        }
        
        internal static string WriteIn_Button {
            get {
                return ResourceManager.GetString("WriteIn_Button", resourceCulture);
            }
        }
    }
}
