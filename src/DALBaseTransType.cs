/*
 * Reads and saves rows of the T_baseTrans_Type table. SelectBaseTransType runs a plain select
 * ordered by RowID through the SQLHelper instance. UpdateBaseTransType copies the caller's DataSet
 * into the typed MODEL.DataSetBaseTransType and hands that table, with three stored-procedure
 * commands for add, update and delete, to the helper's adapter update. The AddCommandParam
 * override picks the parameter set for each operation kind, binding each parameter to a same-named
 * column through SourceColumn.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class DALBaseTransType : CommonClass
    {
        /// <summary>
        /// Shared helper instance that runs both the select and the adapter update for this class.
        /// </summary>
        SQLHelper DALL = new SQLHelper();

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public DALBaseTransType()
            : base()
        {
        }
        #endregion

        #region 查询调拨出入类型信息
        /// <summary>
        /// 查询调拨出入类型信息
        /// </summary>
        /// <returns>调拨出入类型信息</returns>
        public DataSet SelectBaseTransType()
        {
            try
            {
                DataSet rtnDataSet = new DataSet();
                SqlCommand sqlComSelect = new SqlCommand();
                sqlComSelect.CommandText = @"select * from T_baseTrans_Type ORDER BY RowID";
                sqlComSelect.CommandType = CommandType.Text;
                // Table name handed to SelectDataSet with the command; it matches the table name
                // the update path reads from the typed DataSet.
                string[] dtName = { "T_baseTrans_Type" };
                rtnDataSet = DALL.SelectDataSet(sqlComSelect, dtName);
                return rtnDataSet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 更新调拨出入类型信息
        /// <summary>
        /// 更新调拨出入类型信息
        /// </summary>
        /// <param name="ds">调拨出入类型信息</param>
        /// <returns>Null：更新成功并且无覆盖；内容：覆盖内容</returns>
        public DataSet UpdateBaseTransType(DataSet ds)
        {
            try
            {
                bool blnRes = false;
                MODEL.DataSetBaseTransType ds1 = new MODEL.DataSetBaseTransType();
                // Merging into the typed DataSet gives a T_baseTrans_Type table with its defined
                // columns; if the input has no table of that name, that table stays empty.
                ds1.Merge(ds);

                blnRes = UpdateInfo(ds1.T_baseTrans_Type);

                // A true result means success, so null is returned. On false the caller's own
                // DataSet comes back rather than the merged copy, which is what the documented
                // return treats as the overwritten content.
                if(blnRes)
                    return null;

                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Database store updated
        /// </summary>
        /// <param name="dt">Datatable updated</param>
        /// <returns>是否更新成功</returns>
        private bool UpdateInfo(DataTable dt)
        {
            // The commands are passed in insert, update, delete order, each tagged with the
            // operation kind that AddCommandParam switches on.
            return DALL.DBAdapterUpdate(dt,
                  InitSqlSPCommand(@"P_baseTrans_Type_ADD", SqlCommandOptEnum.InsertOpt),
                  InitSqlSPCommand(@"P_baseTrans_Type_Update", SqlCommandOptEnum.UpdateOpt),
                  InitSqlSPCommand(@"P_baseTrans_Type_Delete", SqlCommandOptEnum.DeleteOpt));
        }
        #endregion

        #region 添加参数
        //添加参数

        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="objSqlCommand">SqlCommand</param>
        /// <param name="optType">操作类型</param>
        public override void AddCommandParam(SqlCommand objSqlCommand, SqlCommandOptEnum optType)
        {
            // Any other operation kind adds no parameters.
            switch (optType)
            {
                case SqlCommandOptEnum.DeleteOpt:
                    AddParameter_Delete(objSqlCommand);
                    break;
                case SqlCommandOptEnum.InsertOpt:
                    AddParameter_Insert(objSqlCommand);
                    break;
                case SqlCommandOptEnum.UpdateOpt:
                    AddParameter_Update(objSqlCommand);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// DELETE 添加参数
        /// </summary>
        /// <param name="sqlComandDelete">SqlCommand</param>
        public void AddParameter_Delete(SqlCommand sqlComandDelete)
        {
            SqlParameterCollection sqlParamCol = sqlComandDelete.Parameters;

            // Delete needs only the key; SourceColumn ties this Guid parameter to each row's RowID
            // column.
            sqlParamCol.Add(new SqlParameter("@RowID", DbType.Guid));
            sqlParamCol["@RowID"].SourceColumn = "RowID";
        }

        /// <summary>
        /// INSERT 添加参数
        /// </summary>
        /// <param name="sqlComandInsert">SqlCommand</param>
        public void AddParameter_Insert(SqlCommand sqlComandInsert)
        {
            SqlParameterCollection sqlParamCol = sqlComandInsert.Parameters;

            // Insert sends no RowID, only the three text columns.
            sqlParamCol.Add(new SqlParameter("@Trans_Style", DbType.AnsiString));
            sqlParamCol["@Trans_Style"].SourceColumn = "Trans_Style";

            sqlParamCol.Add(new SqlParameter("@Trans_Model", DbType.AnsiString));
            sqlParamCol["@Trans_Model"].SourceColumn = "Trans_Model";

            sqlParamCol.Add(new SqlParameter("@Trans_Type", DbType.AnsiString));
            sqlParamCol["@Trans_Type"].SourceColumn = "Trans_Type";

        }
        /// <summary>
        /// UPDATE 添加参数
        /// </summary>
        /// <param name="sqlComandUpdate">SqlCommand</param>
        public void AddParameter_Update(SqlCommand sqlComandUpdate)
        {
            SqlParameterCollection sqlParamCol = sqlComandUpdate.Parameters;

            // Update sends the RowID key, then the same three AnsiString columns as insert.
            sqlParamCol.Add(new SqlParameter("@RowID", DbType.Guid));
            sqlParamCol["@RowID"].SourceColumn = "RowID";

            sqlParamCol.Add(new SqlParameter("@Trans_Style", DbType.AnsiString));
            sqlParamCol["@Trans_Style"].SourceColumn = "Trans_Style";

            sqlParamCol.Add(new SqlParameter("@Trans_Model", DbType.AnsiString));
            sqlParamCol["@Trans_Model"].SourceColumn = "Trans_Model";

            sqlParamCol.Add(new SqlParameter("@Trans_Type", DbType.AnsiString));
            sqlParamCol["@Trans_Type"].SourceColumn = "Trans_Type";
        }

        #endregion
    }
}
