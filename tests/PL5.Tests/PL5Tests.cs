using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using L.BrineLor.PL5;
using L.BrineLor.PL5.Classes;
using L.BrineLor.PL5.Config;
using L.BrineLor.XML;
using Xunit;

namespace L.BrineLor.Tests
{
    /// <summary>
    /// PL5's sign-in against a stand-in server on a free port, the number rules its formula search
    /// uses, a formula saved as AddFormula saves it, and the pages its forms load served from its package.
    /// </summary>
    public class PL5Tests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "pl5-" + Guid.NewGuid().ToString("N"));
        readonly string loginName = "pl5-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Process server;

        public PL5Tests()
        {
            // The package is looked for beside the entry exe, which here is the SDK's test host
            typeof(SystemConfig).GetField("ResourcesPath").SetValue(null, Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "L.BrineLor.Resources.dll"));
        }

        public void Dispose()
        {
            if (server != null)
            {
                Session.MessageProcess.Client.Disconnect();
                if (!server.HasExited) server.Kill();
            }
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            if (Session.UserConfig != null && Directory.Exists(Session.UserConfig.UserPath)) Directory.Delete(Session.UserConfig.UserPath, true);
        }

        [Fact]
        public void LoginAcceptedAndWrongPasswordRefused()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "users.txt"), loginName + " 123456 演示用户\n");
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = Process.Start(new ProcessStartInfo("mono", string.Format("VendorServer.exe --port {0} --users \"{1}/users.txt\"", port, dir))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(GetType().Assembly.Location)
            });
            server.StandardOutput.ReadLine(); // printed once it listens
            Assert.True(Session.MessageProcess.Client.Connect("127.0.0.1", port));

            Assert.Equal("用户名或密码错误", frmLogin.SignIn(loginName, "wrong", SystemConfig.TicketKeys[0]));
            Assert.Null(frmLogin.SignIn(loginName, "123456", SystemConfig.TicketKeys[0]));
            Assert.Equal("演示用户", Session.User.NickName);
            Assert.Equal("PL5", SystemConfig.Product.ProductKey);
            Assert.False(Session.IsAuthorize);
        }

        /// <summary>
        /// Each family of frmSearchFormula: its have pick, its not pick and its check, called as the
        /// search calls them on the positions its key reads (G: the last digit, H3: the last three,
        /// WX: all five, LONG: the first and the last).
        /// </summary>
        static readonly Dictionary<string, Tuple<Func<int[], string>, Func<int[], string>, Func<int[], string, bool>>> Families =
            new Dictionary<string, Tuple<Func<int[], string>, Func<int[], string>, Func<int[], string, bool>>>
        {
            { "基础", F(d => Numbers.GetHaveNumbers(5, d[4]), d => Numbers.GetNotNumbers(5, d[4]), (d, r) => Numbers.IsBDWHave(new[] { d[4] }, r)) },
            { "不定位", F(d => Numbers.GetHaveNumbers(5, H3(d)[1]), d => Numbers.GetNotNumbers(5, H3(d)), (d, r) => Numbers.IsBDWHave(H3(d), r)) },
            { "定位", F(d => Numbers.GetHaveArrayNumbers(5, d), d => Numbers.GetNotArrayNumbers(5, d), (d, r) => Numbers.IsDWHave(d, r)) },
            { "定位一码", F(d => Numbers.GetHaveArrayNumbers(1, d), d => Numbers.GetNotArrayNumbers(1, d), (d, r) => Numbers.IsDWHave(d, r)) },
            { "组选", F(d => Numbers.GetHaveNumbers(6, H3(d)), d => Numbers.GetNotNumbers(6, H3(d)), (d, r) => Numbers.IsZXHave(H3(d), r)) },
            { "大小", F(d => Numbers.GetHaveSize(d[4], 4), d => Numbers.GetNotSize(d[4], 4), (d, r) => Numbers.IsSize(d[4], 4, r)) },
            { "单双", F(d => Numbers.GetHaveDS(d[4]), d => Numbers.GetNotDS(d[4]), (d, r) => Numbers.IsDS(d[4], r)) },
            { "012路", F(d => Numbers.GetHave012(1, d[4]), d => Numbers.GetNot012(1, d[4]), (d, r) => Numbers.Is012(d[4], r)) },
            { "质合", F(d => Numbers.GetHaveZH(d[4]), d => Numbers.GetNotZH(d[4]), (d, r) => Numbers.IsZH(d[4], r)) },
            { "龙虎", F(d => Numbers.GetHaveLong(d[0], d[4]), d => Numbers.GetNotLong(d[0], d[4]), (d, r) => Numbers.IsLong(r, d[0], d[4])) },
            { "庄闲", F(d => Numbers.GetHaveZhuangXian(d[0], d[4]), d => Numbers.GetNotZhuangXian(d[0], d[4]), (d, r) => Numbers.IsZhuangXian(r, d[0], d[4])) },
            { "极值", F(d => Numbers.GetHaveJiZhi(5, true, H3(d)), d => Numbers.GetNotJiZhi(5, true, H3(d)), (d, r) => Numbers.IsJiZhi(r, true, H3(d))) },
            { "和值", F(d => Numbers.GetHaveHZ(10, H3(d)), d => Numbers.GetNotHZ(10, H3(d)), (d, r) => Numbers.IsHZ(r, H3(d))) },
            { "跨度", F(d => Numbers.GetHaveKD(5, H3(d)), d => Numbers.GetNotKD(5, H3(d)), (d, r) => Numbers.IsKD(r, H3(d))) },
            { "形态", F(d => Numbers.GetHaveXT(H3(d)), d => Numbers.GetNotXT(H3(d)), (d, r) => Numbers.IsXT(r, H3(d))) },
        };

        static Tuple<Func<int[], string>, Func<int[], string>, Func<int[], string, bool>> F(Func<int[], string> have, Func<int[], string> not, Func<int[], string, bool> check)
        {
            return Tuple.Create(have, not, check);
        }

        static int[] H3(int[] d)
        {
            return d.Skip(2).ToArray();
        }

        [Theory]
        [InlineData("3,8,1,6,9")] // tiger, big, odd, group-six in the last three
        [InlineData("9,2,4,4,0")] // dragon, small, even, group-three in the last three
        public void HavePickPassesAndNotPickFailsItsCheck(string openCode)
        {
            int[] d = openCode.Split(',').Select(int.Parse).ToArray();
            foreach (var family in Families)
            {
                for (int i = 0; i < 20; i++)
                {
                    string have = family.Value.Item1(d), not = family.Value.Item2(d);
                    Assert.True(family.Value.Item3(d, have), family.Key + " have " + have);
                    Assert.False(family.Value.Item3(d, not), family.Key + " not " + not);
                }
            }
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
            Directory.CreateDirectory(dir);
            string sound = Path.Combine(dir, "sound.raw");
            File.WriteAllText(Path.Combine(dir, "asound.conf"), "pcm.!default { type file slave.pcm { type null } file \"" + sound + "\" format raw }");
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", Path.Combine(dir, "asound.conf"));
            Func<int, bool> played = ms => { for (; ms > 0 && !File.Exists(sound); ms -= 100) Thread.Sleep(100); bool was = File.Exists(sound); File.Delete(sound); return was; };
            Func<string> saved = () => XMLHelper.Deserialize<PL5.Classes.Config>(Session.UserConfig.ConfigPath).LastExcept;
            Session.UserConfig = new UserConfig(SystemConfig.TicketKeys[0], loginName);
            Session.UserConfig.ReadAll();
            Session.UserConfig.LotteryDataList = new List<LotteryData> { new LotteryData { Expect = "2024001", OpenCode = "3,8,1,6,9" } };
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
            Session.UserConfig.LotteryDataList.Add(new LotteryData { Expect = "2024002", OpenCode = "9,2,4,4,0" });
            main.RefreshLotteryData();
            Assert.False(played(2000));
            Assert.Equal("2024002", saved());
        }

        [Fact]
        public void FormulaSavedAndReadBack()
        {
            Session.UserConfig = new UserConfig(SystemConfig.TicketKeys[0], loginName);
            Session.UserConfig.ReadAll();
            var except = new XmlDictionary<string, string> { { "2024001", "1,3,5" } };
            var formulas = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>
            {
                { "公式1", new XmlDictionary<int, LotteryFormulaMin> { { 5, new LotteryFormulaMin { ExceptNumbers = except, CurNumbers = "0,2,4,6,8" } } } }
            };
            Session.UserConfig.PlayInfoList["GWDM"] = new PlayInfo { FormulaKey = "公式1", FixedCode = 5, PlanCycel = 3, FormulaList = formulas };
            Session.UserConfig.SavePlayInfo("GWDM");

            PlayInfo read = new UserConfig(SystemConfig.TicketKeys[0], loginName).ReadPlayInfo()["GWDM"];
            LotteryFormulaMin m = read.FormulaList["公式1"][5];
            Assert.Equal("0,2,4,6,8", m.CurNumbers);
            Assert.Equal("1,3,5", m.ExceptNumbers["2024001"]);
            Assert.Equal(3, read.PlanCycel);
        }

        [Fact]
        public void PagesServedFromBuiltPackage()
        {
            Session.WebServer.Start();
            using (WebClient web = new WebClient() { Encoding = System.Text.Encoding.UTF8 })
            {
                foreach (string page in new[] { "frmLogin", "frmMain", "frmMessageBox", "frmSearchFormula", "frmFormulaName", "frmSystemSettings", "frmRefresh", "frmAbout" })
                {
                    Assert.Contains("HTMLInitCompleted()", web.DownloadString("http://127.0.0.1:" + Session.WebServer.Port + "/Html/" + page + ".html"));
                }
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
            Session.UserConfig.PlayInfoList["GWDM"] = play;
            Session.UserConfig.SavePlayInfo("GWDM");
            frmMain main = new frmMain();
            main.Dispose(); // Mono has no page engine: a disposed window's ExJs does nothing, the rest runs as under the page
            Assert.Equal("公式1", main.LoadFormula("GWDM", ""));
            main.LoadFormula("GWDM", "公式2");
            Session.UserConfig = new UserConfig(SystemConfig.TicketKeys[0], loginName);
            Session.UserConfig.ReadAll();
            Assert.Equal("公式2", main.LoadFormula("GWDM", ""));
        }
    }
}
