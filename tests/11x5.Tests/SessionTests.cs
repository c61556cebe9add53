/*
 * Tests sign-in against a separate server process and the saving of play info through UserConfig.
 * StartServer writes a users file and a one-draw data file into a temporary folder, finds a free
 * loopback port, starts VendorServer.exe under mono on it, and waits for its first output line
 * before any client connects. Dispose kills that process if it is still running and deletes the
 * folder. The formula test never starts the server, so it only needs the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using L.BrineLor._11x5.Classes;
using L.BrineLor._11x5.Config;
using L.BrineLor.XML;
using Xunit;

namespace L.BrineLor._11x5.Tests
{
    /// <summary>
    /// 11x5's sign-in against a stand-in server on a free port, and its saved formulas.
    /// </summary>
    public class SessionTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, removed
        /// with everything in it by Dispose.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "11x5-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A random login name per instance serves both as the server's user and as the UserConfig
        /// name.
        /// </summary>
        readonly string loginName = "x5-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Process server;
        int port;

        public SessionTests()
        {
            Directory.CreateDirectory(dir);
        }

        void StartServer()
        {
            // One user line whose first two fields, the name and 123456, are what the login test
            // must send to be accepted.
            File.WriteAllText(Path.Combine(dir, "users.txt"), loginName + " 123456 演示用户\n");
            XMLHelper.Serialize(Path.Combine(dir, "GD11X5.xml"), new List<LotteryData> { new LotteryData { Expect = "2024010101", OpenCode = "03,10,02,05,01" } });
            // Binding port 0 lets the system choose a free port; the listener is stopped at once
            // so the server process can bind that same port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The data key GD11X5 matches the key the login test passes to UserLogin, and the
            // relative VendorServer.exe is found because the working folder is the test
            // assembly's.
            server = Process.Start(new ProcessStartInfo("mono", string.Format("VendorServer.exe --port {0} --users \"{1}/users.txt\" --data \"GD11X5={1}/GD11X5.xml\"", port, dir))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(GetType().Assembly.Location)
            });
            server.StandardOutput.ReadLine(); // printed once it listens
        }

        public void Dispose()
        {
            // server is still null when a test never called StartServer, as in
            // FormulaSavedAndReadBack.
            if (server != null && !server.HasExited) server.Kill();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LoginRefusedThenAcceptedThenForcedOfflineBySecondLogin()
        {
            StartServer();
            // Two clients on separate connections sign in as the same user, so the second login
            // can push LoginOffline to the first.
            MessageProcess first = new MessageProcess(), second = new MessageProcess();
            string offline = null;
            ManualResetEvent pushed = new ManualResetEvent(false);
            // The handler can run on another thread, so the event lets the test wait, up to 10
            // seconds, for the push.
            first.LoginOffline += (mp, message) => { offline = message; pushed.Set(); };
            Assert.True(first.Client.Connect("127.0.0.1", port));
            Assert.True(second.Client.Connect("127.0.0.1", port));

            // Order matters: the wrong password must fail, then first signs in, and only then does
            // second's login push to first.
            Socket.Message refused = first.UserLogin(loginName, "wrong", "GD11X5");
            Assert.Equal(Socket.CommandType.Error, refused.Command);
            Assert.Equal("用户名或密码错误", Convert.ToString(refused.Data));
            Assert.Equal(Socket.CommandType.OK, first.UserLogin(loginName, "123456", "GD11X5").Command);
            Assert.Equal(Socket.CommandType.OK, second.UserLogin(loginName, "123456", "GD11X5").Command);
            Assert.True(pushed.WaitOne(10000));
            Assert.False(string.IsNullOrEmpty(offline));
            first.Client.Disconnect();
            second.Client.Disconnect();
        }

        /// <summary>
        /// As frmSearchFormula.AddFormula stores a formula and the next sign-in reads it back.
        /// </summary>
        [Fact]
        public void FormulaSavedAndReadBack()
        {
            UserConfig config = new UserConfig(SystemConfig.TicketKeys[0], loginName);
            config.PlayInfoDirectory = dir + "\\PlayInfo\\";
            config.PlayInfoList = new XmlDictionary<string, PlayInfo>();
            LotteryFormulaMin formula = new LotteryFormulaMin { ExceptNumbers = new XmlDictionary<string, string> { { "2024010101", "01,03,05" } }, CurNumbers = "02,04,06" };
            // The inner dictionary is keyed by an int, here 3, the same value as FixedCode.
            config.PlayInfoList["GWDM"] = new PlayInfo
            {
                FormulaKey = "公式1",
                FixedCode = 3,
                PlanCycel = 2,
                FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>> { { "公式1", new XmlDictionary<int, LotteryFormulaMin> { { 3, formula } } } }
            };
            config.SavePlayInfo("GWDM");

            // A fresh UserConfig with the same ticket key and name, given the same folder, shows
            // the values come from the saved files and not from memory.
            UserConfig next = new UserConfig(SystemConfig.TicketKeys[0], loginName);
            next.PlayInfoDirectory = config.PlayInfoDirectory;
            next.ReadPlayInfo();
            PlayInfo read = next.PlayInfoList["GWDM"];
            Assert.Equal(2, read.PlanCycel);
            Assert.Equal("01,03,05", read.FormulaList["公式1"][3].ExceptNumbers["2024010101"]);
            Assert.Equal("02,04,06", read.FormulaList["公式1"][3].CurNumbers);
        }
    }
}
