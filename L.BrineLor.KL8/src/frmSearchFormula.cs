/*
 * 公式搜索：对一个玩法在后台线程中按最近的开奖逐个生成候选公式，每个周期用本期开奖做"有"(GetHave*)或"无"(GetNot*)
 * 的预测(由0/1串随机决定)，统计准确率和连对连错，符合页面条件的保留，最后按准确率排序显示。选中的公式经
 * frmFormulaName命名后存入PlayInfoList[key].FormulaList并保存。玩法的取号、预测和判断(快乐8的Numbers)也供
 * frmMain.GetInfo使用。
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using L.BrineLor.KL8.Classes;
using L.BrineLor.KL8.Config;

namespace L.BrineLor.KL8
{
    /// <summary>
    /// 搜索新公式
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class frmSearchFormula : ProjectWebForm
    {
        /// <summary>
        /// How many of the most recent draws each candidate is scored over. For example, 300 with
        /// 1000 stored draws scores draws 700 to 999; a value larger than the store scores every
        /// draw.
        /// </summary>
        private int LotteryDataCount;
        /// <summary>
        /// Passed unchanged to the Numbers generators and checks. It is also stored on every kept
        /// formula and used as the key of the saved formula entry.
        /// </summary>
        private int FixedCode;
        /// <summary>
        /// The most draws one prediction period may last. A period that reaches this many draws
        /// without a hit is counted as a miss.
        /// </summary>
        private int PlanCycel;
        /// <summary>
        /// The running search thread, or null when idle. Stop and OnClosed abort it through this
        /// field.
        /// </summary>
        private Thread SearchThread;
        /// <summary>
        /// 本窗口添加的第一个公式名称
        /// </summary>
        public string AddFirst;

        public frmSearchFormula(string group, string key, string name, int lotteryDataCount, int fixedCode, int planCycel)
        {
            // The list must exist before the page can call Search or AddFormula. Both read and
            // replace it.
            this.FormulaList = new List<LotteryFormula>();
            this.Group = group;
            this.Key = key;
            this.LotteryDataCount = lotteryDataCount;
            this.FixedCode = fixedCode;
            this.PlanCycel = planCycel;

            this.Text = "搜索新公式 - " + name;
            this.Size = new Size(1000, 570);
            // Using the starting size as the minimum means the window can be enlarged but never
            // made smaller than it opens.
            this.MinimumSize = this.Size;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.LoadUrl = "Html\\frmSearchFormula.html";
            // 页面载入(HTMLInitCompleted)后才显示
            this.Opacity = 0;
        }

        #region 变量

        /// <summary>
        /// Group picks the branch in GetCodes, GetNumbers, IsHave and GetRNumbers. Key supplies the
        /// digits and prefixes those branches read, and names the PlayInfo entry that AddFormula
        /// saves into.
        /// </summary>
        private string Group;
        private string Key;

        /// <summary>
        /// Holds the candidates kept by the current search. When the search finishes it is replaced
        /// with a copy sorted by accuracy. The row Index values the page sends to AddFormula are
        /// positions in that sorted list.
        /// </summary>
        private List<LotteryFormula> FormulaList;

        #endregion

        #region HTML事件

        public void HTMLInitCompleted()
        {
            this.Opacity = 1;
            this.Activate();
        }
        #endregion

        #region 玩法
        /// <summary>
        /// 定码(DM)与不带DM/SM的玩法预测开奖值出现，杀码(SM)预测它不出现
        /// </summary>
        public static bool IsDM(string key)
        {
            return !key.EndsWith("SM");
        }

        /// <summary>
        /// 一期开奖中玩法要用的号码：基础、大小、单双、012路、质合取KEY前两位(01-20)所指的第几个号码，KEY以HZ开头时取
        /// 全部号码之和(code)；龙虎取第一与最后一个号码；其余玩法取全部号码
        /// </summary>
        public static int[] GetCodes(string group, string key, string openCode, out int code)
        {
            // The open code is a comma-separated list of integers, for example "3,17,40".
            // Convert.ToInt32 throws on any part that is not a number.
            int[] numbers = openCode.Split(',').Select(n => Convert.ToInt32(n)).ToArray();
            // -1 is left for every group outside the five single-value series, where only the
            // numbers array is used.
            code = -1;
            if (group == "基础系列" || group == "大小系列" || group == "单双系列" || group == "012路系列" || group == "质合系列")
            {
                // A key starting "HZ" uses the sum of all numbers. Otherwise the first two
                // characters give a 1-based position, so a key starting "05" takes numbers[4], the
                // fifth drawn number.
                code = key.StartsWith("HZ") ? numbers.Sum() : numbers[Convert.ToInt32(key.Substring(0, 2)) - 1];
            }
            else if (group == "龙虎系列")
            {
                // Only the first and last drawn numbers are kept. For example, "3,...,77" becomes
                // {3, 77}.
                numbers = new int[] { numbers[0], numbers[numbers.Length - 1] };
            }
            return numbers;
        }

        /// <summary>
        /// 大小的分界：单个号码40，总和810(不大于分界为小)
        /// </summary>
        static int SizeMin(string key)
        {
            // A key starting "HZ" compares the sum of all numbers against 810. Every other key
            // compares a single number against 40.
            return key.StartsWith("HZ") ? 810 : 40;
        }

        /// <summary>
        /// 按玩法生成预测：have为真时包含本期开奖值(GetHave*)，否则避开它(GetNot*)
        /// </summary>
        public static string GetNumbers(string group, string key, bool have, int fixedCode, int code, int[] numbers)
        {
            switch (group)
            {
                case "任选系列":
                    // The characters of key after the first two are parsed as the count passed to
                    // both RX generators.
                    return have ? Numbers.GetHaveRX(fixedCode, Convert.ToInt32(key.Substring(2)), numbers) : Numbers.GetNotRX(fixedCode, Convert.ToInt32(key.Substring(2)), numbers);
                case "基础系列":
                    return have ? Numbers.GetHaveNumbers(fixedCode, code) : Numbers.GetNotNumbers(fixedCode, code);
                case "不定位系列":
                    // "有"取开奖中随机的一个号码，"无"避开全部开奖号码
                    return have ? Numbers.GetHaveNumbers(fixedCode, numbers[Numbers.R.Next(0, numbers.Length)]) : Numbers.GetNotNumbers(fixedCode, numbers);
                case "组选系列":
                    return have ? Numbers.GetHaveNumbers(fixedCode, numbers) : Numbers.GetNotNumbers(fixedCode, numbers);
                case "大小系列":
                    return have ? Numbers.GetHaveSize(code, SizeMin(key)) : Numbers.GetNotSize(code, SizeMin(key));
                case "单双系列":
                    return have ? Numbers.GetHaveMono(code) : Numbers.GetNotMono(code);
                case "012路系列":
                    return have ? Numbers.GetHave012(fixedCode, code) : Numbers.GetNot012(fixedCode, code);
                case "质合系列":
                    return have ? Numbers.GetHaveZhiHe(code) : Numbers.GetNotZhiHe(code);
                case "龙虎系列":
                    return have ? Numbers.GetHaveLong(numbers) : Numbers.GetNotLong(numbers);
                case "上下盘系列":
                    return have ? Numbers.GetHaveSZX(numbers) : Numbers.GetNotSZX(numbers);
                case "奇偶盘系列":
                    return have ? Numbers.GetHaveZSJO(numbers) : Numbers.GetNotZSJO(numbers);
                case "和值余数系列":
                    // The fifth character of key is parsed as a single digit and passed to the
                    // HZYS generators.
                    return have ? Numbers.GetHaveHZYS(fixedCode, Convert.ToInt32(key[4].ToString()), numbers) : Numbers.GetNotHZYS(fixedCode, Convert.ToInt32(key[4].ToString()), numbers);
                case "跨度系列":
                    return have ? Numbers.GetHaveKD(fixedCode, numbers) : Numbers.GetNotKD(fixedCode, numbers);
                case "极值系列":
                    // A key starting "ZDZ" passes true, and every other key passes false. IsJiZhi
                    // and GetRJiZhi read the same flag.
                    return have ? Numbers.GetHaveJiZhi(fixedCode, key.StartsWith("ZDZ"), numbers) : Numbers.GetNotJiZhi(fixedCode, key.StartsWith("ZDZ"), numbers);
                case "和尾系列":
                    return have ? Numbers.GetHaveHW(fixedCode, numbers) : Numbers.GetNotHW(fixedCode, numbers);
                case "连号个数系列":
                    return have ? Numbers.GetHaveLHGS(fixedCode, numbers) : Numbers.GetNotLHGS(fixedCode, numbers);
                case "大小个数系列":
                    // DHGS大号(41-80)个数，XHGS小号(1-40)个数
                    return have ? Numbers.GetHaveDXGS(fixedCode, key[0] == 'D', numbers) : Numbers.GetNotDXGS(fixedCode, key[0] == 'D', numbers);
                case "单双个数系列":
                    // JSGS单(奇)数个数，OSGS双(偶)数个数
                    return have ? Numbers.GetHaveDSGS(fixedCode, key[0] == 'J', numbers) : Numbers.GetNotDSGS(fixedCode, key[0] == 'J', numbers);
            }
            // Unknown groups return null. Search then keeps null as the pending prediction, so a
            // new one is generated on the next draw.
            return null;
        }

        /// <summary>
        /// 预测是否含本期开奖值(各玩法的Is*判断)；定码时含即为中，杀码时不含即为中
        /// </summary>
        public static bool IsHave(string group, string key, int code, int[] numbers, string result)
        {
            switch (group)
            {
                case "任选系列":
                    // IsRX returns a count, and any count above zero is treated as containing the
                    // draw.
                    return Numbers.IsRX(Convert.ToInt32(key.Substring(2)), numbers, result) > 0;
                case "基础系列":
                    // The draw value is padded to two digits and searched for between commas, so
                    // the result must be comma-separated two-digit values. For example, code 5 and
                    // result "03,05,17" gives ",03,05,17,", which contains ",05,", so the check is
                    // true.
                    return ("," + result + ",").IndexOf("," + code.ToString().PadLeft(2, '0') + ",") > -1;
                case "不定位系列":
                    return Numbers.IsBDWHave(numbers, result);
                case "组选系列":
                    return Numbers.IsZXHave(numbers, result);
                case "大小系列":
                    return Numbers.IsSize(code, SizeMin(key), result);
                case "单双系列":
                    return Numbers.IsMono(code, result);
                case "012路系列":
                    return Numbers.Is012(code, result);
                case "质合系列":
                    return Numbers.IsZhiHe(code, result);
                case "龙虎系列":
                    return Numbers.IsLong(result, numbers);
                case "上下盘系列":
                    return Numbers.IsSZX(numbers, result);
                case "奇偶盘系列":
                    return Numbers.IsZSJO(numbers, result);
                case "和值余数系列":
                    return Numbers.IsHZYS(result, Convert.ToInt32(key[4].ToString()), numbers);
                case "跨度系列":
                    return Numbers.IsKD(result, numbers);
                case "极值系列":
                    return Numbers.IsJiZhi(result, key.StartsWith("ZDZ"), numbers);
                case "和尾系列":
                    return Numbers.IsHW(result, numbers);
                case "连号个数系列":
                    return Numbers.IsLHGS(result, numbers);
                case "大小个数系列":
                    return Numbers.IsDXGS(result, key[0] == 'D', numbers);
                case "单双个数系列":
                    return Numbers.IsDSGS(result, key[0] == 'J', numbers);
            }
            // Unknown groups report false. For a DM key this counts as no hit, and for an SM key
            // it counts as a hit.
            return false;
        }

        /// <summary>
        /// 下一周期的随机预测(GetR*)
        /// </summary>
        public static string GetRNumbers(string group, string key, int fixedCode)
        {
            switch (group)
            {
                case "任选系列":
                case "基础系列":
                case "不定位系列":
                case "组选系列":
                    // These four series share one plain number pick using only fixedCode; key is
                    // not consulted.
                    return Numbers.GetNumbers(fixedCode);
                case "大小系列":
                    return Numbers.GetRSize();
                case "单双系列":
                    return Numbers.GetRMono();
                case "012路系列":
                    return Numbers.GetR012(fixedCode);
                case "质合系列":
                    return Numbers.GetRZhiHe();
                case "龙虎系列":
                    return Numbers.GetRLong();
                case "上下盘系列":
                    return Numbers.GetRSZX();
                case "奇偶盘系列":
                    return Numbers.GetRZSJO();
                case "和值余数系列":
                    return Numbers.GetRHZYS(fixedCode, Convert.ToInt32(key[4].ToString()));
                case "跨度系列":
                    return Numbers.GetRKD(fixedCode);
                case "极值系列":
                    return Numbers.GetRJiZhi(fixedCode, key.StartsWith("ZDZ"));
                case "和尾系列":
                    return Numbers.GetRHW(fixedCode);
                case "连号个数系列":
                    // The three count series also receive SystemConfig.NumberCount alongside
                    // fixedCode.
                    return Numbers.GetRLHGS(fixedCode, SystemConfig.NumberCount);
                case "大小个数系列":
                    return Numbers.GetRDXGS(fixedCode, SystemConfig.NumberCount);
                case "单双个数系列":
                    return Numbers.GetRDSGS(fixedCode, SystemConfig.NumberCount);
            }
            // Unknown groups return null, the same as GetNumbers.
            return null;
        }
        #endregion

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sCount">搜索公式数量</param>
        /// <param name="conditionText">搜索条件："类型,比较(负≤ 正≥ 0=),数值"以|分隔</param>
        public void Search(int sCount, string conditionText)
        {
            // With no draws there is nothing to score. The script puts the buttons back to idle,
            // with search, select-all and add enabled and stop disabled, which is the same state
            // the thread's finally block restores.
            if (Session.UserConfig.LotteryDataList.Count <= 0)
            {
                this.Msg("没有开奖数据，无法搜索！");
                this.ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
                return;
            }
            // Searching also stops early while the client reports it is not connected, and the
            // buttons are reset in the same way.
            if (!Session.MessageProcess.Client.IsConnected)
            {
                this.Msg("网络已断开，正在尝试重新连接，请稍后！");
                this.ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
                return;
            }

            this.ShowTipLoading("【如果长时间未搜索到，请停止搜索，降低条件再试】正在搜索公式");

            // Stray separators at either end are removed first. An empty text becomes a null list,
            // which keeps every candidate.
            conditionText = conditionText.Trim().Trim('|');
            string[] conditionList = conditionText == "" ? null : conditionText.Split('|');

            // Clearing here, and again inside the thread, empties the list before any new rows are
            // built.
            this.FormulaList.Clear();

            #region 搜索线程

            this.SearchThread = this.ThreadNew(delegate()
            {
                try
                {
                    this.FormulaList.Clear();

                    StringBuilder html = new StringBuilder();
                    Random random = new Random();
                    // 每search_Interval个候选换一次0/1串，'1'越少"有"的预测越少
                    int search_Interval = sCount / 11;
                    int search_SearchState = 0;
                    // The countdown starts at 11, so the first decrement reaches 10 and selects
                    // the same string the loop starts with.
                    int search_SearchRate = 11;
                    string search_1_9_1_0_String = SystemConfig.SearchKeys100;
                    // Counts kept formulas, not candidates tried. The loop runs until sCount
                    // candidates have passed the conditions.
                    int searchFCount = 0;
                    // How many kept formulas have already been appended to the page. Each periodic
                    // refresh sends only the rows after this point.
                    int updataHTMLFCount = 0;
                    DateTime lastRefresh = DateTime.Now;
                    LotteryFormula lf = null;
                    string sep = " ";
                    // Fixed for the whole search. It inverts the meaning of a '1' in the 0/1
                    // string and of a hit.
                    bool isDM = IsDM(this.Key);

                    while (searchFCount < sCount)
                    {
                        // When sCount is 110, the interval is 10. The first 20 candidates use
                        // SearchKeys100, because the rate falls from 11 to 10 and still picks it.
                        // The next 10 candidates each use the 90 to 10 strings. The default string
                        // is used for 20 candidates, at rates 0 and -1, and after that the rate
                        // resets to 11 and the cycle repeats. When sCount is below 11 the interval
                        // is 0, so the string changes on every candidate.
                        if (search_SearchState >= search_Interval)
                        {
                            switch (--search_SearchRate)
                            {
                                case 10:
                                    search_1_9_1_0_String = SystemConfig.SearchKeys100;
                                    break;
                                case 9:
                                    search_1_9_1_0_String = SystemConfig.SearchKeys90;
                                    break;
                                case 8:
                                    search_1_9_1_0_String = SystemConfig.SearchKeys80;
                                    break;
                                case 7:
                                    search_1_9_1_0_String = SystemConfig.SearchKeys70;
                                    break;
                                case 6:
                                    search_1_9_1_0_String = SystemConfig.SearchKeys60;
                                    break;
                                case 5:
                                    search_1_9_1_0_String = SystemConfig.SearchKeys50;
                                    break;
                                case 4:
                                    search_1_9_1_0_String = SystemConfig.SearchKeys40;
                                    break;
                                case 3:
                                    search_1_9_1_0_String = SystemConfig.SearchKeys30;
                                    break;
                                case 2:
                                    search_1_9_1_0_String = SystemConfig.SearchKeys20;
                                    break;
                                case 1:
                                    search_1_9_1_0_String = SystemConfig.SearchKeys10;
                                    break;
                                default:
                                    search_1_9_1_0_String = SystemConfig.SearchKeys0;
                                    break;
                            }
                            if (search_SearchRate < 0)
                            {
                                search_SearchRate = 11;
                            }
                            search_SearchState = 0;
                        }
                        search_SearchState++;

                        // Draws in the open period. It resets to 0 whenever a period closes, so
                        // after the loop it holds the draws of the unfinished period.
                        int cycleDraws = 0;//当前搜索次数
                        int count = 0;//完成周期数
                        int currentLinkYes = 0;//当前命中连续
                        int historyMaxLinkYes = 0;//历史最大命中连续
                        int historyMaxLinkNo = 0;//历史最大中断连续
                        int currentLinkNo = 0;//当前中断连续
                        int hitCount = 0;//命中次数

                        string result = null;
                        // Records each period's prediction under the Expect value of the draw
                        // where it was made. It is stored with the formula and later saved by
                        // AddFormula.
                        XmlDictionary<string, string> excNumbersList = new XmlDictionary<string, string>();

                        // The scan runs under a lock on the draw list itself, so it does not
                        // overlap with other code that locks the same object.
                        lock (Session.UserConfig.LotteryDataList)
                        {
                            // The scan window is the last LotteryDataCount draws, and the start is
                            // clamped to 0 when fewer are stored.
                            int start = Session.UserConfig.LotteryDataList.Count - this.LotteryDataCount;
                            if (start < 0)
                            {
                                start = 0;
                            }
                            for (int i = start; i < Session.UserConfig.LotteryDataList.Count; i++)
                            {
                                cycleDraws++;
                                LotteryData ld = Session.UserConfig.LotteryDataList[i];
                                int code;
                                int[] numbers = GetCodes(this.Group, this.Key, ld.OpenCode, out code);

                                // 没有进行中的预测时，用本期开奖做"有"或"无"的预测，整个周期不变
                                if (string.IsNullOrEmpty(result))
                                {
                                    // One random character of the 0/1 string decides the period.
                                    // For a DM key, '1' builds a "have" prediction. For an SM key,
                                    // '1' builds a "not" prediction, because have is state ==
                                    // isDM.
                                    bool state = search_1_9_1_0_String[random.Next(0, search_1_9_1_0_String.Length)] == '1';
                                    result = GetNumbers(this.Group, this.Key, state == isDM, this.FixedCode, code, numbers);
                                    excNumbersList.Add(ld.Expect, result);
                                }

                                // The prediction is checked against every draw of its period,
                                // including the draw it was built from. For DM a hit means the
                                // prediction contains the draw value, and for SM a hit means it
                                // does not.
                                if (IsHave(this.Group, this.Key, code, numbers, result) == isDM)
                                {
                                    result = null;
                                    cycleDraws = 0;
                                    hitCount++;
                                    count++;
                                    currentLinkYes++;
                                    if (currentLinkYes > historyMaxLinkYes)
                                    {
                                        historyMaxLinkYes = currentLinkYes;
                                    }
                                    currentLinkNo = 0;
                                }
                                else if (cycleDraws == this.PlanCycel)
                                {
                                    result = null;
                                    cycleDraws = 0;
                                    count++;
                                    currentLinkNo++;
                                    if (currentLinkNo > historyMaxLinkNo)
                                    {
                                        historyMaxLinkNo = currentLinkNo;
                                    }
                                    currentLinkYes = 0;
                                }
                            }
                        }

                        // Accuracy is the share of closed periods that hit, as a percentage to two
                        // places. For example, 7 hits in 9 periods gives 77.78. With no closed
                        // period it is 0.
                        decimal correctRate = count <= 0 ? 0 : Math.Round((decimal)hitCount / (decimal)count * 100, 2);
                        bool isAdd = true;
                        if (conditionList != null)
                        {
                            for (int i = 0; i < conditionList.Length; i++)
                            {
                                string[] parts = conditionList[i].Split(',');
                                string whereType = parts[0];
                                // A negative comparison value means at most, a positive value
                                // means at least, and zero means exactly. For example, "ZQL,1,80"
                                // keeps a candidate only if its accuracy is at least 80.
                                int intWhere = Convert.ToInt32(parts[1]);
                                int number = Convert.ToInt32(parts[2]);
                                decimal value;
                                if (whereType == "ZQL")
                                    value = correctRate;
                                else if (whereType == "WCZQ")
                                    value = count;
                                else if (whereType == "DQSYZQ")
                                    value = cycleDraws;
                                else if (whereType == "DQLC")
                                    value = currentLinkNo;
                                else if (whereType == "DQLD")
                                    value = currentLinkYes;
                                else if (whereType == "LSZDLC")
                                    value = historyMaxLinkNo;
                                else if (whereType == "LSZDLD")
                                    value = historyMaxLinkYes;
                                else
                                    continue;
                                if (intWhere < 0)
                                    isAdd = value <= number;
                                else if (intWhere > 0)
                                    isAdd = value >= number;
                                else
                                    isAdd = value == number;
                                // Checking stops at the first failed condition, so all listed
                                // conditions must pass for a candidate to be kept.
                                if (!isAdd)
                                {
                                    break;
                                }
                            }
                        }

                        if (!isAdd)
                        {
                            // 未通过的候选经过时，每隔几秒把新保留的公式追加到页面
                            if ((DateTime.Now - lastRefresh).Seconds > 2)
                            {
                                // The builder is cleared before each use. Only rows after
                                // updataHTMLFCount are added, and they are added without the
                                // selection mouse events, so rows cannot be chosen mid-search.
                                html.Remove(0, html.Length);
                                for (int i = updataHTMLFCount; i < this.FormulaList.Count; i++)
                                {
                                    GetFormulaRow(html, i, this.FormulaList[i], false);
                                }
                                this.ExJs("$('#tableFormula').append('" + html.ToString() + "');");
                                updataHTMLFCount = this.FormulaList.Count;
                                lastRefresh = DateTime.Now;
                            }
                        }
                        else
                        {
                            // A kept candidate becomes a formula carrying the statistics from its
                            // final state, as the page columns show them.
                            lf = new LotteryFormula();
                            if (Session.IsAuthorize)
                            {
                                // 最后一期结束了周期时，为下一周期生成新的预测
                                if (string.IsNullOrEmpty(result))
                                {
                                    result = GetRNumbers(this.Group, this.Key, this.FixedCode);
                                    // CurNumbers is set only when a fresh prediction is made here.
                                    // If a period is still open, CurNumbers stays unset and
                                    // ShowNumbers shows the pending prediction.
                                    lf.CurNumbers = result;
                                }
                                // The comma-separated prediction is shown with spaces. For
                                // example, "03,05" becomes "03 05".
                                lf.ShowNumbers = result.Replace(",", sep);
                            }
                            else
                            {
                                lf.ShowNumbers = "[未授权]";
                            }
                            // Format "N" gives 32 hex digits without hyphens.
                            lf.Key = Guid.NewGuid().ToString("N");
                            lf.CorrectRate = correctRate;
                            lf.OKCycle = count;
                            // Draws left in the open period. When the last draw closed a period,
                            // cycleDraws is 0, so this equals PlanCycel.
                            lf.LastPeriod = this.PlanCycel - cycleDraws;
                            lf.CurrentLinkYes = currentLinkYes;
                            lf.CurrentLinkNo = currentLinkNo;
                            lf.HistoryMaxLinkYes = historyMaxLinkYes;
                            lf.HistoryMaxLinkNo = historyMaxLinkNo;
                            lf.ExceptNumbers = excNumbersList;
                            lf.FixedCode = this.FixedCode;
                            lf.PlanCycle = this.PlanCycel;

                            this.FormulaList.Add(lf);

                            searchFCount++;
                        }
                    }

                    // 按准确率从高到低排序，页面行的Index即排序后的位置
                    html.Remove(0, html.Length);
                    // OrderByDescending is a stable sort, so formulas with equal accuracy keep the
                    // order in which they were found. The sorted list replaces the field, which
                    // makes the page Index values match positions used by AddFormula.
                    this.FormulaList = this.FormulaList.OrderByDescending(p => p.CorrectRate).ToList();
                    for (int i = 0; i < this.FormulaList.Count; i++)
                    {
                        GetFormulaRow(html, i, this.FormulaList[i], true);
                    }
                    // The whole table is replaced with selectable rows. This discards the rows
                    // appended during the search.
                    this.ExJs("$('#tableFormula').html('" + html.ToString() + "');");
                }
                catch (ThreadAbortException) { }
                catch (Exception ex) { this.Error("错误：" + ex.Message); }
                finally
                {
                    // The loading tip and the buttons are reset whether the search ends normally,
                    // fails, or is aborted.
                    this.CloseLoading();
                    this.ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
                }
                // An aborted thread re-raises ThreadAbortException after its catch, so this line
                // runs only after normal completion or an ordinary exception. Stop and OnClosed
                // clear the field themselves.
                this.SearchThread = null;
            });
            this.SearchThread.Start();

            #endregion
        }

        /// <summary>
        /// 公式表格的一行(isSelect：带选择行的鼠标事件)
        /// </summary>
        private void GetFormulaRow(StringBuilder html, int i, LotteryFormula lf, bool isSelect)
        {
            // The Index attribute carries i, the row's position in FormulaList, and AddFormula
            // reads it back.
            html.Append("<tr class=\"datagrid-row\"" + (isSelect ? " onmousedown=\"EasyGridRowMouseDown(this);\" onmousemove=\"EasyGridRowMouseMove(this);\" onmouseup=\"EasyGridRowMouseUp(this);\"" : "") + " Index=\"" + i + "\">");
            // Only the first row sets the row-number width, and the other rows follow that column.
            html.Append("<td class=\"datagrid-td-rownumber\" style=\"" + (i == 0 ? "width:38px;" : "") + "text-align:center;\">" + (i + 1) + "</td>");
            html.Append("<td style=\"width:58px;text-align:center;\">" + lf.CorrectRate + "%</td>");
            html.Append("<td style=\"width:78px;text-align:center;\">" + lf.OKCycle + "</td>");
            html.Append("<td style=\"width:68px;text-align:center;\">" + lf.LastPeriod + "</td>");
            html.Append("<td style=\"width:68px;text-align:center;\">" + lf.CurrentLinkYes + "</td>");
            html.Append("<td style=\"width:68px;text-align:center;\">" + lf.CurrentLinkNo + "</td>");
            html.Append("<td style=\"width:88px;text-align:center;\">" + lf.HistoryMaxLinkYes + "</td>");
            html.Append("<td style=\"width:88px;text-align:center;\">" + lf.HistoryMaxLinkNo + "</td>");
            // Without authorization the numbers cell shows the red "[未授权]" marker instead of
            // ShowNumbers.
            html.Append("<td style=\"text-align:left;border-right:0px;\"><input style=\"width:100%;border:0px;padding-left:8px;padding-right:8px;" + (Session.IsAuthorize ? "" : "color:red;") + "\" readonly=\"readonly\" ContextMenu=\"false\" type=\"text\" value=\"" + (Session.IsAuthorize ? lf.ShowNumbers : "[未授权]") + "\" /></td>");
            html.Append("</tr>");
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            try
            {
                if (this.SearchThread != null)
                {
                    // Aborting raises ThreadAbortException inside the search thread, where it is
                    // caught and its finally block runs. Any exception from Abort here is ignored.
                    this.SearchThread.Abort(); this.SearchThread = null;
                }
            }
            catch { }
            // The loading tip and buttons are reset here as well, so the page returns to idle even
            // when no thread was running.
            this.CloseLoading();
            this.ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
        }

        protected override void OnClosed(EventArgs e)
        {
            // The base close handling runs first, and then any running search is aborted so it
            // does not keep scanning after the window is gone.
            base.OnClosed(e);
            try
            {
                if (this.SearchThread != null)
                {
                    this.SearchThread.Abort();
                }
            }
            catch (Exception) { }
            this.SearchThread = null;
        }

        /// <summary>
        /// 添加公式到方案
        /// </summary>
        /// <param name="indexs">页面选中行的Index，以|分隔</param>
        public void AddFormula(string indexs)
        {
            string formulaName = "";
            // A missing PlayInfo for this key is created and stored first, so the formula
            // dictionary can be filled and saved.
            if (!Session.UserConfig.PlayInfoList.ContainsKey(this.Key))
            {
                Session.UserConfig.PlayInfoList[this.Key] = new PlayInfo();
            }
            PlayInfo pi = Session.UserConfig.PlayInfoList[this.Key];
            if (pi.FormulaList == null)
            {
                pi.FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>();
            }

            // The suggested name counts the existing formulas. For example, with 3 saved formulas
            // the dialog opens with "公式4".
            frmFormulaName frm = new frmFormulaName("公式" + (pi.FormulaList.Count + 1));
            DialogResult nameResult = frm.ShowDialog();
            // 模式窗口关闭后不会自行释放；释放后名称字段仍可读取
            frm.Dispose();
            if (nameResult != DialogResult.OK)
            {
                return;
            }
            // Authorization is checked only after the name dialog returns OK. A cancelled dialog
            // returns silently.
            if (!Session.IsAuthorize)
            {
                this.Warning("未授权！"); return;
            }
            formulaName = frm.FormulaName;

            this.ExThread(delegate()
            {
                try
                {
                    // Each part is a row Index from the page, which is a position in the sorted
                    // FormulaList. Convert.ToInt32 throws on a non-number, and the error is
                    // reported by the catch.
                    string[] indexsArray = indexs.Split('|');
                    int count = 0;
                    for (int i = 0; i < indexsArray.Length; i++)
                    {
                        // 选中多行时名称加上 _1、_2……；已有的名称确认后才覆盖
                        string name = indexsArray.Length == 1 ? formulaName : formulaName + "_" + (i + 1);
                        // The yes/no prompt appears only when the name already exists. Declining
                        // skips that row and does not count it.
                        if (!pi.FormulaList.ContainsKey(name) || this.MsgYesNo("系统提示", "公式名称【" + name + "】已存在，是否覆盖保存？"))
                        {
                            LotteryFormula lf = this.FormulaList[Convert.ToInt32(indexsArray[i])];
                            // Only the prediction history and the current prediction are saved,
                            // under the FixedCode key. The accuracy and streak statistics are not
                            // stored.
                            XmlDictionary<int, LotteryFormulaMin> formula = new XmlDictionary<int, LotteryFormulaMin>();
                            LotteryFormulaMin lfm = new LotteryFormulaMin();
                            lfm.ExceptNumbers = lf.ExceptNumbers;
                            lfm.CurNumbers = lf.CurNumbers;
                            formula.Add(this.FixedCode, lfm);
                            if (pi.FormulaList.ContainsKey(name))
                            {
                                pi.FormulaList[name] = formula;
                            }
                            else
                            {
                                pi.FormulaList.Add(name, formula);
                            }
                            // Records the first name saved from this window, across all AddFormula
                            // calls, and never changes it once set.
                            if (string.IsNullOrEmpty(this.AddFirst))
                            {
                                this.AddFirst = name;
                            }
                            count++;
                        }
                    }
                    // The play info is saved only if at least one formula was added or
                    // overwritten. When every row was declined, nothing is written and no message
                    // is shown.
                    if (count > 0)
                    {
                        Session.UserConfig.SavePlayInfo(this.Key);
                        this.MsgOK("公式添加成功！");
                    }
                }
                catch (Exception ex)
                {
                    this.Error("添加出错：" + ex.Message);
                }
            });
        }
    }
}
