/*
 * Exercises KL8's dialog and config logic without a rendered page. Each test builds a signed-in
 * Session.UserConfig through SignedIn and calls frmLotteryData, frmSettingDataPort,
 * frmFormulaManager, frmMain or UserConfig members directly. It then checks the returned data, the
 * files read back from a per-instance temp directory, or the scripts PageStandIn recorded. The
 * constructor sets SystemConfig.ResourcesPath by reflection before any test runs. Dispose deletes
 * both the temp directory and the login's user folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using L.BrineLor.KL8;
using L.BrineLor.KL8.Classes;
using L.BrineLor.KL8.Config;
using L.BrineLor.XML;
using Xunit;

// Session is static: its tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace L.BrineLor.Tests
{
    /// <summary>
    /// The rules under KL8's dialogs that run without a page: the draw file import and export of
    /// frmLotteryData, UserConfig's files and its draw list upkeep; and what frmMain sends its page
    /// when it loads a group plan.
    /// </summary>
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// Unique temp folder per test instance, so files written by one test never meet another's;
        /// Dispose deletes it recursively.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "kl8d-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// An eight-character random suffix gives each test its own login name, and so its own
        /// UserConfig folder on disk.
        /// </summary>
        readonly string loginName = "kl8d-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Twenty ascending two-digit numbers joined by commas, the form every OpenCode is compared
        /// against; tests swap the commas for whichever number separator they exercise.
        /// </summary>
        const string Code = "01,05,09,13,17,21,25,29,33,37,41,45,49,53,57,61,65,69,73,80";

        public DialogTests()
        {
            // ResourcesPath is a public static field set by reflection to the resources DLL beside
            // the test assembly, so it holds before Session or UserConfig are first used.
            typeof(SystemConfig).GetField("ResourcesPath").SetValue(null, Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "L.BrineLor.Resources.dll"));
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
            // A UserConfig is built here only to learn this login's folder, which exists only if a
            // test saved something, hence the check.
            string user = new UserConfig(SystemConfig.TicketKeys[0], loginName).UserPath;
            if (Directory.Exists(user)) Directory.Delete(user, true);
        }

        /// <summary>
        /// Session is touched only here, after ResourcesPath is set
        /// </summary>
        UserConfig SignedIn(params string[] expects)
        {
            // A fresh UserConfig on every call, so each test starts from what ReadAll finds on
            // disk for its own login name.
            Session.UserConfig = new UserConfig(SystemConfig.TicketKeys[0], loginName);
            Session.UserConfig.ReadAll();
            // Replaces whatever ReadAll loaded with one draw per given period, all sharing Code
            // and one open time; with no arguments the list is empty.
            Session.UserConfig.LotteryDataList = expects.Select(e => new LotteryData { Expect = e, OpenCode = Code, OpenTime = "2024-01-01 09:05:00" }).ToList();
            return Session.UserConfig;
        }

        [Fact]
        public void ImportReadsTwentyNumbersWithEitherSeparatorsAndSkipsMalformedLines()
        {
            // Two passes: a pipe between fields with spaces between numbers, then a space between
            // fields with dashes between numbers, so the space is tried in both roles.
            foreach (var split in new[] { new[] { "|", " " }, new[] { " ", "-" } })
            {
                string file = Path.Combine(dir, "import.txt");
                // A full line, a line with no separator, a period followed by nothing, and a
                // period with numbers but no time.
                File.WriteAllLines(file, new[] {
                    "2024001" + split[0] + Code.Replace(",", split[1]) + split[0] + "2024-01-01 09:05:00",
                    "malformed",
                    "2024002" + split[0],
                    "2024003" + split[0] + Code.Replace(",", split[1]) });
                // ReadFile takes the field separator first, then the number separator.
                var list = frmLotteryData.ReadFile(file, split[0], split[1]);
                // Only lines carrying all twenty numbers survive; the line without a time is kept,
                // the other two dropped.
                Assert.Equal(new[] { "2024001", "2024003" }, list.Select(d => d.Expect));
                Assert.All(list, d => Assert.Equal(Code, d.OpenCode));
                Assert.Equal("2024-01-01 09:05:00", list[0].OpenTime);
                // A missing time field gives a null OpenTime, not an empty string.
                Assert.Null(list[1].OpenTime);
            }
        }

        /// <summary>
        /// With a space between the numbers, and with none (the two-digit numbers written side by side).
        /// </summary>
        [Fact]
        public void ExportWritesLinesThatImportReadsBack()
        {
            // WriteFile is given no list, so it exports the two draws SignedIn put in
            // Session.UserConfig.
            SignedIn("2024001", "2024002");
            string file = Path.Combine(dir, "export.txt");
            foreach (string numberSplit in new[] { " ", "" })
            {
                // The same file is rewritten on each pass; with an empty number separator the
                // numbers run together, as 0105091317 and so on.
                frmLotteryData.WriteFile(file, "\t", numberSplit);
                Assert.Equal("2024001\t" + Code.Replace(",", numberSplit) + "\t2024-01-01 09:05:00", File.ReadAllLines(file)[0]);
                // With no number separator, ReadFile has to cut the digit run into two-character
                // numbers to give back Code.
                var list = frmLotteryData.ReadFile(file, "\t", numberSplit);
                Assert.Equal(new[] { "2024001", "2024002" }, list.Select(d => d.Expect));
                Assert.All(list, d => Assert.Equal(Code + "|2024-01-01 09:05:00", d.OpenCode + "|" + d.OpenTime));
            }
        }

        /// <summary>
        /// A saved format without a number separator opens with the "none" option (the first
        /// rdo_kk) chosen and previewed, and the format given to the dialog is left as it was.
        /// </summary>
        [Fact]
        public void FormatWithoutNumberSeparatorOpensWithTheNoneOption()
        {
            // A space between fields and an empty number separator, the case that should pick the
            // first rdo_kk option.
            var saved = new DataPort { DataSplit = " ", NumberSplit = "" };
            // PageStandIn records in Scripts every script the form sends; the lambda is given each
            // script and here answers null to all.
            using (var page = new PageStandIn(js => null))
            using (var frm = new frmSettingDataPort(saved))
            {
                // The built pages call HTMLInitCompleted once loaded; calling it directly runs the
                // form's setup scripts.
                frm.HTMLInitCompleted();
                Assert.Contains("$('[name=rdo_kk]:eq(0)').trigger('sClick');", page.Scripts);
                // The preview, the last script sent, must contain 12345 with a space on each side.
                Assert.Contains(" 12345 ", page.Scripts.Last());
            }
            // The DataPort passed in keeps its empty NumberSplit after the dialog has set up its
            // options.
            Assert.Equal("", saved.NumberSplit);
        }

        /// <summary>
        /// The formula manager lists a formula whose name holds an apostrophe in a script string
        /// that stays whole, and the name reads back as it is.
        /// </summary>
        [Fact]
        public void FormulaManagerListsANameWithAnApostrophe()
        {
            // One formula whose name holds an apostrophe, with no fixed-code entries.
            var play = new PlayInfo { FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>() };
            play.FormulaList.Add("公式'1", new XmlDictionary<int, LotteryFormulaMin>());
            // Stored under RX5, the key the manager is opened with below.
            SignedIn().PlayInfoList["RX5"] = play;
            Session.User = new User { ETime = DateTime.Now.AddDays(-1) }; // an expired licence, as the stand-in server gives
            // ServerTime is set to now, a day after the ETime just given.
            Session.ServerTime = DateTime.Now;
            const string fill = "$('#tableFormula').html('";
            // Scripts that ask for a length get "0"; every other script gets null.
            using (var page = new PageStandIn(js => js.Contains(".length") ? "0" : null))
            using (var main = new frmMain())
            using (var manager = new frmFormulaManager("任选系列", "RX5", "任选五") { Owner = main })
            {
                manager.LoadFormula(null);
                string script = null;
                // The table script is polled for up to ten seconds; ToArray takes a snapshot of
                // Scripts on each check.
                Assert.True(SpinWait.SpinUntil(() => (script = page.Scripts.ToArray().FirstOrDefault(s => s != null && s.StartsWith(fill))) != null, 10000));
                // Strips the html(' prefix and the closing '); to leave just the row markup, so
                // fill + X + "');" yields X.
                string rows = script.Substring(fill.Length, script.Length - fill.Length - "');".Length);
                // An apostrophe without a backslash before it would end the JavaScript string
                // early; the lookbehind finds none.
                Assert.DoesNotMatch(@"(?<!\\)'", rows);
                // Undoing the backslash escapes and then the HTML encoding must give back the
                // exact name inside its cell.
                Assert.Contains(">公式'1</td>", System.Net.WebUtility.HtmlDecode(rows.Replace("\\'", "'")));
            }
        }

        [Fact]
        public void RefreshLotteryDataSortsDropsDuplicatesAndKeepsNewest1000()
        {
            // Periods 2024000001 to 2024001002, 1002 of them, listed newest first.
            var expects = Enumerable.Range(1, 1002).Select(i => (2024000000 + i).ToString()).Reverse().ToList();
            // Repeats the newest period partway through, giving 1003 entries with one duplicate.
            expects.Insert(500, "2024001002");
            SignedIn(expects.ToArray()).RefreshLotteryData();
            // After sorting ascending, dropping the duplicate and keeping the newest 1000 of the
            // 1002 distinct periods, the first two go and 2024000003 to 2024001002 remain.
            var kept = Enumerable.Range(3, 1000).Select(i => (2024000000 + i).ToString()).ToList();
            Assert.Equal(kept, Session.UserConfig.LotteryDataList.Select(d => d.Expect));
            // The pruned list is also what RefreshLotteryData saved to LotteryDataPath.
            Assert.Equal(kept, XMLHelper.Deserialize<List<LotteryData>>(Session.UserConfig.LotteryDataPath).Select(d => d.Expect));
        }

        [Fact]
        public void UserConfigSavesAndReadsGroupPlansDataPortsConfigAndQQSettings()
        {
            var saved = SignedIn();
            // A fresh user has only the plan named 默认, and its import format is a space between
            // fields and a comma between numbers.
            Assert.Equal(new[] { "默认" }, saved.GroupNumberPlan.GroupNumberPlanList.Keys);
            Assert.Equal(" ,", saved.Import.DataSplit + saved.Import.NumberSplit);
            saved.GroupNumberPlan.GroupNumberPlanList.Add("方案1", new List<GroupCondition> { new GroupCondition { Key = "DANMA", Group = "", Name = "胆码", Title = "胆码", AllValues = "01,02", Values = "01" } });
            saved.GroupNumberPlan.SelectKey = "方案1";
            saved.Import = new DataPort { DataSplit = "|", NumberSplit = " " };
            saved.Export = new DataPort { DataSplit = "\t", NumberSplit = "" };
            saved.Config.IsSound = false;
            saved.Config.IsAutoLotteryData = false;
            saved.QQConfig.ExceptCount = 5;
            // Backslashes, apostrophes and a line break are saved to check they come back exactly
            // as written.
            saved.QQConfig.OK = "对\\'";
            saved.QQContent = "第一行 \\ '\r\n第二行";
            // SaveGroupNumberPlan and SaveQQConfig report success as a bool; the other three saves
            // return nothing.
            Assert.True(saved.SaveGroupNumberPlan());
            saved.SaveImport();
            saved.SaveExport();
            saved.SaveConfig();
            Assert.True(saved.SaveQQConfig());

            // A second UserConfig for the same login sees only what the saves put on disk.
            var read = new UserConfig(SystemConfig.TicketKeys[0], loginName);
            read.ReadAll();
            Assert.Equal("方案1", read.GroupNumberPlan.SelectKey);
            Assert.Equal("DANMA|01", string.Join("", read.GroupNumberPlan.GroupNumberPlanList["方案1"].Select(c => c.Key + "|" + c.Values)));
            // All four separators concatenated: pipe and space for import, then tab and empty for
            // export.
            Assert.Equal("| \t", read.Import.DataSplit + read.Import.NumberSplit + read.Export.DataSplit + read.Export.NumberSplit);
            Assert.False(read.Config.IsSound || read.Config.IsAutoLotteryData);
            Assert.Equal(5, read.QQConfig.ExceptCount);
            Assert.Equal("对\\'", read.QQConfig.OK);
            Assert.Equal(saved.QQContent, read.QQContent);
        }

        /// <summary>
        /// Each condition goes to the page's AddGroupCondition with its type, which saving reads
        /// back from the row.
        /// </summary>
        [Fact]
        public void GroupPlanLoadsEachConditionWithItsType()
        {
            // Adds a condition with a Type to the plan named 默认, the one the page below reports as
            // chosen.
            SignedIn().GroupNumberPlan.GroupNumberPlanList["默认"].Add(new GroupCondition { Key = "ZHDX", Group = "总和", Type = "杀码", AllValues = "大,小", Name = "总和大小", Title = "总和大小(杀码)", Values = "大" });
            using (var page = new PageStandIn(js => js.Contains("combobox('getText')") ? "默认" : null))
            using (var main = new frmMain())
            {
                main.LoadGroupPlan();
                // The condition's Type is passed as the last argument of AddGroupCondition.
                Assert.EndsWith("AddGroupCondition('ZHDX', '总和', '大,小','总和大小','总和大小(杀码)','大','杀码');", page.Scripts.Last());
            }
        }

        /// <summary>
        /// A typed plan name that no plan has is refused with a warning (answered as a user would),
        /// and the chosen plan stays.
        /// </summary>
        [Fact]
        public void GroupPlanOfAnUnknownNameIsRefusedAndTheChosenPlanStays()
        {
            var config = SignedIn();
            string warning = null;
            // A WinForms timer ticking every 100 ms acts as the user: it records the title of any
            // open MessageBox and closes it.
            var user = new System.Windows.Forms.Timer { Interval = 100 };
            user.Tick += (o, e) =>
            {
                // OpenForms is copied with ToList before any form is closed, because closing one
                // changes the collection.
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                {
                    if (form is Controls.MessageBox) { warning = form.Text; form.Close(); }
                }
            };
            // The typed name matches no saved plan.
            using (var page = new PageStandIn(js => js.Contains("combobox('getText')") ? "无此方案" : null))
            using (var main = new frmMain())
            {
                // The timer starts before LoadGroupPlan so the warning shown during that call gets
                // closed.
                user.Start();
                main.LoadGroupPlan();
                user.Stop();
                Assert.Equal("警告", warning);
                Assert.Equal("默认", config.GroupNumberPlan.SelectKey);
                // No script touching divGroupCondition was sent, so the conditions on the page are
                // left as they were.
                Assert.DoesNotContain(page.Scripts, js => js.Contains("divGroupCondition"));
            }
        }
    }
}
