// Stand-in for the vendor's server (sign-in, licence, draws, forced logout), which can't be had.
// It signs in the users of its users file, always refuses the licence (ETime one day before its
// clock), answers draws from its data files, and pushes LoginOffline on a second login.
// VendorServer.exe [--port 54264] --users FILE --data KEY=FILE [--data KEY=FILE ...]
// Users file: one user a line, "LoginName Password NickName". Data file: XML of List<LotteryData>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using L.BrineLor.Socket;
using L.BrineLor.XML;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace VendorServer
{
    public class LotteryData
    {
        public string OpenDate { get; set; }
        public string Expect { get; set; }
        public string OpenTime { get; set; }
        public string OpenCode { get; set; }
        public int Num { get; set; }
    }

    class Program
    {
        static string UsersFile;
        static readonly Dictionary<string, string> DataFiles = new Dictionary<string, string>();
        /// <summary>登录名 → 该登录的连接</summary>
        static readonly Dictionary<string, StreamWriter> Logins = new Dictionary<string, StreamWriter>();

        static void Main(string[] args)
        {
            int port = 54264;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--users") UsersFile = args[i + 1];
                else if (args[i] == "--data") DataFiles[args[i + 1].Split('=')[0]] = args[i + 1].Substring(args[i + 1].IndexOf('=') + 1);
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Vendor server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient c = listener.AcceptTcpClient();
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient c)
        {
            StreamReader reader = new StreamReader(c.GetStream(), Encoding.UTF8);
            StreamWriter writer = new StreamWriter(c.GetStream(), new UTF8Encoding(false));
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JObject req = JObject.Parse(line);
                    JObject data = (JObject)req["Data"];
                    Message reply = new Message() { Key = (string)req["Key"] };
                    switch ((string)req["Command"])
                    {
                        case "UserLogin":
                            Login(reply, (string)data["LoginName"], (string)data["LoginPwd"], writer);
                            break;
                        case "GetNewLotteryData":
                            reply.Command = CommandType.LotteryData;
                            reply.Data = XMLHelper.Serialize(NewDraws((string)data["Key"], (string)data["Expect"], (int)data["Count"]));
                            break;
                        default:
                            reply.Command = CommandType.Error;
                            reply.Data = "未知命令";
                            break;
                    }
                    Send(writer, reply);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                lock (Logins)
                {
                    foreach (var name in Logins.Where(p => p.Value == writer).Select(p => p.Key).ToList())
                    {
                        Logins.Remove(name);
                    }
                }
                c.Close();
            }
        }

        static void Login(Message reply, string loginName, string loginPwd, StreamWriter writer)
        {
            string[] user = File.ReadAllLines(UsersFile, Encoding.UTF8)
                .Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .FirstOrDefault(u => u.Length >= 2 && u[0] == loginName && u[1] == loginPwd);
            if (user == null)
            {
                reply.Command = CommandType.Error;
                reply.Data = "用户名或密码错误";
                return;
            }
            DateTime now = DateTime.Now;
            reply.Command = CommandType.OK;
            reply.Data = new
            {
                User = new
                {
                    NickName = user.Length > 2 ? user[2] : user[0],
                    LoginName = user[0],
                    UType = 0,
                    IsEndless = false,
                    ETime = now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss")
                },
                ServerTime = now.ToString("yyyy-MM-dd HH:mm:ss")
            };
            StreamWriter earlier;
            lock (Logins)
            {
                Logins.TryGetValue(loginName, out earlier);
                Logins[loginName] = writer;
            }
            if (earlier != null && earlier != writer)
            {
                try
                {
                    Send(earlier, new Message() { Command = CommandType.LoginOffline, Data = "您的账号已在别处登录，您已被迫下线！" });
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 期号大于expect的开奖数据，旧的在前；多于count期时取最新的count期
        /// </summary>
        static List<LotteryData> NewDraws(string key, string expect, int count)
        {
            string file;
            if (key == null || !DataFiles.TryGetValue(key, out file))
            {
                return new List<LotteryData>();
            }
            var list = XMLHelper.Deserialize<List<LotteryData>>(file)
                .Where(d => expect == null || string.CompareOrdinal(d.Expect, expect) > 0)
                .OrderBy(d => d.Expect, StringComparer.Ordinal).ToList();
            return list.Skip(Math.Max(0, list.Count - count)).ToList();
        }

        static void Send(StreamWriter writer, Message msg)
        {
            lock (writer)
            {
                writer.WriteLine(JsonConvert.SerializeObject(msg, new StringEnumConverter()));
                writer.Flush();
            }
        }
    }
}
