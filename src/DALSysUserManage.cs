/*
 * Data access for system users. It reads the user view V_sysUserManage, a user's company rights
 * from V_Sys_UserCompanyPower, user departments from T_sysUserDept and the operating-company child
 * table, and saves user changes to T_sysUserManage. SelectUserInfo and SelectSysUserDept share one
 * pattern: a null SelectPaginationParameter is replaced, non-paged calls append the caller's
 * condition text after "where 1=1", and paged calls set StrTableName and defer to
 * SQLHelper.SelectPagination. Saving merges a DataSet into the typed DataSetUsers and passes
 * T_sysUserManage to UpdateInfo. UpdateInfo gives SQLHelper.DBAdapterUpdate three stored-procedure
 * commands, and AddCommandParam fills their parameters by operation type.
 */
using System;
using MODEL;
using System.Data;
using System.Data.SqlClient;
using MODEL.PublicControl;

namespace DAL
{
    /// <summary>
    /// 2014-03-8 用户管理表 T_sysUserManage
    /// </summary>
    public class DALSysUserManage:CommonClass
    {
        /// <summary>
        /// One helper per instance, used by every query and update in this class.
        /// </summary>
        SQLHelper DALL = new SQLHelper();

        /// <summary>
        /// 2014-03-14 查询客户和用户的对应关系
        /// </summary>
        /// <returns></returns>
        public DataSetUserCustPower SelectUserInfo(SelectPaginationParameter parameter)
        {
            // The typed result is created before the try, and both branches merge into it. Merge
            // places fetched tables by name, and by default adds any table the schema lacks as an
            // extra table.
            DataSetUserCustPower ds = new DataSetUserCustPower();
            try
            {
                // A null argument is replaced by a SelectPaginationParameter constructed with true
                // before IsNotPagination is read, so a null caller argument does not reach the
                // property access.
                if (parameter == null)
                {
                    parameter = new SelectPaginationParameter(true);
                }
                if (parameter.IsNotPagination)
                {
                    SqlCommand selectCmd = new SqlCommand();
                    // StrSelectField becomes the column list verbatim, and StrSqlSelectCondition
                    // is appended verbatim after "where 1=1 ". The condition must therefore be
                    // empty or start with a clause such as AND. For example, fields "*" and
                    // condition "AND User_Name='a'" give "select * from V_sysUserManage where 1=1
                    // AND User_Name='a'".
                    selectCmd.CommandText = "select " + parameter.StrSelectField + " from V_sysUserManage where 1=1 ";

                    selectCmd.CommandText += parameter.StrSqlSelectCondition;

                    selectCmd.CommandType = CommandType.Text;
                    string[] dsName = { "V_sysUserManage" };
                    // A non-null, non-empty StrDsTablename renames the result table; otherwise it
                    // is named V_sysUserManage.
                    if (parameter.StrDsTablename != null && parameter.StrDsTablename != "")
                    {
                        dsName = new string[] { parameter.StrDsTablename };
                    }
                    ds.Merge(DALL.SelectDataSet(selectCmd, dsName)); 
                }
                else
                {
                    // The paged branch writes StrTableName onto the caller's parameter object, so
                    // the caller sees that property changed after the call.
                    parameter.StrTableName = "V_sysUserManage";
                    ds.Merge(DALL.SelectPagination(parameter));
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            // Exceptions are rethrown from the catch, so this return is reached only when the
            // query or pagination call succeeded.
            return ds;
        }
        /// <summary>
        /// 2014-04-08 权限：用户管理
        /// </summary>
        /// <param name="paramenter"></param>
        /// <returns></returns>
        public DataSetUsers SelectUserList(InputSelectUserList paramenter)
        {
            //查询所有用户信息
            string strSelect = "SELECT * FROM V_sysUserManage WHERE 1=1 ";

            //查询权限信息
            string strSelPow = "SELECT * FROM V_sysUserManage WHERE 1=1 ";

            DataSetUserPower dsUserPower = new DataSetUserPower();

            SqlCommand selectCmd = new SqlCommand();
            
            if (paramenter != null)
            {
                // The User_Name filter is added only when paramenter is non-null and UserName is
                // non-null and non-empty. Otherwise the query returns every row of
                // V_sysUserManage.
                if (paramenter.UserName != null && paramenter.UserName != "" && paramenter.UserName.Length > 0)
                {
                    strSelect += " AND User_Name=@User_Name";
                    // The name is sent as a SqlParameter value rather than being spliced into the
                    // SQL text; the placeholder in strSelect and this parameter name must match.
                    selectCmd.Parameters.AddWithValue("@User_Name", paramenter.UserName);
                    // Company rights are fetched by a separate query through
                    // SelectUserCompanyPower with the same user name.
                    dsUserPower = SelectUserCompanyPower(paramenter.UserName);
                }
            }

            // CommandText is assigned only after the optional filter is appended, so the command
            // runs the final string.
            selectCmd.CommandText = strSelect;
            selectCmd.CommandType = CommandType.Text;

            DataSetUsers ds = new DataSetUsers();
            ds.Merge(DALL.SelectDataSet(selectCmd, new string[] { "V_Sys_UserCompanyPower" }));
            return ds;
        }

        /// <summary>
        /// 2014-05-06 根据用户名查看公司权限
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <returns></returns>
        public DataSetUserPower SelectUserCompanyPower(string UserName)
        {
            DataSetUserPower ds = new DataSetUserPower();

            try
            {

                string strSql = "";

                strSql = "select Company_Code,Company_Name_CH from V_Sys_UserCompanyPower where ";

                strSql = strSql + "User_Name=@User_Name ";

                // No CommandType is set here, so SqlCommand's default, Text, applies.
                SqlCommand selectCmd = new SqlCommand(strSql);

                // A null UserName becomes DBNull.Value. Under the default ANSI_NULLS setting,
                // User_Name=NULL matches no row, so a null name yields an empty table rather than
                // an error.
                selectCmd.Parameters.AddWithValue("@User_Name", (object)UserName ?? DBNull.Value);

                // Only Company_Code and Company_Name_CH are selected, merged into the typed
                // DataSetUserPower under the table name V_Sys_UserCompanyPower.
                ds.Merge(DALL.SelectDataSet(selectCmd, new string[] { "V_Sys_UserCompanyPower" }));

            }
            catch (Exception e)
            {

                throw e;

            }

            return ds;

        }


        /// <summary>
        /// 2014-02-13 更新基础数据源
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public DataSetUsers UpdateSysUserManage(DataSet ds)
        {
            try
            {
                bool bl = false;

                DataSetUsers updDs = new DataSetUsers();

                // Merge matches tables by name, so only an incoming table called T_sysUserManage
                // fills updDs.T_sysUserManage, and rows keep the state a data adapter uses to pick
                // insert, update or delete.
                updDs.Merge(ds);
                bl = UpdateInfo(updDs.T_sysUserManage);
                
                // Unlike DALBaseWareUnit and DALCustBillType, success here returns the merged
                // updDs, and a false result from UpdateInfo returns null.
                if (!bl)
                {
                    return null;
                }
                return updDs;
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
            // the operation type AddCommandParam switches on to build its parameter list.
            return DALL.DBAdapterUpdate(dt, InitSqlSPCommand("P_sysUserManage_ADD_new", SqlCommandOptEnum.InsertOpt),
                                         InitSqlSPCommand("P_sysUserManage_Update_new", SqlCommandOptEnum.UpdateOpt),
                                         InitSqlSPCommand("P_sysUserManage_Delete", SqlCommandOptEnum.DeleteOpt));
        }

        /// <summary>
        /// 2014-02-25 设置语句参数
        /// </summary>
        /// <param name="objSqlCommand"></param>
        /// <param name="optType"></param>
        public override void AddCommandParam(SqlCommand objSqlCommand, SqlCommandOptEnum optType)
        {
            // Any other operation type matches no case and leaves the command without parameters.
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
            // Delete sends only RowID, taken from each row's RowID column through SourceColumn.
            sqlParameterC.Add(new SqlParameter("@RowID", DbType.Decimal));
            sqlParameterC["@RowID"].SourceColumn = "RowID";
        }
        /// <summary>
        /// 2014-02-26 添加插入命令的参数集合
        /// </summary>
        /// <param name="sqlComandInsert"></param>
        public void AddParameter_Insert(SqlCommand sqlComandInsert)
        {
            // Insert binds every user column by name except RowID and UserDelState. Each parameter
            // is read from the same-named column of the row being saved. A stored procedure
            // rejects parameters it does not declare, so P_sysUserManage_ADD_new must accept every
            // name in this list.
            SqlParameterCollection sqlParameterC = sqlComandInsert.Parameters;

            sqlParameterC.Add(new SqlParameter("@User_Name", DbType.AnsiString));
            sqlParameterC["@User_Name"].SourceColumn = "User_Name";
            sqlParameterC.Add(new SqlParameter("@User_Pwd", DbType.AnsiString));
            sqlParameterC["@User_Pwd"].SourceColumn = "User_Pwd";
            sqlParameterC.Add(new SqlParameter("@Change_Pwd_Date", DbType.AnsiString));
            sqlParameterC["@Change_Pwd_Date"].SourceColumn = "Change_Pwd_Date";
            sqlParameterC.Add(new SqlParameter("@Change_Date", DbType.Int32));
            sqlParameterC["@Change_Date"].SourceColumn = "Change_Date";
            sqlParameterC.Add(new SqlParameter("@User_State", DbType.AnsiStringFixedLength));
            sqlParameterC["@User_State"].SourceColumn = "User_State";
            sqlParameterC.Add(new SqlParameter("@Employee_Code", DbType.AnsiString));
            sqlParameterC["@Employee_Code"].SourceColumn = "Employee_Code";
            sqlParameterC.Add(new SqlParameter("@Operation_Company_Code", DbType.AnsiString));
            sqlParameterC["@Operation_Company_Code"].SourceColumn = "Operation_Company_Code";
            sqlParameterC.Add(new SqlParameter("@Sys_Company_Code", DbType.AnsiString));
            sqlParameterC["@Sys_Company_Code"].SourceColumn = "Sys_Company_Code";
            sqlParameterC.Add(new SqlParameter("@Recorder", DbType.AnsiString));
            sqlParameterC["@Recorder"].SourceColumn = "Recorder";
            sqlParameterC.Add(new SqlParameter("@RecordDate", DbType.DateTime));
            sqlParameterC["@RecordDate"].SourceColumn = "RecordDate";
            sqlParameterC.Add(new SqlParameter("@Modifier", DbType.AnsiString));
            sqlParameterC["@Modifier"].SourceColumn = "Modifier";
            sqlParameterC.Add(new SqlParameter("@ModifyDate", DbType.DateTime));
            sqlParameterC["@ModifyDate"].SourceColumn = "ModifyDate";
            sqlParameterC.Add(new SqlParameter("@IsSalesMan", DbType.AnsiString));
            sqlParameterC["@IsSalesMan"].SourceColumn = "IsSalesMan";
            sqlParameterC.Add(new SqlParameter("@MacAddress", DbType.AnsiString));
            sqlParameterC["@MacAddress"].SourceColumn = "MacAddress";
            sqlParameterC.Add(new SqlParameter("@MacBing", DbType.AnsiString));
            sqlParameterC["@MacBing"].SourceColumn = "MacBing";
            sqlParameterC.Add(new SqlParameter("@OperationArea", DbType.AnsiString));
            sqlParameterC["@OperationArea"].SourceColumn = "OperationArea";
            sqlParameterC.Add(new SqlParameter("@Employee_Phone", DbType.AnsiString));
            sqlParameterC["@Employee_Phone"].SourceColumn = "Employee_Phone";
            sqlParameterC.Add(new SqlParameter("@Employee_Name", DbType.AnsiString));
            sqlParameterC["@Employee_Name"].SourceColumn = "Employee_Name";
            sqlParameterC.Add(new SqlParameter("@Employee_Headshiop", DbType.AnsiString));
            sqlParameterC["@Employee_Headshiop"].SourceColumn = "Employee_Headshiop";
            sqlParameterC.Add(new SqlParameter("@Employee_ByDept", DbType.AnsiString));
            sqlParameterC["@Employee_ByDept"].SourceColumn = "Employee_ByDept";

            // These four parameters follow the same name-to-column binding, so a column added to
            // the table needs a matching pair of lines here and in AddParameter_Update.
            sqlParameterC.Add(new SqlParameter("@IsSuperUser", DbType.AnsiString));
            sqlParameterC["@IsSuperUser"].SourceColumn = "IsSuperUser";
            sqlParameterC.Add(new SqlParameter("@IsPartnerMan", DbType.AnsiString));
            sqlParameterC["@IsPartnerMan"].SourceColumn = "IsPartnerMan";

            sqlParameterC.Add(new SqlParameter("@StkCodeName", DbType.AnsiString));
            sqlParameterC["@StkCodeName"].SourceColumn = "StkCodeName";
            sqlParameterC.Add(new SqlParameter("@StkCodeList", DbType.AnsiString));
            sqlParameterC["@StkCodeList"].SourceColumn = "StkCodeList";
        }
        /// <summary>
        /// 2014-02-25 添加更新命令的参数集合
        /// </summary>
        /// <param name="sqlComandUpdate"></param>
        public void AddParameter_Update(SqlCommand sqlComandUpdate)
        {
            SqlParameterCollection sqlParameterC = sqlComandUpdate.Parameters;
            // Update sends RowID first and then the same columns as insert, plus UserDelState.
            // P_sysUserManage_Update_new therefore receives the whole row.
            sqlParameterC.Add(new SqlParameter("@RowID", DbType.Decimal));
            sqlParameterC["@RowID"].SourceColumn = "RowID";
            sqlParameterC.Add(new SqlParameter("@User_Name", DbType.AnsiString));
            sqlParameterC["@User_Name"].SourceColumn = "User_Name";
            sqlParameterC.Add(new SqlParameter("@User_Pwd", DbType.AnsiString));
            sqlParameterC["@User_Pwd"].SourceColumn = "User_Pwd";
            sqlParameterC.Add(new SqlParameter("@Change_Pwd_Date", DbType.AnsiString));
            sqlParameterC["@Change_Pwd_Date"].SourceColumn = "Change_Pwd_Date";
            sqlParameterC.Add(new SqlParameter("@Change_Date", DbType.Int32));
            sqlParameterC["@Change_Date"].SourceColumn = "Change_Date";
            sqlParameterC.Add(new SqlParameter("@User_State", DbType.AnsiStringFixedLength));
            sqlParameterC["@User_State"].SourceColumn = "User_State";
            sqlParameterC.Add(new SqlParameter("@Employee_Code", DbType.AnsiString));
            sqlParameterC["@Employee_Code"].SourceColumn = "Employee_Code";
            sqlParameterC.Add(new SqlParameter("@Operation_Company_Code", DbType.AnsiString));
            sqlParameterC["@Operation_Company_Code"].SourceColumn = "Operation_Company_Code";
            sqlParameterC.Add(new SqlParameter("@Sys_Company_Code", DbType.AnsiString));
            sqlParameterC["@Sys_Company_Code"].SourceColumn = "Sys_Company_Code";
            sqlParameterC.Add(new SqlParameter("@Recorder", DbType.AnsiString));
            sqlParameterC["@Recorder"].SourceColumn = "Recorder";
            sqlParameterC.Add(new SqlParameter("@RecordDate", DbType.DateTime));
            sqlParameterC["@RecordDate"].SourceColumn = "RecordDate";
            sqlParameterC.Add(new SqlParameter("@Modifier", DbType.AnsiString));
            sqlParameterC["@Modifier"].SourceColumn = "Modifier";
            sqlParameterC.Add(new SqlParameter("@ModifyDate", DbType.DateTime));
            sqlParameterC["@ModifyDate"].SourceColumn = "ModifyDate";
            sqlParameterC.Add(new SqlParameter("@IsSalesMan", DbType.AnsiString));
            sqlParameterC["@IsSalesMan"].SourceColumn = "IsSalesMan";
            sqlParameterC.Add(new SqlParameter("@MacAddress", DbType.AnsiString));
            sqlParameterC["@MacAddress"].SourceColumn = "MacAddress";
            sqlParameterC.Add(new SqlParameter("@MacBing", DbType.AnsiString));
            sqlParameterC["@MacBing"].SourceColumn = "MacBing";
            sqlParameterC.Add(new SqlParameter("@OperationArea", DbType.AnsiString));
            sqlParameterC["@OperationArea"].SourceColumn = "OperationArea";
            sqlParameterC.Add(new SqlParameter("@Employee_Phone", DbType.AnsiString));
            sqlParameterC["@Employee_Phone"].SourceColumn = "Employee_Phone";
            sqlParameterC.Add(new SqlParameter("@Employee_Name", DbType.AnsiString));
            sqlParameterC["@Employee_Name"].SourceColumn = "Employee_Name";
            sqlParameterC.Add(new SqlParameter("@Employee_Headshiop", DbType.AnsiString));
            sqlParameterC["@Employee_Headshiop"].SourceColumn = "Employee_Headshiop";
            sqlParameterC.Add(new SqlParameter("@Employee_ByDept", DbType.AnsiString));
            sqlParameterC["@Employee_ByDept"].SourceColumn = "Employee_ByDept";
            // UserDelState appears only in the update list, so it can be changed by an update but
            // is never sent when a user is inserted.
            sqlParameterC.Add(new SqlParameter("@UserDelState", DbType.AnsiString));
            sqlParameterC["@UserDelState"].SourceColumn = "UserDelState";

            sqlParameterC.Add(new SqlParameter("@IsSuperUser", DbType.AnsiString));
            sqlParameterC["@IsSuperUser"].SourceColumn = "IsSuperUser";
            sqlParameterC.Add(new SqlParameter("@IsPartnerMan", DbType.AnsiString));
            sqlParameterC["@IsPartnerMan"].SourceColumn = "IsPartnerMan";

            sqlParameterC.Add(new SqlParameter("@StkCodeName", DbType.AnsiString));
            sqlParameterC["@StkCodeName"].SourceColumn = "StkCodeName";
            sqlParameterC.Add(new SqlParameter("@StkCodeList", DbType.AnsiString));
            sqlParameterC["@StkCodeList"].SourceColumn = "StkCodeList";

        }


        #region 用户部门管理
        /// <summary>
        /// 2014-03-8 查询客户和用户部门的对应关系
        /// </summary>
        /// <returns></returns>
        public DataSet SelectSysUserDept(SelectPaginationParameter parameter)
        {
            // Unlike SelectUserInfo, the result here is an untyped DataSet.
            DataSet ds = new DataSet();
            try
            {
                // Same null handling as SelectUserInfo: a SelectPaginationParameter constructed
                // with true is used when the caller passes null.
                if (parameter == null)
                {
                    parameter = new SelectPaginationParameter(true);
                }
                if (parameter.IsNotPagination)
                {
                    SqlCommand selectCmd = new SqlCommand();

                    // On this path all columns are selected and the result table is always named
                    // T_sysUserDept; StrSelectField and StrDsTablename are not consulted.
                    selectCmd.CommandText = "select * from T_sysUserDept where 1=1 ";

                    // The condition text is appended verbatim after "where 1=1 ", so it must be
                    // empty or begin with a clause such as AND.
                    selectCmd.CommandText += parameter.StrSqlSelectCondition;

                    selectCmd.CommandType = CommandType.Text;

                    string[] dsName = { "T_sysUserDept" };

                    ds.Merge(DALL.SelectDataSet(selectCmd, dsName));
                }
                else
                {
                    // The paged path writes StrTableName onto the caller's parameter object before
                    // calling SelectPagination.
                    parameter.StrTableName = "T_sysUserDept";
                    ds.Merge(DALL.SelectPagination(parameter));
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
        }

        #endregion

        #region 查询运营公司子表
        /// <summary>
        /// 2014-05-21 查询运营公司子表
        /// </summary>
        /// <returns></returns>
        public DataSetUseCompanyChild SelectUseCompanyChild()
        {
            try
            {
                DataSetUseCompanyChild ds = new DataSetUseCompanyChild();
                // The whole table is read with no condition, through ExecuteDataSet with a plain
                // SQL string and a table name instead of a SqlCommand.
                string strSql = "select * from T_sysUseCompany_Child";
                // The fetched table is named T_sysUserManage... no: it is named
                // T_sysUseCompany_Child, so Merge can place it into the same-named table of the
                // typed DataSetUseCompanyChild.
                ds.Merge(DALL.ExecuteDataSet(strSql, "T_sysUseCompany_Child"));
                return ds;
            }
            catch(Exception e)
            {
                throw e;
            }

        }

        #endregion
    }
}
