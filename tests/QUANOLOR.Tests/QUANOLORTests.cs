using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Reflection;
using L.BrineLor.QUANOLOR;
using L.BrineLor.QUANOLOR.Classes;
using L.BrineLor.QUANOLOR.Config;
using L.BrineLor.XML;
using Xunit;

namespace L.BrineLor.Tests
{
    /// <summary>
    /// QUANOLOR's session against a stand-in server on a free port, as frmLogin joins it, and what
    /// the signed-in user's group plans keep of the main page.
    /// </summary>
    public class QUANOLORLoginTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "quanolor-" + Guid.NewGuid().ToString("N"));
        readonly string loginName = "q-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly Process server;
        readonly int port;

        public QUANOLORLoginTests()
        {
            // The package is looked for beside the entry exe, which here is the SDK's test host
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

        [Fact]
        public void LoginRefusesWrongPasswordAndSignsInUnauthorized()
        {
            Assert.Equal("用户名或密码错误", SignIn("wrong"));
            Assert.Null(SignIn("123456"));
            Assert.Equal("演示用户", Session.User.NickName);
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
            Func<string> saved = () => XMLHelper.Deserialize<QUANOLOR.Classes.Config>(Session.UserConfig.ConfigPath).LastExcept;
            Assert.Null(SignIn("123456"));
            Session.UserConfig.LotteryDataList = new List<LotteryData> { new LotteryData { Expect = "2024001", OpenCode = "01,05,09,20,33,02,11" } };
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
            Session.UserConfig.LotteryDataList.Add(new LotteryData { Expect = "2024002", OpenCode = "03,08,15,27,35,04,12" });
            main.RefreshLotteryData();
            Assert.False(played(2000));
            Assert.Equal("2024002", saved());
        }

        [Fact]
        public void FormulaSavedAsAddFormulaDoesIsReadBack()
        {
            Assert.Null(SignIn("123456"));
            // AddFormula's storage: PlayInfoList[key].FormulaList[name] = { FixedCode -> formula }
            PlayInfo pi = Session.UserConfig.PlayInfoList["1JCDM"] = new PlayInfo();
            pi.FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>();
            var except = new XmlDictionary<string, string>();
            except.Add("2024001", "01,05,09");
            pi.FormulaList.Add("公式1", new XmlDictionary<int, LotteryFormulaMin>());
            pi.FormulaList["公式1"].Add(10, new LotteryFormulaMin { ExceptNumbers = except, CurNumbers = "02,07,30" });
            Session.UserConfig.SavePlayInfo("1JCDM");

            UserConfig again = new UserConfig(SystemConfig.TicketKeys[0], loginName);
            again.ReadAll();
            LotteryFormulaMin read = again.PlayInfoList["1JCDM"].FormulaList["公式1"][10];
            Assert.Equal("02,07,30", read.CurNumbers);
            Assert.Equal("01,05,09", read.ExceptNumbers["2024001"]);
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
        /// A QQ settings save with a cleared count is refused with a warning (answered as a user
        /// would), and the session's settings stay as they were.
        /// </summary>
        [Fact]
        public void QQSettingsSaveWithAClearedCountIsRefused()
        {
            Session.UserConfig = new UserConfig(SystemConfig.TicketKeys[0], loginName);
            Session.UserConfig.ReadAll();
            var fields = new Dictionary<string, string> { { "#txtExceptCount", "12" }, { "#txtSendInterval", "" }, { "#txtOK", "对" }, { "#txtNO", "错" }, { "#txtQQContent", "" } };
            string warning = null;
            var user = new System.Windows.Forms.Timer { Interval = 100 };
            user.Tick += (o, e) =>
            {
                foreach (var form in System.Windows.Forms.Application.OpenForms.OfType<Controls.MessageBox>().ToList()) { warning = form.Text; form.Close(); }
            };
            user.Start();
            using (var page = new PageStandIn(js => fields.Where(f => js.Contains("$('" + f.Key + "').val()")).Select(f => f.Value).FirstOrDefault()))
            using (var qq = new frmQQSendConfig())
            {
                qq.Save();
            }
            user.Stop();
            Assert.Equal("警告", warning);
            QQConfig config = Session.UserConfig.QQConfig;
            Assert.Equal("10|100|中", config.ExceptCount + "|" + config.SendInterval + "|" + config.OK);
        }

        /// <summary>
        /// Saving reads the page's condition rows (SaveGroupPlan stops at the licence check here,
        /// so its reading is called directly), and loading gives each back to the page with its type.
        /// </summary>
        [Fact]
        public void GroupPlanKeepsThePageConditionsWithTheirTypes()
        {
            Assert.Null(SignIn("123456"));
            var row = new Dictionary<string, string> { { "key", "1DX" }, { "group", "大小系列" }, { "type", "杀码" }, { "allValues", "" }, { "values", "大" }, { "name", "前区一大小" }, { "title", "前区一大小(杀码)" } };
            using (var page = new PageStandIn(js => js.Contains(".condition').length") ? 1 : js.Contains("combobox('getText')") ? "默认" : (object)row.Where(a => js.Contains(".attr('" + a.Key + "')")).Select(a => a.Value).FirstOrDefault()))
            using (var main = new frmMain())
            {
                Session.UserConfig.GroupNumberPlan.GroupNumberPlanList["默认"] = (List<GroupCondition>)typeof(frmMain).GetMethod("ReadGroupCondition", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
                main.LoadGroupPlan();
                Assert.EndsWith("AddGroupCondition('1DX', '大小系列', '','前区一大小','前区一大小(杀码)','大','杀码');", page.Scripts.Last());
            }
        }
    }

    /// <summary>
    /// Numbers' "have" picks hit their own draw and its "not" picks miss it, by the checks
    /// frmSearchFormula scores with, on random draws of 5 sorted numbers of 01-35 and 2 of 01-12.
    /// </summary>
    public class QUANOLORNumbersTests
    {
        static readonly Random Rnd = new Random(10);

        static int[] Zone(int count, int max)
        {
            return Enumerable.Range(1, max).OrderBy(n => Rnd.Next()).Take(count).OrderBy(n => n).ToArray();
        }

        static void Hits(bool have, bool not)
        {
            Assert.True(have);
            Assert.False(not);
        }

        static void InRange(string pick, int max)
        {
            Assert.All(pick.Split(',', '-').Select(s => int.Parse(s.Trim())), n => Assert.InRange(n, 1, max));
        }

        [Fact]
        public void PicksOfAPositionOrZoneHitTheirDraw()
        {
            for (int round = 0; round < 300; round++)
            {
                int[] front = Zone(5, 35), back = Zone(2, 12), draw = front.Concat(back).ToArray();
                for (int p = 0; p < 7; p++)
                {
                    // 基础: the position's number, as two digits
                    string have = Numbers.GetHaveNumbers(p > 4 ? 5 : 10, p, draw[p]), not = Numbers.GetNotNumbers(p > 4 ? 5 : 10, p, draw[p]);
                    Hits(have.Contains(draw[p].ToString("00")), not.Contains(draw[p].ToString("00")));
                    InRange(have + "," + not, p > 4 ? 12 : 35);
                }
                foreach (var zone in new[] { new { Numbers = front, Type = -1, Max = 35, Count = 20 }, new { Numbers = back, Type = -2, Max = 12, Count = 6 } })
                {
                    // 不定位, 组选, 定位
                    Hits(Numbers.IsBDWHave(zone.Numbers, Numbers.GetHaveNumbers(5, zone.Type, zone.Numbers[Rnd.Next(zone.Numbers.Length)])), Numbers.IsBDWHave(zone.Numbers, Numbers.GetNotNumbers(5, zone.Type, zone.Numbers)));
                    Hits(Numbers.IsZXHave(zone.Numbers, Numbers.GetHaveNumbers(zone.Count, zone.Type, zone.Numbers)), Numbers.IsZXHave(zone.Numbers, Numbers.GetNotNumbers(zone.Count, zone.Type, zone.Numbers)));
                    string have = Numbers.GetHaveArrayNumbers(5, zone.Numbers), not = Numbers.GetNotArrayNumbers(5, zone.Numbers);
                    Hits(Numbers.IsDWHave(zone.Numbers, have), !Numbers.IsDWNot(zone.Numbers, not));
                    InRange(have + "-" + not + "-" + Numbers.GetArrayNumbers(5, zone.Numbers.Length), zone.Max);
                }
            }
        }

        [Fact]
        public void ClassesOfOneNumberHitTheirDraw()
        {
            for (int round = 0; round < 300; round++)
            {
                int[] draw = Zone(5, 35).Concat(Zone(2, 12)).ToArray();
                for (int p = 0; p < 7; p++)
                {
                    int n = draw[p], min = p > 4 ? 6 : 17, cs = Rnd.Next(2, 10);
                    Hits(Numbers.IsSize(n, min, Numbers.GetHaveSize(n, min)), Numbers.IsSize(n, min, Numbers.GetNotSize(n, min)));
                    Hits(Numbers.IsJO(n, Numbers.GetHaveJO(n)), Numbers.IsJO(n, Numbers.GetNotJO(n)));
                    Hits(Numbers.IsZH(n, Numbers.GetHaveZH(n)), Numbers.IsZH(n, Numbers.GetNotZH(n)));
                    Hits(Numbers.Is012(n, Numbers.GetHave012(2, n)), Numbers.Is012(n, Numbers.GetNot012(2, n)));
                    Hits(Numbers.IsWS(Numbers.GetHaveWS(5, n), n), Numbers.IsWS(Numbers.GetNotWS(5, n), n));
                    Hits(Numbers.IsYS(Numbers.GetHaveYS(cs - 1, cs, n), cs, n), Numbers.IsYS(Numbers.GetNotYS(cs - 1, cs, n), cs, n));
                }
            }
        }

        [Fact]
        public void FrontZoneStatisticsHitTheirDraw()
        {
            for (int round = 0; round < 300; round++)
            {
                int[] f = Zone(5, 35);
                int cs = Rnd.Next(2, 10);
                Hits(Numbers.IsHZ(Numbers.GetHaveHZ(30, f), f), Numbers.IsHZ(Numbers.GetNotHZ(30, f), f));
                Hits(Numbers.IsHW(Numbers.GetHaveHW(5, f), f), Numbers.IsHW(Numbers.GetNotHW(5, f), f));
                Hits(Numbers.IsBTS(Numbers.GetHaveBTS(2, f), f), Numbers.IsBTS(Numbers.GetNotBTS(2, f), f));
                Hits(Numbers.IsDSGS(Numbers.GetHaveDSGS(3, f), f), Numbers.IsDSGS(Numbers.GetNotDSGS(3, f), f));
                Hits(Numbers.IsKD(Numbers.GetHaveKD(10, f), f), Numbers.IsKD(Numbers.GetNotKD(10, f), f));
                Hits(Numbers.IsLHGS(Numbers.GetHaveLHGS(2, f), f), Numbers.IsLHGS(Numbers.GetNotLHGS(2, f), f));
                Hits(Numbers.IsJSGS(Numbers.GetHaveJSGS(3, f), f), Numbers.IsJSGS(Numbers.GetNotJSGS(3, f), f));
                Hits(Numbers.IsJiZhi(Numbers.GetHaveJiZhi(10, true, f), true, f), Numbers.IsJiZhi(Numbers.GetNotJiZhi(10, true, f), true, f));
                Hits(Numbers.IsJiZhi(Numbers.GetHaveJiZhi(10, false, f), false, f), Numbers.IsJiZhi(Numbers.GetNotJiZhi(10, false, f), false, f));
                Hits(Numbers.IsHZYS(Numbers.GetHaveHZYS(cs - 1, cs, f), cs, f), Numbers.IsHZYS(Numbers.GetNotHZYS(cs - 1, cs, f), cs, f));
            }
        }
    }
}
