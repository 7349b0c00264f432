/*
 * Reads and writes the registered vehicle type table through the SQLHelper in DALL. The read
 * selects every row and merges the result into a new DataSet. The write copies the caller's
 * DataSet into the typed vehicle-type DataSet and passes its table to DBAdapterUpdate with insert,
 * update and delete procedure commands. AddCommandParam fills those commands with
 * RegisterVehicleType and LineType parameters bound by SourceColumn.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MODEL;

namespace DAL
{
    /// <summary>
    /// 类名：DALRegisterVehicleType	
    /// 描述：登记车辆类型管理设置逻辑类
    /// </summary>
    public class DALRegisterVehicleType : CommonClass
    {
        SQLHelper DALL = new SQLHelper();

        #region 登记车辆类型
        /// <summary>
        /// 获取登记车辆类型数据
        /// </summary>
        /// <returns></returns>
        public DataSet SelectRegisterVehicleType()
        {
            // Created before the try block and filled by Merge, so the method returns its own
            // DataSet holding copies of the tables SelectDataSet produced.
            DataSet ds = new DataSet();
            try
            {
                SqlCommand sqlCmd = new SqlCommand();
                // WHERE 1=1 with nothing after it filters nothing; every vehicle type row is
                // returned, unordered.
                sqlCmd.CommandText = "select * from T_baseTrans_RegisterVehicleType where 1=1 ";
                sqlCmd.CommandType = CommandType.Text;

                string[] srcTables = new string[] { "T_baseTrans_RegisterVehicleType" };
                ds.Merge(DALL.SelectDataSet(sqlCmd, srcTables));
                return ds;
            }
            catch (Exception ex)
            { throw ex; }

        }

        /// <summary>
        /// 修改登记车辆类型
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public DataSet UpdateRegisterVehicleType(DataSet ds)
        {
            try
            {
                bool bFlag = false;
                DataSetBaseTransRegisterVehicleType dsRegisterVehicleType = new DataSetBaseTransRegisterVehicleType();
                // Merge matches tables by name, so only a T_baseTrans_RegisterVehicleType table
                // from ds, with its row states, reaches UpdateInfo.
                dsRegisterVehicleType.Merge(ds);
                bFlag = UpdateInfo(dsRegisterVehicleType.T_baseTrans_RegisterVehicleType);
                // null signals a successful write; on a false result the caller gets its own
                // DataSet back.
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
        /// Procedure names are the table name followed by _ADD, _Update and _Delete, each built
        /// with the enum value that AddCommandParam switches on.
        /// </summary>
        private bool UpdateInfo(DataTable dt)
        {
            return DALL.DBAdapterUpdate(dt,
                                        InitSqlSPCommand("P_baseTrans_RegisterVehicleType_ADD", SqlCommandOptEnum.InsertOpt),
                                        InitSqlSPCommand("P_baseTrans_RegisterVehicleType_Update", SqlCommandOptEnum.UpdateOpt),
                                        InitSqlSPCommand("P_baseTrans_RegisterVehicleType_Delete", SqlCommandOptEnum.DeleteOpt)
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
        /// RegisterVehicleType is the only value sent for a delete, so it alone identifies the row.
        /// </summary>
        public void AddParameter_Delete(SqlCommand sqlComandDelete)
        {
            SqlParameterCollection sqlParmCollection = sqlComandDelete.Parameters;

            sqlParmCollection.Add(new SqlParameter("@RegisterVehicleType", DbType.AnsiString));
            sqlParmCollection["@RegisterVehicleType"].SourceColumn = "RegisterVehicleType";
        }

        public void AddParameter_Insert(SqlCommand sqlComandInsert)
        {
            SqlParameterCollection sqlParmCollection = sqlComandInsert.Parameters;

            sqlParmCollection.Add(new SqlParameter("@RegisterVehicleType", DbType.AnsiString));
            sqlParmCollection["@RegisterVehicleType"].SourceColumn = "RegisterVehicleType";

            sqlParmCollection.Add(new SqlParameter("@LineType", DbType.AnsiString));
            sqlParmCollection["@LineType"].SourceColumn = "LineType";
             
        }

        /// <summary>
        /// Insert and update take the same two values; parameters read the row's current version by
        /// default, so changing RegisterVehicleType sends only the new value.
        /// </summary>
        public void AddParameter_Update(SqlCommand sqlComandUpdate)
        {
            SqlParameterCollection sqlParmCollection = sqlComandUpdate.Parameters;

            sqlParmCollection.Add(new SqlParameter("@RegisterVehicleType", DbType.AnsiString));
            sqlParmCollection["@RegisterVehicleType"].SourceColumn = "RegisterVehicleType";

            sqlParmCollection.Add(new SqlParameter("@LineType", DbType.AnsiString));
            sqlParmCollection["@LineType"].SourceColumn = "LineType";
        }
        #endregion
    }
}
