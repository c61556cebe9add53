using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using L.BrineLor.K3;
using L.BrineLor.K3.Classes;
using L.BrineLor.K3.Config;
using L.BrineLor.K3.Service;
using L.BrineLor.Tests;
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

        /// <summary>
        /// The formula search as frmMain opens it, on one draw with a plan cycle of 5: a pick that
        /// misses closes no cycle and is rated 0, and the search lists every formula asked for.
        /// </summary>
        [Fact]
        public void SearchOnFewerDrawsThanTheCycleRatesOpenCyclesZero()
        {
            Assert.Null(SignIn("123456"));
            Session.UserConfig.LotteryDataList = new List<LotteryData> { new LotteryData { Expect = "20240101001", OpenCode = "1,3,5" } };
            using (var page = new PageStandIn(js => js.Contains(".length") ? (object)0 : null))
            using (var search = new frmSearchFormula("基础系列", "1JCDM", "第一骰定码", 100, 3, 5))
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
        /// A link down for over five minutes: the service hides the windows and shows 断线提醒 over
        /// frmMain on its thread. The service is stopped while the box is up, so Restart is not reached.
        /// </summary>
        [Fact]
        public void LinkDownOverFiveMinutesShowsSignInAgainBox()
        {
            Assert.Null(SignIn("123456"));
            Session.UserConfig.Config.IsAutoLotteryData = false; // the service's first round only checks the link
            frmMain main = null;
            Controls.MessageBox box = null;
            bool onMainThread = false, hidden = false;
            ManualResetEvent started = new ManualResetEvent(false), shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                main = new frmMain();
                main.Shown += (s, e) => { Session.GetNewLotteryData.Start(); started.Set(); }; // as frmMain.HTMLInitCompleted does (no page here)
                System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 100 };
                watch.Tick += (s, e) =>
                {
                    box = box ?? Application.OpenForms.OfType<Controls.MessageBox>().FirstOrDefault(f => f.Visible);
                    if (box == null || shown.WaitOne(0)) return;
                    onMainThread = !box.InvokeRequired;
                    hidden = Application.OpenForms.Cast<Form>().All(f => f == box || !f.Visible);
                    shown.Set();
                };
                watch.Start();
                Application.Run(main);
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(started.WaitOne(30000));
            Thread service = (Thread)typeof(LotteryDataService).GetField("RefThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Session.GetNewLotteryData);
            try
            {
                Assert.True(SpinWait.SpinUntil(() => (service.ThreadState & System.Threading.ThreadState.WaitSleepJoin) != 0, 10000));
                server.Kill();
                Assert.True(SpinWait.SpinUntil(() => !Session.MessageProcess.Client.IsConnected, 10000));
                typeof(LotteryDataService).GetField("StartTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Session.GetNewLotteryData, DateTime.Now.AddMinutes(-6));
                Assert.True(shown.WaitOne(SystemConfig.RefLotteryDataSecond * 1000 + 10000));
                Assert.Equal("断线提醒", box.Text);
                Assert.True(onMainThread);
                Assert.True(hidden);
            }
            finally
            {
                Session.GetNewLotteryData.Stop();
                Assert.True(service.Join(10000));
                if (box != null) main.BeginInvoke(new MethodInvoker(() => box.Sure("OK"))); // the page's 确定
                SpinWait.SpinUntil(() => box == null || !box.Modal, 10000); // main closes once out of the box's loop
                main.BeginInvoke(new MethodInvoker(main.Close));
                ui.Join(10000);
            }
        }
    }
}
