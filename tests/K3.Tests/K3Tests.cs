using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using L.BrineLor.K3;
using L.BrineLor.K3.Classes;
using L.BrineLor.K3.Config;
using L.BrineLor.XML;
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
        /// frmMain's refresh on the session's draws: a new period is taken once (LastExcept saved) and,
        /// with 开奖提示音 on, its sound reaches the sound device (ALSA's default, here a file); the same
        /// period again, or a new one with the switch off, plays nothing. Mono has no page: the window is
        /// disposed first, so its ExJs writes nothing and the refresh goes on past the page.
        /// </summary>
        [Fact]
        public void NewDrawSoundPlaysOncePerPeriodWithTheSwitchOn()
        {
            string sound = Path.Combine(dir, "sound.raw");
            File.WriteAllText(Path.Combine(dir, "asound.conf"), "pcm.!default { type file slave.pcm { type null } file \"" + sound + "\" format raw }");
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", Path.Combine(dir, "asound.conf"));
            Func<int, bool> played = ms => { for (; ms > 0 && !File.Exists(sound); ms -= 100) Thread.Sleep(100); bool was = File.Exists(sound); File.Delete(sound); return was; };
            Func<string> saved = () => XMLHelper.Deserialize<Classes.Config>(Session.UserConfig.ConfigPath).LastExcept;
            Assert.Null(SignIn("123456"));
            Session.UserConfig.LotteryDataList = new List<LotteryData> { new LotteryData { Expect = "20240101001", OpenCode = "1,3,5" } };
            MessageProcess signedIn = Session.MessageProcess;
            Session.MessageProcess = new MessageProcess(); // the window keeps its LoginOffline handler for life: on a spare client, not the session's
            frmMain main = new frmMain();
            Session.MessageProcess = signedIn;
            main.Dispose();

            main.RefreshLotteryData();
            Assert.True(played(10000));
            Assert.Equal("20240101001", saved());
            main.RefreshLotteryData();
            Assert.False(played(2000));

            Session.UserConfig.Config.IsSound = false;
            Session.UserConfig.LotteryDataList.Add(new LotteryData { Expect = "20240101002", OpenCode = "2,2,6" });
            main.RefreshLotteryData();
            Assert.False(played(2000));
            Assert.Equal("20240101002", saved());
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
    }
}
