/*
 * Runs a formula search for one play key on a background thread and reports the results to an
 * embedded HTML page through script calls. The page starts a run with Search. For each candidate,
 * Search replays the most recent draws from the shared user config, builds a prediction for every
 * plan cycle, tallies the hit rate and the hit and miss streaks, and keeps the candidate if it
 * passes the page's conditions, until the requested count is kept. While rejected candidates go
 * by, progress rows are appended to the page; at the end the kept list is sorted by hit rate and
 * the table is rebuilt. Stop and closing the form abort the worker. AddFormula saves chosen rows,
 * addressed by their table index, into the play settings for the key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using L.BrineLor._11x5.Classes;
using L.BrineLor._11x5.Config;
using System.Xml.Serialization;
using System.Drawing;
using System.Runtime.InteropServices;

namespace L.BrineLor._11x5
{
    /// <summary>
    /// Exposes the form's public members through COM, so a COM client such as script in the hosted
    /// page can call HTMLInitCompleted, Search, Stop and AddFormula.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class frmSearchFormula : ProjectWebForm
    {
        /// <summary>
        /// Number of most recent draws replayed for each candidate; if the history is shorter, the
        /// whole history is used.
        /// </summary>
        private int LotteryDataCount;
        /// <summary>
        /// Passed unchanged to every Numbers builder and copied onto each kept formula; it is also
        /// the dictionary key under which AddFormula stores a saved formula.
        /// </summary>
        private int FixedCode;
        /// <summary>
        /// Length of one plan cycle in draws: a prediction that has not hit after this many draws
        /// counts as one missed cycle.
        /// </summary>
        private int PlanCycel;
        /// <summary>
        /// Worker created by Search. It is set back to null when the run ends normally, in Stop,
        /// and in OnClosed, so a non-null value means a run may still be active.
        /// </summary>
        private Thread SearchThread;
        /// <summary>
        /// Name of the first formula saved through AddFormula during this form's lifetime; it is
        /// written only while empty, so later saves do not replace it.
        /// </summary>
        public string AddFirst;
        /// <summary>
        /// Size argument for the random builders that take one when a kept formula needs a fresh
        /// prediction; it is not set inside this class.
        /// </summary>
        public int NumberCount;

        /// <summary>
        /// Only stores the search settings and sets up the window; no draw data is read until
        /// Search runs.
        /// </summary>
        public frmSearchFormula(string group, string key, string name, int lotteryDataCount, int fixedCode, int planCycel)
        {
            // Placeholder values that the constructor's arguments replace a few lines below.
            this.Group = "";
            this.Key = "";
            // Starts empty so the first Clear in Search and any AddFormula index lookup find a
            // list rather than null.
            this.FormulaList = new List<LotteryFormula>();

            this.Group = group;
            this.Key = key;
            this.LotteryDataCount = lotteryDataCount;
            this.FixedCode = fixedCode;
            this.PlanCycel = planCycel;

            this.Text = "搜索新公式 - " + name;
            this.Size = new Size(1000, 570);
            this.MinimumSize = this.Size;
            this.StartPosition = FormStartPosition.CenterScreen;
            // Page loaded into the embedded browser; its script drives the search and calls back
            // into the public methods.
            this.LoadUrl = "Html\\frmSearchFormula.html";
            // The window stays invisible until the page reports it is ready through
            // HTMLInitCompleted, so a half-loaded page is never shown.
            this.Opacity = 0;
        }

        #region 变量

        private string Group;
        private string Key;

        private List<LotteryFormula> FormulaList;

        #endregion

        #region HTML事件

        /// <summary>
        /// Called by the page once it has initialised; it makes the form visible and brings it to
        /// the front.
        /// </summary>
        public void HTMLInitCompleted()
        {
            this.Opacity = 1;
            this.Activate();
        }
        #endregion

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sCount">搜索允错公式数量</param>
        /// <param name="conditionText">搜索条件</param>
        public void Search(int sCount, string conditionText)
        {
            // Both early exits re-enable the Search, select-all and add buttons and disable Stop
            // through script, so the page never stays in its searching state when no worker was
            // started.
            if (Session.UserConfig.LotteryDataList.Count <= 0)
            {
                this.Msg("没有开奖数据，无法搜索！");
                this.ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
                return;
            }

            // A dropped connection also blocks the search, even though the loop below reads only
            // local draw data.
            if (!Session.MessageProcess.Client.IsConnected)
            {
                this.Msg("网络已断开，正在尝试重新连接，请稍后！");
                this.ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
                return;
            }

            this.ShowTipLoading("【如果长时间未搜索到，请停止搜索，降低条件再试】正在搜索公式");

            // The conditions arrive as "type,direction,number" entries joined by '|'. Outer pipes
            // are trimmed so that, for example, "|ZQL,1,70|" yields one entry; an empty string
            // leaves conditionList null, which means no conditions apply.
            conditionText = conditionText.Trim().Trim('|');
            string[] conditionList = conditionText == "" ? null : conditionText.Split('|');

            // Clears results from any earlier run right away so AddFormula cannot pick rows from a
            // previous search; the worker clears the list again when it starts.
            this.FormulaList.Clear();

            #region 搜索线程

            // Everything below runs on the worker thread. Each pass of the main loop scores one
            // candidate against the draw history, and the pass either keeps the candidate or
            // discards it.
            this.SearchThread = this.ThreadNew(delegate()
            {
                try
                {
                    this.FormulaList.Clear();

                    StringBuilder html = new StringBuilder();
                    Random random = new Random();
                    // Number of candidates that use one probability string before stepping to the
                    // next. For example, sCount 110 gives 10 candidates per step. With sCount
                    // below 11 the value is 0, so the string steps on every candidate.
                    int search_Interval = sCount / 11;
                    int search_SearchState = 0;
                    // Counts down through the switch cases below; it starts at 11 so that the
                    // first step lands on case 10.
                    int search_SearchRate = 11;
                    // String of '1' and '0' characters. A random character from it decides the
                    // outcome of each prediction when no fixed rule applies, so the share of '1'
                    // characters sets how often the "state" branch is taken. The strings assigned
                    // later hold fewer leading '1's.
                    string search_1_9_1_0_String = SystemConfig.SearchKeys100;
                    int searchFCount = 0;
                    int updataHTMLFCount = 0;

                    // Time of the last progress refresh; it limits how often rows are pushed to
                    // the page.
                    DateTime lastRefresh = DateTime.Now;

                    LotteryFormula lf = null;
                    // This empty separator for the two named groups is overwritten with a space in
                    // the branch below, which also covers those two groups, so every group ends up
                    // joining shown numbers with a space.
                    string sep = this.Group == "定位(直选)系列" || this.Group == "不同数系列" ? "" : " ";

                    #region 参数

                    // rxCount is set only for "任选系列" and is passed to the RX builders and checks, which
                    // also compare it with 5 in the hit-rate cap.
                    int rxCount = 0;
                    // Index into a draw's comma-separated codes for groups that score a single
                    // position; -1 means no single code is read.
                    int codeIndex = -1;
                    // Indexes of the draw codes gathered into the numbers array for each draw;
                    // null for groups that score a single position.
                    List<int> codeIndexes = null;

                    string key = this.Key;
                    // Whether the key ends in "DM". This selects which builder of each Have/Not
                    // pair runs and inverts how most checks are read, so every formula group
                    // depends on it.
                    bool isDM = key.Substring(key.Length - 2) == "DM";
                    #region 查找参数

                    // For these single-position groups, the first letter of the key picks the code
                    // index: G gives 4, S gives 3, B gives 2, Q gives 1 and W gives 0. Any other
                    // letter leaves codeIndex at -1, and then code stays -1 for every draw.
                    if (this.Group == "基础系列" || this.Group == "大小系列" || this.Group == "单双系列" || this.Group == "012路系列" || this.Group == "质合系列" ||
                        this.Group == "余数系列")
                    {
                        if (key[0].ToString() == "G")
                        {
                            codeIndex = 4;
                        }
                        else if (key[0].ToString() == "S")
                        {
                            codeIndex = 3;
                        }
                        else if (key[0].ToString() == "B")
                        {
                            codeIndex = 2;
                        }
                        else if (key[0].ToString() == "Q")
                        {
                            codeIndex = 1;
                        }
                        else if (key[0].ToString() == "W")
                        {
                            codeIndex = 0;
                        }
                    }
                    else if (this.Group == "不定位系列" || this.Group == "定位(直选)系列" || this.Group == "组选系列" ||
                        this.Group == "单选(大底)系列" || this.Group == "顺子系列" || this.Group == "极值系列" || this.Group == "不同数系列" || this.Group == "大小个数系列" ||
                        this.Group == "单双个数系列" || this.Group == "和尾系列" || this.Group == "和值系列" || this.Group == "和值余数系列" || this.Group == "跨度系列" ||
                        this.Group == "连号个数系列" || this.Group == "形态系列")
                    {
                        // Also covers the two groups that started with an empty separator; see the
                        // note where sep is declared.
                        if (this.Group == "定位(直选)系列" || this.Group == "不同数系列")
                        {
                            sep = " ";
                        }
                        // The first two characters of the key select the code indexes. H takes the
                        // trailing 2, 3 or 4 indexes, Q the leading 2, 3 or 4, Z indexes 1 to 3,
                        // and W all five. An unmatched digit after H or Q leaves codeIndexes null.
                        if (key[0].ToString() == "H")
                        {
                            #region 和

                            if (key[1].ToString() == "2")
                            {
                                codeIndexes = new List<int> { 3, 4 };
                            }
                            else if (key[1].ToString() == "3")
                            {
                                codeIndexes = new List<int> { 2, 3, 4 };
                            }
                            else if (key[1].ToString() == "4")
                            {
                                codeIndexes = new List<int> { 1, 2, 3, 4 };
                            }

                            #endregion
                        }
                        else if (key[0].ToString() == "Q")
                        {
                            #region 前

                            if (key[1].ToString() == "2")
                            {
                                codeIndexes = new List<int> { 0, 1 };
                            }
                            else if (key[1].ToString() == "3")
                            {
                                codeIndexes = new List<int> { 0, 1, 2 };
                            }
                            else if (key[1].ToString() == "4")
                            {
                                codeIndexes = new List<int> { 0, 1, 2, 3 };
                            }

                            #endregion
                        }
                        else if (key[0].ToString() == "Z")
                        {
                            #region 中

                            codeIndexes = new List<int> { 1, 2, 3 };

                            #endregion
                        }
                        else if (key[0].ToString() == "W")
                        {
                            #region 后

                            codeIndexes = new List<int> { 0, 1, 2, 3, 4 };

                            #endregion
                        }
                    }
                    else if (this.Group == "龙虎系列" || this.Group == "庄闲系列")
                    {
                        // Both groups compare the first and the last code of each draw.
                        codeIndexes = new List<int> { 0, 4 };
                    }
                    else if (this.Group == "任选系列")
                    {
                        // The count is read from the key text starting at index 2, so a key whose
                        // tail reads "5" gives rxCount 5. A non-numeric tail throws, and the outer
                        // catch reports the error.
                        rxCount = Convert.ToInt32(key.Substring(2));
                        codeIndexes = new List<int> { 0, 1, 2, 3, 4 };
                    }
                    #endregion

                    #endregion

                    // searchFCount rises only when a candidate is kept, so the loop runs until
                    // sCount candidates pass every condition, however many are rejected along the
                    // way.
                    while (searchFCount < sCount)
                    {
                        // After search_Interval candidates the rate steps down and
                        // search_SearchState restarts from zero.
                        if (search_SearchState >= search_Interval)
                        {
                            // Decrement first, then pick: 11 becomes 10 on the first step, down to
                            // case 0. The step after case 0 produces -1, which falls to default
                            // with the same string as case 0, and the rate is then reset to 11 so
                            // the next step starts again at case 10.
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
                                case 0:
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
                        // Counts this candidate toward the current step.
                        search_SearchState++;

                        // These tallies start fresh for each candidate. cycleDraws counts the
                        // draws since the last cycle ended, and count counts the cycles that have
                        // ended, hit or missed.
                        int cycleDraws = 0;//当前搜索次数
                        int count = 0;//完成周期数
                        int currentLinkYes = 0;//当前命中连续
                        int historyMaxLinkYes = 0;//历史最大命中连续
                        int historyMaxLinkNo = 0;//历史最大中断连续
                        int currentLinkNo = 0;//当前中断连续
                        int hitCount = 0;//命中次数

                        // The current cycle's prediction. Null means no prediction is open, so one
                        // is built at the next draw.
                        string result = null;
                        // Keeps the prediction made at the start of each cycle, keyed by the
                        // draw's Expect. It is stored on a kept formula and later saved by
                        // AddFormula.
                        XmlDictionary<string, string> excNumbersList = new XmlDictionary<string, string>();

                        // Holds the draw list's lock for the whole replay of this candidate, so
                        // other code that locks the same list cannot change it mid-count.
                        lock (Session.UserConfig.LotteryDataList)
                        {
                            // Replays only the last LotteryDataCount draws. For example, 500 draws
                            // with a count of 100 start at index 400, and a count of 600 starts at
                            // 0.
                            int start = Session.UserConfig.LotteryDataList.Count - this.LotteryDataCount;
                            if (start < 0)
                            {
                                start = 0;
                            }
                            for (int i = start; i < Session.UserConfig.LotteryDataList.Count; i++)
                            {
                                // Incremented before scoring, so after a reset to 0 the next draw
                                // counts as draw 1 of the new cycle.
                                cycleDraws++;
                                LotteryData ld = Session.UserConfig.LotteryDataList[i];
                                // OpenCode is split on commas, and the indexes chosen above pick
                                // single codes or a subset from it.
                                string[] codes = ld.OpenCode.Split(',');
                                int code = -1;//数字

                                if (codeIndex > -1)
                                {
                                    code = Convert.ToInt32(codes[codeIndex]);
                                }

                                int[] numbers = null;//数字数组
                                // Copies the selected codes in codeIndexes order. For example,
                                // codeIndexes {0, 4} take the first and the last code.
                                if (codeIndexes != null)
                                {
                                    numbers = new int[codeIndexes.Count];
                                    for (int s = 0; s < codeIndexes.Count; s++)
                                        numbers[s] = Convert.ToInt32(codes[codeIndexes[s]]);
                                }

                                #region 生成的方案

                                // A prediction is built only when none is open. It then stays
                                // fixed for every draw of the cycle, until a hit or the end of the
                                // cycle clears it.
                                if (string.IsNullOrEmpty(result))
                                {
                                    // forcedState stays -1 unless one of the key lists below applies. 1
                                    // forces the state branch, any other non -1 value forces the
                                    // else branch, and -1 leaves the choice to the random
                                    // character.
                                    int forcedState = -1;
                                    try
                                    { 
                                        // Key lists are wrapped in commas and the key is wrapped
                                        // too, so only whole keys match. For example, ",Q2Z2,"
                                        // cannot match inside a longer key.
                                        if (",GWDXDM,GWDXSM,SWDXDM,SWDXSM,BWDXDM,BWDXSM,QWDXDM,QWDXSM,WWDXDM,WWDXSM,".IndexOf("," + this.Key + ",") > -1)
                                        {
                                            forcedState = Numbers.IsSerarchSize(this.Key, ld);
                                        }
                                        else if (",H2Z2,H3Z6,Q2Z2,Q3Z6,Z3Z6,".IndexOf("," + this.Key + ",") > -1)
                                        {
                                            forcedState = Numbers.IsSearchZ2Z6(this.Key, ld);
                                        }
                                        else if (",LONGDM,".IndexOf("," + this.Key + ",") > -1)
                                        {
                                            forcedState = Numbers.IsSerarchLong(ld);
                                        }
                                        else if (",ZHUANGXIANDM,".IndexOf("," + this.Key + ",") > -1)
                                        {
                                            forcedState = Numbers.IsSerarchZhuangXian(ld);
                                        }
                                        else if (",H3Z3Z6DM,Z3Z3Z6DM,Q3Z3Z6DM,".IndexOf("," + this.Key + ",") > -1)
                                        {
                                            forcedState = Numbers.IsSearchXT(this.Key, ld);
                                        }
                                    }
                                    catch (Exception) { }
                                    // With forcedState -1 a random position in the current probability
                                    // string is read and '1' means true; otherwise the rule's
                                    // result decides.
                                    bool state = forcedState == -1 ? search_1_9_1_0_String[random.Next(0, search_1_9_1_0_String.Length)] == '1' : forcedState == 1;

                                    // Both branches build the prediction from this same draw's
                                    // codes. state chooses which builder of each Have/Not pair is
                                    // called, and for most groups isDM swaps their order.
                                    if (state)
                                    {
                                        if (this.Group == "任选系列")
                                        {
                                            result = Numbers.GetHaveRX(this.FixedCode, rxCount, numbers);
                                        }
                                        else if (this.Group == "基础系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveNumbers(this.FixedCode, code) : Numbers.GetNotNumbers(this.FixedCode, code);
                                        }
                                        else if (this.Group == "不定位系列")
                                        {
                                            // When isDM is set, one code is picked at random from
                                            // the selected codes; otherwise the whole set is
                                            // passed.
                                            result = isDM ?
                                                Numbers.GetHaveNumbers(this.FixedCode, numbers[random.Next(0, numbers.Length)]) : Numbers.GetNotNumbers(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "定位(直选)系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveArrayNumbers(this.FixedCode, numbers) : Numbers.GetNotArrayNumbers(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "组选系列")
                                        {
                                            result = Numbers.GetHaveNumbers(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "大小系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveSize(code) : Numbers.GetNotSize(code);
                                        }
                                        else if (this.Group == "单双系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveMono(code) : Numbers.GetNotMono(code);
                                        }
                                        else if (this.Group == "012路系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHave012(this.FixedCode, code) : Numbers.GetNot012(this.FixedCode, code);
                                        }
                                        else if (this.Group == "质合系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveZhiHe(code) : Numbers.GetNotZhiHe(code);
                                        }
                                        else if (this.Group == "单选(大底)系列")
                                        {
                                            result = Numbers.GetHaveDanXuan(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "龙虎系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveLong(numbers) : Numbers.GetNotLong(numbers);
                                        }
                                        else if (this.Group == "庄闲系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveZhuangXian(numbers) : Numbers.GetNotZhuangXian(numbers);
                                        }
                                        else if (this.Group == "顺子系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveShun(this.FixedCode, key.Substring(2, 2) == "SZ", numbers) : Numbers.GetNotShun(this.FixedCode, key.Substring(2, 2) == "SZ", numbers);
                                        }
                                        else if (this.Group == "极值系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveJiZhi(this.FixedCode, key.Substring(2, 3) == "ZDZ", numbers) : Numbers.GetNotJiZhi(this.FixedCode, key.Substring(2, 3) == "ZDZ", numbers);
                                        }
                                        else if (this.Group == "不同数系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveBTS(this.FixedCode, numbers) : Numbers.GetNotBTS(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "大小个数系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveDXGS(this.FixedCode, key.Substring(2, 4) == "DSGS", numbers) : Numbers.GetNotDXGS(this.FixedCode, key.Substring(2, 4) == "DSGS", numbers);
                                        }
                                        else if (this.Group == "单双个数系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveDSGS(this.FixedCode, key.Substring(2, 4) == "OSGS", numbers) : Numbers.GetNotDSGS(this.FixedCode, key.Substring(2, 4) == "OSGS", numbers);
                                        }
                                        else if (this.Group == "和尾系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveHW(this.FixedCode, numbers) : Numbers.GetNotHW(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "和值系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveHZ(this.FixedCode, numbers) : Numbers.GetNotHZ(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "和值余数系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveHZYS(this.FixedCode, Convert.ToInt32(key[5].ToString()), numbers) : Numbers.GetNotHZYS(this.FixedCode, Convert.ToInt32(key[5].ToString()), numbers);
                                        }
                                        else if (this.Group == "余数系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveYS(this.FixedCode, Convert.ToInt32(key[3].ToString()), code) : Numbers.GetNotYS(this.FixedCode, Convert.ToInt32(key[3].ToString()), code);
                                        }
                                        else if (this.Group == "跨度系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveKD(this.FixedCode, numbers) : Numbers.GetNotKD(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "连号个数系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveLHGS(this.FixedCode, numbers) : Numbers.GetNotLHGS(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "形态系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetHaveXT(numbers) : Numbers.GetNotXT(numbers);
                                        }

                                    }
                                    else
                                    {
                                        if (this.Group == "任选系列")
                                        {
                                            result = Numbers.GetNotRX(this.FixedCode, rxCount, numbers);
                                        }
                                        else if (this.Group == "基础系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotNumbers(this.FixedCode, code) : Numbers.GetHaveNumbers(this.FixedCode, code);
                                        }
                                        else if (this.Group == "不定位系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotNumbers(this.FixedCode, numbers) : Numbers.GetHaveNumbers(this.FixedCode, numbers[random.Next(0, numbers.Length)]);
                                        }
                                        else if (this.Group == "定位(直选)系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotArrayNumbers(this.FixedCode, numbers) : Numbers.GetHaveArrayNumbers(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "组选系列")
                                        {
                                            result = Numbers.GetNotNumbers(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "大小系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotSize(code) : Numbers.GetHaveSize(code);
                                        }
                                        else if (this.Group == "单双系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotMono(code) : Numbers.GetHaveMono(code);
                                        }
                                        else if (this.Group == "012路系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNot012(this.FixedCode, code) : Numbers.GetHave012(this.FixedCode, code);
                                        }
                                        else if (this.Group == "质合系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotZhiHe(code) : Numbers.GetHaveZhiHe(code);
                                        }
                                        else if (this.Group == "单选(大底)系列")
                                        {
                                            result = Numbers.GetNotDanXuan(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "龙虎系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotLong(numbers) : Numbers.GetHaveLong(numbers);
                                        }
                                        else if (this.Group == "庄闲系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotZhuangXian(numbers) : Numbers.GetHaveZhuangXian(numbers);
                                        }
                                        else if (this.Group == "顺子系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotShun(this.FixedCode, key.Substring(2, 2) == "SZ", numbers) : Numbers.GetHaveShun(this.FixedCode, key.Substring(2, 2) == "SZ", numbers);
                                        }
                                        else if (this.Group == "极值系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotJiZhi(this.FixedCode, key.Substring(2, 3) == "ZDZ", numbers) : Numbers.GetHaveJiZhi(this.FixedCode, key.Substring(2, 3) == "ZDZ", numbers);
                                        }
                                        else if (this.Group == "不同数系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotBTS(this.FixedCode, numbers) : Numbers.GetHaveBTS(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "大小个数系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotDXGS(this.FixedCode, key.Substring(2, 4) == "DSGS", numbers) : Numbers.GetHaveDXGS(this.FixedCode, key.Substring(2, 4) == "DSGS", numbers);
                                        }
                                        else if (this.Group == "单双个数系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotDSGS(this.FixedCode, key.Substring(2, 4) == "OSGS", numbers) : Numbers.GetHaveDSGS(this.FixedCode, key.Substring(2, 4) == "OSGS", numbers);
                                        }
                                        else if (this.Group == "和尾系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotHW(this.FixedCode, numbers) : Numbers.GetHaveHW(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "和值系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotHZ(this.FixedCode, numbers) : Numbers.GetHaveHZ(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "和值余数系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotHZYS(this.FixedCode, Convert.ToInt32(key[5].ToString()), numbers) : Numbers.GetHaveHZYS(this.FixedCode, Convert.ToInt32(key[5].ToString()), numbers);
                                        }
                                        else if (this.Group == "余数系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotYS(this.FixedCode, Convert.ToInt32(key[3].ToString()), code) : Numbers.GetHaveYS(this.FixedCode, Convert.ToInt32(key[3].ToString()), code);
                                        }
                                        else if (this.Group == "跨度系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotKD(this.FixedCode, numbers) : Numbers.GetHaveKD(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "连号个数系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotLHGS(this.FixedCode, numbers) : Numbers.GetHaveLHGS(this.FixedCode, numbers);
                                        }
                                        else if (this.Group == "形态系列")
                                        {
                                            result = isDM ?
                                                Numbers.GetNotXT(numbers) : Numbers.GetHaveXT(numbers);
                                        }
                                    }
                                    // Recorded only when a new prediction is made, so each cycle
                                    // adds one entry. Add runs for each cycle, so two cycles
                                    // starting on draws with the same Expect would give a
                                    // duplicate key.
                                    excNumbersList.Add(ld.Expect, result);
                                }
                                #endregion

                                #region 是否符合条件结果
                                // Scores the open prediction against this draw. For most groups
                                // the check's raw answer is read as-is when isDM is set and
                                // inverted otherwise.
                                bool logState = false;
                                if (this.Group == "任选系列")
                                {
                                    logState = Numbers.IsRX(rxCount, numbers, result);
                                }
                                else if (this.Group == "基础系列")
                                {
                                    // Matches the position's code as a two-digit item in the
                                    // comma-separated prediction. For example, code 7 becomes "07"
                                    // and is searched for as ",07," inside ",result,", so "07"
                                    // never matches "17".
                                    logState = ("," + result + ",").IndexOf("," + code.ToString().PadLeft(2, '0') + ",") > -1 ? isDM : !isDM;
                                }
                                else if (this.Group == "不定位系列")
                                {
                                    logState = Numbers.IsBDWHave(numbers, result) ? isDM : !isDM;
                                }
                                else if (this.Group == "定位(直选)系列")
                                {
                                    logState = isDM ?
                                        Numbers.IsDWHave(numbers, result) : Numbers.IsDWNot(numbers, result);
                                }
                                else if (this.Group == "组选系列")
                                {
                                    // Keys containing "ZX" use one check and other keys use
                                    // IsZ2Z6Have; isDM has no effect here.
                                    logState = key.IndexOf("ZX") > -1 ? Numbers.IsZXHave(numbers, result) : Numbers.IsZ2Z6Have(numbers, result);
                                }
                                else if (this.Group == "大小系列")
                                {
                                    logState = Numbers.IsSize(code, result) ? isDM : !isDM;
                                }
                                else if (this.Group == "单双系列")
                                {
                                    logState = Numbers.IsMono(code, result) ? isDM : !isDM;
                                }
                                else if (this.Group == "012路系列")
                                {
                                    logState = Numbers.Is012(code, result) ? isDM : !isDM;
                                }
                                else if (this.Group == "质合系列")
                                {
                                    logState = Numbers.IsZhiHe(code, result) ? isDM : !isDM;
                                }
                                else if (this.Group == "单选(大底)系列")
                                {
                                    logState = Numbers.IsDanXuan(result, numbers);
                                }
                                else if (this.Group == "龙虎系列")
                                {
                                    logState = Numbers.IsLong(result, numbers) ? isDM : !isDM;
                                }
                                else if (this.Group == "庄闲系列")
                                {
                                    logState = Numbers.IsZhuangXian(result, numbers) ? isDM : !isDM;
                                }
                                else if (this.Group == "顺子系列")
                                {
                                    logState = Numbers.IsShun(result, key.Substring(2, 2) == "SZ", numbers) ? isDM : !isDM;
                                }
                                else if (this.Group == "极值系列")
                                {
                                    logState = Numbers.IsJiZhi(result, key.Substring(2, 3) == "ZDZ", numbers) ? isDM : !isDM;
                                }
                                else if (this.Group == "不同数系列")
                                {
                                    logState = Numbers.IsBTS(result, numbers) ? isDM : !isDM;
                                }
                                else if (this.Group == "大小个数系列")
                                {
                                    logState = Numbers.IsDXGS(result, key.Substring(2, 4) == "DSGS", numbers) ? isDM : !isDM;
                                }
                                else if (this.Group == "单双个数系列")
                                {
                                    logState = Numbers.IsDSGS(result, key.Substring(2, 4) == "OSGS", numbers) ? isDM : !isDM;
                                }
                                else if (this.Group == "和尾系列")
                                {
                                    logState = Numbers.IsHW(result, numbers) ? isDM : !isDM;
                                }
                                else if (this.Group == "和值系列")
                                {
                                    logState = Numbers.IsHZ(result, numbers) ? isDM : !isDM;
                                }
                                else if (this.Group == "和值余数系列")
                                {
                                    logState = Numbers.IsHZYS(result, Convert.ToInt32(key[5].ToString()), numbers) ? isDM : !isDM;
                                }
                                else if (this.Group == "余数系列")
                                {
                                    logState = Numbers.IsYS(result, Convert.ToInt32(key[3].ToString()), code) ? isDM : !isDM;
                                }
                                else if (this.Group == "跨度系列")
                                {
                                    logState = Numbers.IsKD(result, numbers) ? isDM : !isDM;
                                }
                                else if (this.Group == "连号个数系列")
                                {
                                    logState = Numbers.IsLHGS(result, numbers) ? isDM : !isDM;
                                }
                                else if (this.Group == "形态系列")
                                {
                                    logState = Numbers.IsXT(result, numbers) ? isDM : !isDM;
                                }
                                #endregion

                                #region 统计结果
                                // A hit closes the cycle at once: the prediction is cleared, the
                                // draw counter resets, and the hit streak grows while the miss
                                // streak resets.
                                if (logState)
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
                                else
                                {
                                    // A miss closes the cycle only on its last draw. Worked case
                                    // with PlanCycel 3 and outcomes miss, hit, miss, miss, miss:
                                    // the hit on draw 2 ends cycle 1; draws 3 to 5 fill cycle 2,
                                    // which ends as a miss. The result is hitCount 1 and count 2.
                                    if (cycleDraws == this.PlanCycel)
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
                                #endregion
                            }
                        }

                        // Hit rate as a percentage rounded to two places. With the case above, 1 /
                        // 2 * 100 gives 50.00. It is 0 when no cycle has completed.
                        decimal correctRate = count <= 0 ? 0 : Math.Round((decimal)hitCount / (decimal)count * 100, 2);
                        // For "任选系列" with rxCount 5, candidates above 80% (one-draw cycles) or above
                        // 92% (longer cycles) are dropped. They are not counted and get no
                        // progress refresh.
                        if (this.Group == "任选系列" && rxCount == 5)
                        {
                            if (this.PlanCycel == 1)
                            {
                                if (correctRate > 80) continue;
                            }
                            else if (this.PlanCycel > 1)
                            {
                                if (correctRate > 92) continue;
                            }
                        }
                        // isAdd stays true when there are no conditions. The loop stops at the
                        // first failed condition, so each condition sees true on entry, and an
                        // unrecognised type passes.
                        bool isAdd = true;
                        if (conditionList != null)
                        {
                            for (int i = 0; i < conditionList.Length; i++)
                            {
                                // Each condition reads "type,direction,number": a negative
                                // direction means at most, positive means at least, and zero means
                                // exactly. For example, "ZQL,1,70" requires a hit rate of at least
                                // 70. A malformed entry throws and ends the run through the outer
                                // catch.
                                string[] parts = conditionList[i].Split(',');
                                string whereType = parts[0];
                                int intWhere = Convert.ToInt32(parts[1]);
                                int number = Convert.ToInt32(parts[2]);

                                // Targets by type: ZQL is the hit rate, WCZQ the count of ended
                                // cycles, DQSYZQ the draws into the open cycle, DQLC the current
                                // miss streak, DQLD the current hit streak, LSZDLC the longest
                                // miss streak, and LSZDLD the longest hit streak.
                                if (whereType == "ZQL")
                                {
                                    if (intWhere < 0)
                                        isAdd = correctRate <= number;
                                    else if (intWhere > 0)
                                        isAdd = correctRate >= number;
                                    else
                                        isAdd = correctRate == number;
                                }
                                else if (whereType == "WCZQ")
                                {
                                    if (intWhere < 0)
                                        isAdd = count <= number;
                                    else if (intWhere > 0)
                                        isAdd = count >= number;
                                    else
                                        isAdd = count == number;
                                }
                                else if (whereType == "DQSYZQ")
                                {
                                    if (intWhere < 0)
                                        isAdd = cycleDraws <= number;
                                    else if (intWhere > 0)
                                        isAdd = cycleDraws >= number;
                                    else
                                        isAdd = cycleDraws == number;
                                }
                                else if (whereType == "DQLC")
                                {
                                    if (intWhere < 0)
                                        isAdd = currentLinkNo <= number;
                                    else if (intWhere > 0)
                                        isAdd = currentLinkNo >= number;
                                    else
                                        isAdd = currentLinkNo == number;
                                }
                                else if (whereType == "DQLD")
                                {
                                    if (intWhere < 0)
                                        isAdd = currentLinkYes <= number;
                                    else if (intWhere > 0)
                                        isAdd = currentLinkYes >= number;
                                    else
                                        isAdd = currentLinkYes == number;
                                }
                                else if (whereType == "LSZDLC")
                                {
                                    if (intWhere < 0)
                                        isAdd = historyMaxLinkNo <= number;
                                    else if (intWhere > 0)
                                        isAdd = historyMaxLinkNo >= number;
                                    else
                                        isAdd = historyMaxLinkNo == number;
                                }
                                else if (whereType == "LSZDLD")
                                {
                                    if (intWhere < 0)
                                        isAdd = historyMaxLinkYes <= number;
                                    else if (intWhere > 0)
                                        isAdd = historyMaxLinkYes >= number;
                                    else
                                        isAdd = historyMaxLinkYes == number;
                                }

                                if (!isAdd)
                                {
                                    break;
                                }
                            }
                        }

                        // The page is refreshed only while rejected candidates are going by, so a
                        // run where every candidate passes shows nothing until the final render.
                        if (!isAdd)
                        {
                            // Uses the Seconds component of the elapsed time, so a refresh happens
                            // once that component passes 2.
                            if ((DateTime.Now - lastRefresh).Seconds > 2)
                            {
                                html.Remove(0, html.Length);

                                // Appends only the rows kept since the last refresh, in the order
                                // found. These rows are unsorted and have no mouse handlers until
                                // the final render replaces them.
                                for (int i = updataHTMLFCount; i < this.FormulaList.Count; i++)
                                {
                                    lf = this.FormulaList[i];

                                    html.Append("<tr class=\"datagrid-row\" Index=\"" + i + "\">");

                                    html.Append("<td class=\"datagrid-td-rownumber\" style=\"" + (i == 0 ? "width:38px;" : "") + "text-align:center;\">" + (i + 1) + "</td>");
                                    html.Append("<td style=\"width:58px;text-align:center;\">" + lf.CorrectRate + "%</td>");
                                    html.Append("<td style=\"width:78px;text-align:center;\">" + lf.OKCycle + "</td>");
                                    html.Append("<td style=\"width:68px;text-align:center;\">" + lf.LastPeriod + "</td>");
                                    html.Append("<td style=\"width:68px;text-align:center;\">" + lf.CurrentLinkYes + "</td>");
                                    html.Append("<td style=\"width:68px;text-align:center;\">" + lf.CurrentLinkNo + "</td>");
                                    html.Append("<td style=\"width:88px;text-align:center;\">" + lf.HistoryMaxLinkYes + "</td>");
                                    html.Append("<td style=\"width:88px;text-align:center;\">" + lf.HistoryMaxLinkNo + "</td>");
                                    html.Append("<td style=\"text-align:left;border-right:0px;\"><input style=\"width:100%;border:0px;padding-left:8px;padding-right:8px;\" readonly=\"readonly\" ContextMenu=\"false\" type=\"text\" value=\"" + lf.ShowNumbers + "\" /></td>");

                                    html.Append("</tr>");
                                }

                                // Row markup is inserted into a single-quoted script string as-is.
                                this.ExJs("$('#tableFormula').append('" + html.ToString() + "');");

                                // Marks which rows are already on the page, so the next refresh
                                // appends only newer ones.
                                updataHTMLFCount = this.FormulaList.Count;

                                lastRefresh = DateTime.Now;
                            }
                        }
                        else
                        {
                            lf = new LotteryFormula();
                            // Unauthorized sessions still keep candidates and their statistics,
                            // but no prediction text is stored for display.
                            if (Session.IsAuthorize)
                            {
                                // A null result means the last cycle ended on the final draw. A
                                // fresh random prediction for the next cycle is then built and
                                // stored as CurNumbers. If a cycle is still open, CurNumbers stays
                                // unset and the open prediction is shown.
                                if (string.IsNullOrEmpty(result))
                                {
                                    if (this.Group == "任选系列" || this.Group == "基础系列" ||
                                    this.Group == "不定位系列" || this.Group == "组选系列" ||
                                    this.Group == "极值系列")
                                    {
                                        result = Numbers.GetNumbers(this.FixedCode);
                                    }
                                    else if (this.Group == "定位(直选)系列")
                                    {
                                        result = Numbers.GetArrayNumbers(this.FixedCode, this.NumberCount);
                                    }
                                    else if (this.Group == "大小系列")
                                    {
                                        result = Numbers.GetRSize();
                                    }
                                    else if (this.Group == "单双系列")
                                    {
                                        result = Numbers.GetRMono();
                                    }
                                    else if (this.Group == "012路系列")
                                    {
                                        result = Numbers.GetR012(this.FixedCode).Replace(",", " ");
                                    }
                                    else if (this.Group == "质合系列")
                                    {
                                        result = Numbers.GetRZhiHe();
                                    }
                                    else if (this.Group == "单选(大底)系列")
                                    {
                                        result = Numbers.GetRDanXuan(this.FixedCode, this.NumberCount);
                                    }
                                    else if (this.Group == "龙虎系列")
                                    {
                                        result = Numbers.GetRLong();
                                    }
                                    else if (this.Group == "庄闲系列")
                                    {
                                        result = Numbers.GetRZhuangXian();
                                    }
                                    else if (this.Group == "顺子系列")
                                    {
                                        result = Numbers.GetRShun(this.FixedCode, this.NumberCount);
                                    }
                                    else if (this.Group == "不同数系列")
                                    {
                                        result = Numbers.GetRBTS(this.FixedCode, this.NumberCount);
                                    }
                                    else if (this.Group == "大小个数系列")
                                    {
                                        result = Numbers.GetRDXGS(this.FixedCode, this.NumberCount);
                                    }
                                    else if (this.Group == "单双个数系列")
                                    {
                                        result = Numbers.GetRDSGS(this.FixedCode, this.NumberCount);
                                    }
                                    else if (this.Group == "和尾系列")
                                    {
                                        result = Numbers.GetRHW(this.FixedCode);
                                    }
                                    else if (this.Group == "和值系列")
                                    {
                                        result = Numbers.GetRHZ(this.FixedCode, this.NumberCount);
                                    }
                                    else if (this.Group == "和值余数系列")
                                    {
                                        result = Numbers.GetRHZYS(this.FixedCode, this.NumberCount);
                                    }
                                    else if (this.Group == "连号个数系列")
                                    {
                                        result = Numbers.GetRLHGS(this.FixedCode, this.NumberCount);
                                    }
                                    else if (this.Group == "形态系列")
                                    {
                                        result = Numbers.GetRXT();
                                    }
                                    else if (this.Group == "跨度系列")
                                    {
                                        // Uses the number of selected code positions rather than
                                        // NumberCount.
                                        result = Numbers.GetRKD(this.FixedCode, codeIndexes.Count);
                                    }
                                    else if (this.Group == "余数系列")
                                    {
                                        result = Numbers.GetRYS(this.FixedCode, Convert.ToInt32(key[3].ToString()));
                                    }
                                    lf.CurNumbers = result;
                                }
                                
                                // Commas become the group separator, which is always a space by
                                // this point.
                                lf.ShowNumbers = result.Replace(",", sep);
                            }
                            else
                            {
                                lf.ShowNumbers = "[未授权]";
                            }
                            // Random unique key for each formula, with no hyphens.
                            lf.Key = Guid.NewGuid().ToString("N");
                            lf.CorrectRate = correctRate;
                            lf.OKCycle = count;
                            // Draws left in the open cycle. For example, PlanCycel 3 with one draw
                            // into the cycle gives 2; a cycle that just ended gives the full 3.
                            lf.LastPeriod = this.PlanCycel - cycleDraws;
                            lf.CurrentLinkYes = currentLinkYes;
                            lf.CurrentLinkNo = currentLinkNo;
                            lf.HistoryMaxLinkYes = historyMaxLinkYes;
                            lf.HistoryMaxLinkNo = historyMaxLinkNo;
                            // The same dictionary is stored on the formula; it is created fresh
                            // for each candidate.
                            lf.ExceptNumbers = excNumbersList;
                            lf.FixedCode = this.FixedCode;
                            lf.PlanCycle = this.PlanCycel;

                            this.FormulaList.Add(lf);

                            searchFCount++;
                        }
                    }

                    // Final render: the kept list is sorted by hit rate, highest first, and the
                    // table is replaced with rows carrying the mouse handlers used for selection.
                    html.Remove(0, html.Length);
                    // The reordered list is what AddFormula indexes into, so the Index attribute
                    // written below matches the list position.
                    this.FormulaList = this.FormulaList.OrderByDescending(p => p.CorrectRate).ToList();

                    for (int i = 0; i < this.FormulaList.Count; i++)
                    {
                        lf = this.FormulaList[i];

                        html.Append("<tr class=\"datagrid-row\" onmousedown=\"EasyGridRowMouseDown(this);\" onmousemove=\"EasyGridRowMouseMove(this);\" onmouseup=\"EasyGridRowMouseUp(this);\" Index=\"" + i + "\">");

                        html.Append("<td class=\"datagrid-td-rownumber\" style=\"" + (i == 0 ? "width:38px;" : "") + "text-align:center;\">" + (i + 1) + "</td>");
                        html.Append("<td style=\"width:58px;text-align:center;\">" + lf.CorrectRate + "%</td>");
                        html.Append("<td style=\"width:78px;text-align:center;\">" + lf.OKCycle + "</td>");
                        html.Append("<td style=\"width:68px;text-align:center;\">" + lf.LastPeriod + "</td>");
                        html.Append("<td style=\"width:68px;text-align:center;\">" + lf.CurrentLinkYes + "</td>");
                        html.Append("<td style=\"width:68px;text-align:center;\">" + lf.CurrentLinkNo + "</td>");
                        html.Append("<td style=\"width:88px;text-align:center;\">" + lf.HistoryMaxLinkYes + "</td>");
                        html.Append("<td style=\"width:88px;text-align:center;\">" + lf.HistoryMaxLinkNo + "</td>");
                        // The authorization is checked again at render time; unauthorized rows
                        // show the marker text in red.
                        html.Append("<td style=\"text-align:left;border-right:0px;\"><input style=\"width:100%;border:0px;padding-left:8px;padding-right:8px;" + (Session.IsAuthorize ? "" : "color:red;") + "\" readonly=\"readonly\" ContextMenu=\"false\" type=\"text\" value=\"" + (Session.IsAuthorize ? lf.ShowNumbers : "[未授权]") + "\" /></td>");

                        html.Append("</tr>");
                    }

                    // html() replaces all progress rows appended during the search.
                    this.ExJs("$('#tableFormula').html('" + html.ToString() + "');");

                }
                catch (ThreadAbortException) { }
                catch (Exception ex) { this.Error("错误：" + ex.Message); }
                finally
                {
                    // Runs after success, failure or abort, so the loading tip always closes and
                    // the buttons come back.
                    this.CloseLoading();
                    this.ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
                }
                // Reached only when no abort happened, because a ThreadAbortException is raised
                // again at the end of its catch block.
                this.SearchThread = null;
            });
            // Search returns at once, and the page is updated from the worker through ExJs.
            this.SearchThread.Start();

            #endregion
        }


        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            // Aborting raises ThreadAbortException in the worker. Its finally block also closes
            // the loading tip and resets the buttons, so that work happens twice here.
            try
            {
                if (this.SearchThread != null)
                {
                    this.SearchThread.Abort(); this.SearchThread = null;
                }
            }
            catch { }
            this.CloseLoading();
            this.ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            // The base close handling runs first, then any running worker is aborted so it stops
            // scripting a page that is gone.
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
        /// <param name="indexs"></param>
        public void AddFormula(string indexs)
        {
            // indexs lists table row indexes joined by '|', which map to positions in the sorted
            // FormulaList.
            string formulaName = "";

            // Creates an empty play entry for the key if it is missing. The entry stays in memory
            // even if the dialog is cancelled; only a successful add saves it.
            if (!Session.UserConfig.PlayInfoList.ContainsKey(this.Key))
            {
                Session.UserConfig.PlayInfoList[this.Key] = new PlayInfo();
            }
            PlayInfo pi = Session.UserConfig.PlayInfoList[this.Key];

            if (pi.FormulaList == null)
            {
                pi.FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>();
            }

            // The proposed name is based on the existing count. For example, two saved formulas
            // suggest "公式3".
            frmFormulaName frm = new frmFormulaName("公式" + (pi.FormulaList.Count + 1));
            DialogResult nameResult = frm.ShowDialog();
            // A modal dialog is not disposed by closing it; its name field stays readable.
            frm.Dispose();
            if (nameResult != DialogResult.OK)
            {
                return;
            }

            // Authorization is checked only after the name dialog closes with OK.
            if (!Session.IsAuthorize)
            {
                this.Warning("未授权！"); return;
            }

            formulaName = frm.FormulaName;

            // The saving runs through ExThread, and the overwrite prompts and messages are shown
            // from there.
            this.ExThread(delegate()
            {
                try
                {
                    string[] indexsArray = indexs.Split('|');

                    int count = 0;
                    for (int i = 0; i < indexsArray.Length; i++)
                    {
                        // A single row uses the entered name as-is; several rows get suffixes,
                        // such as name_1 and name_2.
                        string name = indexsArray.Length == 1 ? formulaName : formulaName + "_" + (i + 1);
                        // A new name is saved directly; an existing one is replaced only if the
                        // user agrees, and a declined row is skipped.
                        if (!pi.FormulaList.ContainsKey(name) || this.MsgYesNo("系统提示", "公式名称【" + name + "】已存在，是否覆盖保存？"))
                        {
                            // A non-numeric or out-of-range index throws and is reported by the
                            // catch below.
                            LotteryFormula lf = this.FormulaList[Convert.ToInt32(indexsArray[i])];

                            XmlDictionary<int, LotteryFormulaMin> formula = new XmlDictionary<int, LotteryFormulaMin>();
                            LotteryFormulaMin lfm = new LotteryFormulaMin();
                            lfm.ExceptNumbers = lf.ExceptNumbers;
                            lfm.CurNumbers = lf.CurNumbers;
                            // The saved entry keeps the starting prediction of each cycle and the
                            // current prediction, keyed by FixedCode; the statistics are not
                            // saved.
                            formula.Add(this.FixedCode, lfm);

                            // Replaces the whole dictionary for an existing name, so any other
                            // entries under that name are dropped.
                            if (pi.FormulaList.ContainsKey(name))
                            {
                                pi.FormulaList[name] = formula;
                            }
                            else
                            {
                                pi.FormulaList.Add(name, formula);
                            }

                            if (string.IsNullOrEmpty(this.AddFirst))
                            {
                                this.AddFirst = name;
                            }
                            count++;
                        }
                    }
                    // Settings are saved and success is reported only if at least one row was
                    // written.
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
