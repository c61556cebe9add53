/*
 * Runs Client against a VendorServer process started for each test on a free loopback port, fed a
 * users file and two draw files written to a fresh temp folder. Link wraps one Client and queues
 * every message the server sends, so a test can wait for replies and for pushes alike. Call sends
 * a message and takes the next one received, which must carry the same Key. Dispose kills the
 * server if it is still running and deletes the folder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using L.BrineLor.Socket;
using L.BrineLor.Socket.TCP;
using L.BrineLor.XML;
using Newtonsoft.Json.Linq;
using VendorServer;
using Xunit;

namespace L.BrineLor.Tests
{
    /// <summary>
    /// Each test talks to its own stand-in server process, on a free port, through Client.
    /// </summary>
    public class ClientTests : IDisposable
    {
        /// <summary>
        /// A new folder per test instance, so the files of one test never meet those of another.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "vendor-" + Guid.NewGuid().ToString("N"));
        readonly Process server;
        readonly int port;

        public ClientTests()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "users.txt"), "demo 123456 演示用户\n");
            // PL5 holds three periods and BJKL8 one; DrawsAfterExpectOfThatProductOnly counts on
            // the PL5 list and on BJKL8's period never coming back for PL5.
            XMLHelper.Serialize(Path.Combine(dir, "PL5.xml"), Draws("2024001", "2024002", "2024003"));
            XMLHelper.Serialize(Path.Combine(dir, "BJKL8.xml"), Draws("20240101001"));
            // Port 0 makes the system pick a free port; the listener is stopped so the server can
            // bind that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = Process.Start(new ProcessStartInfo("mono", string.Format("VendorServer.exe --port {0} --users \"{1}/users.txt\" --data \"PL5={1}/PL5.xml\" --data \"BJKL8={1}/BJKL8.xml\"", port, dir))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(GetType().Assembly.Location)
            });
            // Blocks the constructor until the server prints its first line, so no test connects
            // too early.
            server.StandardOutput.ReadLine(); // printed once it listens
        }

        public void Dispose()
        {
            if (!server.HasExited) server.Kill();
            Directory.Delete(dir, true);
        }

        static List<LotteryData> Draws(params string[] expects)
        {
            // Every draw has the same open code; only Expect tells them apart.
            return expects.Select(e => new LotteryData { Expect = e, OpenCode = "1,2,3,4,5" }).ToList();
        }

        class Link
        {
            public readonly Client Client = new Client();
            /// <summary>
            /// Messages arrive through the Client's event and are queued here, so the test thread
            /// can wait on them.
            /// </summary>
            readonly BlockingCollection<Message> received = new BlockingCollection<Message>();

            public Link(int port)
            {
                Client.ReceiveServerMessage += (s, m) => received.Add(m);
                Assert.True(Client.Connect("127.0.0.1", port));
            }

            public Message Next()
            {
                Message m;
                // Waits up to 10 seconds; an empty queue fails the test.
                Assert.True(received.TryTake(out m, 10000));
                return m;
            }

            public Message Call(CommandType command, Dictionary<string, object> data)
            {
                Message msg = new Message() { Command = command, Data = data };
                Client.SendMessage(msg);
                Message reply = Next();
                // The reply must be the next message received; an unasked push arriving first
                // would fail this check.
                Assert.Equal(msg.Key, reply.Key);
                return reply;
            }

            public Message Login(string pwd)
            {
                // Only the password varies; the user "demo" and the PL5 product are fixed.
                return Call(CommandType.UserLogin, new Dictionary<string, object> { { "LoginName", "demo" }, { "LoginPwd", pwd }, { "PCode", "PL5" }, { "VerKey", "BZB" }, { "VerName", "标准版" }, { "SoftVer", 5.3 } });
            }
        }

        [Fact]
        public void LoginAcceptedWithUserWhoseLicenceHasRunOut()
        {
            Message reply = new Link(port).Login("123456");
            Assert.Equal(CommandType.OK, reply.Command);
            JObject data = JObject.Parse(Convert.ToString(reply.Data));
            Assert.Equal("演示用户", (string)data["User"]["NickName"]);
            Assert.Equal(0, (int)data["User"]["UType"]);
            Assert.False((bool)data["User"]["IsEndless"]);
            // An ETime before the server's time means the licence has run out, yet the login is
            // still OK.
            Assert.True((DateTime)data["User"]["ETime"] < (DateTime)data["ServerTime"]);
        }

        [Fact]
        public void WrongPasswordRefusedWithText()
        {
            Message reply = new Link(port).Login("wrong");
            Assert.Equal(CommandType.Error, reply.Command);
            Assert.Equal("用户名或密码错误", Convert.ToString(reply.Data));
        }

        [Fact]
        public void DrawsAfterExpectOfThatProductOnly()
        {
            Link link = new Link(port);
            Func<int, List<string>> get = count =>
            {
                Message reply = link.Call(CommandType.GetNewLotteryData, new Dictionary<string, object> { { "Key", "PL5" }, { "Count", count }, { "Expect", "2024001" } });
                Assert.Equal(CommandType.LotteryData, reply.Command);
                return XMLHelper.DeserializeContent<List<LotteryData>>(Convert.ToString(reply.Data)).Select(d => d.Expect).ToList();
            };
            // Only PL5 periods after 2024001 come back: 2024002 and 2024003 when 1000 are asked,
            // only the last, 2024003, when 1 is.
            Assert.Equal(new[] { "2024002", "2024003" }, get(1000));
            Assert.Equal(new[] { "2024003" }, get(1));
        }

        [Fact]
        public void SecondLoginPushesLoginOfflineToFirst()
        {
            Link first = new Link(port);
            first.Login("123456");
            Assert.Equal(CommandType.OK, new Link(port).Login("123456").Command);
            // Next, not Call, because LoginOffline is pushed to the first link without a request.
            Message push = first.Next();
            Assert.Equal(CommandType.LoginOffline, push.Command);
            Assert.False(string.IsNullOrEmpty(Convert.ToString(push.Data)));
        }

        [Fact]
        public void NotConnectedOnceServerStops()
        {
            Link link = new Link(port);
            link.Login("123456");
            server.Kill();
            DateTime start = DateTime.Now;
            while (link.Client.IsConnected && (DateTime.Now - start).TotalSeconds < 10) System.Threading.Thread.Sleep(50);
            Assert.False(link.Client.IsConnected);
        }
    }
}
