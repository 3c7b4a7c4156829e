/*
 * Builds a Jet 4.0 OLE DB connection string around the given database path, stores it in
 * FileGlobal.sqlPath and returns the same string.
 */
namespace Gloss_Global
{
    public class ObtainPath
    {
        #region
        public static string GetSqlPath(string filePath)
        {
            FileGlobal.sqlPath = @"Provider=Microsoft.Jet.OLEDB.4.0;" +
                        "Data Source=" + filePath + ";" +
                        "Jet OLEDB:Database password=<database-password>;" +
                        "Jet OLEDB:Engine Type=5";
            return FileGlobal.sqlPath;
        }
        #endregion

    }
}
