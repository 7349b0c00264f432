/*
 * Saves the child-company table of a typed dataset back to the database through three stored
 * procedures, one each for insert, update and delete. UpdateSysUse_Company_Child merges the
 * caller's DataSet into a new DataSetSysUse_Company. It then passes that dataset's
 * T_sysUseCompany_Child table to UpdateInfo. UpdateInfo builds the three commands with the
 * inherited InitSqlSPCommand and hands them to SQLHelper.DBAdapterUpdate, which runs the whole
 * batch in one transaction. AddCommandParam overrides CommonClass and picks the parameter set for
 * an operation type. Each parameter is bound to a column through SourceColumn, so the adapter
 * fills it from each row it sends.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using MODEL;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    /// 类名称：DALSysUse_Company
    /// 类说明：备案公司表(Db to Entity)	
    /// </summary>
    public class DALSysUse_Company : CommonClass
    {

        /// <summary>
        ///数据记录的增加、修改、删除操作(子公司表)
        /// </summary>
        public bool UpdateSysUse_Company_Child(DataSet ds)
        {
            // Any failure, whether in the merge or during the save, is rethrown to the caller;
            // nothing here turns an exception into a false result.
            try
            {
                // A fresh typed dataset gives the merge a known schema, so rows land in
                // T_sysUseCompany_Child only when the incoming table carries that same name. A
                // table under any other name is added beside it, and nothing from it is saved.
                DataSetSysUse_Company DS = new DataSetSysUse_Company();
                // Merge keeps each row's RowState and original values, so Added, Modified and
                // Deleted rows from the caller still decide which procedure runs for them.
                DS.Merge(ds);
                // Returns true only when no row reported an error during the adapter update.
                return this.UpdateInfo(DS.T_sysUseCompany_Child);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        #region 以下为存储过程批量更新方式

        /// <summary>
        /// Each instance of this class owns its own SQLHelper, and so its own connection, which
        /// DBAdapterUpdate opens and closes on every call.
        /// </summary>
        private SQLHelper DALL = new SQLHelper();
        private bool UpdateInfo(DataTable dt)
        {
            // The argument order is table, then insert, update and delete commands, matching
            // DBAdapterUpdate's signature. Swapping two of them would send rows to the wrong
            // stored procedure.
            return DALL.DBAdapterUpdate(dt, InitSqlSPCommand("P_sysUseCompany_Child_ADD", SqlCommandOptEnum.InsertOpt),
                                                       InitSqlSPCommand("P_sysUseCompany_Child_Update", SqlCommandOptEnum.UpdateOpt),
                                                       InitSqlSPCommand("P_sysUseCompany_Child_Delete", SqlCommandOptEnum.DeleteOpt));
        }

        /// <summary>
        /// 拼接参数
        /// </summary>
        public override void AddCommandParam(SqlCommand objSqlCommand, SqlCommandOptEnum optType)
        {
            // An operation type other than the three listed adds no parameters at all.
            switch (optType)
            {
                case SqlCommandOptEnum.InsertOpt:
                    this.AddParameter_Insert(objSqlCommand);
                    break;
                case SqlCommandOptEnum.UpdateOpt:
                    this.AddParameter_Update(objSqlCommand);
                    break;
                case SqlCommandOptEnum.DeleteOpt:
                    this.AddParameter_Delete(objSqlCommand);
                    break;
            }
        }

        /// <summary>
        /// 增加删除参数
        /// </summary>
        public void AddParameter_Delete(SqlCommand sqlComandDelete)
        {
            // Delete binds only the key column, and as DbType.String (nvarchar), whereas insert
            // and update bind it as AnsiString (varchar).
            SqlParameterCollection parameters = sqlComandDelete.Parameters;
            // SourceColumn makes the adapter read the value from each deleted row's
            // Child_Company_Code column rather than from a fixed value.
            parameters.Add(new SqlParameter("@Child_Company_Code", System.Data.DbType.String));
            parameters["@Child_Company_Code"].SourceColumn = "Child_Company_Code";
        }
        /// <summary>
        /// 增加插入参数
        /// </summary>
        public void AddParameter_Insert(SqlCommand sqlComandInsert)
        {
            // Binds 22 parameters: 20 AnsiString (varchar) and 2 DateTime. No Size is set, so each
            // size is inferred from the value being sent. Both the parameter names and the column
            // names, including the Comany spellings, must match the procedure and the DataTable
            // exactly, or the call or the binding fails.
            SqlParameterCollection parameters = sqlComandInsert.Parameters;
            parameters.Add(new SqlParameter("@Child_Company_Code", System.Data.DbType.AnsiString));
            parameters["@Child_Company_Code"].SourceColumn = "Child_Company_Code";
            parameters.Add(new SqlParameter("@Parent_Company_Code", System.Data.DbType.AnsiString));
            parameters["@Parent_Company_Code"].SourceColumn = "Parent_Company_Code";
            parameters.Add(new SqlParameter("@Register_Code", System.Data.DbType.AnsiString));
            parameters["@Register_Code"].SourceColumn = "Register_Code";
            parameters.Add(new SqlParameter("@Company_Name_CH", System.Data.DbType.AnsiString));
            parameters["@Company_Name_CH"].SourceColumn = "Company_Name_CH";
            parameters.Add(new SqlParameter("@Company_Name_Eng", System.Data.DbType.AnsiString));
            parameters["@Company_Name_Eng"].SourceColumn = "Company_Name_Eng";
            parameters.Add(new SqlParameter("@Comany_Address_CH", System.Data.DbType.AnsiString));
            parameters["@Comany_Address_CH"].SourceColumn = "Comany_Address_CH";
            parameters.Add(new SqlParameter("@Comany_Address_Eng", System.Data.DbType.AnsiString));
            parameters["@Comany_Address_Eng"].SourceColumn = "Comany_Address_Eng";
            parameters.Add(new SqlParameter("@Company_Phone", System.Data.DbType.AnsiString));
            parameters["@Company_Phone"].SourceColumn = "Company_Phone";
            parameters.Add(new SqlParameter("@Company_Fax", System.Data.DbType.AnsiString));
            parameters["@Company_Fax"].SourceColumn = "Company_Fax";
            parameters.Add(new SqlParameter("@Company_Internet", System.Data.DbType.AnsiString));
            parameters["@Company_Internet"].SourceColumn = "Company_Internet";
            parameters.Add(new SqlParameter("@Bank_Account", System.Data.DbType.AnsiString));
            parameters["@Bank_Account"].SourceColumn = "Bank_Account";
            parameters.Add(new SqlParameter("@Bank_Of_Deposit_CH", System.Data.DbType.AnsiString));
            parameters["@Bank_Of_Deposit_CH"].SourceColumn = "Bank_Of_Deposit_CH";
            parameters.Add(new SqlParameter("@Bank_Of_Deposit_Eng", System.Data.DbType.AnsiString));
            parameters["@Bank_Of_Deposit_Eng"].SourceColumn = "Bank_Of_Deposit_Eng";
            parameters.Add(new SqlParameter("@Bank_Address_CH", System.Data.DbType.AnsiString));
            parameters["@Bank_Address_CH"].SourceColumn = "Bank_Address_CH";
            parameters.Add(new SqlParameter("@Bank_Address_Eng", System.Data.DbType.AnsiString));
            parameters["@Bank_Address_Eng"].SourceColumn = "Bank_Address_Eng";
            parameters.Add(new SqlParameter("@CIQ_Code", System.Data.DbType.AnsiString));
            parameters["@CIQ_Code"].SourceColumn = "CIQ_Code";
            parameters.Add(new SqlParameter("@Legal_Person", System.Data.DbType.AnsiString));
            parameters["@Legal_Person"].SourceColumn = "Legal_Person";
            parameters.Add(new SqlParameter("@Recorder", System.Data.DbType.AnsiString));
            parameters["@Recorder"].SourceColumn = "Recorder";
            // RecordDate and ModifyDate are the only columns sent as DateTime; every other value
            // goes as varchar text.
            parameters.Add(new SqlParameter("@RecordDate", System.Data.DbType.DateTime));
            parameters["@RecordDate"].SourceColumn = "RecordDate";
            parameters.Add(new SqlParameter("@Modifier", System.Data.DbType.AnsiString));
            parameters["@Modifier"].SourceColumn = "Modifier";
            parameters.Add(new SqlParameter("@ModifyDate", System.Data.DbType.DateTime));
            parameters["@ModifyDate"].SourceColumn = "ModifyDate";
            parameters.Add(new SqlParameter("@FavourFreeNo", System.Data.DbType.AnsiString));
            parameters["@FavourFreeNo"].SourceColumn = "FavourFreeNo";

        }
        /// <summary>
        /// 增加查询条件参数
        /// </summary>
        public void AddParameter_Update(SqlCommand sqlComandUpdate)
        {
            // Uses the same 22 parameters as insert. SourceColumn binds the current row version by
            // default, so an edited Child_Company_Code sends its new value, not the value
            // originally loaded.
            SqlParameterCollection parameters = sqlComandUpdate.Parameters;
            parameters.Add(new SqlParameter("@Child_Company_Code", System.Data.DbType.AnsiString));
            parameters["@Child_Company_Code"].SourceColumn = "Child_Company_Code";
            parameters.Add(new SqlParameter("@Parent_Company_Code", System.Data.DbType.AnsiString));
            parameters["@Parent_Company_Code"].SourceColumn = "Parent_Company_Code";
            parameters.Add(new SqlParameter("@Register_Code", System.Data.DbType.AnsiString));
            parameters["@Register_Code"].SourceColumn = "Register_Code";
            parameters.Add(new SqlParameter("@Company_Name_CH", System.Data.DbType.AnsiString));
            parameters["@Company_Name_CH"].SourceColumn = "Company_Name_CH";
            parameters.Add(new SqlParameter("@Company_Name_Eng", System.Data.DbType.AnsiString));
            parameters["@Company_Name_Eng"].SourceColumn = "Company_Name_Eng";
            parameters.Add(new SqlParameter("@Comany_Address_CH", System.Data.DbType.AnsiString));
            parameters["@Comany_Address_CH"].SourceColumn = "Comany_Address_CH";
            parameters.Add(new SqlParameter("@Comany_Address_Eng", System.Data.DbType.AnsiString));
            parameters["@Comany_Address_Eng"].SourceColumn = "Comany_Address_Eng";
            parameters.Add(new SqlParameter("@Company_Phone", System.Data.DbType.AnsiString));
            parameters["@Company_Phone"].SourceColumn = "Company_Phone";
            parameters.Add(new SqlParameter("@Company_Fax", System.Data.DbType.AnsiString));
            parameters["@Company_Fax"].SourceColumn = "Company_Fax";
            parameters.Add(new SqlParameter("@Company_Internet", System.Data.DbType.AnsiString));
            parameters["@Company_Internet"].SourceColumn = "Company_Internet";
            parameters.Add(new SqlParameter("@Bank_Account", System.Data.DbType.AnsiString));
            parameters["@Bank_Account"].SourceColumn = "Bank_Account";
            parameters.Add(new SqlParameter("@Bank_Of_Deposit_CH", System.Data.DbType.AnsiString));
            parameters["@Bank_Of_Deposit_CH"].SourceColumn = "Bank_Of_Deposit_CH";
            parameters.Add(new SqlParameter("@Bank_Of_Deposit_Eng", System.Data.DbType.AnsiString));
            parameters["@Bank_Of_Deposit_Eng"].SourceColumn = "Bank_Of_Deposit_Eng";
            parameters.Add(new SqlParameter("@Bank_Address_CH", System.Data.DbType.AnsiString));
            parameters["@Bank_Address_CH"].SourceColumn = "Bank_Address_CH";
            parameters.Add(new SqlParameter("@Bank_Address_Eng", System.Data.DbType.AnsiString));
            parameters["@Bank_Address_Eng"].SourceColumn = "Bank_Address_Eng";
            parameters.Add(new SqlParameter("@CIQ_Code", System.Data.DbType.AnsiString));
            parameters["@CIQ_Code"].SourceColumn = "CIQ_Code";
            parameters.Add(new SqlParameter("@Legal_Person", System.Data.DbType.AnsiString));
            parameters["@Legal_Person"].SourceColumn = "Legal_Person";
            parameters.Add(new SqlParameter("@Recorder", System.Data.DbType.AnsiString));
            parameters["@Recorder"].SourceColumn = "Recorder";
            parameters.Add(new SqlParameter("@RecordDate", System.Data.DbType.DateTime));
            parameters["@RecordDate"].SourceColumn = "RecordDate";
            parameters.Add(new SqlParameter("@Modifier", System.Data.DbType.AnsiString));
            parameters["@Modifier"].SourceColumn = "Modifier";
            parameters.Add(new SqlParameter("@ModifyDate", System.Data.DbType.DateTime));
            parameters["@ModifyDate"].SourceColumn = "ModifyDate";
            parameters.Add(new SqlParameter("@FavourFreeNo", System.Data.DbType.AnsiString));
            parameters["@FavourFreeNo"].SourceColumn = "FavourFreeNo";
        }
     
        #endregion
    }
}
