/*
 * Loads and saves the customer billing-type table T_baseCust_CustBillType. SelectCustBillType
 * reads every row with a text query and merges the result into a fresh DataSet. UpdateCustBillType
 * merges the caller's DataSet into the typed DataSetBaseCustBillType and passes that table to
 * UpdateInfo. UpdateInfo hands SQLHelper.DBAdapterUpdate an insert, an update and a delete
 * stored-procedure command. AddCommandParam overrides the CommonClass member and gives each
 * command its own parameter list. The three lists differ: insert carries the company and recorder
 * columns, update adds RowID, and delete sends only CustBillType.
 */
using System;
using MODEL;
using System.Data;
using System.Data.SqlClient;
using MODEL.PublicControl;

namespace DAL
{
    /// <summary>
    /// 合同开票类型
    /// </summary>
    public class DALCustBillType:CommonClass
    {
        /// <summary>
        /// One helper per instance, shared by the query and the update path.
        /// </summary>
        SQLHelper DALL = new SQLHelper();
        /// <summary>
        /// 2014-02-8 客户开票类型 [T_baseCust_CustBillType] （合同发票类型）
        /// </summary>
        /// <returns></returns>
        public DataSet SelectCustBillType()
        {
            DataSet ds = new DataSet();
            try
            {
                SqlCommand selectCmd = new SqlCommand();
                // The 1=1 condition filters nothing, so the query returns every row of the table.
                selectCmd.CommandText = "select * from T_baseCust_CustBillType where 1=1 ";
                selectCmd.CommandType = CommandType.Text;
                string[] dsName = { "T_baseCust_CustBillType" };
                // Merge copies the helper's rows into ds, so the caller gets its own DataSet with
                // one table named T_baseCust_CustBillType.
                ds.Merge(DALL.SelectDataSet(selectCmd, dsName));
                return ds;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 2014-02-13 更新客户开票类型
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public DataSet UpdateCustBillType(DataSet ds)
        {
            try
            {
                bool bl = false;
                DataSetBaseCustBillType updDs = new DataSetBaseCustBillType();
                // Merge matches tables by name, so only an incoming table called
                // T_baseCust_CustBillType fills the typed table. Rows keep their added, modified
                // or deleted state, which tells a data adapter which of the three commands to run.
                updDs.Merge(ds);
                bl = UpdateInfo(updDs.T_baseCust_CustBillType);
                // A true result from UpdateInfo returns null; otherwise the caller's original ds
                // is returned.
                if (bl)
                {
                    return null;
                }
                return ds;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 2014-02-25 更新方法
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private bool UpdateInfo(DataTable dt)
        {
            // Commands are given in insert, update, delete order. Each pairs a procedure name with
            // the operation type AddCommandParam switches on.
            return DALL.DBAdapterUpdate(dt, InitSqlSPCommand("P_baseCust_CustBillType_ADD", SqlCommandOptEnum.InsertOpt),
                                         InitSqlSPCommand("P_baseCust_CustBillType_Update", SqlCommandOptEnum.UpdateOpt),
                                         InitSqlSPCommand("P_baseCust_CustBillType_Delete", SqlCommandOptEnum.DeleteOpt));

        }

        /// <summary>
        /// 2014-02-25 设置语句参数
        /// </summary>
        /// <param name="objSqlCommand"></param>
        /// <param name="optType"></param>
        public override void AddCommandParam(SqlCommand objSqlCommand, SqlCommandOptEnum optType)
        {
            // An operation type outside these three cases leaves the command without parameters.
            switch (optType)
            {
                case SqlCommandOptEnum.InsertOpt:
                    AddParameter_Insert(objSqlCommand);
                    break;
                case SqlCommandOptEnum.UpdateOpt:
                    AddParameter_Update(objSqlCommand);
                    break;
                case SqlCommandOptEnum.DeleteOpt:
                    AddParameter_Delete(objSqlCommand);
                    break;
            }
        }
        /// <summary>
        /// 2014-02-26 添加删除命令语句的参数集
        /// </summary>
        /// <param name="sqlComandDelete"></param>
        public void AddParameter_Delete(SqlCommand sqlComandDelete)
        {
            SqlParameterCollection sqlParameterC = sqlComandDelete.Parameters;
            // Delete sends one value, taken from each row's CustBillType column.
            sqlParameterC.Add(new SqlParameter("@CustBillType", DbType.AnsiString));
            sqlParameterC["@CustBillType"].SourceColumn = "CustBillType";
        }
        /// <summary>
        /// 2014-02-26 添加插入命令的参数集合
        /// </summary>
        /// <param name="sqlComandInsert"></param>
        public void AddParameter_Insert(SqlCommand sqlComandInsert)
        {
            SqlParameterCollection sqlParameterC = sqlComandInsert.Parameters;

            // Insert sends the billing type plus Operation_Company_Code, Sys_Company_Code,
            // Recorder and RecordDate. A stored procedure rejects parameters it does not declare,
            // so P_baseCust_CustBillType_ADD must accept all five names.
            sqlParameterC.Add(new SqlParameter("@CustBillType", DbType.AnsiString));
            sqlParameterC["@CustBillType"].SourceColumn = "CustBillType";

            sqlParameterC.Add(new SqlParameter("@Operation_Company_Code", DbType.AnsiString));
            sqlParameterC["@Operation_Company_Code"].SourceColumn = "Operation_Company_Code";
            sqlParameterC.Add(new SqlParameter("@Sys_Company_Code", DbType.AnsiString));
            sqlParameterC["@Sys_Company_Code"].SourceColumn = "Sys_Company_Code";
            sqlParameterC.Add(new SqlParameter("@Recorder", DbType.AnsiString));
            sqlParameterC["@Recorder"].SourceColumn = "Recorder";
            sqlParameterC.Add(new SqlParameter("@RecordDate", DbType.DateTime));
            sqlParameterC["@RecordDate"].SourceColumn = "RecordDate";
        }
        /// <summary>
        /// 2014-02-25 添加更新命令的参数集合
        /// </summary>
        /// <param name="sqlComandUpdate"></param>
        public void AddParameter_Update(SqlCommand sqlComandUpdate)
        {
            SqlParameterCollection sqlParameterC = sqlComandUpdate.Parameters;
            // Update sends only RowID and CustBillType. Changes to the company or recorder columns
            // of an existing row are therefore not passed to P_baseCust_CustBillType_Update.
            sqlParameterC.Add(new SqlParameter("@RowID", DbType.Guid));
            sqlParameterC["@RowID"].SourceColumn = "RowID";

            sqlParameterC.Add(new SqlParameter("@CustBillType", DbType.AnsiString));
            sqlParameterC["@CustBillType"].SourceColumn = "CustBillType";

        }
    }
}
