/*
 * Builds the prediction history for one plan over the most recent draws, working on a single plan
 * key and group against the shared draw list in Session.UserConfig. It reads the plan's settings
 * from the embedded page, then walks the draws in order, grouping them into cycles of PlanCycel
 * draws. Each cycle keeps one prediction until it hits or the cycle runs out. Hits, misses,
 * streaks and per-position hit counts are gathered along the way, and a pending prediction is made
 * for the next period. The stored PlayInfo is updated and saved. The result goes out in one of
 * three forms: HTML written into the page, a filled chat message template, or a pipe-separated
 * summary string.
 */
#region Using Libraries

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using L.BrineLor.Controls;
using System.Runtime.InteropServices;
using L.BrineLor._11x5.Config;
using L.BrineLor._11x5.Classes;
using L.BrineLor.Runtime;
using L.BrineLor._11x5.Interface;

#endregion

namespace L.BrineLor._11x5
{
    /// <summary>
    /// 主窗口
    /// </summary>
    public partial class frmMain : ProjectWebForm, IRefreshLotteryData, IRefreshConfig
    {
        #region 获取计划信息
        /// <summary>
        /// 获取计划信息
        /// </summary>
        /// <param name="group">计划组名</param>
        /// <param name="key">计划KEY</param>
        /// <param name="name">计划名称</param>
        /// <param name="isFirst">是否第一次运行</param>
        /// <param name="qqContent">QQ发送模板</param>
        /// <param name="count">获取的期数</param>
        /// <param name="getInfo">是否是获取信息</param>
        /// <param name="lfKey">方案KEY</param>
        /// <returns></returns>
        public string GetInfo(string group, string key, string name, bool isFirst, string qqContent, int count, bool getInfo, string lfKey)
        {
            // In chat-send mode this holds the per-draw row template cut out of qqContent, and
            // each row starts from a fresh copy of it; in summary mode it is reused for the
            // pipe-separated result.
            string ret = null;

            // 是否QQ SEND
            var isQQSend = !string.IsNullOrEmpty(qqContent);

            // Any exception, including a malformed key or a non-numeric page value, lands in the
            // catch below, and the method then returns an empty string.
            try
            {
                // 判断计划是否隐藏，并不输出
                if (Convert.ToInt32(ExJsGet("$('#txtFixedCode" + key + "').length")) <= 0)
                    return "";

                // 获取期数
                var dataCount = isQQSend ? count : Convert.ToInt32(ExJsGet("$('#txtLotteryDataCount').val();"));

                // 获取翻倍码数
                var fixedCode = Convert.ToInt32(ExJsGet("$('#txtFixedCode" + key + "').val();"));

                // 计划周期
                var planCycel = Convert.ToInt32(ExJsGet("$('#txtPlanCycel" + key + "').val();"));

                // 是否QQ发送
                var isQQ = Convert.ToBoolean(ExJs("$('#chkQQ" + key + "').attr('checked') ? true : false;"));

                // 获取方案
                if (!getInfo)
                    lfKey = isFirst ? "" : ExJsGet("$('#selectLF" + key + "').combobox('getText');").ToString();

                // 随机数
                var random = new Random();

                // 计划信息
                PlayInfo playInfo = null;
                // A stored plan takes part only when its entry exists and is not null. Otherwise a
                // new PlayInfo is built further down from the page values.
                if (Session.UserConfig.PlayInfoList.ContainsKey(key) && Session.UserConfig.PlayInfoList[key] != null)
                {
                    playInfo = Session.UserConfig.PlayInfoList[key];

                    // On the first run the saved settings win over the page, and the page is
                    // brought into line with them. On later runs the page wins and overwrites the
                    // saved settings.
                    if (isFirst)
                    {
                        if (isQQ != playInfo.IsQQSend)
                        {
                            isQQ = playInfo.IsQQSend;
                            // Fires the checkbox's sClick event so that the page's checked state
                            // follows the stored IsQQSend flag. Setting isQQ alone would leave the
                            // page showing the old state.
                            ExJs("$('#chkQQ" + key + "').trigger('sClick');");
                        }

                        fixedCode = playInfo.FixedCode;
                        planCycel = playInfo.PlanCycel;

                        // Writes the stored fixed code count and cycle length back into the page
                        // inputs. The next non-first call reads them from the page again, so both
                        // stay in step.
                        ExJs("$('#txtFixedCode" + key + "').val(" + playInfo.FixedCode + ");" +
                             "$('#txtPlanCycel" + key + "').val(" + playInfo.PlanCycel + ");");
                    }
                    else
                    {
                        // Page edits are copied into the shared PlayInfo object here. Because
                        // FormulaList is keyed by FixedCode further down, changing the fixed code
                        // count switches to a separate saved history.
                        playInfo.FixedCode = fixedCode;
                        playInfo.PlanCycel = planCycel;
                    }
                }

                // 当前周期已开期数
                var curNumber = 0;

                // 已完成周期数
                var frontIndex = 0;

                // 剩余周期期数
                var cycel = 1;

                // 最大连续中
                var maxRun = 0;

                // 最大连续挂
                var maxHang = 0;

                // 当前连续中
                var curRun = 0;

                // 当前连续挂
                var curHang = 0;

                // 错误次数
                var hang = 0;

                // 当前周期第几期
                var on2 = 1;

                // 下一期的期数
                var exceptNumber = "";

                // 当前预测的号码
                var strs = "";

                // 期号比较位数
                var compareNum = SystemConfig.Product.NumCount;

                // 统计
                var statistics = new Dictionary<int, int>();

                // sb
                var sb = new StringBuilder();

                // 索引
                var index = -1;

                // 索引对应的指
                List<int> idxList = null;

                // 是否反向预测
                var isDXYC = key.Substring(key.Length - 2) == "DM";

                // 获取要预测的值是哪个位置的
                var prefix = key[0].ToString();
                // The second key character is read as a digit count for the H and Q prefixes, so
                // every key must be at least two characters long. The "DM" suffix test above also
                // requires that.
                var no = key[1].ToString();

                // 号码分隔符
                var fpStr = " ";

                // 前几码
                var precodeCount = 0;

                // 根据不同的玩法预测不同的位置
                if (group == "基础系列" ||
                    group == "大小系列" ||
                    group == "单双系列" ||
                    group == "012路系列" ||
                    group == "质合系列" ||
                    group == "余数系列")
                {
                    // Single-position groups compare one drawn number. The prefix letter picks its
                    // zero-based slot in the comma-split open code, for example "S" gives slot 3,
                    // the fourth number. An unknown prefix leaves index at -1, and code1 then
                    // stays -1.
                    if (prefix == "G")
                        index = 4;
                    else if (prefix == "S")
                        index = 3;
                    else if (prefix == "B")
                        index = 2;
                    else if (prefix == "Q")
                        index = 1;
                    else if (prefix == "W")
                        index = 0;
                }
                else if (group == "不定位系列" ||
                    group == "定位(直选)系列" ||
                    group == "组选系列" ||
                    group == "单选(大底)系列" ||
                    group == "顺子系列" ||
                    group == "极值系列" ||
                    group == "不同数系列" ||
                    group == "大小个数系列" ||
                    group == "单双个数系列" ||
                    group == "和尾系列" ||
                    group == "和值系列" ||
                    group == "和值余数系列" ||
                    group == "跨度系列" ||
                    group == "连号个数系列" ||
                    group == "形态系列")
                {
                    if (group == "定位(直选)系列" ||
                        group == "不同数系列")
                    {
                        fpStr = " ";
                    }

                    // Multi-position groups collect several slots into idxList. "H" with 2, 3 or 4
                    // takes the last that many of the five numbers. For example "H3" gives slots
                    // 2, 3 and 4.
                    if (prefix == "H")
                    {
                        if (no == "2")
                        {
                            idxList = new List<int>() { 3, 4 };
                        }
                        else if (no == "3")
                        {
                            idxList = new List<int>() { 2, 3, 4 };
                        }
                        else if (no == "4")
                        {
                            idxList = new List<int>() { 1, 2, 3, 4 };
                        }
                    }
                    else if (prefix == "Q")
                    {
                        // "Q" with a digit takes the first that many numbers; "Q2" gives slots 0
                        // and 1.
                        if (no == "2")
                        {
                            idxList = new List<int>() { 0, 1 };
                        }
                        else if (no == "3")
                        {
                            idxList = new List<int>() { 0, 1, 2 };
                        }
                        else if (no == "4")
                        {
                            idxList = new List<int>() { 0, 1, 2, 3 };
                        }
                    }
                    else if (prefix == "Z")
                    {
                        // "Z" takes the middle three slots, and "W" below takes all five. Any
                        // other prefix leaves idxList null, and the later code that reads
                        // idxList.Count or code2 would then throw into the catch.
                        idxList = new List<int>() { 1, 2, 3 };
                    }
                    else if (prefix == "W")
                    {
                        idxList = new List<int>() { 0, 1, 2, 3, 4 };
                    }
                }
                else if (group == "龙虎系列" || group == "庄闲系列")
                {
                    // These two groups compare the first and the last drawn number.
                    idxList = new List<int>() { 0, 4 };
                }
                else if (group == "任选系列")
                {
                    // The text after the first two key characters must be an integer. It becomes
                    // the count passed to the 任选 helpers, and all five slots are compared.
                    precodeCount = Convert.ToInt32(key.Substring(2));
                    idxList = new List<int>() { 0, 1, 2, 3, 4 };
                }

                // 创建或查询计划信息
                if (playInfo == null)
                    playInfo = new PlayInfo()
                    {
                        FixedCode = fixedCode,
                        PlanCycel = planCycel,
                        FormulaKey = SystemConfig.DefaultLFKey,
                        FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>()
                    };

                // 加载方案
                if (!getInfo && !isQQSend)
                    lfKey = LoadFormula(key, lfKey);

                // 是否发送QQ
                playInfo.IsQQSend = isQQ;

                // Makes sure that every level of the nested map FormulaList[lfKey][FixedCode]
                // exists. The formula object taken from it below can then be used without null
                // checks. On a first run, lfKey may be an empty string, and that empty string is
                // then a valid scheme key.
                if (playInfo.FormulaList == null)
                    playInfo.FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>();

                if (!playInfo.FormulaList.ContainsKey(lfKey))
                    playInfo.FormulaList.Add(lfKey, new XmlDictionary<int, LotteryFormulaMin>());

                if (!playInfo.FormulaList[lfKey].ContainsKey(playInfo.FixedCode))
                    playInfo.FormulaList[lfKey].Add(playInfo.FixedCode, null);

                if (playInfo.FormulaList[lfKey][playInfo.FixedCode] == null)
                    playInfo.FormulaList[lfKey][playInfo.FixedCode] = new LotteryFormulaMin();

                // 方案
                var lotteryFormula = playInfo.FormulaList[lfKey][playInfo.FixedCode];

                // This is the history rebuilt on every call. It replaces
                // lotteryFormula.LotteryItem near the end, so saved entries whose period is no
                // longer in the draw list, and are not the next period, are dropped.
                var lotteryItems = new XmlDictionary<string, string>();

                if (lotteryFormula.LotteryItem == null)
                    lotteryFormula.LotteryItem = new XmlDictionary<string, string>();

                if (lotteryFormula.ExceptNumbers == null)
                    lotteryFormula.ExceptNumbers = new XmlDictionary<string, string>();

                // Both stay -1 outside chat-send mode or when a marker is missing. The final
                // splice into qqContent runs only when both were found.
                var strBegin = -1;
                var strEnd = -1;

                // 是否QQ发送
                if (isQQSend)
                {
                    qqContent = qqContent.Replace("[PLAN:GROUP]", group);
                    qqContent = qqContent.Replace("[PLAN:NAME]", name);

                    // The text between [LOTTERY:FOR] and [LOTTERY:END] is the row template,
                    // repeated once per completed cycle plus once for the pending one. For example
                    // "A[LOTTERY:FOR]\r\n[ID] [NUMBER]\r\n[LOTTERY:END]B" yields the template
                    // "[ID] [NUMBER]\r\n".
                    strBegin = qqContent.IndexOf("[LOTTERY:FOR]");
                    strEnd = qqContent.IndexOf("[LOTTERY:END]");

                    var pos = strBegin + "[LOTTERY:FOR]".Length;

                    if (strBegin > -1 && strEnd > -1)
                    {
                        ret = qqContent.Substring(pos, strEnd - pos);

                        // A leading line break right after the start marker is dropped, so the
                        // marker can sit on its own line in the template without adding blank
                        // lines between rows.
                        if (ret.IndexOf("\r\n") == 0)
                            ret = ret.Substring(2);
                    }
                    else
                    {
                        // Without both markers the row template is empty. Rows then add nothing,
                        // and qqContent comes back with only the plan group and name replaced.
                        ret = "";
                    }
                }

                // Collects the filled row templates in order; they are spliced between the
                // template's head and tail at the end.
                var qqRows = new StringBuilder();

                // 期数
                if (Session.UserConfig.LotteryDataList.Count > 0)
                    lock (Session.UserConfig.LotteryDataList)
                    {
                        // pds holds the period range text of the current row, such as "081 - 083
                        // 期", and pdl holds the detail text for the draw that closed the cycle.
                        var pds = string.Empty;
                        var pdl = string.Empty;
                        // Draws before this index lie outside the shown window. For example, with
                        // 120 draws and a count of 50 this gives 70, so draws 70 to 119 are
                        // evaluated. A count larger than the list is clamped to 0, so every draw
                        // is shown.
                        var forCount = Session.UserConfig.LotteryDataList.Count - dataCount;
                        if (forCount < 0) forCount = 0;
                        // number counts the table or message rows already written, and it feeds
                        // the row ID. startIndex is the list index of the first draw of the open
                        // cycle, or -1 when no cycle is open.
                        var number = 0;
                        var startIndex = -1;

                        // 当前那一期
                        LotteryData lotteryData = null;
                        // Holds the working copy of the row template for the current draw, so each
                        // draw's placeholder replacements start from a clean template.
                        string content = null;

                        // 从已计算的数据中取出当前的数值
                        for (var i = 0; i < forCount; i++)
                        {
                            // Saved predictions of draws outside the window are carried over
                            // unchanged, so rewriting LotteryItem at the end does not lose them.
                            lotteryData = Session.UserConfig.LotteryDataList[i];

                            if (lotteryFormula.LotteryItem.ContainsKey(lotteryData.Expect))
                            {
                                // 赋值结果
                                if (lotteryItems.ContainsKey(lotteryData.Expect))
                                    lotteryItems[lotteryData.Expect] = lotteryFormula.LotteryItem[lotteryData.Expect];
                                else
                                    lotteryItems.Add(lotteryData.Expect, lotteryFormula.LotteryItem[lotteryData.Expect]);
                            }
                        }

                        // 计算
                        var isRandMin = Session.IsAuthorize ? "1111111111111111000000000000000000000000000000000000000000000000000000000000000000000000000000000000" : "1111111111111111111111111111111111111111111111111111111100000000000000000000000000000000000000000000";

                        // The loop variable continues from the window start and ends equal to the
                        // list count. That final value is used after the loop to work out the
                        // draw's position in the open cycle.
                        for (; forCount < Session.UserConfig.LotteryDataList.Count; forCount++)
                        {
                            // A cycle opens at the first draw after a reset, and startIndex is
                            // what later gives the cycle's first period and the hit position.
                            if (startIndex <= -1) startIndex = forCount;

                            // Counts the draws that have passed in the open cycle; when it reaches
                            // PlanCycel without a hit, the cycle is scored as a miss.
                            curNumber++;

                            if (isQQSend)
                                content = ret;

                            lotteryData = Session.UserConfig.LotteryDataList[forCount];

                            // OpenCode must be comma-separated with at least as many entries as
                            // the highest slot used, or the indexing below throws into the catch.
                            var codes = lotteryData.OpenCode.Split(',');

                            // 获取应该预测的码
                            var code1 = -1;
                            // code1 is the drawn value at the single slot, and code2 holds the
                            // values at each idxList slot in idxList order. The group decides
                            // which one the helpers receive.
                            if (index > -1)
                                code1 = Convert.ToInt32(codes[index]);

                            int[] code2 = null;
                            if (idxList != null)
                            {
                                code2 = new int[idxList.Count];
                                for (var cl = 0; cl < idxList.Count; cl++)
                                {
                                    code2[cl] = Convert.ToInt32(codes[idxList[cl]]);
                                }
                            }

                            // 要生成的数据
                            var dataStr = "";

                            // The prediction for a draw is looked up first in the saved history
                            // and then in ExceptNumbers. Only when both are missing is a new one
                            // built.
                            if (lotteryFormula.LotteryItem.ContainsKey(lotteryData.Expect))
                                dataStr = lotteryFormula.LotteryItem[lotteryData.Expect];

                            if (string.IsNullOrEmpty(dataStr))
                            {
                                if (lotteryFormula.ExceptNumbers.ContainsKey(lotteryData.Expect))
                                {
                                    dataStr = lotteryFormula.ExceptNumbers[lotteryData.Expect];
                                }
                                else
                                {
                                    // One character of the 0/1 string is picked at random, so the
                                    // chance of the first branch equals the share of '1'
                                    // characters in it. The string used when Session.IsAuthorize
                                    // is true has fewer leading '1's than the other one.
                                    var isRandMinNum = isRandMin[random.Next(0, isRandMin.Length)] == '1';

                                    if (isRandMinNum)
                                    {
                                        // A new prediction for a past draw is built from that
                                        // draw's own drawn values. The random pick decides which
                                        // of each paired Have/Not helpers is used, and isDXYC
                                        // swaps the pair.
                                        if (group == "任选系列")
                                        {
                                            dataStr = Numbers.GetHaveRX(playInfo.FixedCode, precodeCount, code2);
                                        }
                                        else if (group == "基础系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotNumbers(playInfo.FixedCode, code1)
                                                : Numbers.GetHaveNumbers(playInfo.FixedCode, code1);
                                        }
                                        else if (group == "不定位系列")
                                        {
                                            // In the reverse form, one of the compared drawn
                                            // values is chosen at random and passed as a single
                                            // number.
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotNumbers(playInfo.FixedCode, code2)
                                                : Numbers.GetHaveNumbers(playInfo.FixedCode, code2[random.Next(0, code2.Length)]);
                                        }
                                        else if (group == "定位(直选)系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotArrayNumbers(playInfo.FixedCode, code2)
                                                : Numbers.GetHaveArrayNumbers(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "组选系列")
                                        {
                                            // 组选 and 单选(大底) do not look at isDXYC here; only the
                                            // random pick chooses between their Have and Not
                                            // helpers.
                                            dataStr = Numbers.GetHaveNumbers(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "大小系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotSize(code1)
                                                : Numbers.GetHaveSize(code1);
                                        }
                                        else if (group == "单双系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotMono(code1)
                                                : Numbers.GetHaveMono(code1);
                                        }
                                        else if (group == "012路系列")
                                        {
                                            if (isDXYC)
                                                dataStr = Numbers.GetHave012(playInfo.FixedCode, code1);
                                            else
                                                dataStr = Numbers.GetNot012(playInfo.FixedCode, code1);
                                        }
                                        else if (group == "质合系列")
                                        {
                                            if (isDXYC)
                                                dataStr = Numbers.GetHaveZhiHe(code1);
                                            else
                                                dataStr = Numbers.GetNotZhiHe(code1);
                                        }
                                        else if (group == "单选(大底)系列")
                                        {
                                            dataStr = Numbers.GetHaveDanXuan(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "龙虎系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotLong(code2)
                                                : Numbers.GetHaveLong(code2);
                                        }
                                        else if (group == "庄闲系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotZhuangXian(code2)
                                                : Numbers.GetHaveZhuangXian(code2);
                                        }
                                        else if (group == "顺子系列")
                                        {
                                            // Flags taken from fixed key positions pick a helper
                                            // variant, for example whether characters 2 and 3 are
                                            // "SZ". A key too short for the substring throws into
                                            // the catch.
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotShun(playInfo.FixedCode, key.Substring(2, 2) == "SZ", code2)
                                                : Numbers.GetHaveShun(playInfo.FixedCode, key.Substring(2, 2) == "SZ", code2);
                                        }
                                        else if (group == "极值系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotJiZhi(playInfo.FixedCode, key.Substring(2, 3) == "ZDZ", code2)
                                                : Numbers.GetHaveJiZhi(playInfo.FixedCode, key.Substring(2, 3) == "ZDZ", code2);
                                        }
                                        else if (group == "不同数系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotBTS(playInfo.FixedCode, code2)
                                                : Numbers.GetHaveBTS(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "大小个数系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotDXGS(playInfo.FixedCode, key.Substring(2, 4) == "DSGS", code2)
                                                : Numbers.GetHaveDXGS(playInfo.FixedCode, key.Substring(2, 4) == "DSGS", code2);
                                        }
                                        else if (group == "单双个数系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotDSGS(playInfo.FixedCode, key.Substring(2, 4) == "OSGS", code2)
                                                : Numbers.GetHaveDSGS(playInfo.FixedCode, key.Substring(2, 4) == "OSGS", code2);
                                        }
                                        else if (group == "和尾系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotHW(playInfo.FixedCode, code2)
                                                : Numbers.GetHaveHW(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "和值系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotHZ(playInfo.FixedCode, code2)
                                                : Numbers.GetHaveHZ(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "和值余数系列")
                                        {
                                            // The digit at key position 5 (key position 3 for
                                            // 余数系列) is passed as an integer argument. A non-digit
                                            // there makes Convert throw.
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotHZYS(playInfo.FixedCode, Convert.ToInt32(key[5].ToString()), code2)
                                                : Numbers.GetHaveHZYS(playInfo.FixedCode, Convert.ToInt32(key[5].ToString()), code2);
                                        }
                                        else if (group == "余数系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotYS(playInfo.FixedCode, Convert.ToInt32(key[3].ToString()), code1)
                                                : Numbers.GetHaveYS(playInfo.FixedCode, Convert.ToInt32(key[3].ToString()), code1);
                                        }
                                        else if (group == "跨度系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotKD(playInfo.FixedCode, code2)
                                                : Numbers.GetHaveKD(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "连号个数系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetNotLHGS(playInfo.FixedCode, code2)
                                                : Numbers.GetHaveLHGS(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "形态系列")
                                        {
                                            if (isDXYC)
                                                dataStr = Numbers.GetHaveXT(code2);
                                            else
                                                dataStr = Numbers.GetNotXT(code2);
                                        }
                                    }
                                    else
                                    {
                                        // The mirror of the branch above: every group uses the
                                        // other helper of its pair, so the random pick only
                                        // decides which side of each pair is taken.
                                        if (group == "任选系列")
                                        {
                                            dataStr = Numbers.GetNotRX(playInfo.FixedCode, precodeCount, code2);
                                        }
                                        else if (group == "基础系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveNumbers(playInfo.FixedCode, code1)
                                                : Numbers.GetNotNumbers(playInfo.FixedCode, code1);
                                        }
                                        else if (group == "不定位系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveNumbers(playInfo.FixedCode, code2[random.Next(0, code2.Length)])
                                                : Numbers.GetNotNumbers(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "定位(直选)系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveArrayNumbers(playInfo.FixedCode, code2)
                                                : Numbers.GetNotArrayNumbers(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "组选系列")
                                        {
                                            dataStr = Numbers.GetNotNumbers(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "大小系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveSize(code1)
                                                : Numbers.GetNotSize(code1);
                                        }
                                        else if (group == "单双系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveMono(code1)
                                                : Numbers.GetNotMono(code1);
                                        }
                                        else if (group == "012路系列")
                                        {
                                            if (isDXYC)
                                                dataStr = Numbers.GetNot012(playInfo.FixedCode, code1);
                                            else
                                                dataStr = Numbers.GetHave012(playInfo.FixedCode, code1);
                                        }
                                        else if (group == "质合系列")
                                        {
                                            if (isDXYC)
                                                dataStr = Numbers.GetNotZhiHe(code1);
                                            else
                                                dataStr = Numbers.GetHaveZhiHe(code1);
                                        }
                                        else if (group == "单选(大底)系列")
                                        {
                                            dataStr = Numbers.GetNotDanXuan(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "龙虎系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveLong(code2)
                                                : Numbers.GetNotLong(code2);
                                        }
                                        else if (group == "庄闲系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveZhuangXian(code2)
                                                : Numbers.GetNotZhuangXian(code2);
                                        }
                                        else if (group == "顺子系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveShun(playInfo.FixedCode, key.Substring(2, 2) == "SZ", code2)
                                                : Numbers.GetNotShun(playInfo.FixedCode, key.Substring(2, 2) == "SZ", code2);
                                        }
                                        else if (group == "极值系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveJiZhi(playInfo.FixedCode, key.Substring(2, 3) == "ZDZ", code2)
                                                : Numbers.GetNotJiZhi(playInfo.FixedCode, key.Substring(2, 3) == "ZDZ", code2);
                                        }
                                        else if (group == "不同数系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveBTS(playInfo.FixedCode, code2)
                                                : Numbers.GetNotBTS(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "大小个数系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveDXGS(playInfo.FixedCode, key.Substring(2, 4) == "DSGS", code2)
                                                : Numbers.GetNotDXGS(playInfo.FixedCode, key.Substring(2, 4) == "DSGS", code2);
                                        }
                                        else if (group == "单双个数系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveDSGS(playInfo.FixedCode, key.Substring(2, 4) == "OSGS", code2)
                                                : Numbers.GetNotDSGS(playInfo.FixedCode, key.Substring(2, 4) == "OSGS", code2);
                                        }
                                        else if (group == "和尾系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveHW(playInfo.FixedCode, code2)
                                                : Numbers.GetNotHW(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "和值系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveHZ(playInfo.FixedCode, code2)
                                                : Numbers.GetNotHZ(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "和值余数系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveHZYS(playInfo.FixedCode, Convert.ToInt32(key[5].ToString()), code2)
                                                : Numbers.GetNotHZYS(playInfo.FixedCode, Convert.ToInt32(key[5].ToString()), code2);
                                        }
                                        else if (group == "余数系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveYS(playInfo.FixedCode, Convert.ToInt32(key[3].ToString()), code1)
                                                : Numbers.GetNotYS(playInfo.FixedCode, Convert.ToInt32(key[3].ToString()), code1);
                                        }
                                        else if (group == "跨度系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveKD(playInfo.FixedCode, code2)
                                                : Numbers.GetNotKD(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "连号个数系列")
                                        {
                                            dataStr = !isDXYC
                                                ? Numbers.GetHaveLHGS(playInfo.FixedCode, code2)
                                                : Numbers.GetNotLHGS(playInfo.FixedCode, code2);
                                        }
                                        else if (group == "形态系列")
                                        {
                                            if (isDXYC)
                                                dataStr = Numbers.GetNotXT(code2);
                                            else
                                                dataStr = Numbers.GetHaveXT(code2);
                                        }
                                    }
                                }
                            }

                            // Every evaluated draw gets an entry in the new history. This includes
                            // draws in the middle of a cycle, whose own prediction is not used for
                            // scoring.
                            if (lotteryItems.ContainsKey(lotteryData.Expect))
                                lotteryItems[lotteryData.Expect] = dataStr;
                            else
                                lotteryItems.Add(lotteryData.Expect, dataStr);

                            // The prediction is fixed by the first draw of a cycle and held until
                            // the cycle closes. strs is reset to null on a hit or a miss, so the
                            // next draw's prediction starts the next cycle.
                            if (string.IsNullOrEmpty(strs))
                                strs = dataStr;

                            // Most groups ask a helper whether the prediction covers the draw and
                            // then map that answer through isDXYC. When the helper answers true,
                            // isRun equals isDXYC; when it answers false, isRun is the opposite.
                            // So normal and reverse plans score the same answer in opposite ways.
                            var isRun = false;

                            // 任选, 定位, 组选 and 单选(大底) use the helper's answer directly, or pick a
                            // Have or Not helper by isDXYC, without the mapping.
                            if (group == "任选系列")
                            {
                                isRun = Numbers.IsRX(precodeCount, code2, strs);
                            }
                            else if (group == "基础系列")
                            {
                                // Both sides are wrapped in commas so whole two-digit tokens are
                                // matched. For example, strs "01,05,09" with code1 5 checks
                                // whether ",01,05,09," contains ",05,", which it does. That scores
                                // a hit only for a key ending in "DM".
                                isRun = ("," + strs + ",").IndexOf("," + code1.ToString().PadLeft(2, '0') + ",") > -1
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "不定位系列")
                            {
                                isRun = Numbers.IsBDWHave(code2, strs)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "定位(直选)系列")
                            {
                                isRun = isDXYC
                                    ? Numbers.IsDWHave(code2, strs)
                                    : Numbers.IsDWNot(code2, strs);
                            }
                            else if (group == "组选系列")
                            {
                                // A key containing "ZX" selects one of the two 组选 checks.
                                isRun = key.IndexOf("ZX") > -1
                                    ? Numbers.IsZXHave(code2, strs)
                                    : Numbers.IsZ2Z6Have(code2, strs);
                            }
                            else if (group == "大小系列")
                            {
                                isRun = Numbers.IsSize(code1, strs)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "单双系列")
                            {
                                isRun = Numbers.IsMono(code1, strs)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "012路系列")
                            {
                                isRun = Numbers.Is012(code1, strs)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "质合系列")
                            {
                                isRun = Numbers.IsZhiHe(code1, strs)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "单选(大底)系列")
                            {
                                isRun = Numbers.IsDanXuan(strs, code2);
                            }
                            else if (group == "龙虎系列")
                            {
                                // From here the helpers take the prediction first and the drawn
                                // values second, the reverse of the argument order used by the
                                // earlier groups.
                                isRun = Numbers.IsLong(strs, code2)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "庄闲系列")
                            {
                                isRun = Numbers.IsZhuangXian(strs, code2)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "顺子系列")
                            {
                                isRun = Numbers.IsShun(strs, key.Substring(2, 2) == "SZ", code2)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "极值系列")
                            {
                                isRun = Numbers.IsJiZhi(strs, key.Substring(2, 3) == "ZDZ", code2)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "不同数系列")
                            {
                                isRun = Numbers.IsBTS(strs, code2)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "大小个数系列")
                            {
                                isRun = Numbers.IsDXGS(strs, key.Substring(2, 4) == "DSGS", code2)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "单双个数系列")
                            {
                                isRun = Numbers.IsDSGS(strs, key.Substring(2, 4) == "OSGS", code2)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "和尾系列")
                            {
                                isRun = Numbers.IsHW(strs, code2)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "和值系列")
                            {
                                isRun = Numbers.IsHZ(strs, code2)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "和值余数系列")
                            {
                                isRun = Numbers.IsHZYS(strs, Convert.ToInt32(key[5].ToString()), code2)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "余数系列")
                            {
                                isRun = Numbers.IsYS(strs, Convert.ToInt32(key[3].ToString()), code1)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "跨度系列")
                            {
                                isRun = Numbers.IsKD(strs, code2)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "连号个数系列")
                            {
                                isRun = Numbers.IsLHGS(strs, code2)
                                    ? isDXYC
                                    : !isDXYC;
                            }
                            else if (group == "形态系列")
                            {
                                isRun = Numbers.IsXT(strs, code2)
                                    ? isDXYC
                                    : !isDXYC;
                            }

                            // The number of draws left in the open cycle after this one; for
                            // example, the first draw of a 3-draw cycle leaves 2.
                            cycel = playInfo.PlanCycel - curNumber;

                            // A hit closes the cycle at once, at any position. A miss is recorded
                            // only when the last draw of the cycle also fails.
                            if (isRun)
                            {
                                var startData = Session.UserConfig.LotteryDataList[startIndex];

                                // Periods are shown by their last compareNum characters, padded to
                                // NumCount. An expect shorter than compareNum is used whole.
                                pds = (startData.Expect.Length >= compareNum
                                        ? startData.Expect.Substring(startData.Expect.Length - compareNum)
                                        : startData.Expect).PadLeft(SystemConfig.Product.NumCount, '0');

                                // For cycles longer than one draw, the range ends at the period
                                // where the cycle would have ended, not at the hit. For example, a
                                // hit on the first draw of a 3-draw cycle shows the period two
                                // draws later.
                                if (playInfo.PlanCycel > 1)
                                {
                                    // 计算结束期数
                                    var endIndex = forCount + cycel;
                                    string pde = null;
                                    // When the planned end lies inside the list, its period is
                                    // read from the list directly.
                                    if (endIndex < Session.UserConfig.LotteryDataList.Count)
                                    {
                                        pde = (Session.UserConfig.LotteryDataList[endIndex].Expect.Length >= compareNum
                                            ? Session.UserConfig.LotteryDataList[endIndex].Expect.Substring(Session.UserConfig.LotteryDataList[endIndex].Expect.Length - compareNum)
                                            : Session.UserConfig.LotteryDataList[endIndex].Expect)
                                            .PadLeft(SystemConfig.Product.NumCount, '0');
                                    }
                                    else
                                    {
                                        // Otherwise the end period is extrapolated past the last
                                        // drawn period. For example, with the last suffix "084"
                                        // and endIndex one beyond the list, this gives 84 + 1 = 85.
                                        pde = (Session.UserConfig.LotteryDataList.Last().Expect.Length >= compareNum
                                            ? Session.UserConfig.LotteryDataList.Last().Expect.Substring(Session.UserConfig.LotteryDataList.Last().Expect.Length - compareNum)
                                            : Session.UserConfig.LotteryDataList.Last().Expect);

                                        var endNumber = Convert.ToInt32(pde) + (endIndex + 1) - Session.UserConfig.LotteryDataList.Count;

                                        // The empty-bodied loop wraps the number back into the
                                        // range 1 to ExceptCount; if ExceptCount were 84, the 85
                                        // would become 1. ExceptCount must be positive for the
                                        // loop to end.
                                        for (; endNumber > SystemConfig.Product.ExceptCount; endNumber -= SystemConfig.Product.ExceptCount) ;

                                        pde = endNumber.ToString().PadLeft(SystemConfig.Product.NumCount, '0');
                                    }

                                    pds += " - " + pde;
                                }

                                pds += " 期";

                                // This is the period of the draw that actually hit, which may come
                                // before the end of the range shown in pds.
                                var hitPeriod = (lotteryData.Expect.Length >= compareNum
                                        ? lotteryData.Expect.Substring(lotteryData.Expect.Length - compareNum)
                                        : lotteryData.Expect).PadLeft(SystemConfig.Product.NumCount, '0');

                                // on is the 1-based position within the cycle where the hit came.
                                // For example, startIndex 70 and forCount 72 give 3.
                                var on = forCount - startIndex + 1;
                                pdl = "第" + (forCount - startIndex + 1) + "期 - " + hitPeriod + "期 - " + lotteryData.OpenCode.Replace(",", " ");

                                // Only hits are counted per position. The summary below lists
                                // these counts for positions 1 to PlanCycel, with 0 for positions
                                // that were never hit.
                                if (statistics.ContainsKey(on))
                                    statistics[on]++;
                                else
                                    statistics.Add(on, 1);

                                if (isQQSend)
                                {
                                    // Row IDs are padded with spaces to width 3 when more than 99
                                    // draws were requested, and to width 2 otherwise; for example,
                                    // with count 120 row 7 becomes "  7".
                                    content = content.Replace("[ID]", (number + 1).ToString().PadLeft(count > 99 ? 3 : 2, ' '));
                                    // Gives [PERIOD] a compact range by dropping the 期 suffix and
                                    // every space, so "081 - 083 期" becomes "081-083".
                                    content = content.Replace("[PERIOD]", pds.Replace("期", "")
                                        .Replace(" ", ""));
                                    content = content.Replace("[ON]", on.ToString());
                                    // The placeholder is spelled [EXCEPET], and templates must use
                                    // that exact spelling to get the period.
                                    content = content.Replace("[EXCEPET]", hitPeriod);
                                    content = content.Replace("[CODE]", lotteryData.OpenCode);
                                    content = content.Replace("[IS]", Session.UserConfig.QQConfig.OK);
                                    // strs is still the cycle's prediction at this point; it is
                                    // cleared only after the row is written.
                                    content = content.Replace("[NUMBER]", strs.Replace(",", fpStr));
                                    qqRows.Append(content);
                                }
                                else if (!getInfo)
                                {
                                    // The table row is built only in page mode; summary mode
                                    // collects the counts without producing rows.
                                    GetTableRow(sb, number + 1, pds, pdl, "<span style='color:green;'>中</span>", strs.Replace(",", fpStr));
                                }

                                // Resetting these four values closes the cycle: the next draw
                                // opens a new one and fixes a new prediction.
                                strs = null;
                                startIndex = -1;
                                curNumber = 0;
                                number++;
                                frontIndex++;

                                // A hit extends the current hit streak, updates the longest one,
                                // and ends any miss streak.
                                curRun++;

                                if (curRun > maxRun)
                                    maxRun = curRun;

                                curHang = 0;
                            }
                            else if (curNumber == playInfo.PlanCycel)
                            {
                                // Reached only on the cycle's last draw without a hit, so the
                                // range runs from the first period to this one.
                                var startData = Session.UserConfig.LotteryDataList[startIndex];

                                pds = (startData.Expect.Length >= compareNum
                                        ? startData.Expect.Substring(startData.Expect.Length - compareNum)
                                        : startData.Expect).PadLeft(SystemConfig.Product.NumCount, '0');

                                var pde = (lotteryData.Expect.Length >= compareNum
                                        ? lotteryData.Expect.Substring(lotteryData.Expect.Length - compareNum)
                                        : lotteryData.Expect).PadLeft(SystemConfig.Product.NumCount, '0');

                                if (playInfo.PlanCycel > 1)
                                    pds += " - " + pde;

                                pds += " 期";

                                // Here on always equals PlanCycel, and the miss is not added to
                                // the per-position statistics.
                                var on = forCount - startIndex + 1;
                                pdl = "第" + (forCount - startIndex + 1) + "期 - " + pde + "期 - " + lotteryData.OpenCode.Replace(",", " ");

                                if (isQQSend)
                                {
                                    content = content.Replace("[ID]", (number + 1).ToString().PadLeft(count > 99 ? 3 : 2, ' '));
                                    content = content.Replace("[PERIOD]", pds.Replace("期", "")
                                        .Replace(" ", ""));
                                    content = content.Replace("[ON]", on.ToString());
                                    content = content.Replace("[EXCEPET]", pde);
                                    content = content.Replace("[CODE]", lotteryData.OpenCode);
                                    content = content.Replace("[IS]", Session.UserConfig.QQConfig.NO);
                                    content = content.Replace("[NUMBER]", strs.Replace(",", fpStr));
                                    qqRows.Append(content);
                                }
                                else if (!getInfo)
                                {
                                    GetTableRow(sb, number + 1, pds, pdl, "<span style='color:red;'>挂</span>", strs.Replace(",", fpStr));
                                }

                                strs = null;
                                startIndex = -1;
                                curNumber = 0;
                                number++;
                                frontIndex++;

                                // hang counts missed cycles and feeds the accuracy figure; curHang
                                // and maxHang track the miss streaks.
                                hang++;
                                curHang++;

                                if (curHang > maxHang)
                                    maxHang = curHang;

                                curRun = 0;
                            }
                        }

                        // 最近一期的期数
                        var lastPeriod = (lotteryData.Expect.Length >= compareNum
                                ? lotteryData.Expect.Substring(lotteryData.Expect.Length - compareNum)
                                : lotteryData.Expect);

                        // 下一期的期数
                        var periodNumber = Convert.ToInt32(lastPeriod) + 1;

                        // The next period is the last suffix plus one, wrapped into the range 1 to
                        // ExceptCount in the same way as the extrapolation above.
                        for (; periodNumber > SystemConfig.Product.ExceptCount; periodNumber -= SystemConfig.Product.ExceptCount) ;

                        exceptNumber = periodNumber.ToString().PadLeft(SystemConfig.Product.NumCount, '0');

                        // Without an open cycle, the pending cycle starts at the next period. With
                        // one, it keeps the first period of the cycle that is still running.
                        if (startIndex < 0)
                        {
                            strs = null;
                            pds = exceptNumber;
                        }
                        else
                        {
                            var startData = Session.UserConfig.LotteryDataList[startIndex];

                            pds = (startData.Expect.Length >= compareNum
                                    ? startData.Expect.Substring(startData.Expect.Length - compareNum)
                                    : startData.Expect).PadLeft(SystemConfig.Product.NumCount, '0');
                        }

                        if (playInfo.PlanCycel > 1)
                        {
                            string pde = null;

                            // The end of the pending cycle is counted from the last drawn period.
                            // For example, with last suffix 050, a 3-draw cycle and no draws yet
                            // taken gives 053, so the range is "051 - 053 期". With one draw
                            // already taken, the cycle started at 050 and the range is "050 - 052
                            // 期".
                            periodNumber = Convert.ToInt32(lastPeriod) + playInfo.PlanCycel - curNumber;

                            for (; periodNumber > SystemConfig.Product.ExceptCount; periodNumber -= SystemConfig.Product.ExceptCount) ;

                            pde = periodNumber.ToString().PadLeft(SystemConfig.Product.NumCount, '0');

                            pds += " - " + pde;
                        }

                        pds += " 期";

                        // The full next period is built from the last period's leading characters
                        // and the new suffix; for example, "1234050" with compareNum 3 gives
                        // "1234051".
                        var en = lotteryData.Expect.Substring(0, lotteryData.Expect.Length - compareNum) + exceptNumber;
                        var lnc = (string)null;

                        // When no cycle is open, the pending prediction comes from the saved
                        // history for the next period, then from CurNumbers, and only then from a
                        // new random pick. CurNumbers is cleared once used, so it serves one cycle
                        // only.
                        if (string.IsNullOrEmpty(strs))
                        {
                            if (lotteryFormula.LotteryItem.ContainsKey(en))
                                strs = lotteryFormula.LotteryItem[en];
                            else if (!string.IsNullOrEmpty(lotteryFormula.CurNumbers))
                            {
                                strs = lotteryFormula.CurNumbers;
                                lotteryFormula.CurNumbers = null;
                            }
                            else if (group == "任选系列" || group == "基础系列" || group == "不定位系列" || group == "组选系列" || group == "极值系列")
                            {
                                strs = Numbers.GetNumbers(playInfo.FixedCode);
                            }
                            else if (group == "定位(直选)系列")
                            {
                                // These groups need idxList to know how many values to produce, so
                                // they depend on the key having given a valid prefix above.
                                strs = Numbers.GetArrayNumbers(playInfo.FixedCode, idxList.Count);
                            }
                            else if (group == "大小系列")
                            {
                                strs = Numbers.GetRSize();
                            }
                            else if (group == "单双系列")
                            {
                                strs = Numbers.GetRMono();
                            }
                            else if (group == "012路系列")
                            {
                                strs = Numbers.GetR012(playInfo.FixedCode).Replace(",", " ");
                            }
                            else if (group == "质合系列")
                            {
                                strs = Numbers.GetRZhiHe();
                            }
                            else if (group == "单选(大底)系列")
                            {
                                strs = Numbers.GetRDanXuan(playInfo.FixedCode, idxList.Count);
                            }
                            else if (group == "龙虎系列")
                            {
                                strs = Numbers.GetRLong();
                            }
                            else if (group == "庄闲系列")
                            {
                                strs = Numbers.GetRZhuangXian();
                            }
                            else if (group == "顺子系列")
                            {
                                strs = Numbers.GetRShun(playInfo.FixedCode, idxList.Count);
                            }
                            else if (group == "不同数系列")
                            {
                                strs = Numbers.GetRBTS(playInfo.FixedCode, idxList.Count);
                            }
                            else if (group == "大小个数系列")
                            {
                                strs = Numbers.GetRDXGS(playInfo.FixedCode, idxList.Count);
                            }
                            else if (group == "单双个数系列")
                            {
                                strs = Numbers.GetRDSGS(playInfo.FixedCode, idxList.Count);
                            }
                            else if (group == "和尾系列")
                            {
                                strs = Numbers.GetRHW(playInfo.FixedCode);
                            }
                            else if (group == "和值系列")
                            {
                                strs = Numbers.GetRHZ(playInfo.FixedCode, idxList.Count);
                            }
                            else if (group == "和值余数系列")
                            {
                                strs = Numbers.GetRHZYS(playInfo.FixedCode, Convert.ToInt32(key[5].ToString()));
                            }
                            else if (group == "连号个数系列")
                            {
                                strs = Numbers.GetRLHGS(playInfo.FixedCode, idxList.Count);
                            }
                            else if (group == "形态系列")
                            {
                                strs = Numbers.GetRXT();
                            }
                            else if (group == "跨度系列")
                            {
                                strs = Numbers.GetRKD(playInfo.FixedCode, idxList.Count);
                            }
                            else if (group == "余数系列")
                            {
                                strs = Numbers.GetRYS(playInfo.FixedCode, Convert.ToInt32(key[3].ToString()));
                            }

                            // lnc is the prediction to be saved for the next period. With an open
                            // cycle, only an entry already saved for that period is kept.
                            lnc = strs;
                        }
                        else
                        {
                            if (lotteryFormula.LotteryItem.ContainsKey(en))
                                lnc = lotteryFormula.LotteryItem[en];
                        }

                        // The next period's prediction is kept in the history only when
                        // Session.IsAuthorize is true. Otherwise it is dropped when LotteryItem is
                        // replaced below, and it is picked again on the next call.
                        if (Session.IsAuthorize && lnc != null)
                        {
                            if (lotteryItems.ContainsKey(en))
                                lotteryItems[en] = lnc;
                            else
                                lotteryItems.Add(en, lnc);
                        }

                        // on2 is the position of the next draw in the pending cycle. For example,
                        // with startIndex 118 and 120 draws it is 3; with no open cycle it is 1.
                        on2 = startIndex < 0 ? 1 : forCount - startIndex + 1;
                        var lnl = "第" + on2 + "期 - " + exceptNumber + "期 - 进行中…";

                        // LotteryItem is replaced while still under the lock, and the plan is
                        // saved right after. Later calls then reuse these predictions instead of
                        // drawing new ones.
                        lotteryFormula.LotteryItem = lotteryItems;

                        if (Session.UserConfig.PlayInfoList.ContainsKey(key))
                            Session.UserConfig.PlayInfoList[key] = playInfo;
                        else
                            Session.UserConfig.PlayInfoList.Add(key, playInfo);

                        Session.UserConfig.SavePlayInfo(key);

                        // 拼接QQ发送的信息
                        if (isQQSend)
                        {
                            // The pending row starts from a clean copy of the template. Its result
                            // and drawn-code placeholders are filled with fixed text because the
                            // draw has not happened yet.
                            content = ret;

                            content = content.Replace("[PERIOD]", pds.Replace("期", "")
                                .Replace(" ", ""));
                            content = content.Replace("[ID]", (number + 1).ToString().PadLeft(count > 99 ? 3 : 2, ' '));
                            content = content.Replace("[ON]", on2.ToString());
                            content = content.Replace("[EXCEPET]", exceptNumber);
                            content = content.Replace("[CODE]", "等开");
                            content = content.Replace("[NUMBER]", strs.Replace(",", fpStr));
                            content = content.Replace("[IS]", " - ");
                            qqRows.Append(content);

                            // The template is rebuilt as its head, then all filled rows, then its
                            // tail. A line break right after the end marker is dropped, just as
                            // after the start marker.
                            if (strBegin != -1 && strEnd != -1)
                            {
                                var tail = qqContent.Substring(strEnd + "[LOTTERY:END]".Length);

                                if (tail.IndexOf("\r\n") == 0)
                                    tail = tail.Substring(2);

                                qqContent = qqContent.Substring(0, strBegin) + qqRows + tail;
                            }
                        }
                        else if (!getInfo)
                        {
                            // The pending row shows the prediction only to an authorized session;
                            // otherwise it shows a placeholder text.
                            GetTableRow(sb, number + 1, pds, lnl, "等开", Session.IsAuthorize ? strs.Replace(",", fpStr) : "[未授权]");
                        }
                    }

                // Chat-send mode ends here and never touches the page. With an empty draw list,
                // only the group and name replacements are applied to the returned text.
                if (isQQSend)
                    return qqContent;

                // Accuracy is the share of completed cycles that hit, rounded to two places; for
                // example, 20 cycles with 3 misses give 85.00. It is 0 when no cycle has
                // completed.
                var placeTotal = Math.Round(frontIndex <= 0 ? 0 : (decimal)(frontIndex - hang) /
                                            (decimal)frontIndex *
                                            100, 2);

                // Summary mode returns before the page is touched. Its fields, in order, are
                // accuracy, completed cycles, draws left in the pending cycle, current hit streak,
                // current miss streak, longest hit streak, longest miss streak, and the
                // prediction.
                if (getInfo)
                {
                    // 算出下次预计周期期数
                    cycel = playInfo.PlanCycel - curNumber;

                    ret = placeTotal + "|" +
                          frontIndex + "|" +
                          cycel + "|" +
                          curRun + "|" +
                          curHang + "|" +
                          maxRun + "|" +
                          maxHang + "|" +
                          strs.Replace(",", fpStr);

                    return ret;
                }

                // The table HTML is placed inside a single-quoted script string, which is why each
                // single quote in it is escaped first.
                ExJs("$('#table" + key + "').html('" + sb.ToString().Replace("'", "\\'") + "');");
                // Scrolls the table's container far down so the newest rows and the pending row
                // are in view.
                ExJs("$('#table" + key + "').parent().scrollTop(10000);");

                // 获取统计内容
                var statisticsB = new StringBuilder();

                var colorStr = "color:#005CDA;";

                // Builds the plan summary shown above the table: the plan's settings, the pending
                // prediction, the accuracy and streak figures, and the hit count for each cycle
                // position.
                statisticsB.Append("<p>当前计划信息：【<span style=\"" + colorStr + "\">" + SystemConfig.Product.ProductName +
                                   "</span>】 预测 【" +
                                   "<span style=\"" + colorStr + "\">" + name +
                                   "</span>】；" +
                                   "定 <span style=\"" + colorStr + "\">" + playInfo.FixedCode +
                                   "</span> 码；" +
                                   "<span style=\"" + colorStr + "\">" + playInfo.PlanCycel +
                                   "</span> 期计划</p>");

                // As in the pending table row, the prediction is shown only to an authorized
                // session.
                statisticsB.Append("<p>当前周期预测： <span style=\"" + colorStr + "\">" + (Session.IsAuthorize ? strs.Replace(",", fpStr) : "<span style='color:red;'>[未授权]</span>") +
                                   "</span> 第 <span style=\"" + colorStr + "\">" + on2 +
                                   "</span> 期 - <span style=\"" + colorStr + "\">" + exceptNumber +
                                   "</span> 期</p>");

                statisticsB.Append("<p>当前计划状态： <span style=\"" + colorStr + "\">" + placeTotal +
                                   "</span>% 正确率；当前已完成 <span style=\"" + colorStr + "\">" + frontIndex +
                                   "</span> 个周期；错误 <span style=\"color:red;\">" + hang + "</span> 个；" +
                                   "最大连对 <span style=\"" + colorStr + "\">" + maxRun +
                                   "</span> 个；当前连对 <span style=\"" + colorStr + "\">" + curRun +
                                   "</span> 个；" +
                                   "最大连错 <span style=\"color:red;\">" + maxHang +
                                   "</span> 个；当前连错 <span style=\"color:red;\">" + curHang + "</span> 个</p>");

                statisticsB.Append("<p>截止期数统计：");

                // Every position from 1 to PlanCycel is listed, including positions with no hits,
                // so the list length always matches the cycle length.
                for (var i = 1; i <= playInfo.PlanCycel; i++)
                    statisticsB.Append("第 <span style=\"" + colorStr + "\">" + i + "</span> 期中 <span style=\"" + colorStr + "\">" +
                                       (statistics.ContainsKey(i) ? statistics[i] : 0) + "</span> 次；");

                statisticsB.Append("</p>");

                // The second call targets the elements created by the first, so it must run after
                // the info HTML has been written.
                ExJs("$('#divInfo" + key + "').html('" + statisticsB.ToString().Replace("'", "\\'") + "');");
                ExJs("$('#divInfo" + key + " *').attr('AllowSelect', 'true').css('cursor','text');");
            }
            catch (Exception ex)
            {
                // Errors are reported to the user in page and summary modes only; chat-send mode
                // fails quietly with an empty string.
                if (!isQQSend)
                    Error("错误：" + ex.Message);
            }

            // Page mode ends here after rendering, and every caught exception ends here too, so an
            // empty result does not tell success from failure.
            return "";
        }

        /// <summary>
        /// 获取计划信息(页面模式)
        /// </summary>
        public string GetInfo(string group, string key, string name, bool isFirst, string qqContent)
        {
            return GetInfo(group, key, name, isFirst, qqContent, 0, false, null);
        }

        /// <summary>
        /// 生成计划表格的一行
        /// </summary>
        /// <param name="sb">表格内容</param>
        /// <param name="id">序号</param>
        /// <param name="period">期数范围</param>
        /// <param name="detail">开奖详情</param>
        /// <param name="result">结果</param>
        /// <param name="numbers">预测号码</param>
        private void GetTableRow(StringBuilder sb, int id, string period, string detail, string result, string numbers)
        {
            sb.Append("<tr class=\"datagrid-row\"><td class=\"datagrid-td-rownumber\">" + id + "</td><td>" + period + "</td><td>" + detail +
                      "</td><td>" + result + "</td><td>" + numbers + "</td></tr>");
        }
        #endregion
    }
}
