/*
 * Searches recent lottery draw history for randomly generated prediction formulas of one play
 * type, keeps the ones whose replayed record passes the user's filters, and shows them in an HTML
 * table. The constructor stores the play settings and loads the page hidden, and HTMLInitCompleted
 * later reveals it. Search starts a worker thread that fills FormulaList, appends progress rows
 * while it rejects candidates, and at the end replaces the table with rows sorted by correct rate.
 * Stop and OnClosed abort that worker. AddFormula copies the chosen rows of FormulaList, looked up
 * by row index, into the saved play info for Key.
 */
using L.BrineLor.Controls;
using L.BrineLor.Controls.Common;
using L.BrineLor.KLSF.Classes;
using L.BrineLor.KLSF.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace L.BrineLor.KLSF
{
    /// <summary>
    /// Marking the class visible to COM lets its public methods be called from script when an
    /// instance is handed to a hosted browser as its scripting object.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class frmSearchFormula : ProjectWebForm
    {
        /// <summary>
        /// Group selects which family of generators and hit tests the worker uses. Key is a code
        /// whose first, second and last characters and final two characters pick positions and
        /// variants, so Search needs Key to have at least two characters.
        /// </summary>
        string Group = "", Key = "";
        /// <summary>
        /// LotteryDataCount is how many of the newest draws each candidate is replayed over.
        /// FixedCode is passed to the number generators and becomes the key of a saved formula.
        /// PlanCycel is the most draws one prediction may stay open before it counts as a failed
        /// cycle.
        /// </summary>
        int LotteryDataCount, FixedCode, PlanCycel;
        /// <summary>
        /// Holds the results of the latest search in the order they were found, then sorted by rate
        /// at the end. AddFormula looks entries up by the row indexes of the final table, so the
        /// two stay aligned only until a new search refills the list.
        /// </summary>
        List<LotteryFormula> FormulaList = new List<LotteryFormula>();
        /// <summary>
        /// Holds the worker started by Search. Stop and OnClosed abort it and clear this field, and
        /// the worker also clears it when it ends normally.
        /// </summary>
        System.Threading.Thread SearchThread;
        /// <summary>
        /// Holds the name of the first formula saved through AddFormula. Once it is set, later
        /// saves leave it unchanged.
        /// </summary>
        public string AddFirst;

        /// <summary>
        /// Stores the play settings and sets up the window. The name argument is used only in the
        /// title.
        /// </summary>
        public frmSearchFormula(string group, string key, string name, int lotteryDataCount, int fixedCode, int planCycel)
        {
            this.Group = group;
            this.Key = key;
            this.LotteryDataCount = lotteryDataCount;
            this.FixedCode = fixedCode;
            this.PlanCycel = planCycel;

            this.Text = "搜索新公式 - " + name;
            this.Size = new System.Drawing.Size(1000, 570);
            // The starting size is also the minimum, so the window can grow but cannot shrink
            // below 1000 by 570.
            this.MinimumSize = this.Size;
            this.StartPosition = FormStartPosition.CenterScreen;
            // Relative path of the page the form loads. The script strings below address its
            // tableFormula element and its span buttons.
            this.LoadUrl = "Html\\frmSearchFormula.html";
            // Fully transparent until HTMLInitCompleted sets Opacity back to 1, so the window does
            // not appear while the page is still loading.
            this.Opacity = 0;
        }

        /// <summary>
        /// Sets the form opaque, undoing the Opacity of 0 from the constructor, and activates it to
        /// bring it to the front.
        /// </summary>
        public void HTMLInitCompleted()
        {
            Opacity = 1;
            Activate();
        }

        /// <summary>
        /// This starts a background search for sCount formulas that pass the filters.
        /// conditionText holds the filters as "NAME,op,value" entries joined by '|'.
        /// </summary>
        public void Search(int sCount, string conditionText)
        {
            // With no draws to replay, nothing can be scored. The method stops before starting a
            // thread and re-enables the search, select-all and add buttons while disabling stop,
            // which is the same reset the worker performs when it finishes.
            if (Session.UserConfig.LotteryDataList.Count <= 0)
            {
                Msg("没有开奖数据，无法搜索！");
                ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
                return;
            }
            // The search also refuses to start while the message client is disconnected, with the
            // same button reset.
            if (!Session.MessageProcess.Client.IsConnected)
            {
                Msg("网络已断开，正在尝试重新连接，请稍后！");
                ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
                return;
            }

            ShowTipLoading("【如果长时间未搜索到，请停止搜索，降低条件再试】正在搜索公式");

            // Trimming spaces and stray '|' characters means "" or "|" leave no filters, so
            // conditionList becomes null and every candidate is accepted. "ZQL,1,80|" becomes a
            // single entry.
            conditionText = conditionText.Trim().Trim('|');
            string[] conditionList = conditionText == "" ? null : conditionText.Split('|');

            FormulaList.Clear();

            // Everything inside this delegate runs on the worker thread. It changes the page only
            // through ExJs, Msg, Error and CloseLoading.
            SearchThread = ThreadNew(new ThreadMethodHander(() =>
            {
                try
                {
                    FormulaList.Clear();

                    // The builder is reused for every progress refresh and for the final table,
                    // and it is emptied before each use.
                    StringBuilder sb = new StringBuilder();
                    Random random = new Random();
                    // The target count is split into eleven bands for choosing rState. With sCount
                    // 110, rCount is 10, so ten attempts share one key string before the next is
                    // chosen. With sCount below 11, rCount is 0 and the string changes on every
                    // attempt.
                    int rCount = sCount / 11;
                    int rLen = 0, rMax = 11;
                    // The '1' characters in rState decide, for each new prediction, whether the
                    // first or the second generator switch is used. The chance of the first switch
                    // equals the share of '1' characters in the string.
                    string rState = SystemConfig.SearchKeys100;
                    // count is the number of kept formulas, which ends the loop at sCount.
                    // showCount is how many kept formulas already appear as progress rows.
                    int count = 0, showCount = 0;
                    LotteryFormula model = null;
                    // time marks the last progress refresh and is reset after each one.
                    DateTime time = DateTime.Now;
                    // Separator used for display: commas in a kept prediction are replaced by this
                    // space.
                    string cutstring = " ";
                    // haveLen is the pick count for 快乐任选系列, read from Key's last character.
                    // havePos is the open-code index a single-position group reads, or -1 when the
                    // group reads none.
                    int haveLen = 0, havePos = -1;
                    List<int> arrayNumber = null;
                    // key1 and key2 are Key's first two characters and key3 is its last. A Key
                    // shorter than two characters throws here or at the Substring below, and the
                    // catch reports it.
                    string key1 = Key[0].ToString(), key2 = Key[1].ToString(), key3 = Key[Key.Length - 1].ToString();
                    // typeSize is passed to the size generators and the size test. It is 10 by
                    // default in the first group branch, 83 for key1 "Z", 4 when Key contains
                    // "WS", and -1 in every other group.
                    int typeSize = -1;
                    bool haveShow = true;
                    // A Key ending in "SM" flips the sense of most generators and hit tests below,
                    // so a match counts as a miss and a miss counts as a match.
                    if (Key.Substring(Key.Length - 2) == "SM")
                        haveShow = false;

                    // These groups read a single value per draw, either one open-code position or,
                    // for key1 "Z", a sum computed later.
                    if (Group == "基础系列" || Group == "中发白系列" || Group == "大小系列" || Group == "单双系列" || Group == "方位系列" || Group == "质合系列" || Group == "012路系列" || Group == "余数系列")
                    {
                        typeSize = 10;
                        // key1 '1' to '8' maps to open-code index 0 to 7. "Z" leaves havePos at -1
                        // and sets typeSize to 83. Any other key1 leaves both havePos and
                        // curNumber at -1.
                        if (key1 == "1")
                            havePos = 0;
                        else if (key1 == "2")
                            havePos = 1;
                        else if (key1 == "3")
                            havePos = 2;
                        else if (key1 == "4")
                            havePos = 3;
                        else if (key1 == "5")
                            havePos = 4;
                        else if (key1 == "6")
                            havePos = 5;
                        else if (key1 == "7")
                            havePos = 6;
                        else if (key1 == "8")
                            havePos = 7;
                        else if (key1 == "Z")
                            typeSize = 83;
                        // Checked after key1, so a Key containing "WS" gets typeSize 4 even when
                        // key1 is "Z".
                        if (Key.IndexOf("WS") > -1)
                            typeSize = 4;
                    }
                    else if (Group == "不定位系列" || Group == "定位(直选)系列" || Group == "组选系列")
                    {
                        // These groups read several positions into curNumerArry. "H" with key2 "2"
                        // or "3" takes positions 6,7 or 5,6,7, "Q" takes 0,1 or 0,1,2, and "S"
                        // takes all eight. Any other combination leaves arrayNumber null.
                        if (key1 == "H")
                        {
                            if (key2 == "2")
                                arrayNumber = new List<int>() { 6, 7 };
                            else if (key2 == "3")
                                arrayNumber = new List<int>() { 5, 6, 7 };
                        }
                        else if (key1 == "Q")
                        {
                            if (key2 == "2")
                                arrayNumber = new List<int>() { 0, 1 };
                            else if (key2 == "3")
                                arrayNumber = new List<int>() { 0, 1, 2 };
                        }
                        else if (key1 == "S")
                            arrayNumber = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7 };
                    }
                    else if (Group == "龙虎系列" || Group == "庄闲系列")
                        arrayNumber = new List<int>() { 0, 7 };
                    else if (Group == "和值余数系列")
                        arrayNumber = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7 };
                    else if (Group == "快乐任选系列" || Group == "和值余数系列" || Group == "扩展系列1" || Group == "扩展系列2")
                    {
                        // Only 快乐任选系列 reads haveLen from Key's last character, and Convert.ToInt32
                        // throws if that character is not a digit. Every group in this branch
                        // reads all eight positions.
                        if (Group == "快乐任选系列")
                            haveLen = Convert.ToInt32(key3);
                        arrayNumber = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7 };
                    }

                    // Each pass builds and scores one candidate. count grows only when a candidate
                    // passes the filters, so strict filters can keep this loop running until Stop
                    // aborts the thread.
                    while (count < sCount)
                    {
                        if (rLen >= rCount)
                        {
                            // --rMax walks 10, 9 and so on down to 1 through the key strings. Then
                            // 0 and -1 both fall to SearchKeys0, and at -1 rMax resets to 11, so
                            // the next switch starts again at 10. The sequence of bands is
                            // therefore 100, 100, 90 … 10, 0, 0, 100, 90 and so on.
                            switch (--rMax)
                            {
                                case 10:
                                    rState = SystemConfig.SearchKeys100;
                                    break;
                                case 9:
                                    rState = SystemConfig.SearchKeys90;
                                    break;
                                case 8:
                                    rState = SystemConfig.SearchKeys80;
                                    break;
                                case 7:
                                    rState = SystemConfig.SearchKeys70;
                                    break;
                                case 6:
                                    rState = SystemConfig.SearchKeys60;
                                    break;
                                case 5:
                                    rState = SystemConfig.SearchKeys50;
                                    break;
                                case 4:
                                    rState = SystemConfig.SearchKeys40;
                                    break;
                                case 3:
                                    rState = SystemConfig.SearchKeys30;
                                    break;
                                case 2:
                                    rState = SystemConfig.SearchKeys20;
                                    break;
                                case 1:
                                    rState = SystemConfig.SearchKeys10;
                                    break;
                                default:
                                    rState = SystemConfig.SearchKeys0;
                                    break;
                            }
                            if (rMax < 0)
                                rMax = 11;
                            rLen = 0;
                        }
                        // rLen counts attempts within the current band, including rejected ones.
                        rLen++;

                        // These are per-candidate counters. lNoCount is the draws in the open
                        // cycle, okCount the closed cycles and yesCount the successful ones.
                        // linkYes and linkNo are the current streaks of successful and failed
                        // cycles, and the two maxima are the longest such streaks seen.
                        int lNoCount = 0, okCount = 0, yesCount = 0, linkYes = 0, linkNo = 0, linkNoMax = 0, linkYesMax = 0;

                        // result holds the open prediction. Null means no cycle is open, so the
                        // next draw starts one.
                        string result = null;
                        // Records each prediction under the Expect value of the draw that opened
                        // its cycle. It is stored on a kept formula and later saved by AddFormula.
                        XmlDictionary<string, string> exceptNumbers = new XmlDictionary<string, string>();
                        // Holds the list's lock while all draws are replayed for this candidate,
                        // so any code that locks the same list waits until the replay ends.
                        lock (Session.UserConfig.LotteryDataList)
                        {
                            // Replays the newest LotteryDataCount draws, oldest first. With 50
                            // draws and LotteryDataCount 30, m runs from 20 to 49. With
                            // LotteryDataCount 100, m starts at -50 and is raised to 0 on the
                            // first pass, so all 50 draws are used.
                            for (int m = Session.UserConfig.LotteryDataList.Count - LotteryDataCount; m < Session.UserConfig.LotteryDataList.Count; m++)
                            {
                                if (m < 0)
                                    m = 0;
                                lNoCount++;

                                LotteryData data = Session.UserConfig.LotteryDataList[m];
                                // Open codes are comma-separated and parsed as integers. Groups
                                // that read positions up to index 7 need at least eight entries.
                                string[] openCode = data.OpenCode.Split(',');

                                int curNumber = -1;

                                if (havePos > -1)
                                    curNumber = Convert.ToInt32(openCode[havePos]);
                                // curNumerArry runs parallel to arrayNumber: entry c holds the
                                // open code at position arrayNumber[c].
                                int[] curNumerArry = null;
                                if (arrayNumber != null)
                                {
                                    curNumerArry = new int[arrayNumber.Count];
                                    for (int c = 0; c < arrayNumber.Count; c++)
                                        curNumerArry[c] = Convert.ToInt32(openCode[arrayNumber[c]]);
                                }
                                else
                                {
                                    if (Group == "大小系列" || Group == "单双系列")
                                    {
                                        // A key1 of "Z" replaces the position value with the sum
                                        // of every open code in the draw.
                                        if (key1 == "Z")
                                        {
                                            curNumber = 0;
                                            for (int i = 0; i < openCode.Length; i++)
                                                curNumber += Convert.ToInt32(openCode[i]);
                                        }
                                        // "WS" keeps the last digit and "HS" adds the first two
                                        // digits, whether curNumber came from the sum or from one
                                        // position. A sum of 87 gives 7 under "WS" and 15 under
                                        // "HS". A value of 5 is padded to "05" and gives 5.
                                        if (Key.IndexOf("WS") > -1)
                                            curNumber = curNumber % 10;
                                        else if (Key.IndexOf("HS") > -1)
                                        {
                                            string twoDigits = curNumber.ToString().PadLeft(2, '0');
                                            curNumber = Convert.ToInt32(twoDigits[0].ToString()) + Convert.ToInt32(twoDigits[1].ToString());
                                        }
                                    }
                                }

                                // A new prediction is made only when no cycle is open. It is built
                                // by the group's generator from this draw's values in curNumber or
                                // curNumerArry.
                                if (string.IsNullOrEmpty(result))
                                {
                                    int state = -1;
                                    // state is -1 here, so the random character of rState decides:
                                    // a '1' selects the first switch, and any other character
                                    // selects the second.
                                    bool useHave = state == -1 ? rState[random.Next(0, rState.Length)] == '1' : state == 1;
                                    if (useHave)
                                    {
                                        // In most groups, haveShow picks the "Have" generator and
                                        // its absence picks the "Not" one. 快乐任选 and 组选 ignore
                                        // haveShow, and 不定位 passes one randomly chosen position
                                        // value to its "Have" generator.
                                        switch (Group)
                                        {
                                            case "快乐任选系列":
                                                result = Numbers.GetHaveRX(FixedCode, haveLen, curNumerArry);
                                                break;
                                            case "基础系列":
                                                result = !haveShow ? Numbers.GetNotNumbers(FixedCode, curNumber) : Numbers.GetHaveNumbers(FixedCode, curNumber);
                                                break;
                                            case "不定位系列":
                                                result = !haveShow ? Numbers.GetNotNumbers(FixedCode, curNumerArry) : Numbers.GetHaveNumbers(FixedCode, curNumerArry[random.Next(0, curNumerArry.Length)]);
                                                break;
                                            case "中发白系列":
                                                result = haveShow ? Numbers.GetHaveZFB(FixedCode, curNumber) : Numbers.GetNotZFB(FixedCode, curNumber);
                                                break;
                                            case "定位(直选)系列":
                                                result = haveShow ? Numbers.GetHaveArrayNumbers(FixedCode, curNumerArry) : Numbers.GetNotArrayNumbers(FixedCode, curNumerArry);
                                                break;
                                            case "组选系列":
                                                result = Numbers.GetHaveNumbers(FixedCode, curNumerArry);
                                                break;
                                            case "大小系列":
                                                result = haveShow ? Numbers.GetHaveSize(curNumber, typeSize) : Numbers.GetNotSize(curNumber, typeSize);
                                                break;
                                            case "单双系列":
                                                result = haveShow ? Numbers.GetHaveMono(curNumber) : Numbers.GetNotMono(curNumber);
                                                break;
                                            case "龙虎系列":
                                                result = haveShow ? Numbers.GetHaveLong(curNumerArry) : Numbers.GetNotLong(curNumerArry);
                                                break;
                                            case "庄闲系列":
                                                result = haveShow ? Numbers.GetHaveZhuangXian(curNumerArry) : Numbers.GetNotZhuangXian(curNumerArry);
                                                break;
                                            case "方位系列":
                                                result = haveShow ? Numbers.GetHaveFangWei(FixedCode, curNumber) : Numbers.GetNotFangWei(FixedCode, curNumber);
                                                break;
                                            case "质合系列":
                                                result = haveShow ? Numbers.GetHaveZhiHe(curNumber) : Numbers.GetNotZhiHe(curNumber);
                                                break;
                                            case "012路系列":
                                                result = haveShow ? Numbers.GetHave012(FixedCode, curNumber) : Numbers.GetNot012(FixedCode, curNumber);
                                                break;
                                            case "和值余数系列":
                                                result = haveShow ? Numbers.GetHaveHZYS(FixedCode, Convert.ToInt32(key1), curNumerArry) : Numbers.GetNotHZYS(FixedCode, Convert.ToInt32(key1), curNumerArry);
                                                break;
                                            case "扩展系列1":
                                                // A Key starting with "KD" picks that generator.
                                                // Otherwise the bool passed is true only when Key's
                                                // first three characters are "ZDZ".
                                                if (Key.IndexOf("KD") == 0)
                                                    result = haveShow ? Numbers.GetHaveKD(FixedCode, curNumerArry) : Numbers.GetNotKD(FixedCode, curNumerArry);
                                                else
                                                    result = haveShow ? Numbers.GetHaveJiZhi(FixedCode, Key.Substring(0, 3) == "ZDZ", curNumerArry) : Numbers.GetNotJiZhi(FixedCode, Key.Substring(0, 3) == "ZDZ", curNumerArry);
                                                break;
                                            case "扩展系列2":
                                                // key1 selects the generator. D and X share one
                                                // generator through true and false, as do O and T. A
                                                // key1 outside these six leaves result null.
                                                switch (key1)
                                                {
                                                    case "H":
                                                        result = haveShow ? Numbers.GetHaveHW(FixedCode, curNumerArry) : Numbers.GetNotHW(FixedCode, curNumerArry);
                                                        break;
                                                    case "L":
                                                        result = haveShow ? Numbers.GetHaveLHGS(FixedCode, curNumerArry) : Numbers.GetNotLHGS(FixedCode, curNumerArry);
                                                        break;
                                                    case "D":
                                                        result = haveShow ? Numbers.GetHaveDXGS(FixedCode, true, curNumerArry) : Numbers.GetNotDXGS(FixedCode, true, curNumerArry);
                                                        break;
                                                    case "X":
                                                        result = haveShow ? Numbers.GetHaveDXGS(FixedCode, false, curNumerArry) : Numbers.GetNotDXGS(FixedCode, false, curNumerArry);
                                                        break;
                                                    case "O":
                                                        result = haveShow ? Numbers.GetHaveDSGS(FixedCode, true, curNumerArry) : Numbers.GetNotDSGS(FixedCode, true, curNumerArry);
                                                        break;
                                                    case "T":
                                                        result = haveShow ? Numbers.GetHaveDSGS(FixedCode, false, curNumerArry) : Numbers.GetNotDSGS(FixedCode, false, curNumerArry);
                                                        break;
                                                }
                                                break;
                                            case "余数系列":
                                                // key2 is read as an integer here, so it must be a
                                                // digit.
                                                result = haveShow ? Numbers.GetHaveYS(FixedCode, Convert.ToInt32(key2), curNumber) : Numbers.GetNotYS(FixedCode, Convert.ToInt32(key2), curNumber);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // This switch mirrors the first one with "Have" and "Not"
                                        // swapped, so for the same Key the two branches produce
                                        // opposite kinds of prediction.
                                        switch (Group)
                                        {
                                            case "快乐任选系列":
                                                result = Numbers.GetNotRX(FixedCode, haveLen, curNumerArry);
                                                break;
                                            case "基础系列":
                                                result = !haveShow ? Numbers.GetHaveNumbers(FixedCode, curNumber) : Numbers.GetNotNumbers(FixedCode, curNumber);
                                                break;
                                            case "不定位系列":
                                                result = !haveShow ? Numbers.GetHaveNumbers(FixedCode, curNumerArry[random.Next(0, curNumerArry.Length)]) : Numbers.GetNotNumbers(FixedCode, curNumerArry);
                                                break;
                                            case "中发白系列":
                                                result = haveShow ? Numbers.GetNotZFB(FixedCode, curNumber) : Numbers.GetHaveZFB(FixedCode, curNumber);
                                                break;
                                            case "定位(直选)系列":
                                                result = haveShow ? Numbers.GetNotArrayNumbers(FixedCode, curNumerArry) : Numbers.GetHaveArrayNumbers(FixedCode, curNumerArry);
                                                break;
                                            case "组选系列":
                                                result = Numbers.GetNotNumbers(FixedCode, curNumerArry);
                                                break;
                                            case "大小系列":
                                                result = haveShow ? Numbers.GetNotSize(curNumber, typeSize) : Numbers.GetHaveSize(curNumber, typeSize);
                                                break;
                                            case "单双系列":
                                                result = haveShow ? Numbers.GetNotMono(curNumber) : Numbers.GetHaveMono(curNumber);
                                                break;
                                            case "龙虎系列":
                                                result = haveShow ? Numbers.GetNotLong(curNumerArry) : Numbers.GetHaveLong(curNumerArry);
                                                break;
                                            case "庄闲系列":
                                                result = haveShow ? Numbers.GetNotZhuangXian(curNumerArry) : Numbers.GetHaveZhuangXian(curNumerArry);
                                                break;
                                            case "方位系列":
                                                result = haveShow ? Numbers.GetNotFangWei(FixedCode, curNumber) : Numbers.GetHaveFangWei(FixedCode, curNumber);
                                                break;
                                            case "质合系列":
                                                result = haveShow ? Numbers.GetNotZhiHe(curNumber) : Numbers.GetHaveZhiHe(curNumber);
                                                break;
                                            case "012路系列":
                                                result = haveShow ? Numbers.GetNot012(FixedCode, curNumber) : Numbers.GetHave012(FixedCode, curNumber);
                                                break;
                                            case "和值余数系列":
                                                result = haveShow ? Numbers.GetNotHZYS(FixedCode, Convert.ToInt32(key1), curNumerArry) : Numbers.GetHaveHZYS(FixedCode, Convert.ToInt32(key1), curNumerArry);
                                                break;
                                            case "扩展系列1":
                                                if (Key.IndexOf("KD") == 0)
                                                    result = haveShow ? Numbers.GetNotKD(FixedCode, curNumerArry) : Numbers.GetHaveKD(FixedCode, curNumerArry);
                                                else
                                                    result = haveShow ? Numbers.GetNotJiZhi(FixedCode, Key.Substring(0, 3) == "ZDZ", curNumerArry) : Numbers.GetHaveJiZhi(FixedCode, Key.Substring(0, 3) == "ZDZ", curNumerArry);
                                                break;
                                            case "扩展系列2":
                                                switch (key1)
                                                {
                                                    case "H":
                                                        result = haveShow ? Numbers.GetNotHW(FixedCode, curNumerArry) : Numbers.GetHaveHW(FixedCode, curNumerArry);
                                                        break;
                                                    case "L":
                                                        result = haveShow ? Numbers.GetNotLHGS(FixedCode, curNumerArry) : Numbers.GetHaveLHGS(FixedCode, curNumerArry);
                                                        break;
                                                    case "D":
                                                        result = haveShow ? Numbers.GetNotDXGS(FixedCode, true, curNumerArry) : Numbers.GetHaveDXGS(FixedCode, true, curNumerArry);
                                                        break;
                                                    case "X":
                                                        result = haveShow ? Numbers.GetNotDXGS(FixedCode, false, curNumerArry) : Numbers.GetHaveDXGS(FixedCode, false, curNumerArry);
                                                        break;
                                                    case "O":
                                                        result = haveShow ? Numbers.GetNotDSGS(FixedCode, true, curNumerArry) : Numbers.GetHaveDSGS(FixedCode, true, curNumerArry);
                                                        break;
                                                    case "T":
                                                        result = haveShow ? Numbers.GetNotDSGS(FixedCode, false, curNumerArry) : Numbers.GetHaveDSGS(FixedCode, false, curNumerArry);
                                                        break;
                                                }
                                                break;
                                            case "余数系列":
                                                result = haveShow ? Numbers.GetNotYS(FixedCode, Convert.ToInt32(key2), curNumber) : Numbers.GetHaveYS(FixedCode, Convert.ToInt32(key2), curNumber);
                                                break;
                                        }
                                    }
                                    // An entry is added once per cycle, at the draw where the
                                    // prediction is made. Draws inside an open cycle add nothing.
                                    exceptNumbers.Add(data.Expect, result);
                                }

                                // isHit is true when the open prediction counts as a hit for this
                                // draw, with the haveShow sense already applied.
                                bool isHit = false;
                                // 基础系列 wraps both sides in commas so only whole tokens match. For
                                // example, result "03,07" with curNumber 7 looks for ",07," inside
                                // ",03,07," and matches. 快乐任选 and 组选 use the test's answer as it
                                // is, and 定位 picks its Have or Not test by haveShow instead of
                                // flipping the result.
                                if (Group == "快乐任选系列")
                                    isHit = Numbers.IsRX(haveLen, curNumerArry, result);
                                else if (Group == "基础系列")
                                    isHit = ("," + result + ",").IndexOf("," + curNumber.ToString().PadLeft(2, '0') + ",") > -1 ? haveShow : !haveShow;
                                else if (Group == "不定位系列")
                                    isHit = Numbers.IsBDWHave(curNumerArry, result) ? haveShow : !haveShow;
                                else if (Group == "中发白系列")
                                    isHit = Numbers.IsZFB(curNumber, result) ? haveShow : !haveShow;
                                else if (Group == "定位(直选)系列")
                                    isHit = haveShow ? Numbers.IsDWHave(curNumerArry, result) : Numbers.IsDWNot(curNumerArry, result);
                                else if (Group == "组选系列")
                                    isHit = Key.IndexOf("ZX") > -1 ? Numbers.IsZXHave(curNumerArry, result) : Numbers.IsZ2Z6Have(curNumerArry, result);
                                else if (Group == "大小系列")
                                    isHit = Numbers.IsSize(curNumber, typeSize, result) ? haveShow : !haveShow;
                                else if (Group == "单双系列")
                                    isHit = Numbers.IsMono(curNumber, result) ? haveShow : !haveShow;
                                else if (Group == "龙虎系列")
                                    isHit = Numbers.IsLong(result, curNumerArry) ? haveShow : !haveShow;
                                else if (Group == "庄闲系列")
                                    isHit = Numbers.IsZhuangXian(result, curNumerArry) ? haveShow : !haveShow;
                                else if (Group == "方位系列")
                                    isHit = Numbers.IsFangWei(result, curNumber) ? haveShow : !haveShow;
                                else if (Group == "质合系列")
                                    isHit = Numbers.IsZhiHe(curNumber, result) ? haveShow : !haveShow;
                                else if (Group == "012路系列")
                                    isHit = Numbers.Is012(curNumber, result) ? haveShow : !haveShow;
                                else if (Group == "和值余数系列")
                                    isHit = Numbers.IsHZYS(result, Convert.ToInt32(key1), curNumerArry) ? haveShow : !haveShow;
                                else if (Group == "扩展系列1")
                                {
                                    // The tests here read the same Key characters as the
                                    // generators did, so each prediction is checked by the test
                                    // matching the kind that produced it.
                                    if (Key.IndexOf("KD") == 0)
                                        isHit = Numbers.IsKD(result, curNumerArry) ? haveShow : !haveShow;
                                    else
                                        isHit = Numbers.IsJiZhi(result, Key.Substring(0, 3) == "ZDZ", curNumerArry) ? haveShow : !haveShow;
                                }
                                else if (Group == "扩展系列2")
                                {
                                    // A key1 outside these six leaves isHit false, so such draws
                                    // only move the cycle toward failure.
                                    switch (key1)
                                    {
                                        case "H":
                                            isHit = Numbers.IsHW(result, curNumerArry) ? haveShow : !haveShow;
                                            break;
                                        case "L":
                                            isHit = Numbers.IsLHGS(result, curNumerArry) ? haveShow : !haveShow;
                                            break;
                                        case "D":
                                            isHit = Numbers.IsDXGS(result, true, curNumerArry) ? haveShow : !haveShow;
                                            break;
                                        case "X":
                                            isHit = Numbers.IsDXGS(result, false, curNumerArry) ? haveShow : !haveShow;
                                            break;
                                        case "O":
                                            isHit = Numbers.IsDSGS(result, true, curNumerArry) ? haveShow : !haveShow;
                                            break;
                                        case "T":
                                            isHit = Numbers.IsDSGS(result, false, curNumerArry) ? haveShow : !haveShow;
                                            break;
                                    }
                                }
                                else if (Group == "余数系列")
                                    isHit = Numbers.IsYS(result, Convert.ToInt32(key2), curNumber) ? haveShow : !haveShow;

                                // A hit closes the cycle as a success. The prediction is dropped
                                // so the next draw makes a new one, the success streak grows and
                                // the failure streak resets. Three successful cycles in a row give
                                // linkYes 3.
                                if (isHit)
                                {
                                    result = null;
                                    lNoCount = 0;

                                    yesCount++;
                                    okCount++;
                                    linkYes++;
                                    if (linkYes > linkYesMax)
                                        linkYesMax = linkYes;
                                    linkNo = 0;
                                }
                                else if (lNoCount == PlanCycel)
                                {
                                    // Without a hit, the cycle fails once it has run PlanCycel
                                    // draws. With PlanCycel 3 and three misses in a row, the third
                                    // draw brings lNoCount to 3 and closes the cycle. lNoCount is
                                    // at least 1 at this point, so a PlanCycel of 0 or less never
                                    // closes a cycle by failure.
                                    result = null;
                                    lNoCount = 0;

                                    okCount++;
                                    linkNo++;
                                    if (linkNo > linkNoMax)
                                        linkNoMax = linkNo;
                                    linkYes = 0;
                                }
                            }
                        }

                        // The rate covers closed cycles only. For example, 12 hits in 16 closed
                        // cycles gives 75.00. It is 0 when no cycle has closed.
                        decimal rate = okCount <= 0 ? 0 : Math.Round((decimal)yesCount / (decimal)okCount * 100, 2);
                        // Filters are combined with AND. Each entry sets isAdd, and the loop stops
                        // at the first false. An entry with an unrecognised name leaves isAdd as
                        // it was. An entry without three comma-separated parts, or with a
                        // non-numeric op or value, throws, and the catch below ends the search.
                        bool isAdd = true;
                        if (conditionList != null)
                        {
                            for (int i = 0; i < conditionList.Length; i++)
                            {
                                string[] parts = conditionList[i].Split(',');
                                string name = parts[0];
                                // Only the sign of op matters: negative means at most value,
                                // positive means at least value, and zero means exactly value.
                                // "ZQL,1,80" keeps rates of 80.00 and above; the int value is
                                // compared with the decimal rate.
                                int op = Convert.ToInt32(parts[1]), value = Convert.ToInt32(parts[2]);
                                // Each name compares one counter: ZQL the rate, WCZQ okCount,
                                // DQSYZQ lNoCount, DQLC linkNo, DQLD linkYes, LSZDLC linkNoMax and
                                // LSZDLD linkYesMax.
                                if (name == "ZQL")
                                {
                                    if (op < 0)
                                        isAdd = rate <= value;
                                    else if (op > 0)
                                        isAdd = rate >= value;
                                    else
                                        isAdd = rate == value;
                                }
                                else if (name == "WCZQ")
                                {
                                    if (op < 0)
                                        isAdd = okCount <= value;
                                    else if (op > 0)
                                        isAdd = okCount >= value;
                                    else
                                        isAdd = okCount == value;
                                }
                                else if (name == "DQSYZQ")
                                {
                                    // After the replay, lNoCount is the number of draws in the
                                    // still-open cycle, or 0 if the last draw closed one.
                                    if (op < 0)
                                        isAdd = lNoCount <= value;
                                    else if (op > 0)
                                        isAdd = lNoCount >= value;
                                    else
                                        isAdd = lNoCount == value;
                                }
                                else if (name == "DQLC")
                                {
                                    if (op < 0)
                                        isAdd = linkNo <= value;
                                    else if (op > 0)
                                        isAdd = linkNo >= value;
                                    else
                                        isAdd = linkNo == value;
                                }
                                else if (name == "DQLD")
                                {
                                    if (op < 0)
                                        isAdd = linkYes <= value;
                                    else if (op > 0)
                                        isAdd = linkYes >= value;
                                    else
                                        isAdd = linkYes == value;
                                }
                                else if (name == "LSZDLC")
                                {
                                    if (op < 0)
                                        isAdd = linkNoMax <= value;
                                    else if (op > 0)
                                        isAdd = linkNoMax >= value;
                                    else
                                        isAdd = linkNoMax == value;
                                }
                                else if (name == "LSZDLD")
                                {
                                    if (op < 0)
                                        isAdd = linkYesMax <= value;
                                    else if (op > 0)
                                        isAdd = linkYesMax >= value;
                                    else
                                        isAdd = linkYesMax == value;
                                }

                                if (!isAdd)
                                    break;
                            }
                        }

                        if (!isAdd)
                        {
                            // Progress is refreshed only when a candidate is rejected, and only
                            // when the Seconds component of the elapsed TimeSpan since the last
                            // refresh exceeds 2.
                            if ((DateTime.Now - time).Seconds > 2)
                            {
                                sb.Remove(0, sb.Length);
                                // Appends only the rows kept since the last refresh, starting at
                                // showCount. These rows carry an Index attribute but no mouse
                                // handlers, and the final render replaces them all.
                                for (int i = showCount; i < FormulaList.Count; i++)
                                {
                                    model = FormulaList[i];
                                    sb.Append("<tr class=\"datagrid-row\" Index=\"" + i + "\">");
                                    sb.Append("<td class=\"datagrid-td-rownumber\" style=\"" + (i == 0 ? "width:38px;" : "") + "text-align:center;\">" + (i + 1) + "</td>");
                                    sb.Append("<td style=\"width:58px;text-align:center;\">" + model.CorrectRate + "%</td>");
                                    sb.Append("<td style=\"width:78px;text-align:center;\">" + model.OKCycle + "</td>");
                                    sb.Append("<td style=\"width:68px;text-align:center;\">" + model.LastPeriod + "</td>");
                                    sb.Append("<td style=\"width:68px;text-align:center;\">" + model.CurrentLinkYes + "</td>");
                                    sb.Append("<td style=\"width:68px;text-align:center;\">" + model.CurrentLinkNo + "</td>");
                                    sb.Append("<td style=\"width:88px;text-align:center;\">" + model.HistoryMaxLinkYes + "</td>");
                                    sb.Append("<td style=\"width:88px;text-align:center;\">" + model.HistoryMaxLinkNo + "</td>");
                                    sb.Append("<td style=\"text-align:left;border-right:0px;\"><input style=\"width:100%;border:0px;padding-left:8px;padding-right:8px;\" readonly=\"readonly\" ContextMenu=\"false\" type=\"text\" value=\"" + model.ShowNumbers + "\" /></td>");
                                    sb.Append("</tr>");
                                }
                                // The row markup uses only double quotes, so it can sit inside the
                                // single-quoted JavaScript string given to ExJs. A single quote in
                                // any cell would end that string early.
                                ExJs("$('#tableFormula').append('" + sb.ToString() + "');");
                                showCount = FormulaList.Count;
                                time = DateTime.Now;
                            }
                        }
                        else
                        {
                            // The candidate is kept. When authorised and no cycle is open after
                            // the replay, a fresh prediction is drawn without reference to history
                            // and stored as CurNumbers. When a cycle is still open, the open
                            // prediction is shown and CurNumbers is not set here.
                            model = new LotteryFormula();
                            if (Session.IsAuthorize)
                            {
                                if (string.IsNullOrEmpty(result))
                                {
                                    switch (Group)
                                    {
                                        case "快乐任选系列":
                                        case "基础系列":
                                        case "不定位系列":
                                        case "组选系列":
                                            // These four groups share the plain number generator.
                                            // 定位 and several 扩展系列2 generators also take
                                            // arrayNumber.Count, the number of positions the Key
                                            // reads.
                                            result = Numbers.GetNumbers(FixedCode);
                                            break;
                                        case "中发白系列":
                                            result = Numbers.GetZFB(FixedCode);
                                            break;
                                        case "定位(直选)系列":
                                            result = Numbers.GetArrayNumbers(FixedCode, arrayNumber.Count);
                                            break;
                                        case "大小系列":
                                            result = Numbers.GetRSize();
                                            break;
                                        case "单双系列":
                                            result = Numbers.GetRMono();
                                            break;
                                        case "龙虎系列":
                                            result = Numbers.GetRLong();
                                            break;
                                        case "庄闲系列":
                                            result = Numbers.GetRZhuangXian();
                                            break;
                                        case "方位系列":
                                            result = Numbers.GetRFangWei(FixedCode);
                                            break;
                                        case "质合系列":
                                            result = Numbers.GetRZhiHe();
                                            break;
                                        case "012路系列":
                                            // Commas become spaces for this group before the
                                            // display replacement below.
                                            result = Numbers.GetR012(FixedCode).Replace(",", " ");
                                            break;
                                        case "和值余数系列":
                                            result = Numbers.GetRHZYS(FixedCode, Convert.ToInt32(key1));
                                            break;
                                        case "扩展系列1":
                                            if (Key.IndexOf("KD") == 0)
                                                result = Numbers.GetRKD(FixedCode);
                                            else
                                                result = Numbers.GetRJiZhi(FixedCode, Key.Substring(0, 3) == "ZDZ");
                                            break;
                                        case "扩展系列2":
                                            switch (key1)
                                            {
                                                case "H":
                                                    result = Numbers.GetRHW(FixedCode);
                                                    break;
                                                case "L":
                                                    result = Numbers.GetRLHGS(FixedCode, arrayNumber.Count);
                                                    break;
                                                case "D":
                                                case "X":
                                                    result = Numbers.GetRDXGS(FixedCode, arrayNumber.Count);
                                                    break;
                                                case "O":
                                                case "T":
                                                    result = Numbers.GetRDSGS(FixedCode, arrayNumber.Count);
                                                    break;
                                            }
                                            break;
                                        case "余数系列":
                                            result = Numbers.GetRYS(FixedCode, Convert.ToInt32(key2));
                                            break;
                                    }
                                    model.CurNumbers = result;
                                }
                                // Commas in the prediction become cutstring spaces for display.
                                model.ShowNumbers = result.Replace(",", cutstring);
                            }
                            else
                                model.ShowNumbers = "[未授权]";
                            // A new GUID in "N" format, 32 hex digits without hyphens, gives each
                            // result its own Key.
                            model.Key = Guid.NewGuid().ToString("N");
                            model.CorrectRate = rate;
                            model.OKCycle = okCount;
                            // Counts the draws left in the open cycle. With PlanCycel 3 and
                            // lNoCount 1, LastPeriod is 2. With no open cycle it equals PlanCycel.
                            model.LastPeriod = PlanCycel - lNoCount;
                            model.CurrentLinkYes = linkYes;
                            model.CurrentLinkNo = linkNo;
                            model.HistoryMaxLinkYes = linkYesMax;
                            model.HistoryMaxLinkNo = linkNoMax;
                            // Each candidate gets its own new dictionary, so kept formulas never
                            // share recorded predictions.
                            model.ExceptNumbers = exceptNumbers;
                            model.FixedCode = FixedCode;
                            model.PlanCycle = PlanCycel;
                            FormulaList.Add(model);
                            count++;
                        }
                    }

                    // From here the final table is built once the target count has been reached.
                    sb.Remove(0, sb.Length);

                    // Sorted by rate, highest first. OrderByDescending is stable, so equal rates
                    // keep the order in which they were found. The row Index written below is the
                    // position in this sorted list, and AddFormula uses it to look the formula up.
                    FormulaList = FormulaList.OrderByDescending(p => p.CorrectRate).ToList();
                    for (int i = 0; i < FormulaList.Count; i++)
                    {
                        model = FormulaList[i];
                        // Final rows also wire the page's row mouse handlers, which the progress
                        // rows lack.
                        sb.Append("<tr class=\"datagrid-row\" onmousedown=\"EasyGridRowMouseDown(this);\" onmousemove=\"EasyGridRowMouseMove(this);\" onmouseup=\"EasyGridRowMouseUp(this);\" Index=\"" + i + "\">");
                        sb.Append("<td class=\"datagrid-td-rownumber\" style=\"" + (i == 0 ? "width:38px;" : "") + "text-align:center;\">" + (i + 1) + "</td>");
                        sb.Append("<td style=\"width:58px;text-align:center;\">" + model.CorrectRate + "%</td>");
                        sb.Append("<td style=\"width:78px;text-align:center;\">" + model.OKCycle + "</td>");
                        sb.Append("<td style=\"width:68px;text-align:center;\">" + model.LastPeriod + "</td>");
                        sb.Append("<td style=\"width:68px;text-align:center;\">" + model.CurrentLinkYes + "</td>");
                        sb.Append("<td style=\"width:68px;text-align:center;\">" + model.CurrentLinkNo + "</td>");
                        sb.Append("<td style=\"width:88px;text-align:center;\">" + model.HistoryMaxLinkYes + "</td>");
                        sb.Append("<td style=\"width:88px;text-align:center;\">" + model.HistoryMaxLinkNo + "</td>");
                        // Authorisation is checked again while rendering. Without it, the cell
                        // shows the placeholder in red whatever ShowNumbers holds.
                        sb.Append("<td style=\"text-align:left;border-right:0px;\"><input style=\"width:100%;border:0px;padding-left:8px;padding-right:8px;" + (Session.IsAuthorize ? "" : "color:red;") + "\" readonly=\"readonly\" ContextMenu=\"false\" type=\"text\" value=\"" + (Session.IsAuthorize ? model.ShowNumbers : "[未授权]") + "\" /></td>");
                        sb.Append("</tr>");
                    }
                    // Replaces the table's whole content, including every progress row appended
                    // earlier.
                    ExJs("$('#tableFormula').html('" + sb.ToString() + "');");
                }
                catch (System.Threading.ThreadAbortException)
                {

                }
                catch (Exception ex)
                {
                    // Other failures, such as a malformed filter or a Key too short for a
                    // Substring, are shown to the user. The finally block still runs afterwards.
                    Error("错误：" + ex.Message);
                }
                finally
                {
                    // Runs after success, error and abort alike, so the loading tip closes and the
                    // buttons return to their idle state.
                    CloseLoading();

                    ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
                }
                // An aborted thread does not reach this line because ThreadAbortException is
                // rethrown after its catch. Stop and OnClosed clear the field themselves in that
                // case.
                SearchThread = null;
            }));
            SearchThread.Start();
        }

        /// <summary>
        /// Aborts the worker and swallows any exception from Abort. The reset after the try also
        /// runs when no search is active, so pressing stop always leaves the page idle.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (SearchThread != null)
                {
                    SearchThread.Abort();
                    SearchThread = null;
                }
            }
            catch
            {
            }
            CloseLoading();
            ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
        }

        /// <summary>
        /// Calls the base first, then aborts any running worker so it does not keep replaying draws
        /// after the window is gone.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            try
            {
                if (SearchThread != null)
                    SearchThread.Abort();
            }
            catch (Exception)
            {
            }
            SearchThread = null;
        }

        /// <summary>
        /// indexs is a '|'-separated list of row indexes into FormulaList, as written in the Index
        /// attributes of the final table. The method asks for a name, then saves each chosen
        /// formula under Key.
        /// </summary>
        public void AddFormula(string indexs)
        {
            string formulaName = "";

            // Creates the PlayInfo for Key and its formula dictionary on first use, so the default
            // name below can count the existing formulas.
            if (!Session.UserConfig.PlayInfoList.ContainsKey(Key))
                Session.UserConfig.PlayInfoList[Key] = new PlayInfo();
            PlayInfo pi = Session.UserConfig.PlayInfoList[Key];
            if (pi.FormulaList == null)
                pi.FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>();

            // The default name counts existing formulas: with four saved, it offers "公式5".
            frmFormulaName form = new frmFormulaName("公式" + (pi.FormulaList.Count + 1));
            DialogResult nameResult = form.ShowDialog();
            // A modal dialog is not disposed by closing it; its name field stays readable.
            form.Dispose();
            if (nameResult != DialogResult.OK)
                return;

            // Authorisation is checked after the dialog, so an unauthorised user sees the name
            // prompt before the warning.
            if (!Session.IsAuthorize)
            {
                Warning("未授权！");
                return;
            }

            formulaName = form.FormulaName;

            // Saving runs inside the delegate passed to ExThread. Prompts go through MsgYesNo, and
            // outcomes go through MsgOK or Error.
            ExThread(new ThreadMethodHander(() =>
            {
                try
                {
                    string[] indexArry = indexs.Split('|');
                    int count = 0;
                    for (int i = 0; i < indexArry.Length; i++)
                    {
                        // A single index saves under the typed name. Several are saved as name_1,
                        // name_2 and so on in the order given, so "A" with "3|0" saves row 3 as
                        // A_1 and row 0 as A_2.
                        string name = indexArry.Length == 1 ? formulaName : formulaName + "_" + (i + 1);
                        // An existing name is overwritten only if the user agrees. Declining skips
                        // that row without counting it.
                        if (!pi.FormulaList.ContainsKey(name) || MsgYesNo("系统提示", "公式名称【" + name + "】已存在，是否覆盖保存？"))
                        {
                            // A non-numeric or out-of-range index throws and ends the loop through
                            // the catch. Formulas stored before it remain in pi.FormulaList, but
                            // SavePlayInfo is not reached.
                            LotteryFormula model = FormulaList[Convert.ToInt32(indexArry[i])];
                            // Each saved formula is a one-entry dictionary keyed by this form's
                            // FixedCode. It holds the recorded predictions and the CurNumbers of
                            // the chosen result.
                            XmlDictionary<int, LotteryFormulaMin> formula = new XmlDictionary<int, LotteryFormulaMin>();
                            LotteryFormulaMin lfm = new LotteryFormulaMin()
                            {
                                ExceptNumbers = model.ExceptNumbers,
                                CurNumbers = model.CurNumbers
                            };
                            formula.Add(FixedCode, lfm);
                            if (pi.FormulaList.ContainsKey(name))
                                pi.FormulaList[name] = formula;
                            else
                                pi.FormulaList.Add(name, formula);
                            // AddFirst takes the first name saved while it is empty and keeps it
                            // across later calls.
                            if (string.IsNullOrEmpty(AddFirst))
                                AddFirst = name;
                            count++;
                        }
                    }
                    // Saves once after the loop, and only if at least one formula was stored.
                    if (count > 0)
                    {
                        Session.UserConfig.SavePlayInfo(Key);
                        MsgOK("公式添加成功！");
                    }
                }
                catch (Exception ex)
                {
                    Error("添加出错：" + ex.Message);
                }
            }));
        }
    }
}
