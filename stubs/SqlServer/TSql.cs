// SQL Server 替身(stand-in)的一部分:把 T-SQL 的批处理、存储过程和变量交给 SQLite 执行。
// 只覆盖本项目的代码与 db/schema.sql 所用到的 T-SQL 子集。
using System.Collections.Concurrent;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    /// <summary>
    /// 共享的内存数据库与已创建的存储过程
    /// </summary>
    class Database
    {
        readonly string connectionString = "Data Source=SoftTrans-" + Guid.NewGuid().ToString("N") + ";Mode=Memory;Cache=Shared";
        readonly ConcurrentDictionary<string, Procedure> procedures = new ConcurrentDictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 打开一个到共享内存数据库的连接,并注册 NEWID() 与 GETDATE()
        /// </summary>
        public SqliteConnection Open()
        {
            SqliteConnection conn = new SqliteConnection(connectionString);
            conn.Open();
            // In this stub NEWID returns an upper-case GUID as text. SQL Server's NEWID returns a
            // uniqueidentifier value.
            conn.CreateFunction("NEWID", () => Guid.NewGuid().ToString().ToUpperInvariant());
            // In this stub GETDATE returns local time as a formatted text string. SQL Server's
            // GETDATE returns a datetime value.
            conn.CreateFunction("GETDATE", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            return conn;
        }

        public void Add(Procedure procedure)
        {
            // A procedure with a name already in use is silently replaced here. SQL Server rejects
            // CREATE PROCEDURE for a name that already exists.
            procedures[procedure.Name] = procedure;
        }

        public Procedure Find(string name)
        {
            Procedure procedure;
            procedures.TryGetValue(Procedure.Bare(name), out procedure);
            return procedure;
        }
    }

    /// <summary>
    /// T-SQL 变量:声明类型与值
    /// </summary>
    class Variable
    {
        public string Type;
        public object Value;
    }

    /// <summary>
    /// 存储过程:参数表与过程体
    /// </summary>
    class Procedure
    {
        const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        public string Name, Body;
        public List<Parameter> Parameters = new List<Parameter>();

        /// <summary>
        /// 存储过程的参数
        /// </summary>
        public class Parameter
        {
            public string Name, Type, Default;
        }

        /// <summary>
        /// 解析 CREATE PROCEDURE name @p type [= default] [OUTPUT], ... AS [BEGIN] ... [END]
        /// </summary>
        public static Procedure Parse(string text)
        {
            Match m = Regex.Match(text, @"^CREATE\s+PROC(?:EDURE)?\s+(\S+?)\s+(.*?)\bAS\b(.*)$", Opt);
            Procedure procedure = new Procedure { Name = Bare(m.Groups[1].Value) };
            string tail;
            foreach (string item in Runner.SplitList(m.Groups[2].Value, out tail))
            {
                // The OUTPUT keyword is matched but not recorded, so this stub does not track
                // which parameters are output parameters. In SQL Server only parameters declared
                // OUTPUT can return a value.
                Match p = Regex.Match(item.Trim(), @"^(@\w+)\s+(\w+(?:\s*\([^)]*\))?)(?:\s*=\s*(.+?))?(?:\s+OUT(?:PUT)?)?$", Opt);
                if (p.Success)
                    procedure.Parameters.Add(new Parameter { Name = p.Groups[1].Value, Type = p.Groups[2].Value, Default = p.Groups[3].Success ? p.Groups[3].Value : null });
            }
            Match body = Regex.Match(m.Groups[3].Value.Trim(), @"^BEGIN\b(.*)\bEND$", Opt);
            procedure.Body = body.Success ? body.Groups[1].Value : m.Groups[3].Value;
            return procedure;
        }

        /// <summary>
        /// 去掉架构名与方括号
        /// </summary>
        public static string Bare(string name)
        {
            name = name.Replace("[", "").Replace("]", "");
            // The schema part is dropped, so the same procedure name in two schemas shares one
            // entry here. SQL Server keeps procedures in different schemas apart.
            return name.Substring(name.LastIndexOf('.') + 1);
        }
    }

    /// <summary>
    /// 一个会话的 T-SQL 执行器:自己的 SQLite 连接,结果写入应答令牌流
    /// </summary>
    class Runner : IDisposable
    {
        const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        readonly Database db;
        readonly SqliteConnection conn;
        Tokens output = new Tokens();

        public Runner(Database db)
        {
            this.db = db;
            conn = db.Open();
        }

        public void Dispose()
        {
            conn.Dispose();
        }

        static Dictionary<string, Variable> NewVariables()
        {
            return new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
        }

        #region 脚本、批处理与过程调用

        /// <summary>
        /// 运行脚本:以只有 GO 的行分成批处理
        /// </summary>
        public void Script(string text)
        {
            foreach (string batch in Regex.Split(text, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                Run(batch, NewVariables(), 0xFD);
        }

        /// <summary>
        /// SQL 批处理请求
        /// </summary>
        public void Batch(Tokens t, string text)
        {
            output = t;
            Run(text, NewVariables(), 0xFD);
            t.EndBatch();
        }

        /// <summary>
        /// RPC 请求:sp_executesql 或存储过程;随后写出返回状态、输出参数与 DONEPROC
        /// </summary>
        public void Call(Tokens t, string name, List<RpcParameter> args)
        {
            output = t;
            Dictionary<string, Variable> vars = NewVariables();
            if (name == "sp_executesql")
            {
                // The second RPC argument, the parameter declaration list, is skipped. As a
                // result, variables get no declared type and values are bound exactly as sent,
                // whereas SQL Server parses that list.
                foreach (RpcParameter a in args.Skip(2))
                    vars[a.Name] = new Variable { Value = a.Value };
                Run(SqlType.Text(args[0].Value), vars, 0xFF);
            }
            else
            {
                Procedure p = db.Find(name);
                if (p == null)
                    throw new Exception("Could not find stored procedure '" + name + "'.");
                foreach (RpcParameter a in args)
                    if (!p.Parameters.Any(d => string.Equals(d.Name, a.Name, StringComparison.OrdinalIgnoreCase)))
                        throw new Exception(a.Name + " is not a parameter for procedure " + p.Name + ".");
                foreach (Procedure.Parameter d in p.Parameters)
                {
                    RpcParameter a = args.FirstOrDefault(x => string.Equals(d.Name, x.Name, StringComparison.OrdinalIgnoreCase));
                    Variable v = vars[d.Name] = new Variable { Type = d.Type };
                    if (a != null && (a.Status & 0x02) == 0)
                        v.Value = SqlType.Convert(a.Value, d.Type);
                    else if (d.Default != null)
                        v.Value = SqlType.Convert(Scalar("SELECT " + d.Default, vars), d.Type);
                    else
                        throw new Exception("Procedure or function '" + p.Name + "' expects parameter '" + d.Name + "', which was not supplied.");
                }
                Run(p.Body, vars, 0xFF);
            }
            t.W.Write((byte)0x79);
            // The return status is written as a fixed 0. SQL Server sends the value set by the
            // procedure's RETURN statement.
            t.W.Write(0);
            for (int i = 0; i < args.Count; i++)
            {
                Variable v;
                if ((args[i].Status & 0x01) != 0)
                    t.ReturnValue(i, args[i], vars.TryGetValue(args[i].Name, out v) ? v.Value : args[i].Value);
            }
            t.Done(0xFE, 0, 0xE0, 0);
        }

        #endregion

        #region 事务

        public void Begin()
        {
            Execute("BEGIN", NewVariables(), 0xFD);
        }

        public void Commit()
        {
            Execute("COMMIT", NewVariables(), 0xFD);
        }

        /// <summary>
        /// 回滚会话中未结束的事务(没有时什么也不做)
        /// </summary>
        public void Rollback()
        {
            if (SQLitePCL.raw.sqlite3_get_autocommit(conn.Handle) == 0)
                Execute("ROLLBACK", NewVariables(), 0xFD);
        }

        #endregion

        #region 语句

        /// <summary>
        /// 运行一段 T-SQL:CREATE PROCEDURE 独占一个批处理,其余按 ; 分成语句逐条执行
        /// </summary>
        void Run(string text, Dictionary<string, Variable> vars, byte done)
        {
            List<string> statements = Split(text);
            if (statements.Count > 0 && Regex.IsMatch(statements[0], @"^CREATE\s+PROC(EDURE)?\s", Opt))
            {
                db.Add(Procedure.Parse(string.Join(";\n", statements)));
                return;
            }
            foreach (string s in statements)
                Statement(s, vars, done);
        }

        /// <summary>
        /// DECLARE、SET、SELECT @v = ...、EXEC (@v)、EXEC sp_executesql @v 在此处理,其余语句交给 SQLite
        /// </summary>
        void Statement(string s, Dictionary<string, Variable> vars, byte done)
        {
            Match m;
            // This stub matches only one variable per DECLARE. SQL Server also accepts a
            // comma-separated list of variables.
            if ((m = Regex.Match(s, @"^DECLARE\s+(@\w+)\s+(\w+(?:\s*\([^)]*\))?)(?:\s*=\s*(.*))?$", Opt)).Success)
            {
                vars[m.Groups[1].Value] = new Variable { Type = m.Groups[2].Value };
                if (m.Groups[3].Success)
                    Assign(vars, m.Groups[1].Value, Scalar("SELECT " + m.Groups[3].Value, vars));
            }
            else if ((m = Regex.Match(s, @"^SET\s+(@\w+)\s*=\s*(.*)$", Opt)).Success)
            {
                Assign(vars, m.Groups[1].Value, Scalar("SELECT " + m.Groups[2].Value, vars));
            }
            else if ((m = Regex.Match(s, @"^SELECT\s+(@\w+\s*=.*)$", Opt)).Success)
            {
                string from;
                List<string> items = SplitList(m.Groups[1].Value, out from);
                List<Match> targets = items.Select(i => Regex.Match(i, @"^\s*(@\w+)\s*=(.*)$", Opt)).ToList();
                // This stub assigns values from the first row only. SQL Server assigns once per
                // row, so with several rows the variables end up holding the last row's values.
                object[] row = FirstRow("SELECT " + string.Join(",", targets.Select(x => x.Groups[2].Value)) + " " + from, vars);
                for (int i = 0; row != null && i < row.Length; i++)
                    Assign(vars, targets[i].Groups[1].Value, row[i]);
            }
            else if ((m = Regex.Match(s, @"^EXEC(?:UTE)?\s*\(\s*(@\w+)\s*\)$", Opt)).Success)
            {
                Run(SqlType.Text(Get(vars, m.Groups[1].Value).Value), NewVariables(), done);
            }
            else if ((m = Regex.Match(s, @"^EXEC(?:UTE)?\s+sp_executesql\s+(@\w+)", Opt)).Success)
            {
                Run(SqlType.Text(Get(vars, m.Groups[1].Value).Value), vars, done);
            }
            else
            {
                Execute(s, vars, done);
            }
        }

        static Variable Get(Dictionary<string, Variable> vars, string name)
        {
            Variable v;
            if (!vars.TryGetValue(name, out v))
                throw new Exception("Must declare the scalar variable \"" + name + "\".");
            return v;
        }

        static void Assign(Dictionary<string, Variable> vars, string name, object value)
        {
            Variable v = Get(vars, name);
            v.Value = SqlType.Convert(value, v.Type);
        }

        /// <summary>
        /// 在 SQLite 上执行一条语句,变量作为参数绑定;结果集或增删改的行数写入应答
        /// </summary>
        void Execute(string sql, Dictionary<string, Variable> vars, byte done)
        {
            using (SqliteCommand cmd = Command(sql, vars))
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                if (r.FieldCount == 0)
                {
                    string verb = Regex.Match(sql, @"^\w+").Value.ToUpperInvariant();
                    int command = verb == "INSERT" ? 0xC3 : verb == "DELETE" ? 0xC4 : verb == "UPDATE" ? 0xC5 : 0;
                    if (command != 0)
                        output.Done(done, 0x11, (ushort)command, r.RecordsAffected);
                    return;
                }
                string[] names = new string[r.FieldCount];
                string[] declared = new string[r.FieldCount];
                List<object[]> rows = new List<object[]>();
                while (r.Read())
                {
                    object[] row = new object[r.FieldCount];
                    for (int i = 0; i < row.Length; i++)
                    {
                        row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                        if (declared[i] == null || declared[i] == "BLOB")
                            declared[i] = r.GetDataTypeName(i);
                    }
                    rows.Add(row);
                }
                SqlType[] types = new SqlType[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = r.GetName(i);
                    types[i] = SqlType.FromDeclared(declared[i] ?? r.GetDataTypeName(i), rows.Select(row => row[i]));
                }
                output.Result(names, types, rows, done);
            }
        }

        object Scalar(string sql, Dictionary<string, Variable> vars)
        {
            object[] row = FirstRow(sql, vars);
            return row == null ? null : row[0];
        }

        object[] FirstRow(string sql, Dictionary<string, Variable> vars)
        {
            using (SqliteCommand cmd = Command(sql, vars))
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                if (!r.Read())
                    return null;
                object[] row = new object[r.FieldCount];
                for (int i = 0; i < row.Length; i++)
                    row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                return row;
            }
        }

        SqliteCommand Command(string sql, Dictionary<string, Variable> vars)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = Rewrite(sql);
            foreach (KeyValuePair<string, Variable> v in vars)
                cmd.Parameters.AddWithValue(v.Key, v.Value.Value ?? DBNull.Value);
            return cmd;
        }

        #endregion

        #region 文本处理

        /// <summary>
        /// 改写 SQLite 不认的写法:SELECT TOP n、OFFSET ... FETCH NEXT ...、int IDENTITY(1,1)
        /// </summary>
        static string Rewrite(string sql)
        {
            Match top = Regex.Match(sql, @"^SELECT\s+TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            sql = Regex.Replace(sql, @"\bOFFSET\s+(.+?)\s+ROWS\s+FETCH\s+NEXT\s+(.+?)\s+ROWS\s+ONLY\b", "LIMIT $2 OFFSET $1", Opt);
            return Regex.Replace(sql, @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "INTEGER", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 按 ; 分成语句,去掉注释与 N'...' 的前缀 N,字符串与方括号中的内容不动
        /// </summary>
        static List<string> Split(string text)
        {
            List<string> statements = new List<string>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                char next = i + 1 < text.Length ? text[i + 1] : '\0';
                if (c == '\'' || c == '[')
                {
                    char end = c == '[' ? ']' : '\'';
                    int j = i + 1;
                    while (j < text.Length && (text[j] != end || (end == '\'' && j + 1 < text.Length && text[j + 1] == '\'' && ++j > 0)))
                        j++;
                    j = Math.Min(j, text.Length - 1);
                    sb.Append(text, i, j - i + 1);
                    i = j;
                }
                else if (c == '-' && next == '-')
                {
                    while (i < text.Length && text[i] != '\n')
                        i++;
                    sb.Append('\n');
                }
                else if (c == '/' && next == '*')
                {
                    int end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? text.Length : end + 1;
                    sb.Append(' ');
                }
                else if ((c == 'N' || c == 'n') && next == '\'' && (i == 0 || !char.IsLetterOrDigit(text[i - 1]) && text[i - 1] != '_'))
                {
                    // N'...' 写成 '...'
                }
                else if (c == ';')
                {
                    Add(statements, sb);
                }
                else
                {
                    sb.Append(c);
                }
            }
            Add(statements, sb);
            return statements;
        }

        static void Add(List<string> statements, StringBuilder sb)
        {
            string s = sb.ToString().Trim();
            if (s != "")
                statements.Add(s);
            sb.Clear();
        }

        /// <summary>
        /// 按最外层的逗号分开一个列表,到最外层的 FROM 为止(FROM 起的部分由 tail 返回)
        /// </summary>
        public static List<string> SplitList(string text, out string tail)
        {
            List<string> items = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            tail = "";
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\'')
                    quoted = !quoted;
                else if (quoted)
                    continue;
                else if (c == '(')
                    depth++;
                else if (c == ')')
                    depth--;
                else if (depth == 0 && c == ',')
                {
                    items.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
                else if (depth == 0 && (i == 0 || char.IsWhiteSpace(text[i - 1])) && Regex.IsMatch(text.Substring(i), @"^FROM\b", RegexOptions.IgnoreCase))
                {
                    tail = text.Substring(i);
                    text = text.Substring(0, i);
                    break;
                }
            }
            items.Add(text.Substring(start));
            return items;
        }

        #endregion
    }
}
