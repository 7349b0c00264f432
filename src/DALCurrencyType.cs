/*
 * Reads the currency-type table and writes changes back to it through three stored procedures. The
 * read runs an unfiltered SELECT through the SQLHelper in DALL. The write copies the caller's
 * DataSet into the typed currency-type DataSet and passes its table to DBAdapterUpdate with
 * insert, update and delete commands. AddCommandParam attaches a parameter list per command kind,
 * and each parameter is bound by SourceColumn to the row column of the same name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MODEL;

namespace DAL
{
    /// <summary>
    /// 类名：DALCurrencyType	
    /// 描述：货币类型设置逻辑类
    /// </summary>

    public class DALCurrencyType : CommonClass
    {
        /// <summary>
        /// One SQLHelper per instance, used by both the read and the write.
        /// </summary>
        SQLHelper DALL = new SQLHelper();

        #region 货币类型设置
        /// <summary>
        /// 获取货币类型数据
        /// </summary>
        /// <returns></returns>
        public DataSet SelectCurrencyType()
        {
            try
            {
                DataSet ds = new DataSet();
                SqlCommand sqlCmd = new SqlCommand();
                // Returns every currency type with no ORDER BY, so row order is left to the
                // server.
                sqlCmd.CommandText = "select * from T_baseBalance_CurrencyType ";
                sqlCmd.CommandType = CommandType.Text;

                string[] srcTables = new string[] { "T_baseBalance_CurrencyType" };
                ds = DALL.SelectDataSet(sqlCmd, srcTables);
                return ds;
            }
            catch (Exception ex)
            { throw ex; }

        }

        /// <summary>
        /// 修改货币类型
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public DataSet UpdateCurrencyType(DataSet ds)
        {
            try
            {
                bool bFlag = false;
                DataSetBanlanceCurrencyType dsBalanceCurrencyType = new DataSetBanlanceCurrencyType();
                // Only a table named T_baseBalance_CurrencyType in ds is merged into the typed
                // table that gets written; a table with any other name adds nothing to it.
                dsBalanceCurrencyType.Merge(ds);
                bFlag = UpdateInfo(dsBalanceCurrencyType.T_baseBalance_CurrencyType);
                // Returns null when the write reports success and the caller's own DataSet
                // otherwise, so null is the success signal.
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
        /// Each command is built with the enum value that AddCommandParam switches on, so every
        /// procedure receives its matching parameter list.
        /// </summary>
        private bool UpdateInfo(DataTable dt)
        {
            return DALL.DBAdapterUpdate(dt,
                                        InitSqlSPCommand("P_baseBalance_CurrencyType_ADD", SqlCommandOptEnum.InsertOpt),
                                        InitSqlSPCommand("P_baseBalance_CurrencyType_Update", SqlCommandOptEnum.UpdateOpt),
                                        InitSqlSPCommand("P_baseBalance_CurrencyType_Delete", SqlCommandOptEnum.DeleteOpt)
                                        );

        }

        #region 重载方法
        /// <summary>
        /// 具体操作逻辑处理类需要重写的方法
        /// </summary>
        /// <param name="objSqlCommand"></param>
        public override void AddCommandParam(SqlCommand objSqlCommand, SqlCommandOptEnum optType)
        {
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

        /// <summary>
        /// Rows are deleted by Currency_Sign alone, the only value passed to the delete procedure.
        /// </summary>
        public void AddParameter_Delete(SqlCommand sqlComandDelete)
        {
            SqlParameterCollection sqlParmCollection = sqlComandDelete.Parameters;

            sqlParmCollection.Add(new SqlParameter("@Currency_Sign", DbType.AnsiString));
            sqlParmCollection["@Currency_Sign"].SourceColumn = "Currency_Sign";
        }

        public void AddParameter_Insert(SqlCommand sqlComandInsert)
        {
            SqlParameterCollection sqlParmCollection = sqlComandInsert.Parameters;
    
            sqlParmCollection.Add(new SqlParameter("@Currency_Sign", DbType.AnsiString));
            sqlParmCollection["@Currency_Sign"].SourceColumn = "Currency_Sign";

            sqlParmCollection.Add(new SqlParameter("@Currency_Type_Name", DbType.AnsiString));
            sqlParmCollection["@Currency_Type_Name"].SourceColumn = "Currency_Type_Name";

            sqlParmCollection.Add(new SqlParameter("@CIQCode", DbType.AnsiString));
            sqlParmCollection["@CIQCode"].SourceColumn = "CIQCode";
        }

        public void AddParameter_Update(SqlCommand sqlComandUpdate)
        {
            SqlParameterCollection sqlParmCollection = sqlComandUpdate.Parameters;

            sqlParmCollection.Add(new SqlParameter("@Currency_Sign", DbType.AnsiString));
            sqlParmCollection["@Currency_Sign"].SourceColumn = "Currency_Sign";

            sqlParmCollection.Add(new SqlParameter("@Currency_Type_Name", DbType.AnsiString));
            sqlParmCollection["@Currency_Type_Name"].SourceColumn = "Currency_Type_Name";

            sqlParmCollection.Add(new SqlParameter("@OldCurrency_Type_Name", DbType.AnsiString));
            sqlParmCollection["@OldCurrency_Type_Name"].SourceColumn = "OldCurrency_Type_Name";

            sqlParmCollection.Add(new SqlParameter("@CIQCode", DbType.AnsiString));
            sqlParmCollection["@CIQCode"].SourceColumn = "CIQCode";
        }
        #endregion
    }
}
