using L.BrineLor.K3.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace L.BrineLor.K3
{
    /// <summary>
    /// ComVisible lets script in the embedded page call this form's public methods, such as
    /// HTMLInitCompleted, Search, Stop and AddFormula.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class frmSearchFormula : ProjectWebForm
    {
        private int LotteryDataCount;
        private int FixedCode;
        private int PlanCycel;
        private string Group = "";
        private string Key = "";

        /// <summary>
        /// Group and Key pick which number rule is searched. Key is read by character position and
        /// suffix, so it must have at least two characters. fixedCode is passed to every number
        /// generator. planCycel is how many draws one pick may run before it counts as a miss.
        /// </summary>
        public frmSearchFormula(string group, string key, string name, int lotteryDataCount, int fixedCode, int planCycel)
        {
            Group = group;
            Key = key;

            FormulaList = new List<LotteryFormula>();

            LotteryDataCount = lotteryDataCount;
            FixedCode = fixedCode;
            PlanCycel = planCycel;

            this.Text = "搜索新公式 - " + name;

            this.Size = new System.Drawing.Size(1000, 570);
            this.MinimumSize = this.Size;
            this.StartPosition = FormStartPosition.CenterScreen;

            // The form stays invisible until the page reports through HTMLInitCompleted that it
            // has loaded. This avoids showing an empty window.
            this.LoadUrl = "Html\\frmSearchFormula.html";

            //先隐藏
            this.Opacity = 0;
        }
        #region 线程相关

        private Thread SearchThread;

        private List<LotteryFormula> FormulaList;

        #endregion

        #region FormHTML交互

        /// <summary>
        /// The page calls this once its script is ready. Only then is the form made visible and
        /// brought to the front.
        /// </summary>
        public void HTMLInitCompleted()
        {
            this.Opacity = 1;
            this.Activate();
        }

        #region 搜索

        //搜索
        public void Search(int sCount, string conditionText)
        {
            // Both early exits re-enable the search buttons. The page is expected to disable them
            // before it calls Search.
            if (Session.UserConfig.LotteryDataList.Count <= 0)
            {
                Msg("没有开奖数据，无法搜索！");
                ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
                return;
            }

            if (Session.MessageProcess.Client.IsConnected == false)
            {
                Msg("网络已断开，正在尝试重新连接，请稍后！");
                ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
                return;
            }

            ShowTipLoading("【如果长时间未搜索到，请停止搜索，降低条件再试】正在搜索公式");

            // Conditions arrive as "key,type,number" entries joined by '|'. Outer blanks and stray
            // separators are stripped, and an empty result means no filtering.
            conditionText = conditionText.Trim().Trim('|');
            var conditionList = conditionText == "" ? null : conditionText.Split('|');

            // Results from any earlier search are dropped. Row indices shown in the grid and used
            // by AddFormula refer only to this list.
            FormulaList.Clear();
            SearchThread = ThreadNew(delegate
            {
                try
                {
                    FormulaList.Clear();

                    StringBuilder js = new StringBuilder();
                    System.Random random = new Random();

                    // Candidate generation runs in eleven stages of sCount / 11 attempts each. For
                    // example, sCount = 110 gives 10 attempts per stage. Attempts include rejected
                    // candidates, not only found formulas.
                    int planPeriod = sCount / 11;
                    int planNumber = 0;
                    int planWeiNum = 11;
                    // Each character gives equal weight to one random draw. This string holds 98
                    // '1's out of 100, so at first a pick follows the key's own mode about 98% of
                    // the time.
                    string planArrayStr = "1111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111100";

                    int searchCount = 0;
                    int htmlLoadIndex = 0;

                    DateTime htmlLoadTime = DateTime.Now.AddMilliseconds(0);
                    LotteryFormula formula = null;

                    string spaceStr = " ";
                    int selectZero = 0;

                    int weiIndex = -1;
                    List<int> weis = null;

                    int sizeIndex = -1;
                    bool isHaveMode = true;
                    // Keys ending in "SM" run in reverse mode: a hit means the draw falls outside
                    // the chosen numbers instead of inside them.
                    if (Key.Substring(Key.Length - 2) == "SM") isHaveMode = false;

                    // The first character selects the position or variant and the second the
                    // sub-variant. The last character is also read as a number for 任选系列.
                    string keyFirst = Key[0].ToString();
                    string keySecond = Key[1].ToString();
                    string keyLast = Key[Key.Length - 1].ToString();

                    // These groups test a single position (weiIndex 0 to 2). "Z" instead tests the
                    // sum of all digits, with sizeIndex 10 in place of 3.
                    if (Group == "基础系列" || Group == "大小系列" || Group == "奇偶系列" || Group == "质合系列" || Group == "012路系列" || Group == "余数系列")
                    {
                        sizeIndex = 3;
                        if (keyFirst == "1") weiIndex = 0;
                        else if (keyFirst == "2") weiIndex = 1;
                        else if (keyFirst == "3") weiIndex = 2;
                        else if (keyFirst == "Z") sizeIndex = 10;
                    }
                    else if (Group == "常规系列" || Group == "任选系列" || Group == "和值余数系列" || Group == "形态系列")
                    {
                        // For 任选系列 the last key character must be a digit, or Convert.ToInt32
                        // throws.
                        if (Group == "任选系列")
                            selectZero = Convert.ToInt32(keyLast);
                        weis = new List<int>();
                        weis.Add(0); weis.Add(1); weis.Add(2);
                    }
                    else if (Group == "不定位系列" || Group == "组选系列" || Group == "定位(直选)系列" || Group == "单选(大底)系列")
                    {
                        // Keys other than those listed leave weis null. Code below that reads
                        // weiNumbers or weis.Count relies on the key matching one of these
                        // branches.
                        if (keyFirst == "H")
                        {
                            if (keySecond == "2")
                            {
                                weis = new List<int>();
                                weis.Add(1); weis.Add(2);
                            }
                        }
                        else if (keyFirst == "Q")
                        {
                            if (keySecond == "2")
                            {
                                weis = new List<int>();
                                weis.Add(0); weis.Add(1);
                            }
                        }
                        else if (keyFirst == "S")
                        {
                            weis = new List<int>();
                            weis.Add(0); weis.Add(1); weis.Add(2);
                        }
                    }
                    // Direct-position numbers are shown without a separator; every other group
                    // shows them space-separated.
                    if (Group == "定位(直选)系列") spaceStr = "";

                    while (searchCount < sCount)
                    {
                        #region

                        // After each stage the share of '1's shrinks, so picks lean more and more
                        // toward the opposite mode. When the counter passes below zero it resets
                        // to 11, so the next decrement restarts at the 98% string. The default
                        // case covers both 0 and -1.
                        if (planNumber >= planPeriod)
                        {
                            switch (--planWeiNum)
                            {
                                case 10: planArrayStr = "1111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111100"; break;
                                case 9: planArrayStr = "1111111111111111111111111111111111111111111111111111111111111111111100000000000000000000000000000000"; break;
                                case 8: planArrayStr = "1111111111111111111111111111111111111111111111111111111100000000000000000000000000000000000000000000"; break;
                                case 7: planArrayStr = "1111111111111111111111111111111111111111111100000000000000000000000000000000000000000000000000000000"; break;
                                case 6: planArrayStr = "1111111111111111111111111111111111110000000000000000000000000000000000000000000000000000000000000000"; break;
                                case 5: planArrayStr = "1111111111111111111111111111000000000000000000000000000000000000000000000000000000000000000000000000"; break;
                                case 4: planArrayStr = "1111111111111111111111100000000000000000000000000000000000000000000000000000000000000000000000000000"; break;
                                case 3: planArrayStr = "1111111111111111000000000000000000000000000000000000000000000000000000000000000000000000000000000000"; break;
                                case 2: planArrayStr = "1111111111100000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"; break;
                                case 1: planArrayStr = "1111110000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"; break;
                                default: planArrayStr = "1110000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"; break;
                            }
                            if (planWeiNum < 0) planWeiNum = 11;

                            planNumber = 0;
                        }
                        // This counts attempts in the current stage, found or not.
                        planNumber++;

                        // lastPeriod is the number of draws since the current pick was made. It
                        // resets when a pick hits or when its cycle runs out.
                        int lastPeriod = 0;

                        // OkNumber counts hits. NoNumber counts finished cycles, whether hit or
                        // fully missed.
                        int OkNumber = 0;
                        int NoNumber = 0;
                        int currentYesNumber = 0;
                        int historyMaxYesNumber = 0;
                        int currentNoNumber = 0;
                        int historyMaxNoNumber = 0;
                        string firstIndexList = null;
                        XmlDictionary<string, string> exceptList = new XmlDictionary<string, string>();

                        #region 开始处理

                        // The history list is locked so that it cannot change while one candidate
                        // is replayed over it.
                        lock (Session.UserConfig.LotteryDataList)
                        {
                            // Only the latest LotteryDataCount draws are replayed. If fewer draws
                            // exist, the whole history is used.
                            int planIndex = Session.UserConfig.LotteryDataList.Count - LotteryDataCount;

                            if (planIndex < 0) planIndex = 0;

                            for (; planIndex < Session.UserConfig.LotteryDataList.Count; planIndex++)
                            {
                                lastPeriod++;

                                LotteryData ld = Session.UserConfig.LotteryDataList[planIndex];
                                // OpenCode is expected to hold comma-separated digits at least as
                                // long as the largest position index in use.
                                string[] arrayNumber = ld.OpenCode.Split(',');

                                int wei = -1;
                                if (weiIndex > -1) wei = Convert.ToInt32(arrayNumber[weiIndex]);

                                int[] weiNumbers = null;
                                if (weis != null)
                                {
                                    weiNumbers = new int[weis.Count];
                                    for (int i = 0; i < weis.Count; i++)
                                    {
                                        weiNumbers[i] = Convert.ToInt32(arrayNumber[weis[i]]);
                                    }
                                }
                                else if (Group == "大小系列" || Group == "奇偶系列")
                                {
                                    // For the sum variant of the size and odd/even groups, wei
                                    // becomes the digit sum instead of one position.
                                    if (keyFirst == "Z")
                                    {
                                        wei = 0;
                                        for (int i = 0; i < arrayNumber.Length; i++)
                                        {
                                            wei += Convert.ToInt32(arrayNumber[i]);
                                        }
                                    }
                                }

                                // A new pick is drawn only when none is pending. A pick stays in
                                // force across draws until it hits or PlanCycel draws pass without
                                // a hit.
                                if (string.IsNullOrEmpty(firstIndexList))
                                {
                                    int isSelectArray = -1;
                                    // isSelectArray is fixed at -1, so the choice always comes
                                    // from a random character of planArrayStr.
                                    bool isSelect = isSelectArray == -1 ? planArrayStr[random.Next(0, planArrayStr.Length)] == '1' : (isSelectArray == 1) ? true : false;
                                    // A selected pick follows the key's mode; otherwise the
                                    // opposite generator is used.
                                    bool isHave = isSelect ? isHaveMode : !isHaveMode;

                                    if (Group == "基础系列")
                                    {
                                        firstIndexList = isHave ? Numbers.GetHaveNumbers(FixedCode, wei) : Numbers.GetNotNumbers(FixedCode, wei);
                                    }
                                    else if (Group == "常规系列")
                                    {
                                        switch (keyFirst)
                                        {
                                            case "H":
                                                if (keySecond == "Z")
                                                    firstIndexList = isHave ? Numbers.GetHaveHZ(FixedCode, weiNumbers) : Numbers.GetNotHZ(FixedCode, weiNumbers);
                                                else
                                                    firstIndexList = isHave ? Numbers.GetHaveHW(FixedCode, weiNumbers) : Numbers.GetNotHW(FixedCode, weiNumbers);
                                                break;
                                            case "B": firstIndexList = isHave ? Numbers.GetHaveBTS(FixedCode, weiNumbers) : Numbers.GetNotBTS(FixedCode, weiNumbers); break;
                                            case "D": firstIndexList = isHave ? Numbers.GetHaveDSGS(FixedCode, weiNumbers) : Numbers.GetNotDSGS(FixedCode, weiNumbers); break;
                                            case "K": firstIndexList = isHave ? Numbers.GetHaveKD(FixedCode, weiNumbers) : Numbers.GetNotKD(FixedCode, weiNumbers); break;
                                            case "L": firstIndexList = isHave ? Numbers.GetHaveLHGS(FixedCode, weiNumbers) : Numbers.GetNotLHGS(FixedCode, weiNumbers); break;
                                            case "J": firstIndexList = isHave ? Numbers.GetHaveJSGS(FixedCode, weiNumbers) : Numbers.GetNotJSGS(FixedCode, weiNumbers); break;
                                            case "Z": firstIndexList = isHave ? Numbers.GetHaveJiZhi(FixedCode, keySecond == "D", weiNumbers) : Numbers.GetNotJiZhi(FixedCode, keySecond == "D", weiNumbers); break;
                                        }
                                    }
                                    else if (Group == "不定位系列")
                                    {
                                        // In have-mode the pick is built from one randomly chosen
                                        // digit of the draw; not-mode uses all the digits.
                                        firstIndexList = isHave ? Numbers.GetHaveNumbers(FixedCode, weiNumbers[random.Next(0, weiNumbers.Length)]) : Numbers.GetNotNumbers(FixedCode, weiNumbers);
                                    }
                                    else if (Group == "组选系列")
                                    {
                                        firstIndexList = isHave ? Numbers.GetHaveNumbers(FixedCode, weiNumbers) : Numbers.GetNotNumbers(FixedCode, weiNumbers);
                                    }
                                    else if (Group == "任选系列")
                                    {
                                        firstIndexList = isHave ? Numbers.GetHaveRX(FixedCode, selectZero, weiNumbers) : Numbers.GetNotRX(FixedCode, selectZero, weiNumbers);
                                    }
                                    else if (Group == "和值余数系列")
                                    {
                                        firstIndexList = isHave ? Numbers.GetHaveHZYS(FixedCode, Convert.ToInt32(keyFirst), weiNumbers) : Numbers.GetNotHZYS(FixedCode, Convert.ToInt32(keyFirst), weiNumbers);
                                    }
                                    else if (Group == "形态系列")
                                    {
                                        switch (keyFirst + keySecond)
                                        {
                                            case "DX": firstIndexList = isHave ? Numbers.GetHaveDXXT(FixedCode, weiNumbers) : Numbers.GetNotDXXT(FixedCode, weiNumbers); break;
                                            case "JO": firstIndexList = isHave ? Numbers.GetHaveJOXT(FixedCode, weiNumbers) : Numbers.GetNotJOXT(FixedCode, weiNumbers); break;
                                            case "ZH": firstIndexList = isHave ? Numbers.GetHaveZHXT(FixedCode, weiNumbers) : Numbers.GetNotZHXT(FixedCode, weiNumbers); break;
                                            case "Z3": firstIndexList = isHave ? Numbers.GetHaveZ3Z6(weiNumbers) : Numbers.GetNotZ3Z6(weiNumbers); break;
                                        }
                                    }
                                    else if (Group == "定位(直选)系列")
                                    {
                                        firstIndexList = isHave ? Numbers.GetHaveArrayNumbers(FixedCode, weiNumbers) : Numbers.GetNotArrayNumbers(FixedCode, weiNumbers);
                                    }
                                    else if (Group == "单选(大底)系列")
                                    {
                                        int index = -1;
                                        if ((index = Key.LastIndexOf("DD")) == 2)
                                        {
                                            firstIndexList = isHave ? Numbers.GetHaveDanXuan(FixedCode, weiNumbers) : Numbers.GetNotDanXuan(FixedCode, weiNumbers);
                                        }
                                        else if ((index = Key.LastIndexOf("012")) == 4)
                                        {
                                            firstIndexList = isHave ? Numbers.GetHaveDX012(FixedCode, weiNumbers) : Numbers.GetNotDX012(FixedCode, weiNumbers);
                                        }
                                        else if ((index = Key.LastIndexOf("DX")) == 4)
                                        {
                                            firstIndexList = isHave ? Numbers.GetHaveDXXT(FixedCode, weiNumbers) : Numbers.GetNotDXXT(FixedCode, weiNumbers);
                                        }
                                        else if ((index = Key.LastIndexOf("JO")) == 4)
                                        {
                                            firstIndexList = isHave ? Numbers.GetHaveJOXT(FixedCode, weiNumbers) : Numbers.GetNotJOXT(FixedCode, weiNumbers);
                                        }
                                        else if ((index = Key.LastIndexOf("ZH")) == 4)
                                        {
                                            firstIndexList = isHave ? Numbers.GetHaveZHXT(FixedCode, weiNumbers) : Numbers.GetNotZHXT(FixedCode, weiNumbers);
                                        }
                                    }
                                    else if (Group == "大小系列")
                                    {
                                        firstIndexList = isHave ? Numbers.GetHaveSize(wei, sizeIndex) : Numbers.GetNotSize(wei, sizeIndex);
                                    }
                                    else if (Group == "奇偶系列")
                                    {
                                        firstIndexList = isHave ? Numbers.GetHaveJO(wei) : Numbers.GetNotJO(wei);
                                    }
                                    else if (Group == "质合系列")
                                    {
                                        firstIndexList = isHave ? Numbers.GetHaveZH(wei) : Numbers.GetNotZH(wei);
                                    }
                                    else if (Group == "012路系列")
                                    {
                                        firstIndexList = isHave ? Numbers.GetHave012(FixedCode, wei) : Numbers.GetNot012(FixedCode, wei);
                                    }
                                    else if (Group == "余数系列")
                                    {
                                        firstIndexList = isHave ? Numbers.GetHaveYS(FixedCode, Convert.ToInt32(keySecond), wei) : Numbers.GetNotYS(FixedCode, Convert.ToInt32(keySecond), wei);
                                    }
                                    // Each new pick is recorded under the draw number it was made
                                    // at. A duplicate draw number in history would make this Add
                                    // fail, which depends on XmlDictionary behaving like a
                                    // dictionary.
                                    exceptList.Add(ld.Expect, firstIndexList);
                                }

                                #region

                                bool isOK = false;
                                if (Group == "基础系列")
                                {
                                    // The result is turned into a hit according to the key's mode,
                                    // not the pick's mode. A not-mode pick in a have-mode key
                                    // therefore scores as a hit only when its numbers appear.
                                    isOK = firstIndexList.IndexOf(wei.ToString()) > -1 ? isHaveMode : !isHaveMode;
                                }
                                else if (Group == "常规系列")
                                {
                                    switch (keyFirst)
                                    {
                                        case "H":
                                            if (keySecond == "Z")
                                                isOK = Numbers.IsHZ(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode;
                                            else
                                                isOK = Numbers.IsHW(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode;
                                            break;
                                        case "B": isOK = Numbers.IsBTS(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode; break;
                                        case "D": isOK = Numbers.IsDSGS(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode; break;
                                        case "K": isOK = Numbers.IsKD(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode; break;
                                        case "L": isOK = Numbers.IsLHGS(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode; break;
                                        case "J": isOK = Numbers.IsJSGS(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode; break;
                                        case "Z": isOK = Numbers.IsJiZhi(firstIndexList, keySecond == "D", weiNumbers) ? isHaveMode : !isHaveMode; break;
                                    }
                                }
                                else if (Group == "不定位系列")
                                {
                                    isOK = Numbers.IsBDWHave(weiNumbers, firstIndexList) ? isHaveMode : !isHaveMode;
                                }
                                else if (Group == "组选系列")
                                {
                                    // Keys containing "ZX" use the ZX check; other keys in this
                                    // group use the Z2/Z6 check. Mode is not applied here.
                                    isOK = Key.IndexOf("ZX") > -1 ? Numbers.IsZXHave(weiNumbers, firstIndexList) : Numbers.IsZ2Z6Have(weiNumbers, firstIndexList);
                                }
                                else if (Group == "任选系列")
                                {
                                    isOK = Numbers.IsRX(selectZero, weiNumbers, firstIndexList);
                                }
                                else if (Group == "和值余数系列")
                                {
                                    isOK = Numbers.IsHZYS(firstIndexList, Convert.ToInt32(keyFirst), weiNumbers) ? isHaveMode : !isHaveMode;
                                }
                                else if (Group == "形态系列")
                                {
                                    switch (keyFirst + keySecond)
                                    {
                                        case "DX": isOK = Numbers.IsDXXT(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode; break;
                                        case "JO": isOK = Numbers.IsJOXT(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode; break;
                                        case "ZH": isOK = Numbers.IsZHXT(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode; break;
                                        case "Z3": isOK = Numbers.IsZ3Z6(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode; break;
                                    }
                                }
                                else if (Group == "定位(直选)系列")
                                {
                                    // This group chooses between two checks by mode, instead of
                                    // inverting one result.
                                    isOK = isHaveMode ? Numbers.IsDWHave(weiNumbers, firstIndexList) : Numbers.IsDWNot(weiNumbers, firstIndexList);
                                }
                                else if (Group == "单选(大底)系列")
                                {
                                    int index = -1;
                                    if ((index = Key.LastIndexOf("DD")) == 2)
                                    {
                                        isOK = Numbers.IsDanXuan(firstIndexList, weiNumbers);
                                    }
                                    else if ((index = Key.LastIndexOf("012")) == 4)
                                    {
                                        isOK = Numbers.IsDX012(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode;
                                    }
                                    else if ((index = Key.LastIndexOf("DX")) == 4)
                                    {
                                        isOK = Numbers.IsDXXT(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode;
                                    }
                                    else if ((index = Key.LastIndexOf("JO")) == 4)
                                    {
                                        isOK = Numbers.IsJOXT(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode;
                                    }
                                    else if ((index = Key.LastIndexOf("ZH")) == 4)
                                    {
                                        isOK = Numbers.IsZHXT(firstIndexList, weiNumbers) ? isHaveMode : !isHaveMode;
                                    }
                                }
                                else if (Group == "大小系列")
                                {
                                    isOK = Numbers.IsSize(wei, sizeIndex, firstIndexList) ? isHaveMode : !isHaveMode;
                                }
                                else if (Group == "奇偶系列")
                                {
                                    isOK = Numbers.IsJO(wei, firstIndexList) ? isHaveMode : !isHaveMode;
                                }
                                else if (Group == "质合系列")
                                {
                                    isOK = Numbers.IsZH(wei, firstIndexList) ? isHaveMode : !isHaveMode;
                                }
                                else if (Group == "012路系列")
                                {
                                    isOK = Numbers.Is012(wei, firstIndexList) ? isHaveMode : !isHaveMode;
                                }
                                else if (Group == "余数系列")
                                {
                                    isOK = Numbers.IsYS(firstIndexList, Convert.ToInt32(keySecond), wei) ? isHaveMode : !isHaveMode;
                                }
                                #endregion

                                // A hit ends the pick's cycle. The pending pick is cleared so the
                                // next draw makes a new one, and the miss streak resets.
                                if (isOK)
                                {
                                    //连红

                                    firstIndexList = null;

                                    lastPeriod = 0;

                                    OkNumber++;
                                    NoNumber++;
                                    currentYesNumber++;

                                    if (currentYesNumber > historyMaxYesNumber)
                                    {
                                        historyMaxYesNumber = currentYesNumber;
                                    }

                                    currentNoNumber = 0;
                                }
                                else
                                {
                                    //连挂
                                    if (lastPeriod == PlanCycel)
                                    {
                                        firstIndexList = null;

                                        lastPeriod = 0;

                                        NoNumber++;
                                        currentNoNumber++;

                                        if (currentNoNumber > historyMaxNoNumber)
                                        {
                                            historyMaxNoNumber = currentNoNumber;
                                        }

                                        currentYesNumber = 0;
                                    }
                                }
                            }
                        }

                        #endregion

                        // This is the hit share of finished cycles as a percentage, rounded to 2
                        // places. For example, 8 hits in 10 cycles gives 80.00. It is 0 when no
                        // cycle has finished.
                        decimal correctRate = NoNumber <= 0 ? 0 : Math.Round((decimal)OkNumber / NoNumber * 100, 2);

                        #region 检查连挂

                        bool findCorrect = true;

                        // Every condition must hold, and the first failing one rejects the
                        // candidate. type < 0 means "at most", type > 0 means "at least", and 0
                        // means "exactly". Each entry must have three comma-separated fields with
                        // integer type and number.
                        if (conditionList != null)
                        {
                            for (int i = 0; i < conditionList.Length; i++)
                            {
                                string[] parts = conditionList[i].Split(',');
                                string key = parts[0];
                                int type = Convert.ToInt32(parts[1]);
                                int number = Convert.ToInt32(parts[2]);

                                // Condition keys map as follows: ZQL is hit rate, WCZQ is finished
                                // cycles, DQSYZQ is draws into the current cycle, DQLC/DQLD are
                                // the current miss/hit streaks, and LSZDLC/LSZDLD are the longest
                                // miss/hit streaks.
                                if (key == "ZQL")
                                {
                                    if (type < 0)
                                        findCorrect = correctRate <= number;
                                    else if (type > 0)
                                        findCorrect = correctRate >= number;
                                    else
                                        findCorrect = correctRate == number;
                                }
                                else if (key == "WCZQ")
                                {
                                    if (type < 0)
                                        findCorrect = NoNumber <= number;
                                    else if (type > 0)
                                        findCorrect = NoNumber >= number;
                                    else
                                        findCorrect = NoNumber == number;
                                }
                                else if (key == "DQSYZQ")
                                {
                                    if (type < 0)
                                        findCorrect = lastPeriod <= number;
                                    else if (type > 0)
                                        findCorrect = lastPeriod >= number;
                                    else
                                        findCorrect = lastPeriod == number;
                                }
                                else if (key == "DQLC")
                                {
                                    if (type < 0)
                                        findCorrect = currentNoNumber <= number;
                                    else if (type > 0)
                                        findCorrect = currentNoNumber >= number;
                                    else
                                        findCorrect = currentNoNumber == number;
                                }
                                else if (key == "DQLD")
                                {
                                    if (type < 0)
                                        findCorrect = currentYesNumber <= number;
                                    else if (type > 0)
                                        findCorrect = currentYesNumber >= number;
                                    else
                                        findCorrect = currentYesNumber == number;
                                }
                                else if (key == "LSZDLC")
                                {
                                    if (type < 0)
                                        findCorrect = historyMaxNoNumber <= number;
                                    else if (type > 0)
                                        findCorrect = historyMaxNoNumber >= number;
                                    else
                                        findCorrect = historyMaxNoNumber == number;
                                }
                                else if (key == "LSZDLD")
                                {
                                    if (type < 0)
                                        findCorrect = historyMaxYesNumber <= number;
                                    else if (type > 0)
                                        findCorrect = historyMaxYesNumber >= number;
                                    else
                                        findCorrect = historyMaxYesNumber == number;
                                }
                                if (!findCorrect) break;
                            }
                        }

                        #endregion

                        // Rejected candidates do not raise searchCount, so the loop keeps going
                        // until sCount formulas pass or Stop aborts the thread. With strict
                        // conditions this can take a long time.
                        if (!findCorrect)
                        {
                            // While it searches, newly found rows are pushed to the grid at most
                            // about every 2 seconds. ts.Seconds is only the seconds part of the
                            // interval, not the total elapsed time.
                            TimeSpan ts = DateTime.Now - htmlLoadTime;
                            if (ts.Seconds > 2)
                            {
                                js.Remove(0, js.Length);
                                int i;
                                for (i = htmlLoadIndex; i < FormulaList.Count; i++)
                                {
                                    formula = FormulaList[i];

                                    // Interim rows use the unsorted list order. The final pass
                                    // replaces them with sorted rows.
                                    js.Append("<tr class=\"datagrid-row\" Index=\"" + i + "\">");
                                    js.Append("<td class=\"datagrid-td-rownumber\" style=\"" + (i == 0 ? "width:38px;" : "") + "text-align:center;\">" + (i + 1) + "</td>");
                                    js.Append("<td style=\"width:58px;text-align:center;\">" + (formula.CorrectRate) + "%</td>");
                                    js.Append("<td style=\"width:78px;text-align:center;\">" + formula.OKCycle + "</td>");
                                    js.Append("<td style=\"width:68px;text-align:center;\">" + formula.LastPeriod + "</td>");
                                    js.Append("<td style=\"width:68px;text-align:center;\">" + formula.CurrentLinkYes + "</td>");
                                    js.Append("<td style=\"width:68px;text-align:center;\">" + formula.CurrentLinkNo + "</td>");
                                    js.Append("<td style=\"width:88px;text-align:center;\">" + formula.HistoryMaxLinkYes + "</td>");
                                    js.Append("<td style=\"width:88px;text-align:center;\">" + formula.HistoryMaxLinkNo + "</td>");
                                    js.Append("<td style=\"text-align:left;border-right:0px;\"><input style=\"width:100%;border:0px;padding-left:8px;padding-right:8px;\" readonly=\"readonly\" ContextMenu=\"false\" type=\"text\" value=\"" + formula.ShowNumbers + "\" /></td>");
                                    js.Append("</tr>");
                                }
                                ExJs("$('#tableFormula').append('" + js.ToString() + "');");
                                // htmlLoadIndex marks the first row not yet sent, so each flush
                                // appends only new formulas.
                                htmlLoadIndex = i;
                                htmlLoadTime = DateTime.Now;
                            }
                            continue;
                        }

                        #region 找到公式

                        formula = new LotteryFormula();
                        if (Session.IsAuthorize)
                        {
                            // If the last cycle in history has closed, there is no pending pick. A
                            // fresh unconditioned pick is made to show as the next play, and only
                            // in that case is it stored as CurNumbers.
                            if (string.IsNullOrEmpty(firstIndexList))
                            {
                                if (Group == "基础系列" || Group == "不定位系列" || Group == "组选系列" || Group == "任选系列")
                                {
                                    firstIndexList = Numbers.GetNumbers(FixedCode);
                                }
                                else if (Group == "常规系列")
                                {
                                    switch (keyFirst)
                                    {
                                        case "H": firstIndexList = keySecond == "Z" ? Numbers.GetRHZ(FixedCode) : Numbers.GetRHW(FixedCode); break;
                                        // weis.Count here depends on the key having filled weis
                                        // earlier. The same is true for the other generators below
                                        // that take weis.Count.
                                        case "B": firstIndexList = Numbers.GetRBTS(FixedCode, weis.Count); break;
                                        case "D": firstIndexList = Numbers.GetRDSGS(FixedCode, weis.Count); break;
                                        case "K": firstIndexList = Numbers.GetRKD(FixedCode); break;
                                        case "L": firstIndexList = Numbers.GetRLHGS(FixedCode, weis.Count); break;
                                        case "J": firstIndexList = Numbers.GetRJSGS(FixedCode, weis.Count); break;
                                        case "Z": firstIndexList = Numbers.GetRJiZhi(FixedCode, keySecond == "D"); break;
                                    }
                                }
                                else if (Group == "和值余数系列")
                                {
                                    firstIndexList = Numbers.GetRHZYS(FixedCode, Convert.ToInt32(keyFirst));
                                }
                                else if (Group == "形态系列")
                                {
                                    switch (keyFirst + keySecond)
                                    {
                                        case "DX": firstIndexList = Numbers.GetRDXXT(FixedCode, weis.Count); break;
                                        case "JO": firstIndexList = Numbers.GetRJOXT(FixedCode, weis.Count); break;
                                        case "ZH": firstIndexList = Numbers.GetRZHXT(FixedCode, weis.Count); break;
                                        case "Z3": firstIndexList = Numbers.GetRZ3Z6(); break;
                                    }
                                }
                                else if (Group == "定位(直选)系列")
                                {
                                    firstIndexList = Numbers.GetArrayNumbers(FixedCode, weis.Count);
                                }
                                else if (Group == "单选(大底)系列")
                                {
                                    int index = -1;
                                    if ((index = Key.LastIndexOf("DD")) == 2)
                                    {
                                        firstIndexList = Numbers.GetRDanXuan(FixedCode, weis.Count);
                                    }
                                    else if ((index = Key.LastIndexOf("012")) == 4)
                                    {
                                        firstIndexList = Numbers.GetRDX012(FixedCode, weis.Count);
                                    }
                                    else if ((index = Key.LastIndexOf("DX")) == 4)
                                    {
                                        firstIndexList = Numbers.GetRDXXT(FixedCode, weis.Count);
                                    }
                                    else if ((index = Key.LastIndexOf("JO")) == 4)
                                    {
                                        firstIndexList = Numbers.GetRJOXT(FixedCode, weis.Count);
                                    }
                                    else if ((index = Key.LastIndexOf("ZH")) == 4)
                                    {
                                        firstIndexList = Numbers.GetRZHXT(FixedCode, weis.Count);
                                    }
                                }
                                else if (Group == "大小系列")
                                {
                                    firstIndexList = Numbers.GetRSize();
                                }
                                else if (Group == "奇偶系列")
                                {
                                    firstIndexList = Numbers.GetRJO();
                                }
                                else if (Group == "质合系列")
                                {
                                    firstIndexList = Numbers.GetRZH();
                                }
                                else if (Group == "012路系列")
                                {
                                    firstIndexList = Numbers.GetR012(FixedCode);
                                }
                                else if (Group == "余数系列")
                                {
                                    firstIndexList = Numbers.GetRYS(FixedCode, Convert.ToInt32(keySecond));
                                }
                                formula.CurNumbers = firstIndexList;
                            }
                            formula.ShowNumbers = firstIndexList.Replace(",", spaceStr);
                        }
                        else
                        {
                            // Unauthorized sessions still get statistics, but the numbers are
                            // hidden.
                            formula.ShowNumbers = "[未授权]";
                        }
                        formula.Key = Guid.NewGuid().ToString("N");
                        formula.CorrectRate = correctRate;
                        formula.OKCycle = NoNumber;
                        // LastPeriod is stored as the draws left in the current cycle. For
                        // example, PlanCycel 5 with 2 draws used gives 3.
                        formula.LastPeriod = PlanCycel - lastPeriod;
                        formula.CurrentLinkYes = currentYesNumber;
                        formula.CurrentLinkNo = currentNoNumber;
                        formula.HistoryMaxLinkYes = historyMaxYesNumber;
                        formula.HistoryMaxLinkNo = historyMaxNoNumber;
                        // These are the picks made at each draw, keyed by draw number. They are
                        // saved with the formula when it is added.
                        formula.ExceptNumbers = exceptList;
                        formula.FixedCode = FixedCode;
                        formula.PlanCycle = PlanCycel;

                        FormulaList.Add(formula);

                        searchCount++;

                        #endregion

                        #endregion
                    }

                    js.Remove(0, js.Length);
                    // The list is sorted by hit rate, best first. Grid rows are then rebuilt so
                    // that each row's Index matches its position in this sorted list, which
                    // AddFormula uses.
                    FormulaList = FormulaList.OrderByDescending(p => p.CorrectRate).ToList();

                    for (int i = 0; i < FormulaList.Count; i++)
                    {
                        formula = FormulaList[i];

                        js.Append("<tr class=\"datagrid-row\" onmousedown=\"EasyGridRowMouseDown(this);\" onmousemove=\"EasyGridRowMouseMove(this);\" onmouseup=\"EasyGridRowMouseUp(this);\" Index=\"" + i + "\">");
                        js.Append("<td class=\"datagrid-td-rownumber\" style=\"" + (i == 0 ? "width:38px;" : "") + "text-align:center;\">" + (i + 1) + "</td>");
                        js.Append("<td style=\"width:58px;text-align:center;\">" + (formula.CorrectRate) + "%</td>");
                        js.Append("<td style=\"width:78px;text-align:center;\">" + formula.OKCycle + "</td>");
                        js.Append("<td style=\"width:68px;text-align:center;\">" + formula.LastPeriod + "</td>");
                        js.Append("<td style=\"width:68px;text-align:center;\">" + formula.CurrentLinkYes + "</td>");
                        js.Append("<td style=\"width:68px;text-align:center;\">" + formula.CurrentLinkNo + "</td>");
                        js.Append("<td style=\"width:88px;text-align:center;\">" + formula.HistoryMaxLinkYes + "</td>");
                        js.Append("<td style=\"width:88px;text-align:center;\">" + formula.HistoryMaxLinkNo + "</td>");
                        js.Append("<td style=\"text-align:left;border-right:0px;\"><input style=\"width:100%;border:0px;padding-left:8px;padding-right:8px;" + (Session.IsAuthorize ? "" : "color:red;") + "\" readonly=\"readonly\" ContextMenu=\"false\" type=\"text\" value=\"" + (!Session.IsAuthorize ? "[未授权]" : formula.ShowNumbers) + "\" /></td>");
                        js.Append("</tr>");
                    }
                    // .html replaces the rows appended during the search, so interim rows with
                    // unsorted indices do not remain.
                    ExJs("$('#tableFormula').html('" + js.ToString() + "');");
                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception ex)
                {
                    Error("错误：" + ex.Message);
                }
                finally
                {
                    CloseLoading();
                    ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
                }
                // This runs only after a normal finish or a handled error. An abort skips it,
                // which is why Stop clears the field itself.
                SearchThread = null;
            });
            SearchThread.Start();
        }

        //停止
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

        protected override void OnClosed(EventArgs e)
        {
            // Any running search is aborted when the window closes so that it does not keep
            // writing to a disposed page.
            base.OnClosed(e);

            try
            {
                if (SearchThread != null) SearchThread.Abort();
            }
            catch (System.Exception)
            {
            }
            SearchThread = null;
        }
        #endregion

        #region 添加公式
        /// <summary>
        /// indexs holds '|'-separated row indices from the final, sorted grid. The entries are
        /// saved into the play settings under Key.
        /// </summary>
        public void AddFormula(string indexs)
        {
            string formulaName = "";
            // The play entry and its formula table are created on first use, so the default name
            // can count existing formulas.
            if (!Session.UserConfig.PlayInfoList.ContainsKey(Key))
            {
                Session.UserConfig.PlayInfoList[Key] = new PlayInfo();
            }
            PlayInfo pi = Session.UserConfig.PlayInfoList[Key];
            if (pi.FormulaList == null)
            {
                pi.FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>();
            }

            // The default name is "公式" followed by the next number. For example, 2 existing
            // formulas gives 公式3.
            frmFormulaName frm = new frmFormulaName("公式" + (pi.FormulaList.Count + 1));
            DialogResult nameResult = frm.ShowDialog();
            // A modal dialog is not disposed by closing it; its name field stays readable.
            frm.Dispose();
            if (nameResult != DialogResult.OK)
                return;

            if (!Session.IsAuthorize)
            {
                Warning("未授权！");
                return;
            }

            formulaName = frm.FormulaName;

            ExThread(delegate
            {
                try
                {
                    string[] indexsArray = indexs.Split('|');
                    int addCorrect = 0;
                    for (int j = 0; j < indexsArray.Length; j++)
                    {
                        // When several rows are added, names get a suffix from 1 upward. For
                        // example, name_1 and name_2.
                        string fName = indexsArray.Length == 1 ? formulaName : formulaName + "_" + (j + 1);

                        // An existing name is overwritten only after the user confirms it.
                        // Declined entries are skipped and not counted.
                        if (pi.FormulaList.ContainsKey(fName) && !MsgYesNo("系统提示", "公式名称【" + fName + "】已存在，是否覆盖保存？")) continue;

                        LotteryFormula fi = FormulaList[Convert.ToInt32(indexsArray[j])];

                        XmlDictionary<int, LotteryFormulaMin> formulaMin = new XmlDictionary<int, LotteryFormulaMin>();
                        LotteryFormulaMin formula = new LotteryFormulaMin();
                        formula.ExceptNumbers = fi.ExceptNumbers;
                        formula.CurNumbers = fi.CurNumbers;
                        // Only the per-draw picks and the pending pick are saved, keyed by this
                        // form's FixedCode. The statistics are not kept.
                        formulaMin.Add(FixedCode, formula);

                        if (pi.FormulaList.ContainsKey(fName))
                        {
                            pi.FormulaList[fName] = formulaMin;
                        }
                        else
                        {
                            pi.FormulaList.Add(fName, formulaMin);
                        }

                        // AddFirst keeps the first name saved while this form is open. Later adds
                        // do not replace it.
                        if (string.IsNullOrEmpty(AddFirst)) AddFirst = fName;
                        addCorrect++;
                    }
                    // Settings are written only if at least one formula was stored.
                    if (addCorrect > 0)
                    {
                        Session.UserConfig.SavePlayInfo(Key);
                        MsgOK("公式添加成功！");
                    }
                }
                catch (Exception ex)
                {
                    Error("添加出错：" + ex.Message);
                }
            });
        }
        #endregion

        /// <summary>
        /// This is the first formula name saved through this form, or null if none was saved.
        /// </summary>
        public string AddFirst;

        #endregion

    }
}
