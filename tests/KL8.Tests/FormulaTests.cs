/*
 * Checks frmSearchFormula's static scoring helpers and UserConfig's formula storage. The theory
 * makes random 20-number draws and reads each play's code and numbers from them with GetCodes. It
 * then builds a have pick and a not pick with GetNumbers and checks that IsHave agrees with each.
 * The facts pin what GetCodes reads for a position, a sum and a pair. A final fact saves a
 * PlayInfo and reads it back through a second UserConfig.
 */
using System;
using System.IO;
using System.Linq;
using L.BrineLor.KL8;
using L.BrineLor.KL8.Classes;
using L.BrineLor.KL8.Config;
using Xunit;

namespace L.BrineLor.Tests
{
    /// <summary>
    /// KL8's formulas: each play's have pick hits and its not pick misses its own draw, by the
    /// picks and checks frmSearchFormula and frmMain.GetInfo score with; saved formulas read back.
    /// </summary>
    public class KL8FormulaTests
    {
        /// <summary>
        /// A fixed seed makes each run produce the same sequence of draws, so a failing draw can be
        /// repeated.
        /// </summary>
        static readonly Random Rnd = new Random(8);

        [Theory]
        [InlineData("任选系列", "RX5", 10)]
        [InlineData("基础系列", "07JCDM", 10)]
        [InlineData("不定位系列", "BDWDM", 10)]
        [InlineData("组选系列", "ZX", 40)]
        [InlineData("大小系列", "20DXDM", 1)]
        [InlineData("大小系列", "HZDXDM", 1)]
        [InlineData("单双系列", "HZDSDM", 1)]
        [InlineData("012路系列", "01LLDM", 1)]
        [InlineData("质合系列", "13ZHDM", 1)]
        [InlineData("龙虎系列", "LHDM", 1)]
        [InlineData("上下盘系列", "SXPDM", 1)]
        [InlineData("奇偶盘系列", "JOPDM", 1)]
        [InlineData("和值余数系列", "HZYS5DM", 3)]
        [InlineData("跨度系列", "KDDM", 10)]
        [InlineData("极值系列", "ZDZDM", 10)]
        [InlineData("极值系列", "ZXZDM", 10)]
        [InlineData("和尾系列", "HWDM", 5)]
        [InlineData("连号个数系列", "LHGSDM", 3)]
        [InlineData("大小个数系列", "DHGSDM", 3)]
        [InlineData("大小个数系列", "XHGSDM", 3)]
        [InlineData("单双个数系列", "JSGSDM", 3)]
        [InlineData("单双个数系列", "OSGSDM", 3)]
        public void HavePickHitsAndNotPickMissesTheDraw(string group, string key, int fixedCode)
        {
            // 300 random draws for each play.
            for (int round = 0; round < 300; round++)
            {
                // 20 distinct numbers of 01-80, in drawing order
                int[] draw = Enumerable.Range(1, 80).OrderBy(n => Rnd.Next()).Take(20).ToArray();
                int code;
                // The draw goes in as comma-separated two-digit numbers; GetCodes returns the
                // numbers the play looks at and sets code.
                int[] numbers = frmSearchFormula.GetCodes(group, key, string.Join(",", draw.Select(n => n.ToString("00"))), out code);
                // 上下盘 and 奇偶盘 split 10:10 only win with 和, which no pick holds
                bool tie = (group == "上下盘系列" && draw.Count(n => n > 40) == 10) || (group == "奇偶盘系列" && draw.Count(n => n % 2 == 1) == 10);
                // The same code and numbers build both picks: true asks for the have pick, false
                // for the not pick.
                string have = frmSearchFormula.GetNumbers(group, key, true, fixedCode, code, numbers);
                string not = frmSearchFormula.GetNumbers(group, key, false, fixedCode, code, numbers);
                Assert.True(tie || frmSearchFormula.IsHave(group, key, code, numbers, have), key + " " + have);
                // The not pick must miss in every draw, ties included.
                Assert.False(frmSearchFormula.IsHave(group, key, code, numbers, not), key + " " + not);
                // GetRNumbers must give a value for each play.
                Assert.NotNull(frmSearchFormula.GetRNumbers(group, key, fixedCode));
            }
        }

        [Fact]
        public void PlaysReadTheirPositionOrSum()
        {
            // Draws 61 to 80 in order, so each result is known: the third number is 63 and the sum
            // is 1410.
            string openCode = string.Join(",", Enumerable.Range(61, 20));
            int code;
            frmSearchFormula.GetCodes("基础系列", "03JCSM", openCode, out code);
            Assert.Equal(63, code);
            frmSearchFormula.GetCodes("大小系列", "HZDXDM", openCode, out code);
            Assert.Equal(Enumerable.Range(61, 20).Sum(), code);
            // LHDM returns the first and the last number, 61 and 80.
            Assert.Equal(new[] { 61, 80 }, frmSearchFormula.GetCodes("龙虎系列", "LHDM", openCode, out code));
        }

        [Fact]
        public void FormulaSavedThroughSavePlayInfoIsReadBack()
        {
            // Its own login name gives this test its own folder, removed in finally.
            string loginName = "kl8f-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            UserConfig config = new UserConfig(SystemConfig.TicketKeys[0], loginName);
            try
            {
                // AddFormula's storage: PlayInfoList[key].FormulaList[name] = { FixedCode -> formula }
                var except = new XmlDictionary<string, string>();
                // ExceptNumbers maps a period to the numbers excluded for it.
                except.Add("20240101001", "03,15,27");
                var formula = new XmlDictionary<int, LotteryFormulaMin>();
                formula.Add(10, new LotteryFormulaMin { ExceptNumbers = except, CurNumbers = "05,06,07" });
                PlayInfo pi = new PlayInfo { FixedCode = 10, PlanCycel = 3, FormulaKey = "公式1", FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>() };
                pi.FormulaList.Add("公式1", formula);
                config.PlayInfoList = new XmlDictionary<string, PlayInfo>();
                config.PlayInfoList.Add("RX5", pi);
                config.SavePlayInfo("RX5");

                // A second UserConfig that runs only ReadPlayInfo shows the values came from disk.
                UserConfig again = new UserConfig(SystemConfig.TicketKeys[0], loginName);
                again.ReadPlayInfo();
                LotteryFormulaMin read = again.PlayInfoList["RX5"].FormulaList["公式1"][10];
                Assert.Equal("05,06,07", read.CurNumbers);
                Assert.Equal("03,15,27", read.ExceptNumbers["20240101001"]);
                Assert.Equal(3, again.PlayInfoList["RX5"].PlanCycel);
            }
            finally
            {
                // Runs even when an assertion fails, so no user folder is left behind.
                if (Directory.Exists(config.UserPath)) Directory.Delete(config.UserPath, true);
            }
        }
    }
}
