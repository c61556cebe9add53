using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using L.BrineLor.K3;
using L.BrineLor.K3.Classes;
using L.BrineLor.K3.Config;
using Xunit;

namespace L.BrineLor.K3.Tests
{
    /// <summary>
    /// K3's session against a stand-in server on a free port, as frmLogin and frmMain join it.
    /// </summary>
    public class K3Tests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "k3-" + Guid.NewGuid().ToString("N"));
        readonly string loginName = "k3-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly Process server;
        readonly int port;

        public K3Tests()
        {
            // Session's web server opens the package beside the entry exe, which here is the test host
            typeof(SystemConfig).GetField("ResourcesPath").SetValue(null, Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "L.BrineLor.Resources.dll"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "users.txt"), loginName + " 123456 演示用户\n");
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = Process.Start(new ProcessStartInfo("mono", string.Format("VendorServer.exe --port {0} --users \"{1}/users.txt\"", port, dir))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(GetType().Assembly.Location)
            });
            server.StandardOutput.ReadLine(); // printed once it listens
        }

        string SignIn(string pwd)
        {
            if (!Session.MessageProcess.Client.IsConnected) Assert.True(Session.MessageProcess.Client.Connect("127.0.0.1", port));
            return frmLogin.SignIn(loginName, pwd, SystemConfig.TicketKeys[0]);
        }

        public void Dispose()
        {
            Session.MessageProcess.Client.Disconnect();
            if (!server.HasExited) server.Kill();
            Directory.Delete(dir, true);
            if (Session.UserConfig != null && Directory.Exists(Session.UserConfig.UserPath)) Directory.Delete(Session.UserConfig.UserPath, true);
        }

        [Fact]
        public void LoginAcceptedUnauthorizedAndWrongPasswordRefused()
        {
            Assert.Equal("用户名或密码错误", SignIn("wrong"));
            Assert.Null(SignIn("123456"));
            Assert.Equal("演示用户", Session.User.NickName);
            Assert.Equal("JSK3", SystemConfig.Product.ProductKey);
            Assert.False(Session.IsAuthorize);
        }

        /// <summary>
        /// A formula stored as frmSearchFormula.AddFormula stores it is read back from its play
        /// file at the next sign-in, where frmMain.LoadFormula lists it.
        /// </summary>
        [Fact]
        public void SavedFormulaReadBack()
        {
            Assert.Null(SignIn("123456"));
            var formula = new LotteryFormulaMin { ExceptNumbers = new XmlDictionary<string, string> { { "20240101001", "1,3,5" } }, CurNumbers = "2,4,6" };
            var play = new PlayInfo { FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>() };
            play.FormulaList.Add("公式1", new XmlDictionary<int, LotteryFormulaMin> { { 3, formula } });
            Session.UserConfig.PlayInfoList["1JCDM"] = play;
            Session.UserConfig.SavePlayInfo("1JCDM");

            Assert.Null(SignIn("123456"));
            LotteryFormulaMin read = Session.UserConfig.PlayInfoList["1JCDM"].FormulaList["公式1"][3];
            Assert.Equal("1,3,5", read.ExceptNumbers["20240101001"]);
            Assert.Equal("2,4,6", read.CurNumbers);
        }

        /// <summary>
        /// A play saved by the search with two formulas: frmMain.LoadFormula selects the first, and
        /// the second, once chosen, is selected again after the user's config is read afresh.
        /// </summary>
        [Fact]
        public void ChosenFormulaSelectedAgainAfterReading()
        {
            Session.UserConfig = new UserConfig(SystemConfig.TicketKeys[0], loginName);
            Session.UserConfig.ReadAll();
            var play = new PlayInfo { FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>() };
            play.FormulaList.Add("公式1", new XmlDictionary<int, LotteryFormulaMin>());
            play.FormulaList.Add("公式2", new XmlDictionary<int, LotteryFormulaMin>());
            Session.UserConfig.PlayInfoList["1JCDM"] = play;
            Session.UserConfig.SavePlayInfo("1JCDM");
            frmMain main = new frmMain();
            main.Dispose(); // Mono has no page engine: a disposed window's ExJs does nothing, the rest runs as under the page
            Assert.Equal("公式1", main.LoadFormula("1JCDM", ""));
            main.LoadFormula("1JCDM", "公式2");
            Session.UserConfig = new UserConfig(SystemConfig.TicketKeys[0], loginName);
            Session.UserConfig.ReadAll();
            Assert.Equal("公式2", main.LoadFormula("1JCDM", ""));
        }
    }
}
