using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using L.BrineLor.Controls;
using L.BrineLor.QUANOLOR.Classes;
using System.Drawing;
using System.Threading;

namespace L.BrineLor.QUANOLOR
{
    /// <summary>
    /// COM visibility lets script in the embedded page call the public methods of this form, such
    /// as Search, Stop, AddFormula and HTMLInitCompleted.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class frmSearchFormula : ProjectWebForm
    {
        private int LotteryDataCount;
        private int FixedCode;
        private int PlanCycel;
        /// <summary>
        /// The three counts are fixed for the life of the window. lotteryDataCount is how many of
        /// the latest draws each candidate is scored on. fixedCode is passed to every number
        /// generator and stored with each result. planCycel is how many draws one prediction stays
        /// open before it counts as a miss.
        /// </summary>
        public frmSearchFormula(string group, string key, string name, int lotteryDataCount, int fixedCode, int planCycel)
        {
            Group = group;
            Key = key;
            LotteryDataCount = lotteryDataCount;
            FixedCode = fixedCode;
            PlanCycel = planCycel;
            this.Text = "搜索新公式 - " + name;
            this.Size = new System.Drawing.Size(1000, 570);
            this.MinimumSize = this.Size;
            this.StartPosition = FormStartPosition.CenterScreen;
            LoadUrl = "Html\\frmSearchFormula.html";
            // The form stays fully transparent until the page calls HTMLInitCompleted, so it never
            // shows before the page is ready.
            this.Opacity = 0;
        }
        private string Group = "";
        private string Key = "";
        private List<LotteryFormula> FormulaList = new List<LotteryFormula>();
        /// <summary>
        /// Called from the page script once the page has loaded. It makes the form visible and
        /// brings it to the front.
        /// </summary>
        public void HTMLInitCompleted()
        {
            Opacity = 1;
            Activate();
        }

        private Thread SearchThread;
        /// <summary>
        /// Entry point from the page. sCount is how many accepted formulas to collect. conditionText holds
        /// '|'-separated filters, each "name,op,number": a negative op means at most, a positive op
        /// means at least, and zero means equal. The search runs on a background thread. Every exit
        /// path re-enables the search, select-all and add buttons and disables stop.
        /// </summary>
        public void Search(int sCount, string conditionText)
        {
            if (Session.UserConfig.LotteryDataList.Count <= 0)
            {
                Msg("没有开奖数据，无法搜索！");
                ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
                return;
            }
            if (!Session.MessageProcess.Client.IsConnected)
            {
                Msg("网络已断开，正在尝试重新连接，请稍后！");
                ExJs("$('#spanSearch,#spanSelectAll,#spanAddFormula').attr('disabled', false);$('#spanStop').attr('disabled', true);");
                return;
            }
            ShowTipLoading("【如果长时间未搜索到，请停止搜索，降低条件再试】正在搜索公式");
            // Trimming the outer '|' keeps Split from producing empty filter entries. An empty
            // string means no filters, so every candidate is accepted.
            conditionText = conditionText.Trim().Trim('|');
            string[] conditionList = null;
            if (conditionText != "")
            {
                conditionList = conditionText.Split('|');
            }
            // Results from an earlier run are dropped here, before the new thread starts, so the
            // page row indexes never mix two runs.
            FormulaList.Clear();
            SearchThread = ThreadNew(delegate()
            {
                try
                {
                    FormulaList.Clear();
                    StringBuilder sb = new StringBuilder();
                    Random rnd = new Random();
                    // Every maxOldCount attempts, accepted or rejected, the random bias below
                    // moves one step. For example, sCount 110 gives a step every 10 attempts. With
                    // sCount under 11 the value is 0, and the bias moves on every attempt.
                    int maxOldCount = sCount / 11;
                    int oldcount = 0;
                    int oldRange = 11;
                    // One character is picked at random per new prediction. A '1' chooses the
                    // "have" generator and a '0' the "not" generator. This first pattern has 98
                    // ones in 100.
                    string randomString = "1111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111100";
                    int roundCount = 0;
                    int showCount = 0;
                    DateTime showTime = DateTime.Now;
                    LotteryFormula lf = null;
                    string split = " ";
                    int type = -1;
                    List<int> LHArray = null;
                    string typeCode = Key;
                    string typeGroup = Group;
                    int codeCount = -1;
                    bool typeYes = true;
                    // For keys ending in "SM" every have/not choice and every hit test is
                    // inverted.
                    if (typeCode.Substring(typeCode.Length - 2) == "SM") typeYes = false;
                    string code1 = typeCode[0].ToString(), code2 = typeCode[1].ToString();
                    if (typeGroup == "基础系列" || typeGroup == "大小系列" || typeGroup == "奇偶系列" || typeGroup == "质合系列" || typeGroup == "012路系列" || typeGroup == "尾数系列" || typeGroup == "余数系列")
                    {
                        // The first key character is a 1-based digit that becomes a 0-based index
                        // into the draw's comma-separated numbers. Indexes above 4, meaning the
                        // sixth and seventh numbers, use codeCount 6; the first five use 17.
                        type = Convert.ToInt32(code1) - 1;
                        if (type > 4)
                        {
                            codeCount = 6;
                        }
                        else
                        {
                            codeCount = 17;
                        }
                    }
                    else if (typeGroup == "不定位系列" || typeGroup == "定位(直选)系列" || typeGroup == "组选系列")
                    {
                        // A key starting with "Z" works on the first five draw positions; any
                        // other key works on positions 5 and 6. type -1 and -2 tell the generators
                        // which of the two ranges is meant.
                        if (code1 == "Z")
                        {
                            LHArray = new List<int>();
                            LHArray.Add(0); LHArray.Add(1);
                            LHArray.Add(2); LHArray.Add(3); LHArray.Add(4);
                            type = -1;
                        }
                        else
                        {
                            LHArray = new List<int>();
                            LHArray.Add(5); LHArray.Add(6);
                            type = -2;
                        }
                    }
                    else if (typeGroup == "常规系列" || typeGroup == "主号和值余数系列")
                    {
                        LHArray = new List<int>();
                        LHArray.Add(0); LHArray.Add(1); LHArray.Add(2);
                        LHArray.Add(3); LHArray.Add(4);
                    }
                    while (roundCount < sCount)
                    {
                        // Each step lowers oldRange and switches to a pattern with fewer ones, so
                        // more predictions come from the "not" generators: 98, 68, 56, 44, 36, 28,
                        // 23, 16, 11, 6 and then 3 ones in 100. After going below 0 it resets to
                        // 11, and the next step starts again at the 98-in-100 pattern.
                        if (oldcount >= maxOldCount)
                        {
                            switch (--oldRange)
                            {
                                case 10:
                                    randomString = "1111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111100";
                                    break;
                                case 9:
                                    randomString = "1111111111111111111111111111111111111111111111111111111111111111111100000000000000000000000000000000";
                                    break;
                                case 8:
                                    randomString = "1111111111111111111111111111111111111111111111111111111100000000000000000000000000000000000000000000";
                                    break;
                                case 7:
                                    randomString = "1111111111111111111111111111111111111111111100000000000000000000000000000000000000000000000000000000";
                                    break;
                                case 6:
                                    randomString = "1111111111111111111111111111111111110000000000000000000000000000000000000000000000000000000000000000";
                                    break;
                                case 5:
                                    randomString = "1111111111111111111111111111000000000000000000000000000000000000000000000000000000000000000000000000";
                                    break;
                                case 4:
                                    randomString = "1111111111111111111111100000000000000000000000000000000000000000000000000000000000000000000000000000";
                                    break;
                                case 3:
                                    randomString = "1111111111111111000000000000000000000000000000000000000000000000000000000000000000000000000000000000";
                                    break;
                                case 2:
                                    randomString = "1111111111100000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";
                                    break;
                                case 1:
                                    randomString = "1111110000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";
                                    break;
                                default:
                                    randomString = "1110000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";
                                    break;
                            }
                            if (oldRange < 0)
                            {
                                oldRange = 11;
                            }
                            oldcount = 0;
                        }
                        oldcount++;
                        // The tallies are per candidate. allCount counts draws in the open cycle.
                        // allYes counts closed cycles, whether hit or missed. curYes counts hits.
                        // curAllYes and curNo are the running hit and miss streaks, and maxYes and
                        // maxNo are the longest of each.
                        int allCount = 0, allYes = 0, curAllYes = 0, maxYes = 0, curYes = 0, maxNo = 0, curNo = 0;
                        string td = null;
                        // Records the prediction made at each draw, keyed by the draw's Expect. It
                        // is stored with the formula.
                        XmlDictionary<string, string> exceptNumbers = new XmlDictionary<string, string>();
                        // The lock holds the shared draw list steady while the last
                        // LotteryDataCount draws are read.
                        lock (Session.UserConfig.LotteryDataList)
                        {
                            for (int key = Session.UserConfig.LotteryDataList.Count - LotteryDataCount; key < Session.UserConfig.LotteryDataList.Count; key++)
                            {
                                // When fewer draws exist than LotteryDataCount, the start index is
                                // negative and scoring begins at the first draw instead.
                                if (key < 0) key = 0;
                                allCount++;
                                LotteryData row = Session.UserConfig.LotteryDataList[key];
                                string[] ss = row.OpenCode.Split(',');
                                int lastOpenCode = -1;
                                if (type > -1)
                                {
                                    lastOpenCode = Convert.ToInt32(ss[type]);
                                }
                                int[] LHOpenCode = null;
                                if (LHArray != null)
                                {
                                    LHOpenCode = new int[LHArray.Count];
                                    for (int j = 0; j < LHArray.Count; j++)
                                    {
                                        LHOpenCode[j] = Convert.ToInt32(ss[LHArray[j]]);
                                    }
                                }
                                // A new prediction is made only when none is open, so one td stays
                                // in force across up to PlanCycel draws. It is built from the draw
                                // in hand and then tested against that same draw.
                                if (String.IsNullOrEmpty(td))
                                {
                                    int randAB = -1;
                                    bool rndYes = randAB == -1 ? randomString[rnd.Next(0, randomString.Length)] == '1' : randAB == 1;
                                    // rndYes picks "have" or "not". typeYes flips that choice for
                                    // "SM" keys.
                                    bool yes = rndYes ? typeYes : !typeYes;
                                    if (typeGroup == "基础系列")
                                    {
                                        td = yes
                                            ? Numbers.GetHaveNumbers(FixedCode, type, lastOpenCode)
                                            : Numbers.GetNotNumbers(FixedCode, type, lastOpenCode);
                                    }
                                    else if (typeGroup == "不定位系列")
                                    {
                                        td = yes
                                            ? Numbers.GetHaveNumbers(FixedCode, type, LHOpenCode[rnd.Next(0, LHOpenCode.Length)])
                                            : Numbers.GetNotNumbers(FixedCode, type, LHOpenCode);
                                    }
                                    else if (typeGroup == "定位(直选)系列")
                                    {
                                        td = yes
                                            ? Numbers.GetHaveArrayNumbers(FixedCode, LHOpenCode)
                                            : Numbers.GetNotArrayNumbers(FixedCode, LHOpenCode);
                                    }
                                    else if (typeGroup == "组选系列")
                                    {
                                        td = yes
                                            ? Numbers.GetHaveNumbers(FixedCode, type, LHOpenCode)
                                            : Numbers.GetNotNumbers(FixedCode, type, LHOpenCode);
                                    }
                                    else if (typeGroup == "大小系列")
                                    {
                                        td = yes
                                            ? Numbers.GetHaveSize(lastOpenCode, codeCount)
                                            : Numbers.GetNotSize(lastOpenCode, codeCount);
                                    }
                                    else if (typeGroup == "奇偶系列")
                                    {
                                        td = yes
                                            ? Numbers.GetHaveJO(lastOpenCode)
                                            : Numbers.GetNotJO(lastOpenCode);
                                    }
                                    else if (typeGroup == "质合系列")
                                    {
                                        td = yes
                                            ? Numbers.GetHaveZH(lastOpenCode)
                                            : Numbers.GetNotZH(lastOpenCode);
                                    }
                                    else if (typeGroup == "012路系列")
                                    {
                                        td = yes
                                            ? Numbers.GetHave012(FixedCode, lastOpenCode)
                                            : Numbers.GetNot012(FixedCode, lastOpenCode);
                                    }
                                    else if (typeGroup == "常规系列")
                                    {
                                        switch (code1)
                                        {
                                            case "H":
                                                if (code2 == "Z")
                                                {
                                                    td = yes
                                                         ? Numbers.GetHaveHZ(FixedCode, LHOpenCode)
                                                         : Numbers.GetNotHZ(FixedCode, LHOpenCode);
                                                }
                                                else
                                                {
                                                    td = yes
                                                         ? Numbers.GetHaveHW(FixedCode, LHOpenCode)
                                                         : Numbers.GetNotHW(FixedCode, LHOpenCode);
                                                }
                                                break;
                                            case "B":
                                                td = yes
                                                     ? Numbers.GetHaveBTS(FixedCode, LHOpenCode)
                                                     : Numbers.GetNotBTS(FixedCode, LHOpenCode);
                                                break;
                                            case "D":
                                                td = yes
                                                     ? Numbers.GetHaveDSGS(FixedCode, LHOpenCode)
                                                     : Numbers.GetNotDSGS(FixedCode, LHOpenCode);
                                                break;
                                            case "K":
                                                td = yes
                                                     ? Numbers.GetHaveKD(FixedCode, LHOpenCode)
                                                     : Numbers.GetNotKD(FixedCode, LHOpenCode);
                                                break;
                                            case "L":
                                                td = yes
                                                     ? Numbers.GetHaveLHGS(FixedCode, LHOpenCode)
                                                     : Numbers.GetNotLHGS(FixedCode, LHOpenCode);
                                                break;
                                            case "J":
                                                td = yes
                                                     ? Numbers.GetHaveJSGS(FixedCode, LHOpenCode)
                                                     : Numbers.GetNotJSGS(FixedCode, LHOpenCode);
                                                break;
                                            case "Z":
                                                td = yes
                                                     ? Numbers.GetHaveJiZhi(FixedCode, code2 == "D", LHOpenCode)
                                                     : Numbers.GetNotJiZhi(FixedCode, code2 == "D", LHOpenCode);
                                                break;
                                        }
                                    }
                                    else if (typeGroup == "尾数系列")
                                    {
                                        td = yes
                                            ? Numbers.GetHaveWS(FixedCode, lastOpenCode)
                                            : Numbers.GetNotWS(FixedCode, lastOpenCode);
                                    }
                                    else if (typeGroup == "主号和值余数系列")
                                    {
                                        td = yes
                                            ? Numbers.GetHaveHZYS(FixedCode, Convert.ToInt32(code1), LHOpenCode)
                                            : Numbers.GetNotHZYS(FixedCode, Convert.ToInt32(code1), LHOpenCode);
                                    }
                                    else if (typeGroup == "余数系列")
                                    {
                                        td = yes
                                            ? Numbers.GetHaveYS(FixedCode, Convert.ToInt32(code2), lastOpenCode)
                                            : Numbers.GetNotYS(FixedCode, Convert.ToInt32(code2), lastOpenCode);
                                    }
                                    exceptNumbers.Add(row.Expect, td);
                                }
                                bool OK = false;
                                if (typeGroup == "基础系列")
                                {
                                    // Draw numbers are matched as two-digit zero-padded text
                                    // inside td. For example, 7 is searched as "07".
                                    OK = td.IndexOf(lastOpenCode.ToString().PadLeft(2, '0')) > -1 ? typeYes : !typeYes;
                                }
                                else if (typeGroup == "不定位系列")
                                {
                                    OK = Numbers.IsBDWHave(LHOpenCode, td) ? typeYes : !typeYes;
                                }
                                else if (typeGroup == "定位(直选)系列")
                                {
                                    OK = typeYes ? Numbers.IsDWHave(LHOpenCode, td) : Numbers.IsDWNot(LHOpenCode, td);
                                }
                                else if (typeGroup == "组选系列")
                                {
                                    // The 组选 check does not apply the SM inversion, unlike the
                                    // other groups.
                                    OK = Numbers.IsZXHave(LHOpenCode, td);
                                }
                                else if (typeGroup == "大小系列")
                                {
                                    OK = Numbers.IsSize(lastOpenCode, codeCount, td) ? typeYes : !typeYes;
                                }
                                else if (typeGroup == "奇偶系列")
                                {
                                    OK = Numbers.IsJO(lastOpenCode, td) ? typeYes : !typeYes;
                                }
                                else if (typeGroup == "质合系列")
                                {
                                    OK = Numbers.IsZH(lastOpenCode, td) ? typeYes : !typeYes;
                                }
                                else if (typeGroup == "012路系列")
                                {
                                    OK = Numbers.Is012(lastOpenCode, td) ? typeYes : !typeYes;
                                }
                                else if (typeGroup == "常规系列")
                                {
                                    switch (code1)
                                    {
                                        case "H":
                                            if (code2 == "Z")
                                            {
                                                OK = Numbers.IsHZ(td, LHOpenCode) ? typeYes : !typeYes;
                                            }
                                            else
                                            {
                                                OK = Numbers.IsHW(td, LHOpenCode) ? typeYes : !typeYes;
                                            }
                                            break;
                                        case "B":
                                            OK = Numbers.IsBTS(td, LHOpenCode) ? typeYes : !typeYes;
                                            break;
                                        case "D":
                                            OK = Numbers.IsDSGS(td, LHOpenCode) ? typeYes : !typeYes;
                                            break;
                                        case "K":
                                            OK = Numbers.IsKD(td, LHOpenCode) ? typeYes : !typeYes;
                                            break;
                                        case "L":
                                            OK = Numbers.IsLHGS(td, LHOpenCode) ? typeYes : !typeYes;
                                            break;
                                        case "J":
                                            OK = Numbers.IsJSGS(td, LHOpenCode) ? typeYes : !typeYes;
                                            break;
                                        case "Z":
                                            OK = Numbers.IsJiZhi(td, code2 == "D", LHOpenCode) ? typeYes : !typeYes;
                                            break;
                                    }
                                }
                                else if (typeGroup == "尾数系列")
                                {
                                    OK = Numbers.IsWS(td, lastOpenCode) ? typeYes : !typeYes;
                                }
                                else if (typeGroup == "主号和值余数系列")
                                {
                                    OK = Numbers.IsHZYS(td, Convert.ToInt32(code1), LHOpenCode) ? typeYes : !typeYes;
                                }
                                else if (typeGroup == "余数系列")
                                {
                                    OK = Numbers.IsYS(td, Convert.ToInt32(code2), lastOpenCode) ? typeYes : !typeYes;
                                }
                                // A hit closes the cycle: the next draw gets a new prediction, the
                                // hit streak grows and the miss streak ends.
                                if (OK)
                                {
                                    td = null;
                                    allCount = 0;
                                    allYes++;
                                    curYes++;
                                    curAllYes++;
                                    if (curAllYes > maxYes)
                                    {
                                        maxYes = curAllYes;
                                    }
                                    curNo = 0;
                                }
                                else if (allCount == PlanCycel)
                                {
                                    td = null;
                                    allCount = 0;
                                    allYes++;
                                    curNo++;
                                    if (curNo > maxNo)
                                    {
                                        maxNo = curNo;
                                    }
                                    curAllYes = 0;
                                }
                            }
                        }

                        // The rate is hits over closed cycles as a percentage, rounded to 2
                        // places. For example, 7 hits in 9 cycles gives 77.78. It is 0 when no
                        // cycle has closed.
                        decimal correctRate = allYes <= 0 ? 0 : Math.Round((decimal)curYes / (decimal)allYes * 100, 2);
                        bool yesNext = true;
                        // The filters are combined with AND. The loop stops at the first one that
                        // fails, and unknown names leave the result unchanged.
                        if (conditionList != null)
                        {
                            for (int i = 0; i < conditionList.Length; i++)
                            {
                                string str = conditionList[i];
                                string[] ss = str.Split(',');
                                string left = ss[0];
                                int yn = Convert.ToInt32(ss[1]);
                                int rightNumber = Convert.ToInt32(ss[2]);
                                if (left == "ZQL")
                                {
                                    if (yn < 0)
                                    {
                                        yesNext = correctRate <= Convert.ToDecimal(rightNumber);
                                    }
                                    else if (yn > 0)
                                    {
                                        yesNext = correctRate >= Convert.ToDecimal(rightNumber);
                                    }
                                    else
                                    {
                                        yesNext = correctRate == Convert.ToDecimal(rightNumber);
                                    }
                                }
                                else if (left == "WCZQ")
                                {
                                    if (yn < 0)
                                    {
                                        yesNext = allYes <= rightNumber;
                                    }
                                    else if (yn > 0)
                                    {
                                        yesNext = allYes >= rightNumber;
                                    }
                                    else
                                    {
                                        yesNext = allYes == rightNumber;
                                    }
                                }
                                else if (left == "DQSYZQ")
                                {
                                    if (yn < 0)
                                    {
                                        // After the loop, allCount is the number of draws already
                                        // spent in the cycle that is still open.
                                        yesNext = allCount <= rightNumber;
                                    }
                                    else if (yn > 0)
                                    {
                                        yesNext = allCount >= rightNumber;
                                    }
                                    else
                                    {
                                        yesNext = allCount == rightNumber;
                                    }
                                }
                                else if (left == "DQLC")
                                {
                                    if (yn < 0)
                                    {
                                        yesNext = curNo <= rightNumber;
                                    }
                                    else if (yn > 0)
                                    {
                                        yesNext = curNo >= rightNumber;
                                    }
                                    else
                                    {
                                        yesNext = curNo == rightNumber;
                                    }
                                }
                                else if (left == "DQLD")
                                {
                                    if (yn < 0)
                                    {
                                        yesNext = curAllYes <= rightNumber;
                                    }
                                    else if (yn > 0)
                                    {
                                        yesNext = curAllYes >= rightNumber;
                                    }
                                    else
                                    {
                                        yesNext = curAllYes == rightNumber;
                                    }
                                }
                                else if (left == "LSZDLC")
                                {
                                    if (yn < 0)
                                    {
                                        yesNext = maxNo <= rightNumber;
                                    }
                                    else if (yn > 0)
                                    {
                                        yesNext = maxNo >= rightNumber;
                                    }
                                    else
                                    {
                                        yesNext = maxNo == rightNumber;
                                    }
                                }
                                else if (left == "LSZDLD")
                                {
                                    if (yn < 0)
                                    {
                                        yesNext = maxYes <= rightNumber;
                                    }
                                    else if (yn > 0)
                                    {
                                        yesNext = maxYes >= rightNumber;
                                    }
                                    else
                                    {
                                        yesNext = maxYes == rightNumber;
                                    }
                                }
                                if (!yesNext)
                                {
                                    break;
                                }
                            }
                        }
                        if (!yesNext)
                        {
                            // Rejected attempts double as the progress tick. Only the seconds
                            // component of the elapsed time is compared. The rows appended here
                            // are the unsorted ones added since showCount, and the final pass
                            // replaces them all.
                            TimeSpan ts = DateTime.Now - showTime;
                            if (ts.Seconds > 2)
                            {
                                sb.Remove(0, sb.Length);
                                int i;
                                for (i = showCount; i < FormulaList.Count; i++)
                                {
                                    lf = FormulaList[i];
                                    sb.Append("<tr class=\"datagrid-row\" Index=\"" + i + "\">");
                                    sb.Append("<td class=\"datagrid-td-rownumber\" style=\"" + (i == 0 ? "width:38px;" : "") + "text-align:center;\">" + (i + 1) + "</td>");
                                    sb.Append("<td style=\"width:58px;text-align:center;\">" + lf.CorrectRate + "%</td>");
                                    sb.Append("<td style=\"width:78px;text-align:center;\">" + lf.OKCycle + "</td>");
                                    sb.Append("<td style=\"width:68px;text-align:center;\">" + lf.LastPeriod + "</td>");
                                    sb.Append("<td style=\"width:68px;text-align:center;\">" + lf.CurrentLinkYes + "</td>");
                                    sb.Append("<td style=\"width:68px;text-align:center;\">" + lf.CurrentLinkNo + "</td>");
                                    sb.Append("<td style=\"width:88px;text-align:center;\">" + lf.HistoryMaxLinkYes + "</td>");
                                    sb.Append("<td style=\"width:88px;text-align:center;\">" + lf.HistoryMaxLinkNo + "</td>");
                                    sb.Append("<td style=\"text-align:left;border-right:0px;\"><input style=\"width:100%;border:0px;padding-left:8px;padding-right:8px;\" readonly=\"readonly\" ContextMenu=\"false\" type=\"text\" value=\"" + lf.ShowNumbers + "\" /></td>");
                                    sb.Append("</tr>");
                                }
                                // The HTML is placed inside a single-quoted JS string, so its own
                                // attributes use double quotes only.
                                ExJs("$('#tableFormula').append('" + sb + "');");
                                showCount = i;
                                showTime = DateTime.Now;
                            }
                        }
                        else
                        {
                            lf = new LotteryFormula();
                            if (Session.IsAuthorize)
                            {
                                // td is empty when the last draw closed a cycle. In that case a
                                // fresh prediction is generated for the next draw and becomes
                                // CurNumbers. Otherwise the open prediction is shown, and
                                // CurNumbers stays unset.
                                if (String.IsNullOrEmpty(td))
                                {
                                    if (typeGroup == "基础系列")
                                    {
                                        td = Numbers.GetNumbers(FixedCode, type);
                                    }
                                    else if (typeGroup == "不定位系列")
                                    {
                                        td = Numbers.GetNumbers(FixedCode, type);
                                    }
                                    else if (typeGroup == "定位(直选)系列")
                                    {
                                        td = Numbers.GetArrayNumbers(FixedCode, LHArray.Count);
                                    }
                                    else if (typeGroup == "组选系列")
                                    {
                                        td = Numbers.GetNumbers(FixedCode, type);
                                    }
                                    else if (typeGroup == "大小系列")
                                    {
                                        td = Numbers.GetRSize();
                                    }
                                    else if (typeGroup == "奇偶系列")
                                    {
                                        td = Numbers.GetRJO();
                                    }
                                    else if (typeGroup == "质合系列")
                                    {
                                        td = Numbers.GetRZH();
                                    }
                                    else if (typeGroup == "012路系列")
                                    {
                                        td = Numbers.GetR012(FixedCode);
                                    }
                                    else if (typeGroup == "常规系列")
                                    {
                                        switch (code1)
                                        {
                                            case "H":
                                                if (code2 == "Z")
                                                {
                                                    td = Numbers.GetRHZ(FixedCode);
                                                }
                                                else
                                                {
                                                    td = Numbers.GetRHW(FixedCode);
                                                }
                                                break;
                                            case "B":
                                                td = Numbers.GetRBTS(FixedCode, LHArray.Count);
                                                break;
                                            case "D":
                                                td = Numbers.GetRDSGS(FixedCode, LHArray.Count);
                                                break;
                                            case "K":
                                                td = Numbers.GetRKD(FixedCode);
                                                break;
                                            case "L":
                                                td = Numbers.GetRLHGS(FixedCode, LHArray.Count);
                                                break;
                                            case "J":
                                                td = Numbers.GetRJSGS(FixedCode, LHArray.Count);
                                                break;
                                            case "Z":
                                                td = Numbers.GetRJiZhi(FixedCode, code2 == "D");
                                                break;
                                        }
                                    }
                                    else if (typeGroup == "尾数系列")
                                    {
                                        td = Numbers.GetRWS(FixedCode);
                                    }
                                    else if (typeGroup == "主号和值余数系列")
                                    {
                                        td = Numbers.GetRHZYS(FixedCode, Convert.ToInt32(code1));
                                    }
                                    else if (typeGroup == "余数系列")
                                    {
                                        td = Numbers.GetRYS(FixedCode, Convert.ToInt32(code2));
                                    }
                                    lf.CurNumbers = td;
                                }
                                // The commas are shown as spaces for display only. CurNumbers
                                // keeps the commas.
                                lf.ShowNumbers = td.Replace(",", split);
                            }
                            else
                            {
                                lf.ShowNumbers = "[未授权]";
                            }
                            lf.Key = Guid.NewGuid().ToString("N");
                            lf.CorrectRate = correctRate;
                            lf.OKCycle = allYes;
                            // This is the number of draws left in the open cycle. For example,
                            // PlanCycel 5 with 2 draws spent gives 3.
                            lf.LastPeriod = PlanCycel - allCount;
                            lf.CurrentLinkYes = curAllYes;
                            lf.CurrentLinkNo = curNo;
                            lf.HistoryMaxLinkYes = maxYes;
                            lf.HistoryMaxLinkNo = maxNo;
                            lf.ExceptNumbers = exceptNumbers;
                            lf.FixedCode = FixedCode;
                            lf.PlanCycle = PlanCycel;
                            FormulaList.Add(lf);
                            // Only accepted formulas advance roundCount, so with strict filters
                            // the loop can run until Stop is called.
                            roundCount++;
                        }
                    }
                    sb.Remove(0, sb.Length);
                    // The list is re-sorted by rate, highest first. The Index attributes below
                    // refer to this sorted order, and AddFormula looks formulas up by those
                    // indexes.
                    FormulaList = FormulaList.OrderByDescending(p => p.CorrectRate).ToList();
                    for (int i = 0; i < FormulaList.Count; i++)
                    {
                        lf = FormulaList[i];
                        sb.Append("<tr class=\"datagrid-row\" onmousedown=\"EasyGridRowMouseDown(this);\" onmousemove=\"EasyGridRowMouseMove(this);\" onmouseup=\"EasyGridRowMouseUp(this);\" Index=\"" + i + "\">");
                        sb.Append("<td class=\"datagrid-td-rownumber\" style=\"" + (i == 0 ? "width:38px;" : "") + "text-align:center;\">" + (i + 1) + "</td>");
                        sb.Append("<td style=\"width:58px;text-align:center;\">" + lf.CorrectRate + "%</td>");
                        sb.Append("<td style=\"width:78px;text-align:center;\">" + lf.OKCycle + "</td>");
                        sb.Append("<td style=\"width:68px;text-align:center;\">" + lf.LastPeriod + "</td>");
                        sb.Append("<td style=\"width:68px;text-align:center;\">" + lf.CurrentLinkYes + "</td>");
                        sb.Append("<td style=\"width:68px;text-align:center;\">" + lf.CurrentLinkNo + "</td>");
                        sb.Append("<td style=\"width:88px;text-align:center;\">" + lf.HistoryMaxLinkYes + "</td>");
                        sb.Append("<td style=\"width:88px;text-align:center;\">" + lf.HistoryMaxLinkNo + "</td>");
                        sb.Append("<td style=\"text-align:left;border-right:0px;\"><input style=\"width:100%;border:0px;padding-left:8px;padding-right:8px;" + (Session.IsAuthorize ? "" : "color:red;") + "\" readonly=\"readonly\" ContextMenu=\"false\" type=\"text\" value=\"" + (Session.IsAuthorize ? lf.ShowNumbers : "[未授权]") + "\" /></td>");
                        sb.Append("</tr>");
                    }
                    // .html replaces the whole table, including the rows appended as progress
                    // during the search.
                    ExJs("$('#tableFormula').html('" + sb + "');");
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
                SearchThread = null;
            });
            SearchThread.Start();
        }

        /// <summary>
        /// Called from the page. It aborts the search thread, and any failure in the abort is
        /// ignored. The page buttons are reset here as well as in the thread's own finally block.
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
        /// Closing the window aborts any running search, so the thread does not keep scripting a
        /// disposed page.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            try
            {
                if (SearchThread != null)
                {
                    SearchThread.Abort();
                }
            }
            catch (Exception)
            {
            }
            SearchThread = null;
        }

        /// <summary>
        /// Holds the name of the first formula saved through this window. It is set once and never
        /// overwritten later.
        /// </summary>
        public string AddFirst = null;
        /// <summary>
        /// indexs is a '|'-separated list of row indexes into the sorted FormulaList. A PlayInfo
        /// for Key and its formula map are created on demand.
        /// </summary>
        public void AddFormula(string indexs)
        {
            string formulaName = "";
            if (!Session.UserConfig.PlayInfoList.ContainsKey(Key))
            {
                Session.UserConfig.PlayInfoList[Key] = new PlayInfo();
            }
            PlayInfo pi = Session.UserConfig.PlayInfoList[Key];
            if (pi.FormulaList == null)
            {
                pi.FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>();
            }
            // The default name is numbered one past the formulas already saved for this play.
            frmFormulaName frm = new frmFormulaName("公式" + (pi.FormulaList.Count + 1));
            DialogResult nameResult = frm.ShowDialog();
            // A modal dialog is not disposed by closing it; its name field stays readable.
            frm.Dispose();
            if (nameResult != DialogResult.OK)
            {
                return;
            }
            // Authorization is checked after the name dialog, so an unauthorized user still sees
            // the dialog before the warning.
            if (!Session.IsAuthorize)
            {
                Warning("未授权！");
                return;
            }
            formulaName = frm.FormulaName;
            ExThread(() =>
            {
                try
                {
                    string[] ss = indexs.Split('|');
                    int added = 0;
                    for (int i = 0; i < ss.Length; i++)
                    {
                        // A single selection uses the entered name as it is. Several selections
                        // get "_1", "_2" and so on.
                        string key = ss.Length == 1 ? formulaName : formulaName + "_" + (i + 1);
                        // A name that is already saved is only replaced if the user confirms. If
                        // they decline, that row is skipped.
                        if (!pi.FormulaList.ContainsKey(key) || MsgYesNo("系统提示", "公式名称【" + key + "】已存在，是否覆盖保存？"))
                        {
                            LotteryFormula lf = FormulaList[Convert.ToInt32(ss[i])];
                            XmlDictionary<int, LotteryFormulaMin> formula = new XmlDictionary<int, LotteryFormulaMin>();
                            LotteryFormulaMin lfm = new LotteryFormulaMin();
                            lfm.ExceptNumbers = lf.ExceptNumbers;
                            lfm.CurNumbers = lf.CurNumbers;
                            // Each saved entry maps FixedCode to the per-draw predictions and the
                            // current open prediction.
                            formula.Add(FixedCode, lfm);
                            if (pi.FormulaList.ContainsKey(key))
                            {
                                pi.FormulaList[key] = formula;
                            }
                            else
                            {
                                pi.FormulaList.Add(key, formula);
                            }
                            if (String.IsNullOrEmpty(AddFirst))
                            {
                                AddFirst = key;
                            }
                            added++;
                        }
                    }
                    // Settings are saved only when at least one formula was stored.
                    if (added > 0)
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
    }
}
