/*
 * Reads and writes the railway measurement-unit table T_base_Unit. SelectBaseUnit runs a text
 * query ordered by CIQCode and returns the rows in a table named T_base_Unit. UpdateBaseWareUnit
 * merges a caller's DataSet into the typed DataSetBaseWareUnit and hands its T_base_Unit table to
 * UpdateInfo. UpdateInfo gives SQLHelper.DBAdapterUpdate one insert, one update and one delete
 * stored-procedure command, each built by InitSqlSPCommand. AddCommandParam overrides the
 * CommonClass member and fills each command's parameter list by operation type, binding every
 * parameter to the table column of the same name.
 */
using System;
using System.Data.SqlClient;
using MODEL.PublicControl;
using System.Data;
using MODEL;

namespace DAL
{
    /// <summary>
    /// 铁道计量单位
    /// </summary>
    public class DALBaseWareUnit:CommonClass
    {
        /// <summary>
        /// One helper per instance, used by the query and by the update path.
        /// </summary>
        SQLHelper DALL = new SQLHelper();

        /// <summary>
        /// 2014-02-8 查询计量单位 T_base_Unit
        /// </summary>
        /// <returns></returns>
        public DataSet SelectBaseUnit()
        {
            try
            {
                DataSet ds = new DataSet();
                SqlCommand selectCmd = new SqlCommand();
                selectCmd.CommandText = "select * from T_base_Unit ORDER BY CIQCode";
                selectCmd.CommandType = CommandType.Text;
                // The result table is named T_base_Unit, the same name the typed
                // DataSetBaseWareUnit uses, so a DataSet returned here can be merged back in
                // UpdateBaseWareUnit.
                string[] dsName = { "T_base_Unit" };
                ds = DALL.SelectDataSet(selectCmd, dsName);
                return ds;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 2014-02-13 更新铁道计量单位
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public DataSet UpdateBaseWareUnit(DataSet ds)
        {
            try
            {
                bool bl = false;
                DataSetBaseWareUnit updDs = new DataSetBaseWareUnit();
                // Merge matches tables by name, so only an incoming table called T_base_Unit fills
                // updDs.T_base_Unit. Merged rows keep their added, modified or deleted state,
                // which a data adapter uses to choose between the insert, update and delete
                // commands.
                updDs.Merge(ds);
                bl = UpdateInfo(updDs.T_base_Unit);
                // Null comes back only when UpdateInfo reports true; any other result returns the
                // caller's own ds unchanged.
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
            // Commands are passed in insert, update, delete order. Each pairs a stored-procedure
            // name with the operation type that AddCommandParam switches on.
            return DALL.DBAdapterUpdate(dt, InitSqlSPCommand("P_base_Unit_ADD", SqlCommandOptEnum.InsertOpt),
                                         InitSqlSPCommand("P_base_Unit_Update", SqlCommandOptEnum.UpdateOpt),
                                         InitSqlSPCommand("P_base_Unit_Delete", SqlCommandOptEnum.DeleteOpt));

        }

        /// <summary>
        /// 2014-02-25 设置语句参数
        /// </summary>
        /// <param name="objSqlCommand"></param>
        /// <param name="optType"></param>
        public override void AddCommandParam(SqlCommand objSqlCommand, SqlCommandOptEnum optType)
        {
            // Any other operation type matches no case and adds no parameters.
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
            // Delete sends only @Unit_Code, taken from each row's Unit_Code column through
            // SourceColumn.
            sqlParameterC.Add(new SqlParameter("@Unit_Code", DbType.Guid));
            sqlParameterC["@Unit_Code"].SourceColumn = "Unit_Code";
        }
        /// <summary>
        /// 2014-02-26 添加插入命令的参数集合
        /// </summary>
        /// <param name="sqlComandInsert"></param>
        public void AddParameter_Insert(SqlCommand sqlComandInsert)
        {
            // Insert binds CIQCode, Unit_Name and Unit_Code by SourceColumn, so a data adapter
            // fills them from each row being saved.
            SqlParameterCollection sqlParameterC = sqlComandInsert.Parameters;
            sqlParameterC.Add(new SqlParameter("@CIQCode", DbType.Guid));
            sqlParameterC["@CIQCode"].SourceColumn = "CIQCode";
            sqlParameterC.Add(new SqlParameter("@Unit_Name", DbType.AnsiString));
            sqlParameterC["@Unit_Name"].SourceColumn = "Unit_Name";
            sqlParameterC.Add(new SqlParameter("@Unit_Code", DbType.AnsiString));
            sqlParameterC["@Unit_Code"].SourceColumn = "Unit_Code";
        }
        /// <summary>
        /// 2014-02-25 添加更新命令的参数集合
        /// </summary>
        /// <param name="sqlComandUpdate"></param>
        public void AddParameter_Update(SqlCommand sqlComandUpdate)
        {
            // Same three parameters as insert. By default an adapter reads the row's current
            // values, so the update procedure receives the edited CIQCode, Unit_Name and
            // Unit_Code.
            SqlParameterCollection sqlParameterC = sqlComandUpdate.Parameters;
            sqlParameterC.Add(new SqlParameter("@CIQCode", DbType.Guid));
            sqlParameterC["@CIQCode"].SourceColumn = "CIQCode";
            sqlParameterC.Add(new SqlParameter("@Unit_Name", DbType.AnsiString));
            sqlParameterC["@Unit_Name"].SourceColumn = "Unit_Name";
            sqlParameterC.Add(new SqlParameter("@Unit_Code", DbType.AnsiString));
            sqlParameterC["@Unit_Code"].SourceColumn = "Unit_Code";
        }


    }
}
