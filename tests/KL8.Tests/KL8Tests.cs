using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using L.BrineLor.KL8;
using L.BrineLor.KL8.Classes;
using L.BrineLor.KL8.Config;
using L.BrineLor.XML;
using Xunit;

namespace L.BrineLor.Tests
{
    /// <summary>
    /// KL8's session against a stand-in server on a free port, as frmLogin and frmMain join it.
    /// </summary>
    public class KL8Tests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "kl8-" + Guid.NewGuid().ToString("N"));
        readonly string loginName = "kl8-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly Process server;
        readonly int port;

        public KL8Tests()
        {
            // The package is looked for beside the entry exe, which here is the SDK's test host
            typeof(SystemConfig).GetField("ResourcesPath").SetValue(null, Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "L.BrineLor.Resources.dll"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "users.txt"), loginName + " 123456 演示用户\n");
            XMLHelper.Serialize(Path.Combine(dir, "BJKL8.xml"), Draws("20240101001", "20240101002", "20240101003"));
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = Process.Start(new ProcessStartInfo("mono", string.Format("VendorServer.exe --port {0} --users \"{1}/users.txt\" --data \"BJKL8={1}/BJKL8.xml\"", port, dir))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(GetType().Assembly.Location)
            });
            server.StandardOutput.ReadLine(); // printed once it listens
        }

        /// <summary>
        /// frmLogin's sign-in over Session's client, connected to the stand-in (Session is first
        /// touched here, after ResourcesPath is set, as mono initializes it when a method using it is compiled)
        /// </summary>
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

        static List<LotteryData> Draws(params string[] expects)
        {
            return expects.Select(e => new LotteryData { Expect = e, OpenCode = "01,02,03,04,05,06,07,08,09,10,11,12,13,14,15,16,17,18,19,20", OpenTime = "2024-01-01 09:05:00" }).ToList();
        }

        [Fact]
        public void LoginAcceptedAndWrongPasswordRefused()
        {
            Assert.Equal("用户名或密码错误", SignIn("wrong"));
            Assert.Null(SignIn("123456"));
            Assert.Equal("演示用户", Session.User.NickName);
            Assert.Equal(loginName, Session.UserConfig.UserPath.TrimEnd('\\', '/').Split('\\', '/').Last());
        }

        [Fact]
        public void SignedInUserIsNotAuthorized()
        {
            Assert.Null(SignIn("123456"));
            Assert.True(Session.ServerTime > DateTime.MinValue);
            Assert.False(Session.IsAuthorize);
        }

        [Fact]
        public void GetLotteryDataAddsNewerDrawsAndSavesThem()
        {
            Assert.Null(SignIn("123456"));
            Session.UserConfig.LotteryDataList = Draws("20240101001");
            Session.GetNewLotteryData.GetLotteryData();
            string[] expects = { "20240101001", "20240101002", "20240101003" };
            Assert.Equal(expects, Session.UserConfig.LotteryDataList.Select(d => d.Expect));
            Assert.Equal(expects, XMLHelper.Deserialize<List<LotteryData>>(Session.UserConfig.LotteryDataPath).Select(d => d.Expect));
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
            Func<string> saved = () => XMLHelper.Deserialize<KL8.Classes.Config>(Session.UserConfig.ConfigPath).LastExcept;
            Assert.Null(SignIn("123456"));
            Session.UserConfig.LotteryDataList = Draws("20240101001");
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
            Session.GetNewLotteryData.GetLotteryData();
            main.RefreshLotteryData();
            Assert.False(played(2000));
            Assert.Equal("20240101003", saved());
        }

        /// <summary>
        /// An edit that the licence check refuses (the stand-in's users have none) leaves the
        /// list's draw as it was: the edit dialog and the warning are answered as a user would.
        /// The period is listed twice, as an appending import can leave it.
        /// </summary>
        [Fact]
        public void EditRefusedByTheLicenceCheckLeavesTheDrawAsItWas()
        {
            Assert.Null(SignIn("123456"));
            Session.UserConfig.LotteryDataList = Draws("20240101001", "20240101001");
            LotteryData was = Draws("20240101001")[0];
            string warning = null;
            var user = new System.Windows.Forms.Timer { Interval = 100 };
            user.Tick += (o, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is frmAddDataPort) ((frmAddDataPort)form).Sure("20240101001", "80,79,78,77,76,75,74,73,72,71,70,69,68,67,66,65,64,63,62,61", "2024-01-02 09:05:00");
                    else if (form is Controls.MessageBox) { warning = form.Text; form.Close(); }
                }
            };
            user.Start();
            using (var data = new frmLotteryData()) data.Edit("20240101001");
            user.Stop();
            Assert.Equal("警告", warning);
            Assert.All(Session.UserConfig.LotteryDataList, d => Assert.Equal(was.OpenCode + "|" + was.OpenTime, d.OpenCode + "|" + d.OpenTime));
        }

        /// <summary>
        /// With the draw list open on its own thread, a link down for over five minutes hides it and
        /// frmMain and shows 断线提醒. The service is stopped while the box is up, so Restart is not reached.
        /// </summary>
        [Fact]
        public void LinkDownOverFiveMinutesWithTheDrawListOpenShowsSignInAgainBox()
        {
            Assert.Null(SignIn("123456"));
            Session.UserConfig.Config.IsAutoLotteryData = false; // the service's rounds only check the link
            frmMain main = null;
            ManualResetEvent started = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                main = new frmMain();
                main.Shown += (s, e) => { main.ShowLotteryData(); Session.GetNewLotteryData.Start(); started.Set(); };
                Application.Run(main);
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(started.WaitOne(30000));
            Thread service = (Thread)typeof(KL8.Service.LotteryDataService).GetField("RefThread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Session.GetNewLotteryData);
            frmLotteryData list = null;
            Controls.MessageBox box = null;
            try
            {
                Assert.True(SpinWait.SpinUntil(() => (list = BrineLorForm.SearchForm<frmLotteryData>()) != null && list.Visible, 10000));
                server.Kill();
                Session.MessageProcess.Client.Disconnect();
                typeof(KL8.Service.LotteryDataService).GetField("StartTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Session.GetNewLotteryData, DateTime.Now.AddMinutes(-6));
                Assert.True(SpinWait.SpinUntil(() => (box = BrineLorForm.SearchForm<Controls.MessageBox>()) != null && box.Visible, SystemConfig.RefLotteryDataSecond * 1000 + 10000));
                Assert.Equal("断线提醒", box.Text);
                Assert.True(SpinWait.SpinUntil(() => !main.Visible && !list.Visible, 5000));
            }
            finally
            {
                Session.GetNewLotteryData.Stop();
                Assert.True(service.Join(10000));
                if (box != null) main.BeginInvoke(new MethodInvoker(() => box.Sure("OK"))); // the page's 确定
                SpinWait.SpinUntil(() => box == null || !box.Modal, 10000);
                main.BeginInvoke(new MethodInvoker(main.Close));
                ui.Join(10000);
            }
        }

        [Fact]
        public void PagesServedFromBuiltPackage()
        {
            Session.WebServer.Start();
            using (WebClient web = new WebClient() { Encoding = System.Text.Encoding.UTF8 })
            {
                string root = "http://127.0.0.1:" + Session.WebServer.Port + "/";
                foreach (string page in new[] { "frmLogin", "frmMain", "frmMessageBox", "frmLotteryData", "frmAddDataPort", "frmSettingDataPort", "frmSystemSettings", "frmQQSendConfig", "frmGroupNumberName", "frmComplexAnalysis", "frmAnalysisPlan", "frmAbout", "frmRefresh", "frmSearchFormula", "frmFormulaName", "frmFormulaManager" })
                {
                    Assert.Contains("window.external.HTMLInitCompleted()", web.DownloadString(root + "Html/" + page + ".html"));
                }
                Assert.Contains("jQuery", web.DownloadString(root + "Scripts/jquery.js"));
                Assert.Contains("function ExJs(js)", web.DownloadString(root + "Scripts/WebForm.js"));
                Assert.Equal("GIF", System.Text.Encoding.ASCII.GetString(web.DownloadData(root + "Html/Images/MessageBox/OK.gif"), 0, 3));
            }
        }
    }
}
