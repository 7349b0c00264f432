// SQL Server 替身(stand-in)的一部分:TDS 的数据类型(TYPE_INFO)与其值的读写。
// 只覆盖本项目经 System.Data.SqlClient 发送与读取的类型。
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    /// <summary>
    /// TDS 数据类型:类型号、长度、精度、小数位与排序规则
    /// </summary>
    class SqlType
    {
        #region 常量

        /// <summary>
        /// 服务器排序规则:LCID 0x0804(Chinese_PRC),排序号 0;客户端据此以代码页 936 编码 varchar 参数
        /// </summary>
        public static readonly byte[] Chinese = { 0x04, 0x08, 0x00, 0x00, 0x00 };

        /// <summary>
        /// 代码页 936(GBK),varchar 值的编码
        /// </summary>
        public static Encoding Gbk
        {
            get { return Encoding.GetEncoding(936); }
        }

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        #endregion

        public byte Id;
        public int Length;
        public byte Precision, Scale;
        public byte[] Collation = Chinese;

        bool IsChar
        {
            get { return Id == 0xA7 || Id == 0xAF || Id == 0xE7 || Id == 0xEF; }
        }

        bool IsDecimal
        {
            get { return Id == 0x6A || Id == 0x6C; }
        }

        #region 读取请求中的类型与值

        /// <summary>
        /// 读取 TYPE_INFO
        /// </summary>
        public static SqlType Read(BinaryReader r)
        {
            SqlType t = new SqlType { Id = r.ReadByte() };
            if (t.IsChar)
            {
                t.Length = r.ReadUInt16();
                t.Collation = r.ReadBytes(5);
            }
            else if (t.Id != 0x28)
            {
                t.Length = r.ReadByte();
            }
            if (t.IsDecimal)
            {
                t.Precision = r.ReadByte();
                t.Scale = r.ReadByte();
            }
            return t;
        }

        /// <summary>
        /// 读取一个值:整数为 long,小数为 double,其余为 SQLite 中存放的文本形式;NULL 为 null
        /// </summary>
        public object ReadValue(BinaryReader r)
        {
            if (IsChar)
            {
                byte[] data;
                if (Length == 0xFFFF)
                {
                    if (r.ReadUInt64() == ulong.MaxValue)
                        return null;
                    MemoryStream chunks = new MemoryStream();
                    for (int n = r.ReadInt32(); n != 0; n = r.ReadInt32())
                        chunks.Write(r.ReadBytes(n));
                    data = chunks.ToArray();
                }
                else
                {
                    int n = r.ReadUInt16();
                    if (n == 0xFFFF)
                        return null;
                    data = r.ReadBytes(n);
                }
                return (Id >= 0xE7 ? Encoding.Unicode : Gbk).GetString(data);
            }
            int len = r.ReadByte();
            if (len == 0)
                return null;
            byte[] b = r.ReadBytes(len);
            switch (Id)
            {
                case 0x26:
                case 0x68:
                    return len == 1 ? b[0] : len == 2 ? BitConverter.ToInt16(b) : len == 4 ? BitConverter.ToInt32(b) : BitConverter.ToInt64(b);
                case 0x6D:
                    return len == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
                case 0x24:
                    return new Guid(b).ToString().ToUpperInvariant();
                case 0x6F:
                    return DateTimeText(new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddMilliseconds(BitConverter.ToUInt32(b, 4) / 0.3));
                case 0x28:
                    return DateTime.MinValue.AddDays(b[0] | b[1] << 8 | b[2] << 16).ToString("yyyy-MM-dd");
                default:
                    int[] data = new int[4];
                    Buffer.BlockCopy(b, 1, data, 0, len - 1);
                    return (double)new SqlDecimal(Precision, Scale, b[0] == 1, data).Value;
            }
        }

        #endregion

        #region 写出应答中的类型与值

        /// <summary>
        /// 写出 TYPE_INFO
        /// </summary>
        public void WriteInfo(BinaryWriter w)
        {
            w.Write(Id);
            if (IsChar)
            {
                w.Write((ushort)Length);
                w.Write(Collation);
            }
            else if (Id != 0x28)
            {
                w.Write((byte)Length);
            }
            if (IsDecimal)
            {
                w.Write(Precision);
                w.Write(Scale);
            }
        }

        /// <summary>
        /// 按本类型写出一个值
        /// </summary>
        public void WriteValue(BinaryWriter w, object v)
        {
            if (IsChar)
            {
                byte[] b = v == null ? null : (Id >= 0xE7 ? Encoding.Unicode : Gbk).GetBytes(Text(v));
                if (Length != 0xFFFF)
                {
                    w.Write((ushort)(b == null ? 0xFFFF : b.Length));
                    if (b != null)
                        w.Write(b);
                }
                else if (b == null)
                {
                    w.Write(ulong.MaxValue);
                }
                else
                {
                    w.Write((ulong)b.Length);
                    if (b.Length > 0)
                    {
                        w.Write(b.Length);
                        w.Write(b);
                    }
                    w.Write(0);
                }
                return;
            }
            if (v == null)
            {
                w.Write((byte)0);
                return;
            }
            switch (Id)
            {
                case 0x26:
                    long n = ToLong(v);
                    w.Write((byte)Length);
                    if (Length == 8) w.Write(n);
                    else if (Length == 4) w.Write((int)n);
                    else if (Length == 2) w.Write((short)n);
                    else w.Write((byte)n);
                    break;
                case 0x68:
                    w.Write((byte)1);
                    w.Write((byte)(ToLong(v) != 0 ? 1 : 0));
                    break;
                case 0x6D:
                    w.Write((byte)Length);
                    if (Length == 4) w.Write((float)System.Convert.ToDouble(v, Inv));
                    else w.Write(System.Convert.ToDouble(v, Inv));
                    break;
                case 0x24:
                    w.Write((byte)16);
                    w.Write(Guid.Parse(Text(v)).ToByteArray());
                    break;
                case 0x6F:
                    DateTime d = ToDate(v);
                    w.Write((byte)8);
                    w.Write((int)(d.Date - new DateTime(1900, 1, 1)).TotalDays);
                    w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                case 0x28:
                    int days = (int)(ToDate(v).Date - DateTime.MinValue).TotalDays;
                    w.Write((byte)3);
                    w.Write((ushort)days);
                    w.Write((byte)(days >> 16));
                    break;
                default:
                    SqlDecimal dec = SqlDecimal.ConvertToPrecScale(new SqlDecimal(System.Convert.ToDecimal(v, Inv)), Precision, Scale);
                    w.Write((byte)17);
                    w.Write((byte)(dec.IsPositive ? 1 : 0));
                    foreach (int part in dec.Data)
                        w.Write(part);
                    break;
            }
        }

        /// <summary>
        /// 由 SQLite 的声明类型(无声明时由值)定出结果列的类型
        /// </summary>
        public static SqlType FromDeclared(string declared, IEnumerable<object> values)
        {
            switch (Regex.Match((declared ?? "").ToLowerInvariant(), @"^\w*").Value)
            {
                case "bigint":
                    return new SqlType { Id = 0x26, Length = 8 };
                case "int":
                case "integer":
                case "smallint":
                case "tinyint":
                    bool small = values.All(v => v == null || ToLong(v) == (int)ToLong(v));
                    // smallint and tinyint columns are described with 4 bytes, and any of these
                    // with 8 once a value exceeds int; SQL Server describes each column by its
                    // declared size, 2 bytes for smallint and 1 for tinyint.
                    return new SqlType { Id = 0x26, Length = small ? 4 : 8 };
                case "bit":
                    return new SqlType { Id = 0x68, Length = 1 };
                case "decimal":
                case "numeric":
                case "money":
                    // SQLite 不给出声明的精度与小数位:精度取 38,小数位取各值中最多的
                    int scale = values.Where(v => v != null).Select(v => decimal.GetBits(System.Convert.ToDecimal(v, Inv))[3] >> 16 & 0xFF).DefaultIfEmpty(0).Max();
                    return new SqlType { Id = 0x6A, Length = 17, Precision = 38, Scale = (byte)scale };
                case "float":
                case "real":
                    return new SqlType { Id = 0x6D, Length = 8 };
                case "uniqueidentifier":
                    return new SqlType { Id = 0x24, Length = 16 };
                case "datetime":
                case "smalldatetime":
                    return new SqlType { Id = 0x6F, Length = 8 };
                case "date":
                    return new SqlType { Id = 0x28 };
                default:
                    bool max = values.Any(v => v != null && Text(v).Length > 4000);
                    // Every other column, char and varchar included, is described as nvarchar of
                    // 8000 bytes, or max once a value passes 4000 characters; SQL Server reports
                    // the declared type and length instead.
                    return new SqlType { Id = 0xE7, Length = max ? 0xFFFF : 8000 };
            }
        }

        #endregion

        #region 值的转换

        /// <summary>
        /// 把值转换为声明类型,并取 SQLite 中存放的形式(uniqueidentifier 为大写文本,datetime 为 yyyy-MM-dd HH:mm:ss.fff)
        /// </summary>
        public static object Convert(object v, string type)
        {
            if (v == null || type == null)
                return v;
            switch (Regex.Match(type.ToLowerInvariant(), @"^\w*").Value)
            {
                case "int":
                case "bigint":
                case "smallint":
                case "tinyint":
                case "bit":
                    // No range check: tinyint accepts 300 and bit keeps 5 as 5, where SQL Server
                    // raises an overflow for the first and stores 1 for the second.
                    return ToLong(v);
                case "decimal":
                case "numeric":
                case "money":
                case "float":
                case "real":
                    return System.Convert.ToDouble(v, Inv);
                case "uniqueidentifier":
                    return Guid.Parse(Text(v)).ToString().ToUpperInvariant();
                case "datetime":
                case "smalldatetime":
                    return DateTimeText(ToDate(v));
                case "date":
                    return ToDate(v).ToString("yyyy-MM-dd");
                default:
                    // The declared length is not enforced, so a string longer than a varchar(n)
                    // column is stored whole; SQL Server by default rejects it with a truncation
                    // error.
                    return Text(v);
            }
        }

        public static string Text(object v)
        {
            return System.Convert.ToString(v, Inv);
        }

        static long ToLong(object v)
        {
            return (long)System.Convert.ToDecimal(v, Inv);
        }

        static DateTime ToDate(object v)
        {
            string s = Text(v).Trim();
            return s == "" ? new DateTime(1900, 1, 1) : DateTime.Parse(s, Inv);
        }

        static string DateTimeText(DateTime d)
        {
            return d.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        #endregion
    }
}
