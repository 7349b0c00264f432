/*
 * Writes operation-log rows to the database through a single insert stored procedure. Both public
 * methods pass a DataTable to DBAdapterUpdate with only an insert command, and AddCommandParam
 * attaches the five log parameters for that command kind.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace DAL
{
    /// <summary>
    /// 操作日志
    /// </summary>
    public class T_sysOperateLog : CommonClass
    {
        SQLHelper DALL = new SQLHelper();

        /// <summary>
        /// 具体操作逻辑处理类需要重写的方法
        /// </summary>
        /// <param name="objSqlCommand"></param>
        public override void AddCommandParam(SqlCommand objSqlCommand, SqlCommandOptEnum optType)
        {
            // Only InsertOpt gets parameters; any other kind leaves the command empty, and this
            // class builds no update or delete commands.
            switch (optType)
            {
                case SqlCommandOptEnum.InsertOpt: //为Insert的数据源增加参数
                    this.AddParameter_Insert(objSqlCommand);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 增加用户操作日志
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public bool InsertsysOperateLog_ADD(DataTable dt)
        {
            // The update and delete commands are passed as null; P_sysOperateLog_ADD is the only
            // procedure supplied.
            return DALL.DBAdapterUpdate(dt,
                InitSqlSPCommand("P_sysOperateLog_ADD", SqlCommandOptEnum.InsertOpt),
                null,
                null);
        }

        /// <summary>
        /// 封装增加用户操作日志存储过程
        /// </summary>
        /// <param name="commandInsert"></param>
        public void AddParameter_Insert(SqlCommand commandInsert)
        {
            // Each parameter reads the row column of the same name. Operate_Date keeps its time
            // part as DateTime, and the other four are sent as non-Unicode strings.
            SqlParameterCollection objCollection = commandInsert.Parameters;

            objCollection.Add(new SqlParameter("@Log_Content", DbType.AnsiString));
            objCollection["@Log_Content"].SourceColumn = "Log_Content";

            objCollection.Add(new SqlParameter("@Operate_User", DbType.AnsiString));
            objCollection["@Operate_User"].SourceColumn = "Operate_User";

            objCollection.Add(new SqlParameter("@Operate_Date", DbType.DateTime));
            objCollection["@Operate_Date"].SourceColumn = "Operate_Date";

            objCollection.Add(new SqlParameter("@Sys_Company_Code", DbType.AnsiString));
            objCollection["@Sys_Company_Code"].SourceColumn = "Sys_Company_Code";

            objCollection.Add(new SqlParameter("@Operation_Company_Code", DbType.AnsiString));
            objCollection["@Operation_Company_Code"].SourceColumn = "Operation_Company_Code";
        }

        /// <summary>
        /// 记录用户操作日志信息
        /// </summary>
        /// <param name="dt">日志相关信息</param>
        public bool InsertUserLog(DataTable dt)
        {
            // Same call as InsertsysOperateLog_ADD, with the same procedure and null commands, so
            // both methods write a log table identically.
            return DALL.DBAdapterUpdate(dt,
                InitSqlSPCommand("P_sysOperateLog_ADD", SqlCommandOptEnum.InsertOpt),
                null,
                null);
        }
    }
}
