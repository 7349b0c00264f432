/*
 * Reads currency types and exchange-rate rows from the database, and writes exchange-rate changes
 * back through stored procedures. Each read builds a plain-text SELECT and passes it to the
 * SQLHelper held in DALL, together with the table name. Each write copies the caller's DataSet
 * into the typed exchange-rate DataSet. It then passes the rate table to DBAdapterUpdate along
 * with insert, update and delete procedure commands from InitSqlSPCommand. The AddCommandParam
 * override chooses the parameter list for each command kind, and every parameter is bound by
 * SourceColumn to the row column of the same name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MODEL;

namespace DAL
{
    /// <summary>
    /// 类名：DALBalanceExchangeRate	
    /// 描述：汇率设置逻辑类
    /// </summary>
    public class DALBalanceExchangeRate : CommonClass
    {
        /// <summary>
        /// One SQLHelper is shared by every query and update on this instance; each call builds its
        /// own SqlCommand, so no command state is kept between calls.
        /// </summary>
        SQLHelper DALL = new SQLHelper();

        #region 货币类型
        /// <summary>
        /// 获取货币类型库
        /// </summary>
        /// <returns></returns>
        public DataSet SelectCurrencyType()
        {
            try
            {
                DataSet ds = new DataSet();
                SqlCommand sqlCmd = new SqlCommand();
                // There is no filter and no ORDER BY, so every currency type row comes back in
                // whatever order the server produces.
                sqlCmd.CommandText = "select * from T_baseBalance_CurrencyType ";
                sqlCmd.CommandType = CommandType.Text;

                string[] srcTables = new string[] { "T_baseBalance_CurrencyType" };
                ds = DALL.SelectDataSet(sqlCmd, srcTables);
                return ds;
            }
            catch (Exception ex)
            { throw ex; }

        }
        #endregion

        #region 汇率设置
        /// <summary>
        /// 获取汇率设置数据
        /// </summary>
        /// <returns></returns>
        public DataSet SelectExchangeRate(string sql)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlCommand sqlCmd = new SqlCommand();
                // sql is appended as-is after WHERE 1=1, so it must start with a connector. For
                // example, " AND Contract_Currency='USD'" gives WHERE 1=1 AND
                // Contract_Currency='USD' ORDER BY RowID. An empty string returns the same rows as
                // the null branch.
                if (sql != null)
                {
                    sqlCmd.CommandText = "select * from T_baseBalanceExchange_Rate WHERE 1=1 " + sql + " ORDER BY RowID";
                }
                else
                {
                    // With null the filter is dropped entirely; both branches sort by RowID, so
                    // row order is the same with or without a filter.
                    sqlCmd.CommandText = "select * from T_baseBalanceExchange_Rate ORDER BY RowID";
                }
               
                sqlCmd.CommandType = CommandType.Text;

                string[] srcTables = new string[] { "T_baseBalanceExchange_Rate" };
                ds = DALL.SelectDataSet(sqlCmd, srcTables);
                return ds;
            }
            catch (Exception ex)
            { throw ex; }

        }

        /// <summary>
        /// 修改汇率设置
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public DataSet UpdateExchangeRate(DataSet ds)
        {
            try
            {
                // Merge copies tables into the typed DataSet by table name and keeps each row's
                // RowState, so only a table named T_baseBalanceExchange_Rate in ds reaches
                // UpdateInfo; ds itself is not changed.
                bool bFlag = false;
                DataSetBalanceExchangeRate dsBalanceExchangeRate = new DataSetBalanceExchangeRate();
                dsBalanceExchangeRate.Merge(ds);
                bFlag = UpdateInfo(dsBalanceExchangeRate.T_baseBalanceExchange_Rate);
                // The result is inverted: null means the write reported success, while a false
                // result hands back the caller's original DataSet, so callers must test for null
                // to learn the outcome.
                if (bFlag)
                {
                    return null;
                }
                return ds;
            }
            catch (Exception ex)
            { throw ex; }
        }
        #endregion

        /// <summary>
        /// Builds one stored-procedure command per row action. Each command is created with the
        /// same enum value that AddCommandParam switches on, so the insert procedure gets the
        /// insert list, and so on.
        /// </summary>
        private bool UpdateInfo(DataTable dt)
        {
            return DALL.DBAdapterUpdate(dt,
                                        InitSqlSPCommand("P_baseBalanceExchange_Rate_ADD", SqlCommandOptEnum.InsertOpt),
                                        InitSqlSPCommand("P_baseBalanceExchange_Rate_Update", SqlCommandOptEnum.UpdateOpt),
                                        InitSqlSPCommand("P_baseBalanceExchange_Rate_Delete", SqlCommandOptEnum.DeleteOpt)
                                        );

        }

        #region 重载方法
        /// <summary>
        /// 具体操作逻辑处理类需要重写的方法
        /// </summary>
        /// <param name="objSqlCommand"></param>
        public override void AddCommandParam(SqlCommand objSqlCommand, SqlCommandOptEnum optType)
        {
            // The optType here matches the value passed to InitSqlSPCommand in UpdateInfo; any
            // other enum value leaves the command with no parameters.
            switch (optType)
            {
                case SqlCommandOptEnum.InsertOpt: //为Insert的数据源增加参数
                    this.AddParameter_Insert(objSqlCommand);
                    break;
                case SqlCommandOptEnum.UpdateOpt://为Update的数据源增加参数
                    this.AddParameter_Update(objSqlCommand);
                    break;
                case SqlCommandOptEnum.DeleteOpt://为Delete的数据源增加参数
                    this.AddParameter_Delete(objSqlCommand);
                    break;
                default:
                    break;
            }

        }

        public void AddParameter_Delete(SqlCommand sqlComandDelete)
        {
            SqlParameterCollection sqlParmCollection = sqlComandDelete.Parameters;

            sqlParmCollection.Add(new SqlParameter("@RowID", DbType.Guid));
            sqlParmCollection["@RowID"].SourceColumn = "RowID";
        }

        /// <summary>
        /// Insert and update use the same twelve parameters in the same order, so a new column must
        /// be added to both lists to reach both procedures.
        /// </summary>
        public void AddParameter_Insert(SqlCommand sqlComandInsert)
        {
            SqlParameterCollection sqlParmCollection = sqlComandInsert.Parameters;

            sqlParmCollection.Add(new SqlParameter("@RowID", DbType.Guid));
            sqlParmCollection["@RowID"].SourceColumn = "RowID";

            sqlParmCollection.Add(new SqlParameter("@Contract_Currency", DbType.AnsiString));
            sqlParmCollection["@Contract_Currency"].SourceColumn = "Contract_Currency";

            sqlParmCollection.Add(new SqlParameter("@Balance_Currency", DbType.AnsiString));
            sqlParmCollection["@Balance_Currency"].SourceColumn = "Balance_Currency";

            sqlParmCollection.Add(new SqlParameter("@Exchange_Rate", DbType.Guid ));
            sqlParmCollection["@Exchange_Rate"].SourceColumn = "Exchange_Rate";

            sqlParmCollection.Add(new SqlParameter("@Rate_Date", DbType.AnsiString ));
            sqlParmCollection["@Rate_Date"].SourceColumn = "Rate_Date";

            sqlParmCollection.Add(new SqlParameter("@Operation_Company_Code", DbType.AnsiString));
            sqlParmCollection["@Operation_Company_Code"].SourceColumn = "Operation_Company_Code";

            sqlParmCollection.Add(new SqlParameter("@Sys_Company_Code", DbType.AnsiString));
            sqlParmCollection["@Sys_Company_Code"].SourceColumn = "Sys_Company_Code";

            sqlParmCollection.Add(new SqlParameter("@Recorder", DbType.AnsiString));
            sqlParmCollection["@Recorder"].SourceColumn = "Recorder";

            sqlParmCollection.Add(new SqlParameter("@RecordDate", DbType.DateTime));
            sqlParmCollection["@RecordDate"].SourceColumn = "RecordDate";

            sqlParmCollection.Add(new SqlParameter("@Modifier", DbType.AnsiString));
            sqlParmCollection["@Modifier"].SourceColumn = "Modifier";

            sqlParmCollection.Add(new SqlParameter("@ModifyDate", DbType.AnsiString));
            sqlParmCollection["@ModifyDate"].SourceColumn = "ModifyDate";

            // Rate_Day is sent as a date-only type, while RecordDate keeps its time part as
            // DateTime.
            sqlParmCollection.Add(new SqlParameter("@Rate_Day", DbType.Date));
            sqlParmCollection["@Rate_Day"].SourceColumn = "Rate_Day";
        }

        public void AddParameter_Update(SqlCommand sqlComandUpdate)
        {
            SqlParameterCollection sqlParmCollection = sqlComandUpdate.Parameters;

            sqlParmCollection.Add(new SqlParameter("@RowID", DbType.Guid));
            sqlParmCollection["@RowID"].SourceColumn = "RowID";

            sqlParmCollection.Add(new SqlParameter("@Contract_Currency", DbType.AnsiString));
            sqlParmCollection["@Contract_Currency"].SourceColumn = "Contract_Currency";

            sqlParmCollection.Add(new SqlParameter("@Balance_Currency", DbType.AnsiString));
            sqlParmCollection["@Balance_Currency"].SourceColumn = "Balance_Currency";

            sqlParmCollection.Add(new SqlParameter("@Exchange_Rate", DbType.Guid));
            sqlParmCollection["@Exchange_Rate"].SourceColumn = "Exchange_Rate";

            sqlParmCollection.Add(new SqlParameter("@Rate_Date", DbType.AnsiString ));
            sqlParmCollection["@Rate_Date"].SourceColumn = "Rate_Date";
            
            sqlParmCollection.Add(new SqlParameter("@Operation_Company_Code", DbType.AnsiString));
            sqlParmCollection["@Operation_Company_Code"].SourceColumn = "Operation_Company_Code";

            sqlParmCollection.Add(new SqlParameter("@Sys_Company_Code", DbType.AnsiString));
            sqlParmCollection["@Sys_Company_Code"].SourceColumn = "Sys_Company_Code";

            sqlParmCollection.Add(new SqlParameter("@Recorder", DbType.AnsiString));
            sqlParmCollection["@Recorder"].SourceColumn = "Recorder";

            sqlParmCollection.Add(new SqlParameter("@RecordDate", DbType.DateTime));
            sqlParmCollection["@RecordDate"].SourceColumn = "RecordDate";

            sqlParmCollection.Add(new SqlParameter("@Modifier", DbType.AnsiString ));
            sqlParmCollection["@Modifier"].SourceColumn = "Modifier";

            sqlParmCollection.Add(new SqlParameter("@ModifyDate", DbType.AnsiString ));
            sqlParmCollection["@ModifyDate"].SourceColumn = "ModifyDate";  

            sqlParmCollection.Add(new SqlParameter("@Rate_Day", DbType.Date));
            sqlParmCollection["@Rate_Day"].SourceColumn = "Rate_Day";
        }
        #endregion
    }
}
