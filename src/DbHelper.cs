using System;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// 数据访问帮助类:经 SQLHelper 执行带参数的 SQL 语句,连接字符串与异常处理都在 SQLHelper 中
    /// </summary>
    public class DbHelper
    {
        #region 执行带参数的SQL语句

        /// <summary>
        /// 是否存在记录(查询结果第一行第一列的计数大于0)
        /// </summary>
        /// <param name="strSql">计数查询语句</param>
        /// <param name="cmdParms">参数</param>
        public static bool Exists(string strSql, params SqlParameter[] cmdParms)
        {
            SqlCommand cmd = new SqlCommand(strSql);
            cmd.Parameters.AddRange(cmdParms);
            DataSet ds = new SQLHelper().SelectDataSet(cmd, new string[] { "ds" });
            return Convert.ToInt32(ds.Tables[0].Rows[0][0]) > 0;
        }

        /// <summary>
        /// 执行SQL语句,返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="cmdParms">参数</param>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            SqlCommand cmd = new SqlCommand(SQLString);
            cmd.Parameters.AddRange(cmdParms);
            return new SQLHelper().ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// 执行查询语句,返回DataSet
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        public static DataSet Query(string SQLString)
        {
            return new SQLHelper().ExecuteDataSet(SQLString, "ds");
        }

        #endregion
    }
}
