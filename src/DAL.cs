/*
 * Data-access layer for a SQL Server database, plus static WinForms input helpers. CommonClass
 * wraps a SQLHelper and builds stored-procedure commands: InitSqlSPCommand creates the command and
 * then calls the virtual AddCommandParam, which each module class overrides to bind parameters to
 * DataTable columns through SourceColumn. A module's UpdateInfo hands its changed DataTable and
 * three such commands (insert, update, delete) to SQLHelper.DBAdapterUpdate. DALSystemPower
 * instead rewrites a user's form permissions by deleting and re-adding rows inside one explicit
 * transaction. PublicMethod finds form controls by field name through reflection, checks and
 * cleans their text, and converts full-width characters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using MODEL;
using PublicControl = MODEL.PublicControl;
using System.Windows.Forms;
using System.Reflection;
namespace DAL
{
    /// <summary>
    /// Base for the module classes. The SQLHelper held here serves only the wrappers in this class;
    /// each derived class creates its own SQLHelper for its own queries.
    /// </summary>
    public class CommonClass   //暂定为一个通用的类  由系统来实现所有方法
    {
        SQLHelper DBOperation = new SQLHelper();     
        public DataSet ExecuteDataSet(string cmdSqlQuerySentence,string tableName)
        {       
              return DBOperation.ExecuteDataSet(cmdSqlQuerySentence,tableName);
        }
        public DataSet ExecuteDataSet(string[] cmdSqlQuerySentence, string[] tableNames)
        {
            return DBOperation.ExecuteDataSet(cmdSqlQuerySentence, tableNames);
        }

        /// <summary>
        /// Hook called by InitSqlSPCommand after the command text and type are set. The base body
        /// adds nothing, so a class that does not override it gets commands with no parameters.
        /// </summary>
        public virtual void AddCommandParam(SqlCommand objSqlCommand, SqlCommandOptEnum optType) {}
        //For AddParameters Use 
        public virtual SqlCommand InitSqlSPCommand(string sqlCommandText, SqlCommandOptEnum OptType)
        {
            // Only the insert, update and delete options produce a command; any other option value
            // returns null, and that null is passed on unchanged to whatever receives it.
            if (OptType != SqlCommandOptEnum.InsertOpt && OptType != SqlCommandOptEnum.UpdateOpt && OptType != SqlCommandOptEnum.DeleteOpt)
            {
                return null;
            }
            SqlCommand sqlDBCommand = new SqlCommand();
            sqlDBCommand.CommandText = sqlCommandText;
            sqlDBCommand.CommandType = CommandType.StoredProcedure;
 
            // The command has no Connection here; it only carries text, type and the parameters
            // added by the override, so the method it is passed to must supply the connection.
            AddCommandParam(sqlDBCommand, OptType);  
            return sqlDBCommand;
        }
 
        /// <summary>
        /// Three DBUpdate overloads: this one passes a table and three adapter commands, the string
        /// one also names an output parameter, and the int one passes a single command. All three
        /// forward to SQLHelper.
        /// </summary>
        public bool DBUpdate(DataTable updataTable, SqlCommand commandInsert, SqlCommand commandUpdate, SqlCommand commandDelete)
        {
            return DBOperation.DBAdapterUpdate(updataTable, commandInsert, commandUpdate, commandDelete);
        } 
 
        public string DBUpdate(SqlCommand sqlComm, string strOutParaName)
        {
            return DBOperation.ExecuteNonQuery(sqlComm, strOutParaName);
        }
        public int DBUpdate(SqlCommand sqlComm)
        {
            return DBOperation.ExecuteNonQuery(sqlComm);
        }
        /// 在表中无序分页  指定表名 字段 数量 条件
        public System.Data.DataSet SelectPagination(PublicControl.SelectPaginationParameter parameter)
        {
            return DBOperation.SelectPagination(parameter);
        }
        /// <summary>
        ///  执行一个sql命令
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(SqlCommand cmd)
        {
            return DBOperation.ExecuteNonQuery(cmd);
        }
        /// <summary>
        /// 根据sql命令获得一个数据集(工作表为table)
        /// </summary>
        /// <param name="sql">命令字符串</param>
        public DataSet GetDataSetbysql(string sql)
        {
            // The result table is always named "table", so callers read it as ds.Tables["table"].
            return DBOperation.ExecuteDataSet(sql, "table");
        }
        /// <summary>
        /// 操作型命令 返回影响的行数
        /// </summary>
        public int excsql(string sql,System.Data.CommandType type)
        {
            // The type decides whether sql is plain text or a procedure name. No parameters are
            // attached, so the string must be complete as it stands.
            SqlCommand cmd = new SqlCommand(sql);
            cmd.CommandType = type ;
            return DBOperation.ExecuteNonQuery(cmd);           
        }
        /// <summary>
        /// 通用分页方法
        /// </summary>
        /// <param name="pagenum">返回总页数</param>
        /// <param name="totalnum">返回总记录</param>
        /// <param name="PageNo">当前页码</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="TableName">表名</param>       
        /// <param name="OrderColumns">排序字段 如： 'id asc,name desc'</param>
        /// <returns>返回记录</returns>
        public DataSet Page(out int pagenum, out int totalnum, int PageNo, int pageSize, string TableName , string OrderColumns) 
        {
            SqlCommand objcmd = new SqlCommand();
            objcmd.CommandType = CommandType.StoredProcedure;
            objcmd.CommandText = "p_pagee";
            // The initial value 0 makes AddWithValue infer an Int parameter type, so the outputs
            // come back as int and the casts below match.
            objcmd.Parameters.AddWithValue("@pagenum", 0);
            objcmd.Parameters.AddWithValue("@totalnum", 0);
            objcmd.Parameters["@totalnum"].Direction = ParameterDirection.Output;
            objcmd.Parameters["@pagenum"].Direction = ParameterDirection.Output;
            objcmd.Parameters.AddWithValue("@PageNo", PageNo);
            objcmd.Parameters.AddWithValue("@pageSize", pageSize);
            objcmd.Parameters.AddWithValue("@TableName", TableName);
            objcmd.Parameters.AddWithValue("@OrderColumns", OrderColumns);
            
             DBOperation.ExecuteNonQuery(objcmd);
              // The direct (int) casts throw InvalidCastException if the procedure leaves either
              // output as DBNull.
              pagenum = (int)objcmd.Parameters["@pagenum"].Value;
              totalnum = (int)objcmd.Parameters["@totalnum"].Value;
             return DBOperation.ConvertToDS(objcmd);//执行返回数据集
        }
        /// <summary>
        /// 通用分页方法重载方法
        /// </summary>
        /// <param name="pageclass">分页参数：当前页码、每页记录数、表名、条件、排序字段</param>
        /// <returns>返回记录</returns>
        public DataSet Pagedivide(PageClass pageclass)
        {
            SqlCommand objcmd = new SqlCommand();
            objcmd.CommandType = CommandType.StoredProcedure;
            objcmd.CommandText = "p_pagee";
            objcmd.Parameters.AddWithValue("@pagenum", 0);
            objcmd.Parameters.AddWithValue("@totalnum", 0);
            objcmd.Parameters["@totalnum"].Direction = ParameterDirection.Output;
            objcmd.Parameters["@pagenum"].Direction = ParameterDirection.Output;
            objcmd.Parameters.AddWithValue("@PageNo", pageclass.PageNo);
            objcmd.Parameters.AddWithValue("@pageSize", pageclass.pageSize);
            objcmd.Parameters.AddWithValue("@TableName", pageclass.TableName);
            objcmd.Parameters.AddWithValue("@sqlwhere", pageclass.sqlwhere);           
            objcmd.Parameters.AddWithValue("@OrderColumns", pageclass.OrderColumns);            
            return DBOperation.ConvertToDS(objcmd);//执行返回数据集
        }
        public string Selectcity(string inArea_Name)
        {
           
            SqlCommand objcmd = new SqlCommand();
            objcmd.CommandType = CommandType.StoredProcedure;
            objcmd.CommandText = "P_baseAttem_Area_SlectCityName";
            // Output strings need an explicit size, here VarChar(100). An output value longer than
            // that comes back cut to 100 characters.
            objcmd.Parameters.Add(new SqlParameter("@rst",SqlDbType .VarChar ,100));
            objcmd.Parameters.AddWithValue("@Area_Name", inArea_Name);
            objcmd.Parameters["@rst"].Direction = ParameterDirection.Output;            
          
            DBOperation.ExecuteNonQuery(objcmd);
            // If the procedure leaves @rst unset, the value is DBNull, and ToString turns it into
            // an empty string.
            return objcmd.Parameters["@rst"].Value.ToString();
        }   
    }


    #region   电商应用系统模块的访问层类

    #region   系统权限管理系统模块 数据访问层类
    /// <summary>
    /// Permission data: form and button definitions, active users, and per-user form permission
    /// rows.
    /// </summary>
    public class DALSystemPower : CommonClass
    {
        SQLHelper DALL = new SQLHelper();
 
        #region  //根据窗体名称查询相应的统计信息
        /// <summary>
        /// Runs three queries and merges their results into one DataSet. The user rows come from
        /// the view V_sysUserManage but are stored under the table name T_sysUserManage, so callers
        /// must use that name.
        /// </summary>
        public DataSet GetSystemBaseInfo()
        {
            try
            {
                DataSet ds = new DataSet();
                string sql = "select * from T_sysFormPower order by Parent_Form_Code,Form_Name";        
                ds.Merge(DALL.ExecuteDataSet(sql, "T_sysFormPower"));
 
                string sql_button = "select * from T_sysButtonPower order by Form_Code,Button_Code";
                ds.Merge(DALL.ExecuteDataSet(sql_button, "T_sysButtonPower"));

                // Only users with User_State 'Y' and UserDelState other than 'N' are returned,
                // with a fixed list of columns.
                string sql_user = "SELECT User_Name,User_State,Change_Date,Change_Pwd_Date,LoginDate,Sys_Company_Code,Employee_Name,Employee_ByDept,Operation_Company_Name,Employee_Headshiop FROM V_sysUserManage where User_State ='Y' and UserDelState<>'N'";
                ds.Merge(DALL.ExecuteDataSet(sql_user, "T_sysUserManage"));

                return ds;
            }
            catch (Exception e)
            { throw e; }
        }
        #endregion

        #region   //根据窗体名称查询相应的权限信息
        public DataSetSystemPower UserFormPowerInfo(string UserName)
        {
            try
            {
                string sql = "SELECT * FROM T_sysUserFormPower WHERE 1=1 ";
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.CommandType = CommandType.Text;
                
                if (UserName != null)
                {
                    if (UserName != "" && UserName.Length > 0)
                    {
                        sql = sql + " AND User_Name=@User_Name";
                        sqlCommand.Parameters.AddWithValue("@User_Name", UserName);
                    }
                }
                sqlCommand.CommandText = sql;
                DataSetSystemPower ds = new DataSetSystemPower();
                ds.Merge(DALL.SelectDataSet(sqlCommand, new string[] { "T_sysUserFormPower" }));

                return ds;
            }
            catch (Exception e)
            { throw e; }
        }
        #endregion

        #region   //根据窗体名称查询相应的权限信息
        /// <summary>
        /// The caller's StrSqlSelectCondition is added to the SQL text as it stands, so it must
        /// begin with " AND" and be valid SQL. A null parameter returns all rows.
        /// </summary>
        public DataSet SelectUserFormPowerInfo(PublicControl.InputSelectParameter paramenter)
        {
            DataSet dsDataSetSystemPower = new DataSet();
            try
            {
                string sql = "SELECT [RowID],[User_Name],[Form_Code],[Form_Name],[Button_EngName] FROM T_sysUserFormPower WHERE 1=1 ";
                if (paramenter != null)
                {
                    sql += paramenter.StrSqlSelectCondition;
                }
               
                dsDataSetSystemPower.Merge(DALL.ExecuteDataSet(sql, "T_sysUserFormPower"));
                return dsDataSetSystemPower;
            }
            catch (Exception e)
            { throw e; }
        }
        #endregion

        #region  //保存修改的数据库用户窗体权限表信息
        /// <summary>
        /// Replaces one user's form permissions. Columns are read by position: 1 user name, 2 form
        /// code, 3 form name, 4 button name, 5 and 6 company codes, 7 recorder, 8 record date. The
        /// user name comes from row 0, so every row is taken to belong to that user. Returns null
        /// after a commit.
        /// </summary>
        public DataSetSystemPower UpdateUserPowerInfo(DataSet dataSe)
        {
            try
            {
                DataSetSystemPower UpdatedDataSet = new DataSetSystemPower();
                UpdatedDataSet.Merge(dataSe);

                SqlTransaction sqlTran = null;
                SqlConnection sqlConn = null;
                {
                    // The connection is opened and the transaction begun before the using blocks,
                    // so both are disposed when the block ends. A transaction disposed without
                    // Commit is rolled back, so an exception undoes the delete.
                    sqlConn = new SqlConnection(SQLHelper.SQLConnectionString);
                    if (sqlConn.State != System.Data.ConnectionState.Open)
                        sqlConn.Open();
                    sqlTran = sqlConn.BeginTransaction();
                    using (sqlConn)
                    using (sqlTran)
                    {
                        //先删除一遍用户的权限，再进行增加操作
                        {
                            DataSet ds = new DataSet();
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand.CommandText = "P_sysUserFormPower_Delete";
                            sqlCommand.CommandType = CommandType.StoredProcedure;
                            sqlCommand.Connection = sqlConn;
                            sqlCommand.Transaction = sqlTran;
                            // With an empty table, Rows[0] throws here, the transaction is rolled
                            // back, and nothing is deleted.
                            foreach (SqlParameter sqlParameter in new SqlParameter[]{
                            new SqlParameter("@User_Name",UpdatedDataSet.T_sysUserFormPower.Rows[0][1])})
                            {
                                sqlCommand.Parameters.Add(sqlParameter);
                            }
                            // Fill is used only to run the procedure. Any rows it returns go into
                            // a local DataSet that is then dropped.
                            new SqlDataAdapter(sqlCommand).Fill(ds);
                        }

                        #region  //增加用户窗体权限
                        
                        // An empty form code in row 0 marks a clear: the user keeps no
                        // permissions. Otherwise every row, row 0 included, is added after the
                        // delete.
                        if (UpdatedDataSet.T_sysUserFormPower.Rows[0][2].ToString().Trim() != "")//说明不是清空操作，执行增加
                        {
                            for (int i = 0; i < UpdatedDataSet.T_sysUserFormPower.Rows.Count; i++)
                            {
                                DataSet ds1 = new DataSet();
                                SqlCommand sqlCommand1 = new SqlCommand();
                                sqlCommand1.CommandText = "P_sysUserFormPower_ADD";
                                sqlCommand1.CommandType = CommandType.StoredProcedure;
                                sqlCommand1.Connection = sqlConn;
                                sqlCommand1.Transaction = sqlTran;
                                // Every value goes through ToString, so a DBNull cell is sent as
                                // an empty string and RecordDate is sent as text rather than as a
                                // date.
                                foreach (SqlParameter sqlParameter in new SqlParameter[]{
                            new SqlParameter("@User_Name",UpdatedDataSet.T_sysUserFormPower.Rows[i][1].ToString()) ,
                            new SqlParameter("@Form_Code",UpdatedDataSet.T_sysUserFormPower.Rows[i][2].ToString()) ,
                            new SqlParameter("@Form_Name",UpdatedDataSet.T_sysUserFormPower.Rows[i][3].ToString()) ,
                            new SqlParameter("@Button_EngName",UpdatedDataSet.T_sysUserFormPower.Rows[i][4].ToString()) ,
                            new SqlParameter("@Operation_Company_Code",UpdatedDataSet.T_sysUserFormPower.Rows[i][5].ToString()) ,
                            new SqlParameter("@Sys_Company_Code",UpdatedDataSet.T_sysUserFormPower.Rows[i][6].ToString()) ,
                            new SqlParameter("@Recorder",UpdatedDataSet.T_sysUserFormPower.Rows[i][7].ToString()) ,
                            new SqlParameter("@RecordDate",UpdatedDataSet.T_sysUserFormPower.Rows[i][8].ToString()) 
                                 })
                                {
                                    sqlCommand1.Parameters.Add(sqlParameter);
                                }
                                new SqlDataAdapter(sqlCommand1).Fill(ds1);
                            }
                        }
                        #endregion
                        // Commit happens only after the delete and every add have succeeded on the
                        // same connection and transaction.
                        sqlTran.Commit();

                        return null;
                    }
                }
            }
            catch (Exception e)
            { throw e; }

        }
        #endregion

    }
    #endregion

    #region  系统部门管理模块中数据访问层类的内容

    public class DALSysDept : CommonClass
    {
        SQLHelper DALL = new SQLHelper();
 
        # region    //增加、修改、删除 系统部门管理 模块数据
        /// <summary>
        /// 增加、修改、删除 系统部门管理 数据
        /// </summary>
        /// <param name="ds">ds</param>
        /// <returns></returns>
        public DataSet UpdateSysUserDept(DataSet ds)
        {
            bool rst = false;      
            DataSetSysUserDept UpdatedDataSet = new DataSetSysUserDept();
            UpdatedDataSet.Merge(ds);
            //保存新建或修改集
            try
            {
                //对修改过数据行进行增加、更新、删除等  保存
                rst = UpdateInfo(UpdatedDataSet.T_sysUserDept);
                if (rst == true)
                { return null; }
                return UpdatedDataSet;
            }
            catch (Exception e)
            { throw e; }
        }          
              
        /// <summary>
        /// Builds all three commands on each call; InitSqlSPCommand calls this class's
        /// AddCommandParam override to add the parameters.
        /// </summary>
        private bool UpdateInfo(DataTable dt)
        {
            return DALL.DBAdapterUpdate(dt, 
                                              InitSqlSPCommand("P_sysUserDept_ADD", SqlCommandOptEnum.InsertOpt),
                                              InitSqlSPCommand("P_sysUserDept_Update", SqlCommandOptEnum.UpdateOpt), 
                                              InitSqlSPCommand("P_sysUserDept_Delete", SqlCommandOptEnum.DeleteOpt));
        }
        /// <summary>
        /// Sends each option to its parameter builder. Other option values never reach here,
        /// because InitSqlSPCommand returns null for them first.
        /// </summary>
        public override void AddCommandParam(SqlCommand objSqlCommand, SqlCommandOptEnum optType)
        {
            switch (optType)
            {
                case SqlCommandOptEnum.InsertOpt: { AddParameter_Insert(objSqlCommand); break; }
                case SqlCommandOptEnum.UpdateOpt: { AddParameter_Update(objSqlCommand); break; }
                case SqlCommandOptEnum.DeleteOpt: { AddParameter_Delete(objSqlCommand); break; }
            }
        }

        /// <summary>
        /// Delete needs only the key. SourceColumn tells the adapter to take the value from each
        /// row's RowID column, typed as Decimal for this table.
        /// </summary>
        public void AddParameter_Delete(SqlCommand sqlComandDelete)
        {
            SqlParameterCollection sqlParamCollection = sqlComandDelete.Parameters;
            sqlParamCollection.Add(new SqlParameter("@RowID", DbType.Decimal));
            sqlParamCollection["@RowID"].SourceColumn = "RowID";
        }
        /// <summary>
        /// Insert sends only DeptName; no RowID is passed to the procedure.
        /// </summary>
        public void AddParameter_Insert(SqlCommand sqlComandInsert)
        {
            SqlParameterCollection sqlParamCollection = sqlComandInsert.Parameters;
            sqlParamCollection.Add(new SqlParameter("@DeptName", DbType.String));
            sqlParamCollection["@DeptName"].SourceColumn = "DeptName";
        }
        /// <summary>
        /// Update finds the row by RowID and writes DeptName; the names must match the columns of
        /// T_sysUserDept.
        /// </summary>
        public void AddParameter_Update(SqlCommand sqlComandUpdate)
        {
            SqlParameterCollection sqlParamCollection = sqlComandUpdate.Parameters;
            sqlParamCollection.Add(new SqlParameter("@RowID", DbType.Decimal));
            sqlParamCollection["@RowID"].SourceColumn = "RowID";

            sqlParamCollection.Add(new SqlParameter("@DeptName", DbType.String));
            sqlParamCollection["@DeptName"].SourceColumn = "DeptName";
        }
         #endregion
    }
    #endregion // End of 系统部门管理模块中数据访问层类

    #region  《发票开票预结差价科目表》模块中数据访问层类的内容
    /// <summary>
    /// Data access for T_baseInvoiceBalanceSubject_Info, following the same adapter pattern as the
    /// department class.
    /// </summary>
    public class DALInvoiceBalanceSubject_Info : CommonClass
    {
        SQLHelper DALL = new SQLHelper();
        # region      //查询《发票开票预结差价科目表》模块数据
        /// <summary>
        /// 查询《发票开票预结差价科目表》模块数据
        /// </summary>
        /// <returns></returns>
        public DataSet SelectSubjectInfo()
        {
            try
            {
                DataSet ds = new DataSet();
                SqlCommand commandSelect = new SqlCommand();
                commandSelect.CommandText = "select * from T_baseInvoiceBalanceSubject_Info ";
                commandSelect.CommandType = System.Data.CommandType.Text;
                string[] TableNames = { "T_baseInvoiceBalanceSubject_Info" };
                // The table comes back named T_baseInvoiceBalanceSubject_Info, the name that
                // UpdateSubjectInfo later reads from the typed DataSet.
                ds = DALL.SelectDataSet(commandSelect, TableNames);
                return ds;
            }
            catch (Exception e)
            { throw e; }           

        }
        # endregion

        # region      //增加、修改、删除《发票开票预结差价科目表》模块数据
        /// <summary>
        /// 增加、修改、删除《发票开票预结差价科目表》模块数据
        /// </summary>
        /// <param name="ds">ds</param>
        /// <returns></returns>
        public DataSet UpdateSubjectInfo(DataSet ds)
        {
            try
            {
                bool rst = false;
                DataSetBaseInvoiceBalanceSubject UpdatedDataSet = new DataSetBaseInvoiceBalanceSubject();
                UpdatedDataSet.Merge(ds);
                //保存新建或修改集
                //对修改过数据行进行增加、更新、删除等  保存
                rst = UpdateInfo(UpdatedDataSet.T_baseInvoiceBalanceSubject_Info);
                if (rst == true)
                { return null; }
                return ds;
            }
            catch (Exception e)
            { throw e; }
        }         
        # endregion
              
        private bool UpdateInfo(DataTable dt)
        {
            return DALL.DBAdapterUpdate(dt, 
                                              InitSqlSPCommand("P_baseInvoiceBalanceSubject_Info_ADD", SqlCommandOptEnum.InsertOpt),
                                              InitSqlSPCommand("P_baseInvoiceBalanceSubject_Info_Update", SqlCommandOptEnum.UpdateOpt), 
                                              InitSqlSPCommand("P_baseInvoiceBalanceSubject_Info_Delete", SqlCommandOptEnum.DeleteOpt));
        }
 
        #region   传入参数写入
        public override void AddCommandParam(SqlCommand objSqlCommand, SqlCommandOptEnum optType)
        {
            switch (optType)
            {
                case SqlCommandOptEnum.InsertOpt: { AddParameter_Insert(objSqlCommand); break; }
                case SqlCommandOptEnum.UpdateOpt: { AddParameter_Update(objSqlCommand); break; }
                case SqlCommandOptEnum.DeleteOpt: { AddParameter_Delete(objSqlCommand); break; }
            }
        }
        /// <summary>
        /// RowID is a Guid here, while the department class uses Decimal and the area class uses
        /// Int32. Each type must match its own table's key column.
        /// </summary>
        public void AddParameter_Delete(SqlCommand sqlComandDelete)
        {
            SqlParameterCollection sqlParamCollection = sqlComandDelete.Parameters;
            sqlParamCollection.Add(new SqlParameter("@RowID", DbType.Guid));
            sqlParamCollection["@RowID"].SourceColumn = "RowID";
        }
        /// <summary>
        /// GroupCode is a Guid; GroupName and ItemDesc are AnsiString, which maps to non-Unicode
        /// varchar.
        /// </summary>
        public void AddParameter_Insert(SqlCommand sqlComandInsert)
        {
            SqlParameterCollection sqlParamCollection = sqlComandInsert.Parameters;
            sqlParamCollection.Add(new SqlParameter("@GroupCode", DbType.Guid));
            sqlParamCollection["@GroupCode"].SourceColumn = "GroupCode";
            sqlParamCollection.Add(new SqlParameter("@GroupName", DbType.AnsiString));
            sqlParamCollection["@GroupName"].SourceColumn = "GroupName";
            sqlParamCollection.Add(new SqlParameter("@ItemDesc", DbType.AnsiString));
            sqlParamCollection["@ItemDesc"].SourceColumn = "ItemDesc";
        }
        public void AddParameter_Update(SqlCommand sqlComandUpdate)
        {
            SqlParameterCollection sqlParamCollection = sqlComandUpdate.Parameters;
            sqlParamCollection.Add(new SqlParameter("@RowID", DbType.Guid));
            sqlParamCollection["@RowID"].SourceColumn = "RowID";
            sqlParamCollection.Add(new SqlParameter("@GroupCode", DbType.Guid));
            sqlParamCollection["@GroupCode"].SourceColumn = "GroupCode";
            sqlParamCollection.Add(new SqlParameter("@GroupName", DbType.AnsiString));
            sqlParamCollection["@GroupName"].SourceColumn = "GroupName";
            sqlParamCollection.Add(new SqlParameter("@ItemDesc", DbType.AnsiString));
            sqlParamCollection["@ItemDesc"].SourceColumn = "ItemDesc";
        } 
        #endregion
    }
    #endregion // End of 《发票开票预结差价科目表》模块中数据访问层类

    #endregion // End of 电商应用系统模块的访问层类

    #region   通用的公共方法类
    public class PublicMethod
    {
        /// <summary>
        /// The characters HasDangerCode rejects: single quote and backslash.
        /// </summary>
        private static char[] DangerCode = { '\'', '\\' };
 

        #region   文本进行必填项检查 检查是否为空字符串 是否有非法字符
        /// <summary>
        /// Finds the control by field name, first among non-public instance fields (where designer
        /// controls usually sit), then among public ones. Returns false if the field is not found,
        /// the text is empty after trimming, or it holds a DangerCode character. In the failing
        /// cases it sets the error text and moves focus. Any exception, such as a field that is not
        /// a Control, also gives false.
        /// </summary>
        public static bool CheckTextValidated<FT>(FT frm, string controlname, ErrorProvider ep)
        {
            Type type;
            FieldInfo fi;
            Control tb;
            string str;
            try
            {
                type = frm.GetType();
                fi = type.GetField(controlname, BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi != null)
                    tb = (Control)fi.GetValue(frm);
                else
                {
                    fi = type.GetField(controlname);
                    if (fi != null)
                        tb = (Control)fi.GetValue(frm);
                    else
                        return false;
                }

                str = tb.Text.Trim();
                if (str == "")
                {
                    if (ep != null)
                        ep.SetError(tb, "不允许为空!");
                    tb.Focus();
                    return false;
                }
                if (HasDangerCode(str))
                {
                    if (ep != null)
                        ep.SetError(tb, "不能含有非法字符(\"'\")!");
                    tb.Focus();
                    return false;
                }
                // A passing check clears any earlier error shown on the control.
                if (ep != null)
                    ep.SetError(tb, "");

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region   非法字符集HasDangerCode 非法字符过滤DBC 防止SQL入侵InputText
        /// <summary>
        /// Returns true as soon as any DangerCode character appears. A null input throws on
        /// IndexOf.
        /// </summary>
        public static bool HasDangerCode(string input)
        {
            for (int i = 0; i < DangerCode.Length; i++)
                if (input.IndexOf(DangerCode[i]) >= 0)
                    return true;
            return false;
        }

        /// <summary>
        /// Turns full-width forms into ASCII. The ideographic space U+3000 (12288) becomes ' '.
        /// Characters from U+FF01 to U+FF5E (the strict bounds 65280 and 65375) are moved down by
        /// 0xFEE0 (65248): for example '０' (65296) becomes '0' (48). A null input throws.
        /// </summary>
        public static string ToDBC(string input)
        {
            char[] array = input.ToCharArray();
            for (int i = 0; i < array.Length; ++i)
            {
                if (array[i] == (char)12288)//全角的空务替换掉
                {
                    array[i] = ' ';
                    continue;
                }

                if (array[i] > 65280 && array[i] < 65375)
                    array[i] = (char)(array[i] - 65248);
            }
            return new String(array);
        }

        /// <summary>
        /// Null or empty input gives "". The text is trimmed and cut to max_length before
        /// characters are stripped, so the result can be shorter. Example: "  a&lt;b&gt;'c " with
        /// max 4 trims to "a&lt;b&gt;'c", is cut to "a&lt;b&gt;", and comes out as "ab". A negative
        /// max_length on non-empty text makes Substring throw.
        /// </summary>
        public static string InputText(string input_text, int max_length)
        {
            StringBuilder result = new StringBuilder();
            if ((input_text != null) && (input_text != String.Empty))
            {
                input_text = input_text.Trim();
                if (input_text.Length > max_length)
                    input_text = input_text.Substring(0, max_length);
                for (int i = 0; i < input_text.Length; i++)
                {
                    switch (input_text[i])
                    {
                        case '\"':
                            result.Append("");
                            break;
                        case '<':
                            result.Append("");
                            break;
                        case '>':
                            result.Append("");
                            break;
                        case '{':
                            result.Append("");
                            break;
                        case '}':
                            result.Append("");
                            break;
                        default:
                            result.Append(input_text[i]);
                            break;
                    }
                }
                // Quotes are replaced with spaces, not removed: "x'y" becomes "x y".
                result.Replace("'", " ");
            }
            return result.ToString();
        }
        #endregion

        #region   设置文本不能修改
        /// <summary>
        /// Disables a control found by field name. Only non-public instance fields are searched,
        /// unlike CheckTextValidated, and a missing field is ignored without any error.
        /// </summary>
        public static void SetText<FT>(FT frm, string controlname)
        {
            Type type;
            FieldInfo fi;
            Control tb;
            type = frm.GetType();
            fi = type.GetField(controlname, BindingFlags.Instance | BindingFlags.NonPublic);
            if (fi != null)
            {
                tb = (Control)fi.GetValue(frm);
                tb.Enabled = false;
            }
        }
        #endregion
    }
    #endregion End of  通用的公共方法类

    #region 基础档案数据访问层类

    #region  《基础档案-业务往来地区》模块中数据访问层类的内容
    public class DALBusinessArea : CommonClass
    {
        SQLHelper DALL = new SQLHelper();

        # region      //增加、修改、删除《基础档案-业务往来地区》模块数据
        /// <summary>
        /// 增加、修改、删除《基础档案-业务往来地区》模块数据
        /// </summary>
        /// <param name="ds">ds</param>
        /// <returns></returns>
        public bool UpdateBusinessArea(DataSet ds)
        {
            try
            {
                bool rst = false;
                DataSetBusinessArea UpdatedDataSet = new DataSetBusinessArea();
                UpdatedDataSet.Merge(ds);
                //保存新建或修改集
                //对修改过数据行进行增加、更新、删除等  保存
                rst = UpdateInfo(UpdatedDataSet.T_BusinessArea);
                return rst;
            }
            catch (Exception e)
            { throw e; }
        }
        # endregion

        /// <summary>
        /// The same three-command pattern, using the P_BusinessArea procedures for T_BusinessArea.
        /// </summary>
        private bool UpdateInfo(DataTable dt)
        {
            return DALL.DBAdapterUpdate(dt,
                                              InitSqlSPCommand("P_BusinessArea_ADD", SqlCommandOptEnum.InsertOpt),
                                              InitSqlSPCommand("P_BusinessArea_Update", SqlCommandOptEnum.UpdateOpt),
                                              InitSqlSPCommand("P_BusinessArea_Delete", SqlCommandOptEnum.DeleteOpt));
        }

        #region   传入参数写入
        public override void AddCommandParam(SqlCommand objSqlCommand, SqlCommandOptEnum optType)
        {
            switch (optType)
            {
                case SqlCommandOptEnum.InsertOpt: { AddParameter_Insert(objSqlCommand); break; }
                case SqlCommandOptEnum.UpdateOpt: { AddParameter_Update(objSqlCommand); break; }
                case SqlCommandOptEnum.DeleteOpt: { AddParameter_Delete(objSqlCommand); break; }
            }
        }
        /// <summary>
        /// The key is bound as Int32 from the RowID column.
        /// </summary>
        public void AddParameter_Delete(SqlCommand sqlComandDelete)
        {
            SqlParameterCollection sqlParamCollection = sqlComandDelete.Parameters;
            sqlParamCollection.Add(new SqlParameter("@RowID", DbType.Int32));
            sqlParamCollection["@RowID"].SourceColumn = "RowID";
        }
        public void AddParameter_Insert(SqlCommand sqlComandInsert)
        {
            SqlParameterCollection sqlParamCollection = sqlComandInsert.Parameters;
            sqlParamCollection.Add(new SqlParameter("@AreaName", DbType.AnsiString));
            sqlParamCollection["@AreaName"].SourceColumn = "AreaName";
        }
        /// <summary>
        /// Update needs both RowID, to find the row, and AreaName, the new value; insert sends
        /// AreaName alone.
        /// </summary>
        public void AddParameter_Update(SqlCommand sqlComandUpdate)
        {
            SqlParameterCollection sqlParamCollection = sqlComandUpdate.Parameters;
            sqlParamCollection.Add(new SqlParameter("@RowID", DbType.Int32));
            sqlParamCollection["@RowID"].SourceColumn = "RowID";
            sqlParamCollection.Add(new SqlParameter("@AreaName", DbType.AnsiString));
            sqlParamCollection["@AreaName"].SourceColumn = "AreaName";
        }
        #endregion
    }
    #endregion // End of 《基础档案-业务往来地区》模块中数据访问层类
 
    #endregion End of 基础档案数据访问层类
}
