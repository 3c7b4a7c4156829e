// Stand-in for the Jet 4.0 OleDb provider (System.Data.OleDb), which exists only on Windows: the
// members GlossDAL calls, handing on to SQLite through Mono.Data.Sqlite. Jet's behaviour that the
// callers meet is kept: "Data Source=" names the file, opening a missing file fails, the column
// type autoincrement is an integer key, and integers come back as Int32 (Jet's Long).
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Sqlite;
        readonly string file;

        public OleDbConnection(string connectionString)
        {
            file = DataSource(connectionString);
            Sqlite = new SqliteConnection("Data Source=" + file + ";Version=3");
        }

        internal static string DataSource(string connectionString)
        {
            foreach (string part in connectionString.Split(';'))
            {
                string[] pair = part.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    return pair[1].Trim();
            }
            throw new ArgumentException("No Data Source in the connection string.");
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(this);
        }

        public void Open()
        {
            // A missing file throws FileNotFoundException here, where the Jet provider raises an
            // OleDbException instead.
            if (!File.Exists(file))
                throw new FileNotFoundException("Could not find file '" + file + "'.", file);
            Sqlite.Open();
        }

        public void Dispose()
        {
            Sqlite.Dispose();
        }
    }

    public class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
    }

    public class OleDbCommand : IDisposable
    {
        readonly OleDbConnection connection;

        internal OleDbCommand(OleDbConnection connection)
        {
            this.connection = connection;
            Parameters = new OleDbParameterCollection();
        }

        public string CommandText { get; set; }
        public OleDbParameterCollection Parameters { get; private set; }

        internal SqliteCommand ToSqlite()
        {
            SqliteCommand cmd = connection.Sqlite.CreateCommand();
            cmd.CommandText = Regex.Replace(CommandText, @"\bautoincrement(\s+primary\s+key)?", "integer primary key autoincrement", RegexOptions.IgnoreCase);
            foreach (OleDbParameter p in Parameters)
                cmd.Parameters.AddWithValue(p.ParameterName, p.Value);
            return cmd;
        }

        internal static object JetValue(object value)
        {
            return value is long ? (object)Convert.ToInt32(value) : value;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = ToSqlite())
                return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = ToSqlite())
                return JetValue(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Dispose does nothing in this stub; each SQLite command is made and disposed within the
        /// call that runs it.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class OleDbDataAdapter
    {
        readonly OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand command)
        {
            this.command = command;
        }

        public int Fill(DataTable dt)
        {
            using (SqliteCommand cmd = command.ToSqlite())
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    Type type = reader.GetFieldType(i);
                    dt.Columns.Add(reader.GetName(i), type == typeof(long) ? typeof(int) : type);
                }
                int rows = 0;
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    for (int i = 0; i < values.Length; i++)
                        values[i] = OleDbCommand.JetValue(reader.GetValue(i));
                    dt.Rows.Add(values);
                    rows++;
                }
                return rows;
            }
        }
    }
}
