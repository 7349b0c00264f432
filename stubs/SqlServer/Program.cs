// SQL Server 的替身(stand-in):一个小的 TDS 服务器,把收到的每条语句交给 SQLite
// (Microsoft.Data.Sqlite)上的共享内存数据库执行,只为在本机运行和测试 DAL。
// 它只覆盖本项目的代码与 db/schema.sql 所用到的 TDS 与 T-SQL,不是 SQL Server。
// 用法:dotnet run --project stubs/SqlServer -- [port] [script ...]   (端口默认 1433,只绑定 127.0.0.1)
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServer
{
    class Program
    {
        static long lastTransaction;

        static int Main(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            int port = 1433;
            IEnumerable<string> scripts = args;
            if (args.Length > 0 && int.TryParse(args[0], out port))
                scripts = args.Skip(1);
            else
                port = 1433;

            Database db = new Database();
            Runner keeper = new Runner(db);   // 这个连接在服务器的整个生命期内开着,内存数据库因此不消失
            foreach (string script in scripts)
            {
                try
                {
                    keeper.Script(File.ReadAllText(script));
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(script + ": " + e.Message);
                    return 1;
                }
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(db, client).Serve()) { IsBackground = true }.Start();
            }
        }

        public static byte[] NewTransaction()
        {
            return BitConverter.GetBytes(Interlocked.Increment(ref lastTransaction));
        }
    }

    /// <summary>
    /// RPC 请求中的一个参数
    /// </summary>
    class RpcParameter
    {
        public string Name;
        public byte Status;
        public SqlType Type;
        public object Value;
    }

    /// <summary>
    /// 一个客户端连接:读取 TDS 消息,逐个应答
    /// </summary>
    class Session
    {
        readonly TcpClient client;
        readonly Stream net;
        readonly Runner runner;
        byte[] transaction = new byte[0];

        public Session(Database db, TcpClient client)
        {
            this.client = client;
            net = client.GetStream();
            runner = new Runner(db);
        }

        public void Serve()
        {
            try
            {
                byte type, status;
                byte[] message;
                while ((message = ReadMessage(out type, out status)) != null)
                    Send(Answer(type, status, message));
            }
            catch (IOException)
            {
            }
            finally
            {
                runner.Dispose();
                client.Close();
            }
        }

        #region 报文

        /// <summary>
        /// 读取一条消息(可能跨多个报文);连接关闭时返回 null
        /// </summary>
        byte[] ReadMessage(out byte type, out byte status)
        {
            MemoryStream message = new MemoryStream();
            type = status = 0;
            for (bool first = true; ; first = false)
            {
                byte[] header = ReadExactly(8);
                if (header == null)
                    return null;
                if (first)
                {
                    type = header[0];
                    status = header[1];
                }
                message.Write(ReadExactly((header[2] << 8 | header[3]) - 8));
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        byte[] ReadExactly(int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = net.Read(buffer, read, count - read)) == 0)
                    return null;
            return buffer;
        }

        /// <summary>
        /// 以类型 0x04 的报文发出应答,每个报文至多 4096 字节
        /// </summary>
        void Send(byte[] data)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(4096 - 8, data.Length - offset);
                byte[] packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(offset + n == data.Length ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = id++;
                Array.Copy(data, offset, packet, 8, n);
                net.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < data.Length);
        }

        #endregion

        #region 应答

        byte[] Answer(byte type, byte status, byte[] message)
        {
            if (type == 0x12)
            {
                // PRELOGIN:VERSION 与 ENCRYPTION = 0x02(不支持加密)
                return new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 16, 0, 0x07, 0xD0, 0, 0, 0x02 };
            }
            Tokens t = new Tokens();
            BinaryReader r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            try
            {
                if ((status & 0x18) != 0)
                {
                    runner.Rollback();
                    t.EnvChange(18, new byte[0], new byte[0], 1);
                }
                if (type != 0x10 && type != 0x06)
                    r.BaseStream.Position = r.ReadInt32();   // ALL_HEADERS
                switch (type)
                {
                    case 0x10:
                        Login(t, message);
                        break;
                    case 0x01:
                        runner.Batch(t, Encoding.Unicode.GetString(message, (int)r.BaseStream.Position, message.Length - (int)r.BaseStream.Position));
                        break;
                    case 0x03:
                        Rpc(t, r);
                        break;
                    case 0x0E:
                        Transaction(t, r.ReadUInt16());
                        break;
                    case 0x06:
                        // An attention is acknowledged at once without cancelling anything,
                        // whereas SQL Server first stops the request still running on the
                        // connection.
                        t.Done(0xFD, 0x20, 0, 0);
                        break;
                }
            }
            catch (Exception e)
            {
                t.Error(e.Message);
                t.Done(type == 0x03 ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0);
            }
            return t.Buffer.ToArray();
        }

        /// <summary>
        /// LOGIN7:接受任何登录
        /// </summary>
        void Login(Tokens t, byte[] message)
        {
            int offset = BitConverter.ToUInt16(message, 68), length = BitConverter.ToUInt16(message, 70);
            // The database named in LOGIN7 is made current without checking that it exists, where
            // SQL Server refuses the login for a database it does not have.
            t.EnvChange(1, Encoding.Unicode.GetBytes(length > 0 ? Encoding.Unicode.GetString(message, offset, length * 2) : "master"), Encoding.Unicode.GetBytes("master"), 2);
            t.EnvChange(7, SqlType.Chinese, new byte[0], 1);
            // The packet size is always 4096, whatever the client asked for in LOGIN7; SQL Server
            // grants the requested size within its limits.
            t.EnvChange(4, Encoding.Unicode.GetBytes("4096"), Encoding.Unicode.GetBytes("4096"), 2);
            byte[] name = Encoding.Unicode.GetBytes("SqlServer stand-in");
            t.W.Write((byte)0xAD);
            t.W.Write((ushort)(1 + 4 + 1 + name.Length + 4));
            t.W.Write(new byte[] { 0x01, 0x74, 0x00, 0x00, 0x04, (byte)(name.Length / 2) });
            t.W.Write(name);
            t.W.Write(new byte[] { 16, 0, 0x07, 0xD0 });
            t.Done(0xFD, 0, 0, 0);
        }

        /// <summary>
        /// RPC:过程名(或过程号 10 = sp_executesql)、选项,然后是各参数
        /// </summary>
        void Rpc(Tokens t, BinaryReader r)
        {
            int length = r.ReadUInt16();
            // Of the numbered procedures only sp_executesql is recognised; any other number gives
            // an empty name, while SQL Server also runs others such as sp_prepare and sp_execute
            // by number.
            string name = length == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "") : Encoding.Unicode.GetString(r.ReadBytes(length * 2));
            r.ReadUInt16();
            List<RpcParameter> args = new List<RpcParameter>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                RpcParameter p = new RpcParameter { Name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2)), Status = r.ReadByte() };
                p.Type = SqlType.Read(r);
                p.Value = p.Type.ReadValue(r);
                args.Add(p);
            }
            runner.Call(t, name, args);
        }

        /// <summary>
        /// 事务管理请求:5 开始,7 提交,8 回滚
        /// </summary>
        void Transaction(Tokens t, int request)
        {
            // Only begin, commit and rollback change anything; other requests, such as saving a
            // savepoint, get a bare DONE, and the isolation level and name that follow a begin
            // request are not read.
            if (request == 5)
            {
                runner.Begin();
                transaction = Program.NewTransaction();
                t.EnvChange(8, transaction, new byte[0], 1);
            }
            else if (request == 7 || request == 8)
            {
                if (request == 7)
                    runner.Commit();
                else
                    runner.Rollback();
                t.EnvChange((byte)(request == 7 ? 9 : 10), new byte[0], transaction, 1);
            }
            t.Done(0xFD, 0, 0, 0);
        }

        #endregion
    }

    /// <summary>
    /// 一个应答消息的令牌流
    /// </summary>
    class Tokens
    {
        public readonly MemoryStream Buffer = new MemoryStream();
        public readonly BinaryWriter W;
        int lastDone = -1;

        public Tokens()
        {
            W = new BinaryWriter(Buffer);
        }

        void BVarChar(string s)
        {
            W.Write((byte)s.Length);
            W.Write(Encoding.Unicode.GetBytes(s));
        }

        /// <summary>
        /// DONE(0xFD)、DONEPROC(0xFE)或 DONEINPROC(0xFF);状态 0x01 后面还有,0x02 出错,0x10 行数有效
        /// </summary>
        public void Done(byte token, ushort status, ushort command, long count)
        {
            W.Write(token);
            lastDone = (int)Buffer.Position;
            W.Write(status);
            W.Write(command);
            W.Write(count);
        }

        /// <summary>
        /// 批处理的结尾:最后一个 DONE 去掉“后面还有”标志;没有 DONE 时补一个
        /// </summary>
        public void EndBatch()
        {
            if (lastDone < 0)
                Done(0xFD, 0, 0, 0);
            else
                Buffer.GetBuffer()[lastDone] &= 0xFE;
        }

        /// <summary>
        /// ENVCHANGE:新值与旧值各以一个字节的长度开头(unit 为 2 时长度按字符计)
        /// </summary>
        public void EnvChange(byte type, byte[] newValue, byte[] oldValue, int unit)
        {
            W.Write((byte)0xE3);
            W.Write((ushort)(3 + newValue.Length + oldValue.Length));
            W.Write(type);
            W.Write((byte)(newValue.Length / unit));
            W.Write(newValue);
            W.Write((byte)(oldValue.Length / unit));
            W.Write(oldValue);
        }

        /// <summary>
        /// ERROR:错误号 50000,级别 16,消息为 SQLite 或本替身的错误信息
        /// </summary>
        public void Error(string message)
        {
            byte[] text = Encoding.Unicode.GetBytes(message);
            byte[] server = Encoding.Unicode.GetBytes("localhost");
            W.Write((byte)0xAA);
            W.Write((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + server.Length + 1 + 4));
            W.Write(50000);
            W.Write((byte)1);
            W.Write((byte)16);
            W.Write((ushort)message.Length);
            W.Write(text);
            BVarChar("localhost");
            BVarChar("");
            W.Write(1);
        }

        /// <summary>
        /// 结果集:COLMETADATA、各行 ROW、带行数的 DONE
        /// </summary>
        public void Result(string[] names, SqlType[] types, List<object[]> rows, byte done)
        {
            W.Write((byte)0x81);
            W.Write((ushort)names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                W.Write(0);
                W.Write((ushort)0x0001);
                types[i].WriteInfo(W);
                BVarChar(names[i]);
            }
            foreach (object[] row in rows)
            {
                W.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++)
                    types[i].WriteValue(W, row[i]);
            }
            Done(done, 0x11, 0xC1, rows.Count);
        }

        /// <summary>
        /// RETURNVALUE:输出参数,按客户端送来的 TYPE_INFO 写回
        /// </summary>
        public void ReturnValue(int ordinal, RpcParameter p, object value)
        {
            W.Write((byte)0xAC);
            W.Write((ushort)ordinal);
            BVarChar(p.Name);
            W.Write((byte)0x01);
            W.Write(0);
            W.Write((ushort)0);
            p.Type.WriteInfo(W);
            p.Type.WriteValue(W, value);
        }
    }
}
