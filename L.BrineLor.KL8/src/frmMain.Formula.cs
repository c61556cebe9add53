/*
 * 主窗口的玩法计划：各玩法页签打开公式搜索和公式管理，加载玩法的公式列表，并由GetInfo按最近的开奖逐个周期
 * 统计计划(每个周期一注预测，中或周期期满即结束)，结果写入页面、填入QQ群发模板，或以|分隔返回给公式管理。
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using L.BrineLor.KL8.Config;
using L.BrineLor.KL8.Classes;

namespace L.BrineLor.KL8
{
    public partial class frmMain
    {
        #region 公式搜索、公式管理
        /// <summary>
        /// 公式搜索（卡定码、方案期数取自玩法页签）
        /// </summary>
        public void SearchFormula(string group, string key, string name)
        {
            // The data count, fixed code and plan cycle are read from the page as text and
            // converted with Convert.ToInt32. The dialog therefore starts with the same settings
            // that the tab's plan table uses.
            int lotteryDataCount = Convert.ToInt32(this.ExJsGet("$('#txtLotteryDataCount').val();"));
            int fixedCode = Convert.ToInt32(this.ExJsGet("$('#txtFixedCode" + key + "').val();"));
            int planCycel = Convert.ToInt32(this.ExJsGet("$('#txtPlanCycel" + key + "').val();"));
            frmSearchFormula frm = new frmSearchFormula(group, key, name, lotteryDataCount, fixedCode, planCycel);
            // ShowDialog blocks until the search window closes, so AddFirst is read only after the
            // user has finished adding formulas.
            frm.ShowDialog(this);
            // 添加了公式：选中第一个添加的公式并重新统计
            if (!string.IsNullOrEmpty(frm.AddFirst))
            {
                // Passing the new name to LoadFormula selects it in the combobox and stores it as
                // the play's FormulaKey. LoadTabInfo with isFirst false then reads the combobox
                // text, so the table is recomputed for that formula.
                LoadFormula(key, frm.AddFirst);
                LoadTabInfo(group, key, name, false);
            }
        }

        /// <summary>
        /// 公式管理（以主窗口为Owner，由它统计各公式）
        /// </summary>
        public void FormulaManager(string group, string key, string name)
        {
            // 玩法统计过(有开奖数据)才有保存的公式，公式管理在后台线程中读取它们
            if (!Session.UserConfig.PlayInfoList.ContainsKey(key))
            {
                // Returns without opening the dialog when the play has no entry in PlayInfoList.
                Warning("没有开奖数据，无法管理公式！");
                return;
            }
            // The manager is shown modally with this form as owner.
            frmFormulaManager frm = new frmFormulaManager(group, key, name);
            frm.ShowDialog(this);
            // The tab is recomputed only when the manager reports a change through IsChange.
            if (frm.IsChange)
            {
                LoadTabInfo(group, key, name, false);
            }
        }

        /// <summary>
        /// 加载公式，返回选中的公式名称
        /// </summary>
        public string LoadFormula(string key, string lfkey)
        {
            // Each combobox option uses the formula name as both its text and its value.
            var list = new List<ComboxItem>();
            // The saved list is used only when the play entry exists, is not null and has a
            // non-empty FormulaList; any other case falls through to a list holding only the
            // default name.
            if (Session.UserConfig.PlayInfoList.ContainsKey(key) && Session.UserConfig.PlayInfoList[key] != null
                && Session.UserConfig.PlayInfoList[key].FormulaList != null && Session.UserConfig.PlayInfoList[key].FormulaList.Count > 0)
            {
                // 未指定时用保存的公式，已不存在的公式改为默认
                if (string.IsNullOrEmpty(lfkey))
                {
                    // A null saved FormulaKey is looked up as an empty string.
                    if (Session.UserConfig.PlayInfoList[key].FormulaList.ContainsKey(Session.UserConfig.PlayInfoList[key].FormulaKey ?? ""))
                    {
                        lfkey = Session.UserConfig.PlayInfoList[key].FormulaKey;
                    }
                    else
                    {
                        // The chained assignment resets both the local choice and the saved
                        // FormulaKey to DefaultLFKey. For example, if the saved key "A" is no
                        // longer in FormulaList, both become the default.
                        lfkey = Session.UserConfig.PlayInfoList[key].FormulaKey = SystemConfig.DefaultLFKey;
                    }
                }
                else
                {
                    if (!Session.UserConfig.PlayInfoList[key].FormulaList.ContainsKey(lfkey))
                    {
                        lfkey = SystemConfig.DefaultLFKey;
                    }
                    // The requested name, or the default that replaced it, is written back as the
                    // play's current formula.
                    Session.UserConfig.PlayInfoList[key].FormulaKey = lfkey;
                }
                // The combobox lists every stored formula name in the dictionary's enumeration
                // order.
                foreach (var item in Session.UserConfig.PlayInfoList[key].FormulaList)
                {
                    list.Add(new ComboxItem { text = item.Key, value = item.Key });
                }
            }
            else
            {
                // PlayInfoList is not changed on this path; only the default name is offered and
                // selected.
                lfkey = SystemConfig.DefaultLFKey;
                list.Add(new ComboxItem { text = lfkey, value = lfkey });
            }
            // Serializing the list and the key with JsonConvert turns them into a JS array and a
            // quoted JS string, so names with quotes stay valid in the script.
            this.ExJs("$('#selectLF" + key + "').combobox('clear').combobox('loadData', " + JsonConvert.SerializeObject(list) + ").combobox('select', " + JsonConvert.SerializeObject(lfkey) + ");");
            // GetInfo uses the returned name as lfKey for the rest of its calculation.
            return lfkey;
        }

        /// <summary>
        /// 加载页签的计划信息(后台线程)
        /// </summary>
        public void LoadTabInfo(string group, string key, string name, bool isFirst)
        {
            // Runs GetInfo off the UI thread with no QQ template, count 0, getInfo false and a
            // null lfKey. That is the page-refresh mode: it reads the formula from the combobox
            // (or the saved one on first run) and renders the table and info panel.
            this.ExThread(() =>
            {
                GetInfo(group, key, name, isFirst, null, 0, false, null);
            });
        }
        #endregion

        #region 获取计划信息
        /// <summary>
        /// 获取计划信息
        /// </summary>
        /// <param name="group">计划组名</param>
        /// <param name="key">计划KEY</param>
        /// <param name="name">计划名称</param>
        /// <param name="isFirst">是否第一次运行(以保存的设置为准)</param>
        /// <param name="qqContent">QQ发送模板(不为空时填入模板并返回)</param>
        /// <param name="count">QQ发送时统计的期数</param>
        /// <param name="getInfo">是否只取统计(准确率|完成周期|剩余期数|当前连对|当前连错|最大连对|最大连错|预测)</param>
        /// <param name="lfKey">方案KEY</param>
        public string GetInfo(string group, string key, string name, bool isFirst, string qqContent, int count, bool getInfo, string lfKey)
        {
            // QQ发送时为每期一行的模板；只取统计时为返回的结果
            string ret = null;
            // A non-empty template selects QQ mode. That mode decides what is returned and keeps
            // errors silent.
            var isQQSend = !string.IsNullOrEmpty(qqContent);
            // Every step below is inside the try. Any exception ends the call with "" and, outside
            // QQ mode, an error message.
            try
            {
                // 页面上没有这个玩法时不输出
                if (Convert.ToInt32(ExJsGet("$('#txtFixedCode" + key + "').length")) <= 0)
                    return "";

                // In QQ mode the number of draws counted comes from the count argument instead of
                // the page.
                var dataCount = isQQSend ? count : Convert.ToInt32(ExJsGet("$('#txtLotteryDataCount').val();"));
                var fixedCode = Convert.ToInt32(ExJsGet("$('#txtFixedCode" + key + "').val();"));
                var planCycel = Convert.ToInt32(ExJsGet("$('#txtPlanCycel" + key + "').val();"));
                var isQQ = Convert.ToBoolean(ExJs("$('#chkQQ" + key + "').attr('checked') ? true : false;"));

                // Outside getInfo mode the lfKey argument is replaced. It becomes "" on first run,
                // so LoadFormula falls back to the saved key, and otherwise the combobox text. In
                // getInfo mode the caller's key is kept.
                if (!getInfo)
                    lfKey = isFirst ? "" : ExJsGet("$('#selectLF" + key + "').combobox('getText');").ToString();

                // Random is used only when a prediction has to be generated because none is
                // stored.
                var random = new Random();
                PlayInfo playInfo = null;
                if (Session.UserConfig.PlayInfoList.ContainsKey(key) && Session.UserConfig.PlayInfoList[key] != null)
                {
                    // playInfo is the object held in Session, so the changes below edit the stored
                    // settings directly. They are written out by SavePlayInfo near the end.
                    playInfo = Session.UserConfig.PlayInfoList[key];
                    // 第一次以保存的设置为准并写回页面，之后以页面为准
                    if (isFirst)
                    {
                        // The checkbox is clicked through its sClick handler only when its state
                        // differs from the saved IsQQSend, so a matching box is not toggled.
                        if (isQQ != playInfo.IsQQSend)
                        {
                            isQQ = playInfo.IsQQSend;
                            ExJs("$('#chkQQ" + key + "').trigger('sClick');");
                        }
                        fixedCode = playInfo.FixedCode;
                        planCycel = playInfo.PlanCycel;
                        ExJs("$('#txtFixedCode" + key + "').val(" + playInfo.FixedCode + ");" +
                             "$('#txtPlanCycel" + key + "').val(" + playInfo.PlanCycel + ");");
                    }
                    else
                    {
                        // After the first run the page values overwrite the saved fixed code and
                        // plan cycle.
                        playInfo.FixedCode = fixedCode;
                        playInfo.PlanCycel = planCycel;
                    }
                }

                var curNumber = 0;      // 当前周期已开期数
                var frontIndex = 0;     // 已完成周期数
                var cycel = 1;          // 剩余周期期数
                var maxRun = 0;         // 最大连续中
                var maxHang = 0;        // 最大连续挂
                var curRun = 0;         // 当前连续中
                var curHang = 0;        // 当前连续挂
                var hang = 0;           // 错误次数
                var on2 = 1;            // 当前周期第几期
                var exceptNumber = "";  // 下一期的期数
                var strs = "";          // 当前预测的号码
                // compareNum is the number of trailing characters of an issue number treated as
                // the period within a day. It is used for display and for the period arithmetic
                // below.
                var compareNum = SystemConfig.Product.NumCount;
                // Maps the 1-based position within a cycle at which a hit happened to how many
                // cycles hit at that position.
                var statistics = new Dictionary<int, int>();
                var sb = new StringBuilder();
                // isDM sets the sense of a hit. The cycle hits when IsHave's result equals isDM,
                // and the random choice for generated predictions is compared against it the same
                // way.
                var isDM = frmSearchFormula.IsDM(key);
                // Commas in stored predictions are replaced by this space for display.
                var fpStr = " ";

                // Without saved settings a fresh PlayInfo is built from the page values. It enters
                // Session only at the save step, which runs only when draw data exists.
                if (playInfo == null)
                    playInfo = new PlayInfo()
                    {
                        FixedCode = fixedCode,
                        PlanCycel = planCycel,
                        FormulaKey = SystemConfig.DefaultLFKey,
                        FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>()
                    };

                // In page-refresh mode LoadFormula checks lfKey against the stored formulas and
                // fills the combobox. In QQ and getInfo modes the given key is used as it is.
                if (!getInfo && !isQQSend)
                    lfKey = LoadFormula(key, lfKey);

                // The checkbox state is stored so the next first run can restore it.
                playInfo.IsQQSend = isQQ;

                // These steps guarantee the path FormulaList[lfKey][FixedCode] exists. Predictions
                // are thus kept separately for each formula and for each fixed-code count.
                if (playInfo.FormulaList == null)
                    playInfo.FormulaList = new XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>>();
                if (!playInfo.FormulaList.ContainsKey(lfKey))
                    playInfo.FormulaList.Add(lfKey, new XmlDictionary<int, LotteryFormulaMin>());
                if (!playInfo.FormulaList[lfKey].ContainsKey(playInfo.FixedCode))
                    playInfo.FormulaList[lfKey].Add(playInfo.FixedCode, null);
                if (playInfo.FormulaList[lfKey][playInfo.FixedCode] == null)
                    playInfo.FormulaList[lfKey][playInfo.FixedCode] = new LotteryFormulaMin();

                // lotteryFormula is the stored object itself. Replacing its LotteryItem or
                // clearing CurNumbers below changes what is saved.
                var lotteryFormula = playInfo.FormulaList[lfKey][playInfo.FixedCode];
                // 本次重新计算的预测，最后替换保存的LotteryItem
                var lotteryItems = new XmlDictionary<string, string>();
                // Null guards, so the lookups in the loop can use ContainsKey directly.
                if (lotteryFormula.LotteryItem == null)
                    lotteryFormula.LotteryItem = new XmlDictionary<string, string>();
                if (lotteryFormula.ExceptNumbers == null)
                    lotteryFormula.ExceptNumbers = new XmlDictionary<string, string>();

                // Both positions stay -1 unless a QQ template contains the markers. In that case
                // the template's body is later left untouched.
                var strBegin = -1;
                var strEnd = -1;
                if (isQQSend)
                {
                    // The group and name placeholders are replaced everywhere in the template,
                    // inside and outside the row block.
                    qqContent = qqContent.Replace("[PLAN:GROUP]", group);
                    qqContent = qqContent.Replace("[PLAN:NAME]", name);
                    // [LOTTERY:FOR]与[LOTTERY:END]之间是每期一行的模板
                    strBegin = qqContent.IndexOf("[LOTTERY:FOR]");
                    strEnd = qqContent.IndexOf("[LOTTERY:END]");
                    // pos is computed before the check but used only when both markers were found.
                    var pos = strBegin + "[LOTTERY:FOR]".Length;
                    if (strBegin > -1 && strEnd > -1)
                    {
                        // For the template "A[LOTTERY:FOR]\r\nrow[LOTTERY:END]B", ret becomes
                        // "\r\nrow" and then "row" once the leading line break is removed.
                        ret = qqContent.Substring(pos, strEnd - pos);
                        if (ret.IndexOf("\r\n") == 0)
                            ret = ret.Substring(2);
                    }
                    else
                    {
                        // Without both markers each row is built from "", so no rows are produced
                        // and the template is returned with only group and name filled in.
                        ret = "";
                    }
                }
                // Filled row templates, joined in order, replace the FOR…END block at the end.
                var qqRows = new StringBuilder();

                // With no draws the whole block is skipped, so the statistics stay zero and no
                // prediction is saved. The lock holds the list for the whole walk, so the indexes
                // stay consistent against other code that locks the same list.
                if (Session.UserConfig.LotteryDataList.Count > 0)
                    lock (Session.UserConfig.LotteryDataList)
                    {
                        var pds = string.Empty;
                        var pdl = string.Empty;
                        // forCount becomes the index of the first draw counted. For example, 500
                        // draws with dataCount 100 start at index 400; fewer draws than dataCount
                        // start at 0.
                        var forCount = Session.UserConfig.LotteryDataList.Count - dataCount;
                        if (forCount < 0) forCount = 0;
                        // number counts finished cycles and gives each row its 1-based ID.
                        var number = 0;
                        // startIndex is the list index of the running cycle's first draw, or -1
                        // between cycles.
                        var startIndex = -1;
                        LotteryData lotteryData = null;
                        string content = null;

                        // 统计范围之前已保存的预测原样保留
                        for (var i = 0; i < forCount; i++)
                        {
                            // Predictions for draws before the counted range are carried into the
                            // new dictionary. Entries for issues no longer in the list are dropped
                            // when it replaces LotteryItem.
                            lotteryData = Session.UserConfig.LotteryDataList[i];
                            if (lotteryFormula.LotteryItem.ContainsKey(lotteryData.Expect))
                                lotteryItems[lotteryData.Expect] = lotteryFormula.LotteryItem[lotteryData.Expect];
                        }

                        // 没有保存的预测时随机做"有"或"无"的预测
                        var isRandMin = Session.IsAuthorize ? SystemConfig.SearchKeys30 : SystemConfig.SearchKeys80;

                        // Walks the counted draws in list order. curNumber counts the draws of the
                        // running cycle, and a cycle closes on a hit or when curNumber reaches
                        // PlanCycel.
                        for (; forCount < Session.UserConfig.LotteryDataList.Count; forCount++)
                        {
                            // The first draw after a cycle closes opens the next one.
                            if (startIndex <= -1) startIndex = forCount;
                            curNumber++;
                            // In QQ mode each draw starts from a copy of the row template.
                            if (isQQSend)
                                content = ret;
                            lotteryData = Session.UserConfig.LotteryDataList[forCount];

                            int code1;
                            // GetCodes derives code2, and code1 through the out parameter, from
                            // the draw's open code. Both are passed on to the prediction and hit
                            // checks.
                            var code2 = frmSearchFormula.GetCodes(group, key, lotteryData.OpenCode, out code1);

                            // 预测依次取保存的、搜索时的，都没有才生成
                            var dataStr = "";
                            if (lotteryFormula.LotteryItem.ContainsKey(lotteryData.Expect))
                                dataStr = lotteryFormula.LotteryItem[lotteryData.Expect];
                            // Without a stored prediction, the one left by the formula search for
                            // this issue is used. Otherwise one is generated: a random character
                            // of isRandMin is compared with '1' and that result with isDM to pick
                            // GetNumbers' boolean.
                            if (string.IsNullOrEmpty(dataStr))
                            {
                                if (lotteryFormula.ExceptNumbers.ContainsKey(lotteryData.Expect))
                                    dataStr = lotteryFormula.ExceptNumbers[lotteryData.Expect];
                                else
                                    dataStr = frmSearchFormula.GetNumbers(group, key, (isRandMin[random.Next(0, isRandMin.Length)] == '1') == isDM, playInfo.FixedCode, code1, code2);
                            }
                            // Every draw's prediction is recorded, not only the cycle's first, so
                            // a later run reuses the same values.
                            lotteryItems[lotteryData.Expect] = dataStr;

                            // 周期的预测由第一期决定，到中或周期期满为止
                            if (string.IsNullOrEmpty(strs))
                                strs = dataStr;

                            // The hit is judged against strs, the prediction fixed by the cycle's
                            // first draw, not against this draw's own dataStr.
                            var isRun = frmSearchFormula.IsHave(group, key, code1, code2, strs) == isDM;

                            // cycel is the number of draws left in the cycle. For example,
                            // PlanCycel 3 with curNumber 1 leaves 2.
                            cycel = playInfo.PlanCycel - curNumber;

                            if (isRun)
                            {
                                var startData = Session.UserConfig.LotteryDataList[startIndex];
                                pds = ShortExpect(startData.Expect, compareNum);
                                // Only plans longer than one draw show a start–end range; a
                                // one-draw plan shows just the start.
                                if (playInfo.PlanCycel > 1)
                                {
                                    // 周期结束的期数：在列表中直接取，否则由最后一期往后推算
                                    var endIndex = forCount + cycel;
                                    string pde = null;
                                    // endIndex is where the cycle would have ended. For example, a
                                    // hit on the first draw of a 3-draw cycle at index 10 gives
                                    // cycel 2 and endIndex 12.
                                    if (endIndex < Session.UserConfig.LotteryDataList.Count)
                                    {
                                        pde = ShortExpect(Session.UserConfig.LotteryDataList[endIndex].Expect, compareNum);
                                    }
                                    else
                                    {
                                        var last = Session.UserConfig.LotteryDataList.Last().Expect;
                                        // Past the end of the list, the end period is projected
                                        // from the last issue's trailing digits. For example, last
                                        // issue ending "098", Count 200 and endIndex 201 give 98 +
                                        // 202 − 200 = 100.
                                        var endNumber = Convert.ToInt32(last.Length >= compareNum ? last.Substring(last.Length - compareNum) : last) + (endIndex + 1) - Session.UserConfig.LotteryDataList.Count;
                                        // ExceptCount is subtracted until the value is at most
                                        // ExceptCount, so a period past the day's last counts on
                                        // from 1.
                                        for (; endNumber > SystemConfig.Product.ExceptCount; endNumber -= SystemConfig.Product.ExceptCount) ;
                                        pde = endNumber.ToString().PadLeft(SystemConfig.Product.NumCount, '0');
                                    }
                                    pds += " - " + pde;
                                }
                                pds += " 期";

                                var hitPeriod = ShortExpect(lotteryData.Expect, compareNum);
                                // on is the 1-based position of the hit within the cycle. For
                                // example, startIndex 10 and forCount 12 give 3.
                                var on = forCount - startIndex + 1;
                                pdl = "第" + on + "期 - " + hitPeriod + "期 - " + lotteryData.OpenCode.Replace(",", " ");

                                // Tallies the hit position for the "截止期数统计" line.
                                if (statistics.ContainsKey(on))
                                    statistics[on]++;
                                else
                                    statistics.Add(on, 1);

                                if (isQQSend)
                                {
                                    // QQ rows take number + 1 as their ID and the configured OK
                                    // text as the result.
                                    qqRows.Append(FillRow(content, number + 1, count, pds, on, hitPeriod, lotteryData.OpenCode, strs.Replace(",", fpStr), Session.UserConfig.QQConfig.OK));
                                }
                                else if (!getInfo)
                                {
                                    GetTableRow(sb, number + 1, pds, pdl, "<span style='color:green;'>中</span>", strs.Replace(",", fpStr));
                                }

                                // Clearing strs, startIndex and curNumber makes the next draw
                                // start a new cycle. A hit extends the winning streak and ends the
                                // losing one.
                                strs = null;
                                startIndex = -1;
                                curNumber = 0;
                                number++;
                                frontIndex++;
                                curRun++;
                                if (curRun > maxRun)
                                    maxRun = curRun;
                                curHang = 0;
                            }
                            else if (curNumber == playInfo.PlanCycel)
                            {
                                // The cycle reached its full length without a hit. Its range runs
                                // from its first draw to this one.
                                var startData = Session.UserConfig.LotteryDataList[startIndex];
                                pds = ShortExpect(startData.Expect, compareNum);
                                var pde = ShortExpect(lotteryData.Expect, compareNum);
                                if (playInfo.PlanCycel > 1)
                                    pds += " - " + pde;
                                pds += " 期";

                                // Here on always equals PlanCycel, since the cycle holds exactly
                                // curNumber draws.
                                var on = forCount - startIndex + 1;
                                pdl = "第" + on + "期 - " + pde + "期 - " + lotteryData.OpenCode.Replace(",", " ");

                                if (isQQSend)
                                {
                                    // A missed cycle uses the configured NO text.
                                    qqRows.Append(FillRow(content, number + 1, count, pds, on, pde, lotteryData.OpenCode, strs.Replace(",", fpStr), Session.UserConfig.QQConfig.NO));
                                }
                                else if (!getInfo)
                                {
                                    GetTableRow(sb, number + 1, pds, pdl, "<span style='color:red;'>挂</span>", strs.Replace(",", fpStr));
                                }

                                // A miss counts toward hang and extends the losing streak, and
                                // resets the winning one.
                                strs = null;
                                startIndex = -1;
                                curNumber = 0;
                                number++;
                                frontIndex++;
                                hang++;
                                curHang++;
                                if (curHang > maxHang)
                                    maxHang = curHang;
                                curRun = 0;
                            }
                        }

                        // 下一期的期数(超过每天期数时从1开始)
                        var lastPeriod = lotteryData.Expect.Length >= compareNum ? lotteryData.Expect.Substring(lotteryData.Expect.Length - compareNum) : lotteryData.Expect;
                        // Next period: for example, a last issue ending "045" gives 46, wrapped
                        // past ExceptCount like above.
                        var periodNumber = Convert.ToInt32(lastPeriod) + 1;
                        for (; periodNumber > SystemConfig.Product.ExceptCount; periodNumber -= SystemConfig.Product.ExceptCount) ;
                        // exceptNumber is padded to NumCount digits. It is also the suffix of the
                        // next full issue number.
                        exceptNumber = periodNumber.ToString().PadLeft(SystemConfig.Product.NumCount, '0');

                        // With no cycle running, the next cycle starts at the next issue, so its
                        // range starts there.
                        if (startIndex < 0)
                        {
                            strs = null;
                            pds = exceptNumber;
                        }
                        else
                        {
                            // A running cycle keeps showing its first issue as the start.
                            pds = ShortExpect(Session.UserConfig.LotteryDataList[startIndex].Expect, compareNum);
                        }
                        if (playInfo.PlanCycel > 1)
                        {
                            // The end of the pending cycle is lastPeriod + PlanCycel − curNumber.
                            // For example, 45 with plan 3 gives 48 for a new cycle (46–48) and 47
                            // when one draw is already in.
                            periodNumber = Convert.ToInt32(lastPeriod) + playInfo.PlanCycel - curNumber;
                            for (; periodNumber > SystemConfig.Product.ExceptCount; periodNumber -= SystemConfig.Product.ExceptCount) ;
                            pds += " - " + periodNumber.ToString().PadLeft(SystemConfig.Product.NumCount, '0');
                        }
                        pds += " 期";

                        // 下一期完整的期号
                        var en = lotteryData.Expect.Substring(0, lotteryData.Expect.Length - compareNum) + exceptNumber;
                        // lnc is the prediction to store for the next issue, if there is one.
                        var lnc = (string)null;

                        // 新周期的预测依次取保存的、搜索时留下的(只用一次)，都没有才随机生成
                        if (string.IsNullOrEmpty(strs))
                        {
                            // A new cycle's prediction is taken, in order, from the one stored for
                            // the next issue, then from the search's CurNumbers, and only then
                            // from GetRNumbers.
                            if (lotteryFormula.LotteryItem.ContainsKey(en))
                                strs = lotteryFormula.LotteryItem[en];
                            else if (!string.IsNullOrEmpty(lotteryFormula.CurNumbers))
                            {
                                strs = lotteryFormula.CurNumbers;
                                // CurNumbers is cleared once used, and the save below makes the
                                // clearing stick, so it feeds only one cycle.
                                lotteryFormula.CurNumbers = null;
                            }
                            else
                            {
                                strs = frmSearchFormula.GetRNumbers(group, key, playInfo.FixedCode);
                            }
                            lnc = strs;
                        }
                        else
                        {
                            // A running cycle keeps its prediction. Only an entry already stored
                            // for the next issue is carried over.
                            if (lotteryFormula.LotteryItem.ContainsKey(en))
                                lnc = lotteryFormula.LotteryItem[en];
                        }

                        // 未授权时下一期的预测不保存
                        if (Session.IsAuthorize && lnc != null)
                            lotteryItems[en] = lnc;

                        // on2 is the position the next draw would take in its cycle. After the
                        // loop forCount equals Count, so Count − startIndex + 1 equals curNumber +
                        // 1. A new cycle gives 1.
                        on2 = startIndex < 0 ? 1 : forCount - startIndex + 1;
                        // lnl is the detail text for the pending row.
                        var lnl = "第" + on2 + "期 - " + exceptNumber + "期 - 进行中…";

                        // The stored predictions are replaced wholesale, so any issue not
                        // rewritten in this run is dropped.
                        lotteryFormula.LotteryItem = lotteryItems;
                        // The settings are stored and saved in every mode, QQ and getInfo
                        // included.
                        Session.UserConfig.PlayInfoList[key] = playInfo;
                        Session.UserConfig.SavePlayInfo(key);

                        if (isQQSend)
                        {
                            // The pending row is filled from the template itself, with "等开" as the
                            // code and " - " as the result.
                            qqRows.Append(FillRow(ret, number + 1, count, pds, on2, exceptNumber, "等开", strs.Replace(",", fpStr), " - "));
                            if (strBegin != -1 && strEnd != -1)
                            {
                                // The text after the END marker loses its leading line break. The
                                // filled rows then replace the whole FOR…END block.
                                var tail = qqContent.Substring(strEnd + "[LOTTERY:END]".Length);
                                if (tail.IndexOf("\r\n") == 0)
                                    tail = tail.Substring(2);
                                qqContent = qqContent.Substring(0, strBegin) + qqRows + tail;
                            }
                        }
                        else if (!getInfo)
                        {
                            // Unauthorised users see a placeholder instead of the pending
                            // prediction.
                            GetTableRow(sb, number + 1, pds, lnl, "等开", Session.IsAuthorize ? strs.Replace(",", fpStr) : "[未授权]");
                        }
                    }

                // QQ mode returns the filled template and skips the page updates.
                if (isQQSend)
                    return qqContent;

                // 准确率：中的周期占已完成周期的百分比
                var placeTotal = Math.Round(frontIndex <= 0 ? 0 : (decimal)(frontIndex - hang) / (decimal)frontIndex * 100, 2);

                // Accuracy is hits over finished cycles as a percentage, rounded to two places.
                // For example, 20 cycles with 5 misses give 75; no finished cycles give 0.
                if (getInfo)
                {
                    // For getInfo, cycel is recomputed from the final curNumber. It equals
                    // PlanCycel when no cycle is running.
                    cycel = playInfo.PlanCycel - curNumber;
                    // The fields are accuracy|finished cycles|draws left|current hits|current
                    // misses|max hits|max misses|prediction, the order the formula manager reads.
                    return placeTotal + "|" + frontIndex + "|" + cycel + "|" + curRun + "|" + curHang + "|" + maxRun + "|" + maxHang + "|" + (strs ?? "").Replace(",", fpStr);
                }

                // Single quotes are escaped because the HTML is placed inside a single-quoted JS
                // string.
                ExJs("$('#table" + key + "').html('" + sb.ToString().Replace("'", "\\'") + "');");
                // A large scrollTop moves the table to its last rows, where the newest cycle is.
                ExJs("$('#table" + key + "').parent().scrollTop(10000);");

                var statisticsB = new StringBuilder();
                var colorStr = "color:#005CDA;";
                statisticsB.Append("<p>当前计划信息：【<span style=\"" + colorStr + "\">" + SystemConfig.Product.ProductName +
                                   "</span>】 预测 【<span style=\"" + colorStr + "\">" + name +
                                   "</span>】；定 <span style=\"" + colorStr + "\">" + playInfo.FixedCode +
                                   "</span> 码；<span style=\"" + colorStr + "\">" + playInfo.PlanCycel + "</span> 期计划</p>");
                // The current prediction is shown only to authorised users.
                statisticsB.Append("<p>当前周期预测： <span style=\"" + colorStr + "\">" + (Session.IsAuthorize ? (strs ?? "").Replace(",", fpStr) : "<span style='color:red;'>[未授权]</span>") +
                                   "</span> 第 <span style=\"" + colorStr + "\">" + on2 +
                                   "</span> 期 - <span style=\"" + colorStr + "\">" + exceptNumber + "</span> 期</p>");
                statisticsB.Append("<p>当前计划状态： <span style=\"" + colorStr + "\">" + placeTotal +
                                   "</span>% 正确率；当前已完成 <span style=\"" + colorStr + "\">" + frontIndex +
                                   "</span> 个周期；错误 <span style=\"color:red;\">" + hang + "</span> 个；" +
                                   "最大连对 <span style=\"" + colorStr + "\">" + maxRun +
                                   "</span> 个；当前连对 <span style=\"" + colorStr + "\">" + curRun + "</span> 个；" +
                                   "最大连错 <span style=\"color:red;\">" + maxHang +
                                   "</span> 个；当前连错 <span style=\"color:red;\">" + curHang + "</span> 个</p>");
                statisticsB.Append("<p>截止期数统计：");
                // One entry for each position 1..PlanCycel; positions with no hits show 0.
                for (var i = 1; i <= playInfo.PlanCycel; i++)
                    statisticsB.Append("第 <span style=\"" + colorStr + "\">" + i + "</span> 期中 <span style=\"" + colorStr + "\">" +
                                       (statistics.ContainsKey(i) ? statistics[i] : 0) + "</span> 次；");
                statisticsB.Append("</p>");

                ExJs("$('#divInfo" + key + "').html('" + statisticsB.ToString().Replace("'", "\\'") + "');");
                // Marks all panel elements as selectable, so the statistics can be copied.
                ExJs("$('#divInfo" + key + " *').attr('AllowSelect', 'true').css('cursor','text');");
            }
            catch (Exception ex)
            {
                // Errors are hidden in QQ mode and shown otherwise. In both cases the method
                // returns "".
                if (!isQQSend)
                    Error("错误：" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// 期号的后几位(不足时用整个期号)，补足位数
        /// </summary>
        private static string ShortExpect(string expect, int compareNum)
        {
            // Keeps the last compareNum characters, then pads to NumCount. For example, "123456"
            // with compareNum 3 gives "456"; in this file compareNum is always NumCount.
            return (expect.Length >= compareNum ? expect.Substring(expect.Length - compareNum) : expect).PadLeft(SystemConfig.Product.NumCount, '0');
        }

        /// <summary>
        /// 填写QQ发送模板的一行
        /// </summary>
        private static string FillRow(string content, int id, int count, string pds, int on, string except, string code, string numbers, string isText)
        {
            // The ID is padded to width 3 when count exceeds 99 and to width 2 otherwise; for
            // example, 7 with count 50 gives " 7". PERIOD drops "期" and spaces, so "046 - 048 期"
            // becomes "046-048".
            return content.Replace("[ID]", id.ToString().PadLeft(count > 99 ? 3 : 2, ' '))
                .Replace("[PERIOD]", pds.Replace("期", "").Replace(" ", ""))
                .Replace("[ON]", on.ToString())
                .Replace("[EXCEPET]", except)
                .Replace("[CODE]", code)
                .Replace("[IS]", isText)
                .Replace("[NUMBER]", numbers);
        }

        /// <summary>
        /// 生成计划表格的一行
        /// </summary>
        private void GetTableRow(StringBuilder sb, int id, string period, string detail, string result, string numbers)
        {
            // The values are inserted into the HTML as given.
            sb.Append("<tr class=\"datagrid-row\"><td class=\"datagrid-td-rownumber\">" + id + "</td><td>" + period + "</td><td>" + detail +
                      "</td><td>" + result + "</td><td>" + numbers + "</td></tr>");
        }
        #endregion
    }
}
