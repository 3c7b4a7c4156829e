/*
 * Creates an Access database file through ADOX and runs SQL on it through OleDb. Each Execute
 * helper opens its own connection from FileGlobal.sqlPath, attaches the given parameters, runs one
 * command and disposes the connection before returning, so no connection is shared between calls.
 */
using System.Data;
using System.Data.OleDb;
using ADOX;
using Gloss_Global;

namespace Gloss.DAL
{
    public class SqlHelper
    {
        //创建库文件
        public static void CreatDB(string sqlPath)
        {
            try
            {
                Catalog catlog = new Catalog();
                catlog.Create(sqlPath);
                // The table is created through FileGlobal.sqlPath, not through sqlPath, so both
                // must point to the same database for the new file to get its table.
                CreatTables();
            }
            catch
            {
            }
        }
        /// <summary>
        /// 创建表T_StandardSample
        /// </summary>
        public static void CreatTables()
        {
            // The three degree columns allow NULL so a sample may lack a reading at some angles,
            // while name and date are required.
            string sql = "Create table T_StandardSample" +
                "(Uid autoincrement primary key," +
                "sampleName nVarChar(50) not null," +
                "degree20 decimal(6,1) null," +
                "degree60 decimal(6,1) null," +
                "degree85 decimal(6,1) null," +
                "testDate DateTime not null)";
            ExecutNonQuery(sql);
        }
        public static int ExecutNonQuery(string sql, params OleDbParameter[] parms)
        {
            using (OleDbConnection conn = new OleDbConnection(FileGlobal.sqlPath))
            {
                using (OleDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    // With no parameters passed, parms is an empty array and nothing is added.
                    cmd.Parameters.AddRange(parms);
                    conn.Open();
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        //执行Sql语句返回首行首列
        public static object ExecuteScalar(string sql, params OleDbParameter[] parms)
        {
            using (OleDbConnection conn = new OleDbConnection(FileGlobal.sqlPath))
            {
                using (OleDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.AddRange(parms);
                    conn.Open();
                    // Returns the first column of the first row, or null when the query yields no
                    // rows.
                    return cmd.ExecuteScalar();
                }
            }
        }
        //数据填充到DataTable中
        public static DataTable ExecuteDataTable(string sql, params OleDbParameter[] parms)
        {
            using (OleDbConnection conn = new OleDbConnection(FileGlobal.sqlPath))
            {
                using (OleDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.AddRange(parms);
                    conn.Open();
                    OleDbDataAdapter adp = new OleDbDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    // Fill runs on the already open connection and leaves it open; the using block
                    // closes it.
                    adp.Fill(dt);
                    return dt;
                }
            }
        }
    }
}
