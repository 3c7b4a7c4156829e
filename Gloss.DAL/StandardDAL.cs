/*
 * Maps rows of T_StandardSample to and from MeasurementParameters through SqlHelper. Reads turn
 * NULL degree columns into null values, and writes turn null values back into NULLs. Lookups and
 * deletes go by sampleName, while the rename goes by Uid, which GetIDByName supplies.
 * JudgeTempName can be checked before AddMeasurementParm to keep names unique.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using Gloss_Global;
namespace Gloss.DAL
{
    public class StandardDAL
    {
        /// <summary>
        /// GetAll
        /// </summary>
        /// <returns></returns>
        public static MeasurementParameters[] GetALL()
        {
            string sql = "select * from T_StandardSample";
            DataTable dt = SqlHelper.ExecuteDataTable(sql);
            // The array is sized to the row count, so an empty table gives an empty array.
            MeasurementParameters[] mps = new MeasurementParameters[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                mps[i] = GetItemsFromRow(dt.Rows[i]);
            }
            return mps;
        }
        private static MeasurementParameters GetItemsFromRow(DataRow dr)
        {
            MeasurementParameters temp = new MeasurementParameters();
            temp.TempName = dr["sampleName"].ToString();
            // A NULL column holds DBNull, whose ToString is an empty string, so it maps to null; a
            // stored 12.5 maps to 12.5.
            temp.Degree20 = (dr["degree20"].ToString() == "") ? null : new double?(Convert.ToDouble(dr["degree20"]));
            temp.Degree60 = (dr["degree60"].ToString() == "") ? null : new double?(Convert.ToDouble(dr["degree60"]));
            temp.Degree85 = (dr["degree85"].ToString() == "") ? null : new double?(Convert.ToDouble(dr["degree85"]));
            // The date is kept as text, formatted by the current culture.
            temp.DateTime = dr["testDate"].ToString();
            return temp;
        }
        //Judge Temp
        public static bool JudgeTempName(string name)
        {
            string Sql = "select count(*) from T_StandardSample where sampleName=@sampleName ";
            DataTable dt;
            OleDbParameter[] olp = new OleDbParameter[1];
            olp[0] = new OleDbParameter("@sampleName", name);
            dt = SqlHelper.ExecuteDataTable(Sql, olp);
            // COUNT(*) always returns one row, so Rows[0] exists; true means no sample has this
            // name yet.
            if (Convert.ToInt32(dt.Rows[0][0]) == 0)
                return true;
            else
                return false;
        }
        public static int? GetIDByName(string name)
        {
            string Sql = "select Uid from T_StandardSample where sampleName=@sampleName ";
            OleDbParameter[] olp = new OleDbParameter[1];
            olp[0] = new OleDbParameter("@sampleName", name);
            // No matching row gives null, which casts to a null int?; with duplicate names the
            // first row's Uid is returned.
            return (int?)SqlHelper.ExecuteScalar(Sql, olp);
        }
        //添加一条记录
        public static int AddMeasurementParm(MeasurementParameters mp)
        {
            string sqlInsert = "insert into T_StandardSample(sampleName,degree20,degree60,degree85,testDate) values (@sampleName,@degree20,@degree60,@degree85,@testDate)";
            // OleDb binds parameters by position, not by name, so this order must follow the
            // placeholders in the insert.
            OleDbParameter[] parm = new OleDbParameter[]{
  new OleDbParameter("@sampleName",mp.TempName),
  new OleDbParameter("@degree20",GetValueFormObj(mp.Degree20)),
  new OleDbParameter("@degree60",GetValueFormObj(mp.Degree60)),
  new OleDbParameter("@degree85",GetValueFormObj(mp.Degree85)),
  new OleDbParameter("@testDate",mp.DateTime),
 };
            return SqlHelper.ExecutNonQuery(sqlInsert, parm);
        }
        /// <summary>
        /// RefreshMeasurementParm
        /// </summary>
        /// <param name="name"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static int RefreshMeasurementParm(string name, int id)
        {
            // Only the name changes; 0 is returned when no row has this id.
            string sqlUpdate = "Update [T_StandardSample] Set [sampleName]=@sampleName where [Uid]=@id";
            OleDbParameter[] parm = new OleDbParameter[]{
                new OleDbParameter("@sampleName",name),
                new OleDbParameter("@id",id),
            };
            return SqlHelper.ExecutNonQuery(sqlUpdate, parm);
        }
        public static int DeleteMeasurementParm(string name)
        {
            // Removes every row with this name and returns how many were removed.
            string sqlDelete = "delete from T_StandardSample where sampleName=@sampleName";
            OleDbParameter[] parm = new OleDbParameter[]{
                new OleDbParameter("@sampleName",name),
            };
            return SqlHelper.ExecutNonQuery(sqlDelete, parm);
        }
        /// <summary>
        /// An empty double? boxes to null, and a null parameter value is not sent as SQL NULL, so
        /// DBNull.Value takes its place.
        /// </summary>
        private static object GetValueFormObj(object obj)
        {
            if (obj == null)
                return DBNull.Value;
            else
                return obj;
        }
    }
}
