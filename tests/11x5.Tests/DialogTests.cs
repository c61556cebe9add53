using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using L.BrineLor._11x5.Classes;
using L.BrineLor._11x5.Config;
using L.BrineLor._11x5.Utility;
using L.BrineLor.Tests;
using Xunit;

namespace L.BrineLor._11x5.Tests
{
    /// <summary>
    /// The rules under 11x5's dialogs and QQ send that run without a page: frmLotteryData's draw
    /// file import and export and its refused edit, QQSend's message, the dialogs and their packed
    /// pages, what frmMain sends its page when it loads a group plan. Session is touched only in
    /// this class.
    /// </summary>
    public class DialogTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "11x5d-" + Guid.NewGuid().ToString("N"));
        const string Code = "03,10,02,05,01";

        public DialogTests()
        {
            typeof(SystemConfig).GetField("ResourcesPath").SetValue(null, Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "L.BrineLor.Resources.dll"));
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ImportReadsFiveNumbersWithEitherSeparatorsAndSkipsMalformedLines()
        {
            foreach (var split in new[] { new[] { "|", " " }, new[] { " ", "-" } })
            {
                string file = Path.Combine(dir, "import.txt");
                File.WriteAllLines(file, new[] {
                    "2024010101" + split[0] + Code.Replace(",", split[1]) + split[0] + "2024-01-01 09:10:00",
                    "malformed",
                    "2024010102" + split[0],
                    "2024010103" + split[0] + Code.Replace(",", split[1]) });
                var list = frmLotteryData.ReadFile(file, split[0], split[1]);
                Assert.Equal(new[] { "2024010101", "2024010103" }, list.Select(d => d.Expect));
                Assert.All(list, d => Assert.Equal(Code, d.OpenCode));
                Assert.Equal("2024-01-01 09:10:00", list[0].OpenTime);
                Assert.Null(list[1].OpenTime);
            }
        }

        [Fact]
        public void ExportWritesLinesThatImportReadsBack()
        {
            Session.UserConfig = new UserConfig(SystemConfig.TicketKeys[0], "11x5d");
            Session.UserConfig.LotteryDataList = new[] { "2024010101", "2024010102" }.Select(e => new LotteryData { Expect = e, OpenCode = Code, OpenTime = "2024-01-01 09:10:00" }).ToList();
            string file = Path.Combine(dir, "export.txt");
            frmLotteryData.WriteFile(file, "\t", " ");
            Assert.Equal("2024010101\t03 10 02 05 01\t2024-01-01 09:10:00", File.ReadAllLines(file)[0]);
            var list = frmLotteryData.ReadFile(file, "\t", " ");
            Assert.Equal(new[] { "2024010101", "2024010102" }, list.Select(d => d.Expect));
            Assert.All(list, d => Assert.Equal(Code + "|2024-01-01 09:10:00", d.OpenCode + "|" + d.OpenTime));
        }

        /// <summary>
        /// The default template with the newest draw, and its plan part once per checked plan, in
        /// order, as GetInfo's QQ mode fills it; with no checked plan nothing is sent.
        /// </summary>
        [Fact]
        public void QQSendMessageHasTheNewestDrawAndThePlanPartForEachCheckedPlan()
        {
            var draw = new LotteryData { Expect = "2024010142", OpenCode = Code, OpenTime = "2024-01-01 15:50:00" };
            string message = QQSend.GetContent(SystemConfig.DefaultQQContent, draw, new[] { "基础系列|GWDM|个位定码", "龙虎系列|LONGDM|龙虎定码" },
                (plan, part) => part.Substring(0, part.IndexOf("[LOTTERY:FOR]")).Replace("[PLAN:NAME]", plan.Split('|')[2]));
            string[] lines = message.Split(new[] { "\r\n" }, StringSplitOptions.None);
            Assert.Equal(2, lines.Count(l => l == "最新 2024010142 期，号码：03,10,02,05,01 时间：2024-01-01 15:50:00"));
            Assert.Equal(new[] { "[PLAN:GROUP] - 个位定码", "[PLAN:GROUP] - 龙虎定码", "=======================================" }, lines.Skip(5).Take(3));
            Assert.DoesNotContain("[", message.Replace("[PLAN:GROUP]", ""));
            Assert.Null(QQSend.GetContent(SystemConfig.DefaultQQContent, draw, new string[0], (plan, part) => part));
        }

        /// <summary>
        /// An edit that the licence check refuses (an expired licence, as the stand-in server gives)
        /// leaves the list's draw as it was: the edit dialog and the warning are answered as a user
        /// would.
        /// </summary>
        [Fact]
        public void EditRefusedByTheLicenceCheckLeavesTheDrawAsItWas()
        {
            Session.UserConfig = new UserConfig(SystemConfig.TicketKeys[0], "11x5d");
            Session.UserConfig.LotteryDataList = new List<LotteryData> { new LotteryData { Expect = "2024010101", OpenCode = Code, OpenTime = "2024-01-01 09:10:00" } };
            Session.ServerTime = DateTime.Now;
            Session.User = new User { ETime = DateTime.Now.AddDays(-1) };
            string warning = null;
            var user = new Timer { Interval = 100 };
            user.Tick += (o, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is frmAddDataPort) ((frmAddDataPort)form).Sure("2024010101", "11,09,08,07,06", "2024-01-02 09:10:00");
                    else if (form is Controls.MessageBox) { warning = form.Text; form.Close(); }
                }
            };
            user.Start();
            using (var data = new frmLotteryData()) data.Edit("2024010101");
            user.Stop();
            Assert.Equal("警告", warning);
            Assert.Equal(Code + "|2024-01-01 09:10:00", Session.UserConfig.LotteryDataList[0].OpenCode + "|" + Session.UserConfig.LotteryDataList[0].OpenTime);
        }

        /// <summary>
        /// Each condition goes to the page's AddGroupCondition with its type, which the group
        /// filter and saving read back from the row.
        /// </summary>
        [Fact]
        public void GroupPlanLoadsEachConditionWithItsType()
        {
            Session.UserConfig = new UserConfig(SystemConfig.TicketKeys[0], "11x5d");
            var condition = new GroupCondition { Key = "WWDX", Group = "万位", Type = "杀码", AllValues = "大,小,和", Name = "万位大小", Title = "万位大小(杀码)", Values = "大" };
            Session.UserConfig.GroupNumberPlan = new GroupNumberPlan { SelectKey = "默认", GroupNumberPlanList = new XmlDictionary<string, List<GroupCondition>> { { "默认", new List<GroupCondition> { condition } } } };
            using (var page = new PageStandIn(js => js.Contains("combobox('getText')") ? "默认" : null))
            using (var main = new frmMain())
            {
                main.LoadGroupPlan();
                Assert.EndsWith("AddGroupCondition('WWDX', '万位', '大,小,和','万位大小','万位大小(杀码)','大','杀码');", page.Scripts.Last());
            }
        }

        /// <summary>
        /// A typed plan name that no plan has is refused with a warning (answered as a user would),
        /// and the chosen plan stays.
        /// </summary>
        [Fact]
        public void GroupPlanOfAnUnknownNameIsRefusedAndTheChosenPlanStays()
        {
            Session.UserConfig = new UserConfig(SystemConfig.TicketKeys[0], "11x5d");
            Session.UserConfig.GroupNumberPlan = new GroupNumberPlan { SelectKey = "默认", GroupNumberPlanList = new XmlDictionary<string, List<GroupCondition>> { { "默认", new List<GroupCondition>() } } };
            string warning = null;
            var user = new Timer { Interval = 100 };
            user.Tick += (o, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is Controls.MessageBox) { warning = form.Text; form.Close(); }
                }
            };
            using (var page = new PageStandIn(js => js.Contains("combobox('getText')") ? "无此方案" : null))
            using (var main = new frmMain())
            {
                user.Start();
                main.LoadGroupPlan();
                user.Stop();
                Assert.Equal("警告", warning);
                Assert.Equal("默认", Session.UserConfig.GroupNumberPlan.SelectKey);
                Assert.DoesNotContain(page.Scripts, js => js.Contains("divGroupCondition"));
            }
        }

        /// <summary>
        /// Each dialog frmMain opens constructs, and its page is in the package.
        /// </summary>
        [Fact]
        public void DialogsConstructAndTheirPagesArePacked()
        {
            Session.UserConfig = new UserConfig(SystemConfig.TicketKeys[0], "11x5d");
            foreach (Func<Form> open in new Func<Form>[] { () => new frmSystemSettings(), () => new frmRefresh(), () => new frmAbout(), () => new frmLotteryData(),
                () => new frmAddDataPort(null), () => new frmSettingDataPort(), () => new frmComplexAnalysis(), () => new frmAnalysisPlan(), () => new frmGroupNumberName(), () => new frmQQSendConfig() })
            {
                open().Dispose();
            }
            Session.WebServer.Start();
            using (WebClient web = new WebClient() { Encoding = System.Text.Encoding.UTF8 })
            {
                foreach (string page in new[] { "frmSystemSettings", "frmRefresh", "frmAbout", "frmLotteryData", "frmAddDataPort", "frmSettingDataPort", "frmComplexAnalysis", "frmAnalysisPlan", "frmGroupNumberName", "frmQQSendConfig" })
                {
                    Assert.Contains("HTMLInitCompleted()", web.DownloadString("http://127.0.0.1:" + Session.WebServer.Port + "/Html/" + page + ".html"));
                }
            }
        }
    }
}
