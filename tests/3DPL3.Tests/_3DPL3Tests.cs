using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using L.BrineLor._3DPL3;
using L.BrineLor._3DPL3.Classes;
using L.BrineLor._3DPL3.Config;
using L.BrineLor.XML;
using Xunit;

namespace L.BrineLor.Tests
{
    /// <summary>
    /// 3DPL3's session against a stand-in server on a free port, as frmLogin and frmMain join it.
    /// </summary>
    public class _3DPL3Tests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "3dpl3-" + Guid.NewGuid().ToString("N"));
        readonly string loginName = "3d-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly Process server;
        readonly int port;

        public _3DPL3Tests()
        {
            // The package is looked for beside the entry exe, which here is the SDK's test host
            typeof(SystemConfig).GetField("ResourcesPath").SetValue(null, Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "L.BrineLor.Resources.dll"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "users.txt"), loginName + " 123456 演示用户\n");
            XMLHelper.Serialize(Path.Combine(dir, "FC3D.xml"), Draws("2024001", "2024002", "2024003"));
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = Process.Start(new ProcessStartInfo("mono", string.Format("VendorServer.exe --port {0} --users \"{1}/users.txt\" --data \"FC3D={1}/FC3D.xml\"", port, dir))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(GetType().Assembly.Location)
            });
            server.StandardOutput.ReadLine(); // printed once it listens
            Connect();
        }

        // Mono starts Session (and its package reader) when it compiles a method that names it,
        // so Session is named only after ResourcesPath is set
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void Connect()
        {
            Session.MessageProcess.Client.Disconnect();
            Assert.True(Session.MessageProcess.Client.Connect("127.0.0.1", port));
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
            return expects.Select(e => new LotteryData { Expect = e, OpenCode = "1,5,8", OpenTime = "2024-01-01 21:15:00" }).ToList();
        }

        [Fact]
        public void LoginAcceptedWithoutLicenceAndWrongPasswordRefused()
        {
            Assert.Equal("用户名或密码错误", frmLogin.SignIn(loginName, "wrong", SystemConfig.TicketKeys[0]));
            Assert.Null(frmLogin.SignIn(loginName, "123456", SystemConfig.TicketKeys[0]));
            Assert.Equal("演示用户", Session.User.NickName);
            Assert.Equal("FC3D", SystemConfig.Product.ProductKey);
            Assert.False(Session.IsAuthorize);
        }

        [Fact]
        public void GetLotteryDataAddsNewerDrawsOnlyWhenThereAreAny()
        {
            Assert.Null(frmLogin.SignIn(loginName, "123456", SystemConfig.TicketKeys[0]));
            int raised = 0;
            Session.GetNewLotteryData.NewLotteryData += s => raised++;
            Session.UserConfig.LotteryDataList = Draws("2024001");
            Session.GetNewLotteryData.GetLotteryData();
            string[] expects = { "2024001", "2024002", "2024003" };
            Assert.Equal(expects, Session.UserConfig.LotteryDataList.Select(d => d.Expect));
            Assert.Equal(expects, XMLHelper.Deserialize<List<LotteryData>>(Session.UserConfig.LotteryDataPath).Select(d => d.Expect));
            Session.GetNewLotteryData.GetLotteryData();
            Assert.Equal(expects, Session.UserConfig.LotteryDataList.Select(d => d.Expect));
            Assert.Equal(1, raised);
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
            Func<string> saved = () => XMLHelper.Deserialize<_3DPL3.Classes.Config>(Session.UserConfig.ConfigPath).LastExcept;
            Assert.Null(frmLogin.SignIn(loginName, "123456", SystemConfig.TicketKeys[0]));
            Session.UserConfig.LotteryDataList = Draws("2024001");
            MessageProcess signedIn = Session.MessageProcess;
            Session.MessageProcess = new MessageProcess(); // the window keeps its LoginOffline handler for life: on a spare client, not the session's
            frmMain main = new frmMain();
            Session.MessageProcess = signedIn;
            main.Dispose();

            main.RefreshLotteryData();
            Assert.True(played(10000));
            Assert.Equal("2024001", saved());
            main.RefreshLotteryData();
            Assert.False(played(2000));

            Session.UserConfig.Config.IsSound = false;
            Session.GetNewLotteryData.GetLotteryData();
            main.RefreshLotteryData();
            Assert.False(played(2000));
            Assert.Equal("2024003", saved());
        }

        [Fact]
        public void LoginOfflineRaisedWhenTheSameNameSignsInElsewhere()
        {
            Assert.Null(frmLogin.SignIn(loginName, "123456", SystemConfig.TicketKeys[0]));
            string text = null;
            ManualResetEvent offline = new ManualResetEvent(false);
            MessageProcessHander handler = (mp, message) => { text = message; offline.Set(); };
            Session.MessageProcess.LoginOffline += handler;
            try
            {
                MessageProcess elsewhere = new MessageProcess();
                Assert.True(elsewhere.Client.Connect("127.0.0.1", port));
                Assert.Equal(Socket.CommandType.OK, elsewhere.UserLogin(loginName, "123456", "FC3D").Command);
                Assert.True(offline.WaitOne(10000));
                Assert.Contains("别处登录", text);
                elsewhere.Client.Disconnect();
            }
            finally
            {
                Session.MessageProcess.LoginOffline -= handler;
            }
        }
    }
}
