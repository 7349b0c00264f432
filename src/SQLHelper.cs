/*
 * Wraps one SqlConnection per instance, built from the SoftTransDataBase connection string. It
 * offers a batch save of a DataTable, queries that fill DataSets, non-query commands run in a
 * transaction, and a paged select. Most methods open the shared connection when it is not already
 * open and close it before returning, so no connection stays open between calls and one instance
 * serves one call at a time. DBAdapterUpdate routes its adapter's row events through
 * sqlDbAdapater_RowUpdating and sqlDbAdapater_RowUpdated. These raise this class's own events and
 * record row errors in mHasException, the flag that decides DBAdapterUpdate's return value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Windows.Forms;
using MODEL;
using PublicControl = MODEL.PublicControl;
namespace DAL
{
    /// <summary>
    /// 类名称：SQLHelper
    /// </summary>
    public sealed class SQLHelper
    {
        #region 成员变量
        /// <summary>
        /// Static, so it is read once when the type is first used. If the config entry is missing,
        /// the indexer returns null and reading ConnectionString throws, which surfaces as a
        /// TypeInitializationException.
        /// </summary>
        public static string SQLConnectionString = ConfigurationManager.ConnectionStrings["SoftTransDataBase"].ConnectionString;
        //定义连接
        private SqlConnection sqlConn = null;
        //检查是有否异常
        private bool mHasException = false;
        //数据库连接自主
        protected bool mIsAutonomy = true;
        //数据库连接冲突处理模式
        private ConflictModel mConflictModel = ConflictModel.RollBack;
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SQLHelper()
        {
            // The connection is only created here, not opened; each method opens it when it needs
            // it.
            sqlConn = new SqlConnection(SQLConnectionString);
        }
        #endregion
        #region 属性
        /// <summary>
        /// 获得数据库连接
        /// </summary>
        public SqlConnection GetSqlConnection()
        {
            // sqlConn is assigned only in the constructor and here, so this returns the same
            // connection that every other method opens and closes.
            if (sqlConn == null)
                sqlConn = new SqlConnection(SQLConnectionString);
            return sqlConn;
        }

        #endregion

        #region 声明事件
        /// <summary>
        /// Adapter更新前发生事件
        /// </summary>
        public event SqlRowUpdatingEventHandler RowUpdating;
        /// <summary>
        /// Adapter更新后发生的事件
        /// </summary>
        public event SqlRowUpdatedEventHandler RowUpdated;
        #endregion

        #region Adapter 更新
        #region DB Adapter批量处理数据
        /// <summary>
        ///	DataTable 更新到数据库方法
        /// </summary>
        public bool DBAdapterUpdate(DataTable updataTable, SqlCommand commandInsert, SqlCommand commandUpdate, SqlCommand commandDelete)
        {
            //参数有效性验证 
            if (updataTable == null)
            {
                // The table must be supplied; the checks run before any connection is opened.
                throw new ArgumentNullException("数据不能为空");
            }
            // At least one command is required. A row whose kind has no command (for example an
            // Added row with no insert command) still makes Update throw.
            if (commandInsert == null && commandUpdate == null && commandDelete == null)
            {
                throw new ArgumentNullException("数据库对象不能为空");
            }
            // Reset on each call so that errors from an earlier batch do not affect this result.
            this.mHasException = false;
            //创建DataAdapter实例
            SqlDataAdapter sqlDbAdapter = new SqlDataAdapter();
            // The handlers are attached to a new adapter on each call, so they never pile up
            // across calls.
            sqlDbAdapter.RowUpdating += new SqlRowUpdatingEventHandler(sqlDbAdapater_RowUpdating);
            sqlDbAdapter.RowUpdated += new SqlRowUpdatedEventHandler(sqlDbAdapater_RowUpdated);
            // Opens the shared connection only if it is closed. BeginTransaction needs an open
            // connection.
            if (sqlConn != null && sqlConn.State != ConnectionState.Open)
            {
                sqlConn.Open();
            }
            //设置命令交互属性
            SqlTransaction tran = sqlConn.BeginTransaction();
            try
            {
                // The transaction is disposed when this block exits, whether it exits through
                // success or through an exception.
                using (tran)
                {
                    // Each supplied command is attached to the shared connection and the one
                    // transaction, so all inserts, updates and deletes of the batch commit or roll
                    // back together.
                    if (commandInsert != null)
                    {
                        sqlDbAdapter.InsertCommand = commandInsert;
                        sqlDbAdapter.InsertCommand.Connection = sqlConn;
                        sqlDbAdapter.InsertCommand.Transaction = tran;
                    }
                    if (commandDelete != null)
                    {
                        sqlDbAdapter.DeleteCommand = commandDelete;
                        sqlDbAdapter.DeleteCommand.Connection = sqlConn;
                        sqlDbAdapter.DeleteCommand.Transaction = tran;
                    }
                    if (commandUpdate != null)
                    {
                        sqlDbAdapter.UpdateCommand = commandUpdate;
                        sqlDbAdapter.UpdateCommand.Connection = sqlConn;
                        sqlDbAdapter.UpdateCommand.Transaction = tran;
                    }
                    // Update chooses a command per row by RowState: Added uses insert, Modified
                    // uses update, Deleted uses delete, and Unchanged rows are skipped. For
                    // example, 2 added, 1 modified, 1 deleted and 5 unchanged rows make 4
                    // procedure calls. Rows that succeed are accepted afterwards.
                    sqlDbAdapter.Update(updataTable);
                    // Commits only after every row has been handled. A row skipped under
                    // ConflictModel.Continue does not stop the others from committing; it only
                    // makes the method return false.
                    tran.Commit();
                    // Parameters are cleared only after a successful commit, so a command object
                    // passed in again starts empty. On failure its parameters stay attached.
                    if (sqlDbAdapter.UpdateCommand != null)
                        sqlDbAdapter.UpdateCommand.Parameters.Clear();
                    if (sqlDbAdapter.InsertCommand != null)
                        sqlDbAdapter.InsertCommand.Parameters.Clear();
                    if (sqlDbAdapter.DeleteCommand != null)
                        sqlDbAdapter.DeleteCommand.Parameters.Clear();
                }//End of using                    		
            }//End of try
            catch (Exception e)
            {
                // Rolls back the whole batch, then wraps the error with its original message and
                // keeps it as the inner exception.
                tran.Rollback();
                throw new Exception(e.Message, e);
            }
            finally
            {
                //如果连接开启，则关闭
                if (sqlConn != null && sqlConn.State == ConnectionState.Open)
                {
                    // The connection is closed on both success and failure.
                    sqlConn.Close();
                }
            }
            // Returns false when any row reported ErrorsOccurred, even though the transaction
            // committed.
            return !this.mHasException;
        }
        /// <summary>
        /// DataAdapter开始更新数据前,调用此事件处理方法
        /// </summary>
        public void sqlDbAdapater_RowUpdating(object sender, SqlRowUpdatingEventArgs e)
        {
            // Re-raises the adapter event with this SQLHelper as the sender; with no subscriber,
            // nothing happens.
            if (RowUpdating != null)
            {
                RowUpdating(this, e);//委托sender指定事件源
            }
        }
        /// <summary>
        /// DataAdapter对数据完成了更新后,调用此事件处理方法
        /// </summary>
        public void sqlDbAdapater_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
        {
            // mConflictModel is set only at its declaration, to RollBack. Under RollBack the
            // status stays ErrorsOccurred, so the adapter throws and DBAdapterUpdate rolls back.
            // Under Continue the error is stored on the row and the update moves on.
            if (e.Status == UpdateStatus.ErrorsOccurred)
            {
                this.mHasException = true;
                if (this.mConflictModel == ConflictModel.Continue)
                {
                    e.Status = UpdateStatus.Continue;
                    e.Row.RowError = e.Errors.Message;
                }
            }
            // Subscribers see the status after any change made just above.
            if (RowUpdated != null)
            {
                RowUpdated(this, e);//委托sender指定事件源
            }
        }
        #endregion
        #endregion

        #region 预处理命令

        /// <summary>
        /// 预处理命令
        /// </summary>
        private void PrepareCommand(SqlCommand sqlCmd, SqlConnection sqlCon, string cmdText, params SqlParameter[] commandParameters)
        {
            // Every command prepared here runs as a stored procedure; cmdText is the procedure
            // name.
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.CommandText = cmdText;
            if (commandParameters != null)
            {
                // Parameters are appended to any already on the command. A SqlParameter can belong
                // to only one collection, so reusing one from another command throws.
                foreach (SqlParameter param in commandParameters)
                    sqlCmd.Parameters.Add(param);
            }
            sqlCmd.Connection = sqlCon;
        }

        /// <summary>
        /// 预处理适配器的表映射
        /// </summary>
        private void PrepareAdapterTableMapping(SqlDataAdapter sqlAdp, string[] tableNames)
        {
            // Fill names its result sets Table, Table1, Table2 and so on. With tableNames
            // {"A","B","C"}, the mappings become Table→A, Table1→B and Table2→C.
            if (tableNames != null && tableNames.Length > 0)
            {
                string tableName = "Table";
                for (int index = 0; index < tableNames.Length; index++)
                {
                    // A null or empty name throws, and mappings already added for earlier names
                    // stay on the adapter.
                    if (tableNames[index] == null || tableNames[index].Length == 0) throw new ArgumentException("The tableNames parameter must contain a list of tables, a value was provided as null or empty string.", "tableNames");
                    sqlAdp.TableMappings.Add(tableName, tableNames[index]);
                    // The next source name uses index + 1, which matches Fill's numbering from the
                    // second result set on.
                    tableName = "Table" + (index + 1).ToString();
                }
            }
        }

        #endregion
        #region 执行SqlCommand选择数据库数据的方法
        /// <summary>
        /// 执行SqlCommand并返回DataSet数据集
        /// </summary>
        public DataSet ExecuteDataSet(string cmdText, string[] tableNames, params SqlParameter[] commandParameters)
        {
            // Runs the named stored procedure and fills one DataSet table per result set. With
            // null tableNames, the tables keep Fill's default names.
            try
            {
                // 预处理命令
                //创建SqlCommand实例
                SqlCommand sqlCmd = new SqlCommand();
                PrepareCommand(sqlCmd, sqlConn, cmdText, commandParameters);
                // 构造DataAdapter
                DataSet ds = new DataSet();
                using (SqlDataAdapter sqlAdp = new SqlDataAdapter())
                {
                    // 预处理适配器的表映射
                    PrepareAdapterTableMapping(sqlAdp, tableNames);
                    //设置SQLDataAdapter.SelectCommand属性
                    sqlAdp.SelectCommand = sqlCmd;
                    // Opens only if needed and closes right after Fill, so the connection is not
                    // held between calls.
                    if (sqlConn != null && sqlConn.State != ConnectionState.Open)
                        sqlConn.Open();
                    //调用DataAdapter 的Fill方法将数据填充至DataSet,并返回DataSet数据集
                    sqlAdp.Fill(ds);
                    if (sqlConn != null && sqlConn.State != ConnectionState.Closed)
                    {
                        sqlConn.Close();
                    }
                }//End of using (SqlDataAdapter sqlAdp = new SqlDataAdapter())
                return ds;
            }//End of try
            catch (Exception ex)
            {
                // Closes the connection on failure before rethrowing.
                if (sqlConn != null && sqlConn.State != ConnectionState.Closed)
                {
                    sqlConn.Close();
                }
                throw ex;
            }
        }
        /// <summary>
        /// 执行SqlCommand并返回DataSet数据集
        /// </summary>
        public DataSet ExecuteDataSet(string[] cmdSqlQuerySentence, string[] tableNames)
        {
            // Needs one table name per query. For example, 2 queries with 1 name, or an empty
            // array, return null without touching the database.
            if (cmdSqlQuerySentence.Length > 0 && cmdSqlQuerySentence.Length == tableNames.Length)
            {
                //创建SqlCommand实例
                SqlCommand sqlCmd = new SqlCommand();
                // Each entry is sent as raw SQL text with no parameters.
                sqlCmd.CommandType = CommandType.Text;
                sqlCmd.Connection = sqlConn;

                DataSet ds = new DataSet();
                using (SqlDataAdapter sqlAdp = new SqlDataAdapter())
                {
                    //设置SQLDataAdapter.SelectCommand属性
                    sqlAdp.SelectCommand = sqlCmd;
                    try
                    {
                        if (sqlConn != null && sqlConn.State != ConnectionState.Open)
                            sqlConn.Open();
                        // One command object is reused by swapping its CommandText. Query i fills
                        // tableNames[i], and a repeated name adds its rows to the table already
                        // filled under that name.
                        for (int i = 0; i < cmdSqlQuerySentence.Length; i++)
                        {
                            //调用DataAdapter 的Fill方法将数据填充至DataSet		
                            sqlCmd.CommandText = cmdSqlQuerySentence[i];
                            // The connection stays open across the loop and is closed once after
                            // the last query.
                            sqlAdp.Fill(ds, tableNames[i]);
                        }//End of for (int i=0;i<cmdSqlQuerySentence.Length;i++)
                        if (sqlConn != null && sqlConn.State != ConnectionState.Closed)
                        {
                            sqlConn.Close();
                        }
                    }//End of try
                    catch (Exception ex)
                    {
                        if (sqlConn != null && sqlConn.State != ConnectionState.Closed)
                        {
                            sqlConn.Close();
                        }
                        throw new Exception(ex.Message, ex);
                    }
                }//End of using (SqlDataAdapter sqlAdp = new SqlDataAdapter())
                return ds;
            }
            return null;
        }
        /// <summary>
        /// 执行SqlCommand并返回DataSet数据集
        /// </summary>
        public DataSet ExecuteDataSet(string cmdSqlQuerySentence, string tableName)
        {
            // An empty query or table name returns null without running anything.
            if (cmdSqlQuerySentence.Length > 0 && tableName.Length > 0)
            {
                //创建SqlCommand实例
                SqlCommand sqlCmd = new SqlCommand();
                sqlCmd.CommandType = CommandType.Text;
                // The text is sent exactly as given, with no parameters.
                sqlCmd.CommandText = cmdSqlQuerySentence;
                sqlCmd.Connection = sqlConn;
                DataSet ds = new DataSet();
                using (SqlDataAdapter sqlAdp = new SqlDataAdapter())
                {
                    //设置SQLDataAdapter.SelectCommand属性
                    sqlAdp.SelectCommand = sqlCmd;
                    try
                    {
                        if (sqlConn != null && sqlConn.State != ConnectionState.Open)
                        {
                            sqlConn.Open();
                        }
                        //调用DataAdapter 的Fill方法将数据填充至DataSet									
                        sqlAdp.Fill(ds, tableName);
                        // Closed right after the fill, on the same pattern as the other query
                        // methods.
                        if (sqlConn != null && sqlConn.State != ConnectionState.Closed)
                        {
                            sqlConn.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (sqlConn != null && sqlConn.State != ConnectionState.Closed)
                        {
                            sqlConn.Close();
                        }
                        throw new Exception(ex.Message, ex);
                    }
                }//End of using (SqlDataAdapter sqlAdp = new SqlDataAdapter())
                return ds;
            }
            return null;
        }
        #endregion

        #region 执行SqlCommand更新数据库的方法
        /// <summary>
        /// 执行SqlCommand并返回受影响的行数:多用于增、删、改,“注”:不要选择
        ///select等无修改数据库action的语句
        /// </summary>
        public int ExecuteNonQuery(SqlCommand sqlCmd)
        {
            // Holds the row count that ExecuteNonQuery reports for the single command.
            int val = 0;
            if (sqlConn != null && sqlConn.State != ConnectionState.Open)
            {
                sqlConn.Open();
            }
            // The single command runs in its own transaction, which is committed only if execution
            // succeeds.
            using (SqlTransaction tran = sqlConn.BeginTransaction())
            {
                try
                {
                    // Any connection or transaction already set on the command is replaced by the
                    // shared ones.
                    sqlCmd.Connection = sqlConn;
                    sqlCmd.Transaction = tran;
                    val = sqlCmd.ExecuteNonQuery();//命令执行返回受影响的行数
                    tran.Commit();
                }//End of try
                catch (Exception ex)
                {
                    // Rolls back and wraps the error, keeping the original as the inner exception.
                    tran.Rollback();
                    throw new Exception(ex.Message, ex);
                }
                finally
                {
                    //如果连接开启，则关闭
                    if (sqlConn != null && sqlConn.State == ConnectionState.Open)
                    {
                        // Closes whether the command succeeded or failed.
                        sqlConn.Close();
                    }
                }
            }//End of using (SqlTransaction tran)
            return val;
        }
        /// <summary>
        /// 执行SqlCommand并返回受影响的行数,对于存储过程对应的SQL命令,如果
        /// 在存储过程中有用于输出值的参数,则方法返回输出参数的值.当存储过程
        /// 没有用于输出值的参数时,如果在应用程序中使用Parameters集合名称
        /// 属性为OutParameterName的参数,本方法会将OutParameterName的参数值
        /// 与受影响的行数一起返回.OutParameterName参数一般设置为"return",
        /// 但是要根据具体的pameter的直来设置
        /// </summary>
        public string ExecuteNonQuery(SqlCommand sqlCmd, string OutParameterName)
        {
            int val = 0;
            // Stays "" when no output parameter name is given.
            string retOutParameter = "";
            sqlCmd.Connection = sqlConn;
            if (sqlConn != null && sqlConn.State != ConnectionState.Open)
            {
                sqlConn.Open();
            }
            using (SqlTransaction tran = sqlConn.BeginTransaction())
            {
                try
                {
                    sqlCmd.Transaction = tran;
                    val = sqlCmd.ExecuteNonQuery();//命令执行返回受影响的行数
                    if (!string.IsNullOrEmpty(OutParameterName))
                    {
                        // Output values are filled in only after execution, so they are read here.
                        // The name must match a parameter on the command, or the lookup throws and
                        // the transaction is rolled back.
                        retOutParameter = sqlCmd.Parameters[OutParameterName].Value.ToString();
                    }
                    tran.Commit();
                    // Parameters are cleared only on success, so on failure the caller's command
                    // keeps them.
                    sqlCmd.Parameters.Clear();
                }//End of try
                catch (Exception ex)
                {
                    tran.Rollback();
                    throw new Exception(ex.Message, ex);
                }
                finally
                {
                    //如果连接开启，则关闭
                    if (sqlConn != null && sqlConn.State == ConnectionState.Open)
                    {
                        sqlConn.Close();
                    }
                }
            }//End of using (SqlTransaction tran)
            // Returns the output value as text; the affected-row count is not part of the result.
            return retOutParameter;
        }

        #endregion

        /// <summary>
        /// 根据存储过程名称返回SqlParameter数组
        /// </summary>
        private SqlParameter[] getParameters(SqlConnection conn, string spName, bool needsreturnvalue)
        {
            // DeriveParameters asks the server for the procedure's parameter list and needs an
            // open connection, hence the Open and Close around it.
            SqlCommand cmd = new SqlCommand(spName, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            conn.Open();
            SqlCommandBuilder.DeriveParameters(cmd);
            conn.Close();

            if (!needsreturnvalue)
            {
                // DeriveParameters puts the return-value parameter first, so removing index 0
                // drops it when it is not wanted.
                cmd.Parameters.RemoveAt(0);
            }
            // Copies the derived parameters into an array of the same length.
            SqlParameter[] parameters = new SqlParameter[cmd.Parameters.Count];
            cmd.Parameters.CopyTo(parameters, 0);
            return parameters;
        }

        #region 扩展查询

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="parameter">分页及查询条件参数对象</param>
        /// <returns></returns>
        public DataSet SelectPagination(PublicControl.SelectPaginationParameter parameter)
        {
            // Works in two steps: a text COUNT(*) for the total, then the P_SelectPagination
            // procedure for one page, both on the same command object.
            try
            {
                //给数据适配器赋值
                SqlDataAdapter da = new SqlDataAdapter();
                DataSet ds = new DataSet();
                SqlCommand sqlComm = new SqlCommand();
                // A null condition becomes "", which skips the normalising below.
                string sqlWhere = parameter.StrSqlSelectCondition == null ? "" : parameter.StrSqlSelectCondition.Trim();
                if (sqlWhere != "")
                {
                    // Normalises the condition to start with AND so it can follow "WHERE 1=1". For
                    // example, "WHERE A=1" becomes " A=1", then "AND  A=1".
                    if (sqlWhere.Length >= 5 && (sqlWhere.Substring(0, 5).ToUpper() == "WHERE"))
                    {
                        sqlWhere = sqlWhere.Substring(5);
                    }
                    // A condition already starting with "AND " or "AND(" (in any case) is kept as
                    // is; anything else gets "AND " in front.
                    if (sqlWhere.Length < 4 || (sqlWhere.Substring(0, 4).ToUpper() != "AND " && sqlWhere.Substring(0, 4).ToUpper() != "AND("))
                    {
                        sqlWhere = "AND " + sqlWhere;
                    }
                }

                // The table name is checked before any SQL runs.
                if (parameter.StrTableName == null)
                {
                    throw new Exception("表名不能为空");
                }
                // The table name and condition are joined into the SQL text as given, so the
                // condition must be a valid SQL fragment.
                sqlComm.CommandText = "SELECT COUNT(*) FROM " + parameter.StrTableName + " WHERE 1=1 " + sqlWhere;
                sqlComm.CommandType = CommandType.Text;
                // A new SqlCommand has no connection, so this branch attaches the shared one,
                // opening it first if it is closed.
                if (sqlComm.Connection == null)
                {
                    if (sqlConn != null && sqlConn.State != ConnectionState.Open)
                    {
                        sqlConn.Open();
                    }
                    sqlComm.Connection = sqlConn;
                }
                object val = sqlComm.ExecuteScalar();
                if (val != null)
                {
                    // COUNT(*) returns an int, so the direct cast holds.
                    int rowCount = (int)val;
                    if (rowCount > 0)
                    {
                        int remainder;
                        // Clamps a page index past the end to the last page, and the change is
                        // written back to the caller's object. For 45 rows, page size 10 and index
                        // 6: 50 ≥ 45, and DivRem gives 4 remainder 5, so the index becomes 5. For
                        // 40 rows it becomes 4.
                        if (rowCount <= (parameter.IntPageIndex - 1) * parameter.IntPageSize)
                        {
                            parameter.IntPageIndex = Math.DivRem(rowCount, parameter.IntPageSize, out remainder);
                            if (remainder != 0)
                            {
                                parameter.IntPageIndex = parameter.IntPageIndex + 1;
                            }
                        }

                        // The same command is switched to the stored procedure; it had no
                        // parameters from the count step.
                        sqlComm.CommandText = "P_SelectPagination";
                        sqlComm.CommandType = CommandType.StoredProcedure;
                        sqlComm.Parameters.AddWithValue("@TableName", parameter.StrTableName);
                        sqlComm.Parameters.AddWithValue("@PageSize", parameter.IntPageSize);
                        sqlComm.Parameters.AddWithValue("@PageIndex", parameter.IntPageIndex);
                        sqlComm.Parameters.AddWithValue("@OrderType", parameter.IntOrderType);
                        sqlComm.Parameters.AddWithValue("@OrderField", parameter.StrOrderField);
                        sqlComm.Parameters.AddWithValue("@SelectField", parameter.StrSelectField);
                        sqlComm.Parameters.AddWithValue("@strWhere", sqlWhere);
                        sqlComm.Parameters.AddWithValue("@SelectType", 0);
                        da.SelectCommand = sqlComm;
                        // When no DataSet table name is given, the database table name is used and
                        // written back to the parameter object.
                        if (parameter.StrDsTablename == null)
                        {
                            parameter.StrDsTablename = parameter.StrTableName;
                        }
                        // Maps only the first result set to that name.
                        da.TableMappings.Add("Table", parameter.StrDsTablename);
                        da.Fill(ds);
                        // The total row count is passed back as a string in two places: the first
                        // row's RowError and the SelectRowCount extended property. Setting
                        // RowError makes that row report HasErrors.
                        if (ds.Tables[parameter.StrDsTablename].Rows.Count > 0)
                        {
                            ds.Tables[parameter.StrDsTablename].Rows[0].RowError = rowCount.ToString();
                            ds.ExtendedProperties["SelectRowCount"] = rowCount.ToString();
                        }
                    }
                    else
                    {
                        // With no matching rows, an empty table with no columns is added under the
                        // expected name, so callers can still look it up.
                        if (rowCount == 0)
                        {
                            string tableName = parameter.StrDsTablename;
                            if (tableName == null)
                            {
                                tableName = parameter.StrTableName;
                            }
                            DataTable dt = new DataTable(tableName);
                            ds.Tables.Add(dt);
                            ds.AcceptChanges();
                        }
                    }
                }
                // If the count came back null, the DataSet is returned empty.
                return ds;
            }
            finally
            {
                // Always closes the shared connection. There is no catch, so exceptions reach the
                // caller unwrapped.
                if (sqlConn != null)
                {
                    sqlConn.Close();
                }
            }
        }
        #endregion

        #region 转换

        /// <summary>
        /// 执行命令并将结果转换为Dataset
        /// </summary>
        public DataSet ConvertToDS(SqlCommand comm)
        {
            // Opens the shared connection without first checking its state, then attaches it to
            // the caller's command.
            sqlConn.Open();
            comm.Connection = sqlConn;
            //创建一个新的数据表
            DataTable outTable = new DataTable();

            DataSet outDS = new DataSet();

            //应用数据适配器操作，要以comm的SQL语句中的表明作为查询依据
            try
            {
                SqlDataAdapter dataA = new SqlDataAdapter(comm);
                // The result table is named from the command's own @TableName parameter, which
                // must exist and hold a string.
                dataA.Fill(outDS, (string)comm.Parameters["@TableName"].Value);
                // Closed right after the fill, and also on failure below.
                if (sqlConn != null && sqlConn.State != ConnectionState.Closed)
                {
                    sqlConn.Close();
                }
            }
            catch (Exception ex)
            {
                if (sqlConn != null && sqlConn.State != ConnectionState.Closed)
                {
                    sqlConn.Close();
                }
                throw new Exception(ex.Message, ex);
            }
            return outDS;
        }
        #endregion

        #region 重写
        /// <summary>
        /// 重构Fill方法,对执行结果进行处理后添加到数据集DataSet和数据表
        /// DataTable中
        /// </summary>
        public DataSet SelectDataSet(SqlCommand selectCommand, string[] tableNames)
        {
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                //给数据适配器赋值
                da = new SqlDataAdapter();
                DataSet ds = new DataSet();
                // Sets a fixed 180-second timeout on the caller's command, replacing any it
                // already had.
                selectCommand.CommandTimeout = 180;
                // A connection already set on the command is kept; only a command without one gets
                // the shared connection.
                if (selectCommand.Connection == null)
                {
                    if (sqlConn == null)
                    {
                        sqlConn.Open();
                    }
                    selectCommand.Connection = sqlConn;
                }
                da.SelectCommand = selectCommand;
                // Uses the same naming as PrepareAdapterTableMapping: result set 0 maps from
                // Table, and result set i from Table+i.
                for (int i = 0; i < tableNames.Length; i++)
                {
                    if (i == 0)
                    {
                        da.TableMappings.Add("Table", tableNames[i]);
                    }
                    else
                    {
                        da.TableMappings.Add("Table" + i.ToString(), tableNames[i]);
                    }
                }
                // Opens whichever connection the command ends up with, whether it is the caller's
                // or the shared one.
                if (da.SelectCommand.Connection.State != ConnectionState.Open)
                {
                    da.SelectCommand.Connection.Open();
                }
                da.Fill(ds);
                return ds;
            }
            finally
            {
                // mIsAutonomy is set only at its declaration, to true, so the command's connection
                // is closed afterwards even when the caller supplied it.
                if (mIsAutonomy)//是否自主数据库连接
                {
                    if (da.SelectCommand.Connection != null)
                    {
                        da.SelectCommand.Connection.Close();
                    }
                }
            }
        }

        #endregion
    }
}
