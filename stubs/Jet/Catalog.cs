// Stand-in for ADOX (Microsoft ADO Ext. for DDL and Security), a Windows COM library: Catalog.Create
// makes a new, empty database file for the Jet stand-in in OleDb.cs, and fails, as Jet does, when
// the file already exists.
using System.Data.OleDb;
using System.IO;
using Mono.Data.Sqlite;

namespace ADOX
{
    public class Catalog
    {
        public object Create(string connectionString)
        {
            string file = OleDbConnection.DataSource(connectionString);
            if (File.Exists(file))
                throw new IOException("Database already exists.");
            SqliteConnection.CreateFile(file);
            return null;
        }
    }
}
