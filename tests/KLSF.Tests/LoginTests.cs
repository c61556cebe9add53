using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using L.BrineLor.KLSF;
using L.BrineLor.KLSF.Classes;
using L.BrineLor.KLSF.Config;
using L.BrineLor.Tests;
using L.BrineLor.XML;
using Xunit;

namespace L.BrineLor.KLSF.Tests
{
    /// <summary>
    /// KLSF's sign-in and draw fetch against the stand-in server (with the repo's GDKLSF draws) on a free port.
    /// </summary>
    public class LoginTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "klsf-" + Guid.NewGuid().ToString("N"));
        readonly string loginName = "klsf-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly Process server;
        readonly int port;

        public LoginTests()
        {
            // The package is looked for beside the entry exe, which here is the SDK's test host
            typeof(SystemConfig).GetField("ResourcesPath").SetValue(null, Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "L.BrineLor.Resources.dll"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "users.txt"), loginName + " 123456 演示用户\n");
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = Process.Start(new ProcessStartInfo("mono", string.Format("VendorServer.exe --port {0} --users \"{1}/users.txt\" --data GDKLSF=GDKLSF.xml", port, dir))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(GetType().Assembly.Location)
            });
            server.StandardOutput.ReadLine(); // printed once it listens
        }

        public void Dispose()
        {
            Session.MessageProcess.Client.Disconnect();
            if (!server.HasExited) server.Kill();
            Directory.Delete(dir, true);
            if (Session.UserConfig != null && Directory.Exists(Session.UserConfig.UserPath)) Directory.Delete(Session.UserConfig.UserPath, true);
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
            Assert.True(Session.MessageProcess.Client.Connect("127.0.0.1", port));
            Assert.Null(frmLogin.SignIn(loginName, "123456", SystemConfig.TicketKeys[0]));
            Session.UserConfig.LotteryDataList = new List<LotteryData> { new LotteryData { Expect = "2024010101", OpenCode = "16,09,17,12,05,07,01,06" } };
            MessageProcess signedIn = Session.MessageProcess;
            Session.MessageProcess = new MessageProcess(); // the window keeps its LoginOffline handler for life: on a spare client, not the session's
            frmMain main = new frmMain();
            Session.MessageProcess = signedIn;
            main.Dispose();

            main.RefreshLotteryData();
            Assert.True(played(10000));
            Assert.Equal("2024010101", saved());
            main.RefreshLotteryData();
            Assert.False(played(2000));

            Session.UserConfig.Config.IsSound = false;
            Session.GetNewLotteryData.GetLotteryData();
            main.RefreshLotteryData();
            Assert.False(played(2000));
            Assert.Equal("2024010120", saved());
        }

        [Fact]
        public void LoginThenDrawsFetched()
        {
            // Session is first touched here, after ResourcesPath is set (mono initializes it when a method using it is compiled)
            Assert.True(Session.MessageProcess.Client.Connect("127.0.0.1", port));
            Assert.Equal("用户名或密码错误", frmLogin.SignIn(loginName, "wrong", SystemConfig.TicketKeys[0]));
            Assert.Null(frmLogin.SignIn(loginName, "123456", SystemConfig.TicketKeys[0]));
            Assert.Equal("演示用户", Session.User.NickName);
            Assert.Equal("GDKLSF", SystemConfig.Product.ProductKey);
            Assert.False(Session.IsAuthorize);

            Session.GetNewLotteryData.GetLotteryData();
            Assert.Equal(20, Session.UserConfig.LotteryDataList.Count);
            Assert.Equal("2024010120", Session.UserConfig.LotteryDataList.Last().Expect);
            Assert.True(File.Exists(Session.UserConfig.LotteryDataPath));
        }

        /// <summary>
        /// The formula search as frmMain opens it, on one draw with a plan cycle of 5: a pick that
        /// misses closes no cycle and is rated 0, and the search lists every formula asked for.
        /// </summary>
        [Fact]
        public void SearchOnFewerDrawsThanTheCycleRatesOpenCyclesZero()
        {
            Assert.True(Session.MessageProcess.Client.Connect("127.0.0.1", port));
            Assert.Null(frmLogin.SignIn(loginName, "123456", SystemConfig.TicketKeys[0]));
            Session.UserConfig.LotteryDataList = new List<LotteryData> { new LotteryData { Expect = "2024010101", OpenCode = "16,09,17,12,05,07,01,06" } };
            using (var page = new PageStandIn(js => js.Contains(".length") ? (object)0 : null))
            using (var search = new frmSearchFormula("基础系列", "1DM", "第一球定码", 100, 5, 5))
            {
                search.Search(110, "");
                bool done = SpinWait.SpinUntil(() => page.Scripts.Count > 0 && page.Scripts[page.Scripts.Count - 1].Contains("'disabled', false"), 30000);
                foreach (Controls.MessageBox box in Application.OpenForms.OfType<Controls.MessageBox>().ToList()) box.BeginInvoke(new MethodInvoker(() => box.Sure("OK"))); // an error's box
                Assert.True(done);
                string table = page.Scripts.Last(js => js.StartsWith("$('#tableFormula').html("));
                Assert.Equal(110, table.Split(new[] { "datagrid-row\"" }, StringSplitOptions.None).Length - 1);
                Assert.Contains(">0%<", table);
            }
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
            Session.UserConfig.PlayInfoList["1DM"] = play;
            Session.UserConfig.SavePlayInfo("1DM");
            frmMain main = new frmMain();
            main.Dispose(); // Mono has no page engine: a disposed window's ExJs does nothing, the rest runs as under the page
            Assert.Equal("公式1", main.LoadFormula("1DM", ""));
            main.LoadFormula("1DM", "公式2");
            Session.UserConfig = new UserConfig(SystemConfig.TicketKeys[0], loginName);
            Session.UserConfig.ReadAll();
            Assert.Equal("公式2", main.LoadFormula("1DM", ""));
        }
    }
}
