/*
 * Holds six text fields for printed reports, each starting as null. ReadWriteSysPra fills all six
 * from the Print section of config.ini, under keys named like the properties without the _String
 * suffix, such as FileNO and OperatorR. Once a load reaches them, a missing key gives an empty
 * string rather than null.
 */
namespace Gloss_Global
{
   public class PrintInfo
    {
        string fileNO_String = null;

        public string FileNO_String
        {
            get { return fileNO_String; }
            set { fileNO_String = value; }
        }

        string unitName_String = null;

        public string UnitName_String
        {
            get { return unitName_String; }
            set { unitName_String = value; }
        }
        string department_String=null;

        public string Department_String
        {
            get { return department_String; }
            set { department_String = value; }
        }

        string operatorR_String=null;

        public string OperatorR_String
        {
            get { return operatorR_String; }
            set { operatorR_String = value; }
        }

        string productNO_String=null;

        public string ProductNO_String
        {
            get { return productNO_String; }
            set { productNO_String = value; }
        }

        string productName_String=null;

        public string ProductName_String
        {
            get { return productName_String; }
            set { productName_String = value; }
        }
    }
}
