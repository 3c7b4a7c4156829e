/*
 * Loads saved settings into FileGlobal's static fields from SysIni\config.ini under the
 * application's base directory, and creates that file with defaults when it is missing.
 * Construction does all the work, so a ReadWriteSysPra must be created before code relies on
 * printInfo, toleranceInfo, selectionOfSample, filePath, autoTestSecond, autoTestTimes or
 * CalibrationValues. Reads go through windowsApi.GetSysInitFile, which writes back a default for
 * any absent key. The creating branches use WriteSysInitFile and take each written value as the
 * loaded one. Numeric text becomes nullable doubles through GlobalHelper.GetValueFromString,
 * except for the two timing keys, which go through Convert.
 */
using System;
using System.IO;
using System.Text;

namespace Gloss_Global
{
    public class ReadWriteSysPra
    {
        /// <summary>
        /// Each construction re-reads config.ini and overwrites the shared FileGlobal fields,
        /// replacing any values they held in memory.
        /// </summary>
        public ReadWriteSysPra()  
        {
            GetSysPra();
        }

        /// <summary>
        /// Takes one of three paths. With the folder and file both present, it reads every key.
        /// With the folder but no file, or with no folder, it writes a default for every key and
        /// loads those defaults. The two writing branches list the same keys with the same defaults
        /// and must be kept in step.
        /// </summary>
        private void GetSysPra()
        {
            // For a base directory of C:\App\ this gives C:\App\SysIni; the file name is appended
            // only once the folder is known to exist or has been created.
            string filepath = System.IO.Path.Combine(FileGlobal.StartupPath, "SysIni");
            // One buffer is shared by every read; its capacity of 255 matches the size that every
            // GetSysInitFile call below passes.
            StringBuilder sb = new StringBuilder(255);
            // The wrapper keeps no state of its own, so this one instance serves all reads and
            // writes.
            windowsApi initFile = new windowsApi();
            // Any exception ends the load at the key that raised it: fields assigned before it
            // keep their new values, fields after it keep whatever they held, and nothing is
            // reported. For example, AutoTestTimes stored as 1.5 makes Convert.ToInt32 throw, so
            // the three calibration values are left unchanged.
            try
            {
                if (Directory.Exists(filepath))
                {
                    filepath = System.IO.Path.Combine(filepath, "config.ini");
                    if (System.IO.File.Exists(filepath))
                    {
                        // Defaults passed in this branch are empty but for the auto-test keys, so a
                        // key missing from an existing file is added as empty even where the
                        // new-file branch writes 10.0.
                        FileGlobal.printInfo.Department_String = initFile.GetSysInitFile("Print", "Department", sb, 255, "", filepath);
                        FileGlobal.printInfo.FileNO_String = initFile.GetSysInitFile("Print", "FileNO", sb, 255, "", filepath);
                        FileGlobal.printInfo.OperatorR_String = initFile.GetSysInitFile("Print", "OperatorR", sb, 255, "", filepath);
                        FileGlobal.printInfo.ProductName_String = initFile.GetSysInitFile("Print", "ProductName", sb, 255, "", filepath);
                        FileGlobal.printInfo.ProductNO_String = initFile.GetSysInitFile("Print", "ProductNO", sb, 255, "", filepath);
                        FileGlobal.printInfo.UnitName_String = initFile.GetSysInitFile("Print", "UnitName", sb, 255, "", filepath);

                        // GetValueFromString turns the trimmed text into the nullable double that
                        // the ToleranceInfo property holds.
                        FileGlobal.toleranceInfo.Degree20 = GlobalHelper.GetValueFromString(initFile.GetSysInitFile("Tolerance", "Degree20", sb, 255, "", filepath));
                        FileGlobal.toleranceInfo.Degree60 = GlobalHelper.GetValueFromString(initFile.GetSysInitFile("Tolerance", "Degree60", sb, 255, "", filepath));
                        FileGlobal.toleranceInfo.Degree85 = GlobalHelper.GetValueFromString(initFile.GetSysInitFile("Tolerance", "Degree85", sb, 255, "", filepath));

                        // The database file path; ObtainPath.GetSqlPath can turn it into a
                        // connection string.
                        FileGlobal.filePath = initFile.GetSysInitFile("SQL", "FilePath", sb, 255, "", filepath);

                        // Sample keys end in S and calibration keys end in C. Every key name
                        // appears in all three branches, so renaming one in a single branch leaves
                        // the old key in existing files and adds a new one beside it.
                        FileGlobal.selectionOfSample.TempName = initFile.GetSysInitFile("Standard", "TempName", sb, 255, "", filepath);
                        FileGlobal.selectionOfSample.Degree20 = GlobalHelper.GetValueFromString(initFile.GetSysInitFile("Standard", "Degree20S", sb, 255, "", filepath));
                        FileGlobal.selectionOfSample.Degree60 = GlobalHelper.GetValueFromString(initFile.GetSysInitFile("Standard", "Degree60S", sb, 255, "", filepath));
                        FileGlobal.selectionOfSample.Degree85 = GlobalHelper.GetValueFromString(initFile.GetSysInitFile("Standard", "Degree85S", sb, 255, "", filepath));
                        // Kept as the stored text, trimmed, with no date parsing.
                        FileGlobal.selectionOfSample.DateTime = initFile.GetSysInitFile("Standard", "DateTime", sb, 255, "", filepath);
                        // An empty or missing AutoTestSecond or AutoTestTimes in an existing file
                        // gets the new-file default, so the load goes on to the calibration keys.
                        FileGlobal.autoTestSecond = Convert.ToDouble(initFile.GetSysInitFile("Times", "AutoTestSecond", sb, 255, "2.0", filepath));
                        FileGlobal.autoTestTimes = Convert.ToInt32(initFile.GetSysInitFile("Times", "AutoTestTimes", sb, 255, "100", filepath));

                        FileGlobal.CalibrationValues.Degree20 = GlobalHelper.GetValueFromString(initFile.GetSysInitFile("Calibration", "Degree20C", sb, 255, "", filepath));
                        FileGlobal.CalibrationValues.Degree60 = GlobalHelper.GetValueFromString(initFile.GetSysInitFile("Calibration", "Degree60C", sb, 255, "", filepath));
                        FileGlobal.CalibrationValues.Degree85 = GlobalHelper.GetValueFromString(initFile.GetSysInitFile("Calibration", "Degree85C", sb, 255, "", filepath));
                    }
                    else
                    {
                        // WritePrivateProfileString creates config.ini on its first write. Each
                        // field receives the trimmed default just written, so memory and file
                        // agree without reading the file back.
                        FileGlobal.printInfo.Department_String = initFile.WriteSysInitFile("Print", "Department", "", filepath);
                        FileGlobal.printInfo.FileNO_String = initFile.WriteSysInitFile("Print", "FileNO", "", filepath);
                        FileGlobal.printInfo.OperatorR_String = initFile.WriteSysInitFile("Print", "OperatorR", "", filepath);
                        FileGlobal.printInfo.ProductName_String = initFile.WriteSysInitFile("Print", "ProductName", "", filepath);
                        FileGlobal.printInfo.ProductNO_String = initFile.WriteSysInitFile("Print", "ProductNO", "", filepath);
                        FileGlobal.printInfo.UnitName_String = initFile.WriteSysInitFile("Print", "UnitName", "", filepath);


                        // Only the tolerance keys get a numeric default here; the sample and
                        // calibration readings start empty.
                        FileGlobal.toleranceInfo.Degree20 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Tolerance", "Degree20", "10.0", filepath));
                        FileGlobal.toleranceInfo.Degree60 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Tolerance", "Degree60", "10.0", filepath));
                        FileGlobal.toleranceInfo.Degree85 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Tolerance", "Degree85", "10.0", filepath));

                        // With an empty default, a new file starts with no database path, so
                        // FileGlobal.filePath starts empty.
                        FileGlobal.filePath = initFile.WriteSysInitFile("SQL", "FilePath", "", filepath);

                        FileGlobal.selectionOfSample.TempName = initFile.WriteSysInitFile("Standard", "TempName", "", filepath);
                        FileGlobal.selectionOfSample.Degree20 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Standard", "Degree20S", "", filepath));
                        FileGlobal.selectionOfSample.Degree60 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Standard", "Degree60S", "", filepath));
                        FileGlobal.selectionOfSample.Degree85 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Standard", "Degree85S", "", filepath));
                        FileGlobal.selectionOfSample.DateTime = initFile.WriteSysInitFile("Standard", "DateTime", "", filepath);
                        // 2.0 and 100 parse to the same values FileGlobal starts with, so these
                        // two assignments leave the fields as they were unless an earlier load
                        // changed them.
                        FileGlobal.autoTestSecond = Convert.ToDouble(initFile.WriteSysInitFile("Times", "AutoTestSecond", "2.0", filepath));
                        FileGlobal.autoTestTimes = Convert.ToInt32(initFile.WriteSysInitFile("Times", "AutoTestTimes", "100", filepath));

                        FileGlobal.CalibrationValues.Degree20 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Calibration", "Degree20C", "", filepath));
                        FileGlobal.CalibrationValues.Degree60 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Calibration", "Degree60C", "", filepath));
                        FileGlobal.CalibrationValues.Degree85 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Calibration", "Degree85C", "", filepath));
                    }
                }
                else
                {
                    // CreateDirectory also makes any missing parent folders, and the ini file
                    // itself appears on the first write below.
                    Directory.CreateDirectory(filepath);
                    filepath = System.IO.Path.Combine(filepath, "config.ini");

                    // Same keys and defaults as the missing-file branch above.
                    FileGlobal.printInfo.Department_String = initFile.WriteSysInitFile("Print", "Department", "", filepath);
                    FileGlobal.printInfo.FileNO_String = initFile.WriteSysInitFile("Print", "FileNO", "", filepath);
                    FileGlobal.printInfo.OperatorR_String = initFile.WriteSysInitFile("Print", "OperatorR", "", filepath);
                    FileGlobal.printInfo.ProductName_String = initFile.WriteSysInitFile("Print", "ProductName", "", filepath);
                    FileGlobal.printInfo.ProductNO_String = initFile.WriteSysInitFile("Print", "ProductNO", "", filepath);
                    FileGlobal.printInfo.UnitName_String = initFile.WriteSysInitFile("Print", "UnitName", "", filepath);

                    FileGlobal.toleranceInfo.Degree20 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Tolerance", "Degree20", "10.0", filepath));
                    FileGlobal.toleranceInfo.Degree60 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Tolerance", "Degree60", "10.0", filepath));
                    FileGlobal.toleranceInfo.Degree85 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Tolerance", "Degree85", "10.0", filepath));

                    FileGlobal.filePath = initFile.WriteSysInitFile("SQL", "FilePath", "", filepath);

                    FileGlobal.selectionOfSample.TempName = initFile.WriteSysInitFile("Standard", "TempName", "", filepath);
                    FileGlobal.selectionOfSample.Degree20 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Standard", "Degree20S", "", filepath));
                    FileGlobal.selectionOfSample.Degree60 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Standard", "Degree60S", "", filepath));
                    FileGlobal.selectionOfSample.Degree85 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Standard", "Degree85S", "", filepath));
                    FileGlobal.selectionOfSample.DateTime = initFile.WriteSysInitFile("Standard", "DateTime", "", filepath);
                    FileGlobal.autoTestSecond = Convert.ToDouble(initFile.WriteSysInitFile("Times", "AutoTestSecond", "2.0", filepath));
                    FileGlobal.autoTestTimes = Convert.ToInt32(initFile.WriteSysInitFile("Times", "AutoTestTimes", "100", filepath));

                    FileGlobal.CalibrationValues.Degree20 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Calibration", "Degree20C", "", filepath));
                    FileGlobal.CalibrationValues.Degree60 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Calibration", "Degree60C", "", filepath));
                    FileGlobal.CalibrationValues.Degree85 = GlobalHelper.GetValueFromString(initFile.WriteSysInitFile("Calibration", "Degree85C", "", filepath));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
