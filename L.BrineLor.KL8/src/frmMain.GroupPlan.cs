/*
 * 主窗口的组号方案与其它窗口：方案存于Session.UserConfig.GroupNumberPlan(方案名到条件列表，SelectKey为当前方案)，
 * 条件取自主页面的条件列表；保存、另存(名称由frmGroupNumberName输入)、加载、清空、删除后经SaveGroupNumberPlan保存，
 * 由RefreshGroupPlan重建方案下拉框。另有综合统计(ShowTJ)与QQ群发参数设置的打开。
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using L.BrineLor.KL8.Classes;
using Newtonsoft.Json;

namespace L.BrineLor.KL8
{
    public partial class frmMain
    {
        #region 组号方案
        /// <summary>
        /// 组合条件列表
        /// </summary>
        List<GroupCondition> GroupConditionList = new List<GroupCondition>();

        /// <summary>
        /// 读取主页面的条件列表(AddGroupCondition添加的各行)
        /// </summary>
        List<GroupCondition> ReadGroupCondition()
        {
            // Builds one GroupCondition per ".condition" element inside #divGroupCondition, in
            // page order, so a saved plan keeps the rows in the order the page shows them.
            var list = new List<GroupCondition>();
            // The row count is queried once up front; with no rows the loop below does not run and
            // an empty list is returned.
            var count = Convert.ToInt32(ExJsGet("$('#divGroupCondition .condition').length;"));
            for (var i = 0; i < count; i++)
            {
                // Each row is addressed by its zero-based jQuery :eq index, e.g. i = 2 gives
                // "$('#divGroupCondition .condition:eq(2)')".
                var row = "$('#divGroupCondition .condition:eq(" + i + ")')";
                // The helper appends ".attr('name');" to the row selector, so every field is a
                // separate script call; three rows with seven attributes take 21 calls plus the
                // count query.
                Func<string, string> attr = name => Convert.ToString(ExJsGet(row + ".attr('" + name + "');"));
                // These attribute names must match what the page writes on each row, because
                // LoadGroupPlan passes the same seven values back to AddGroupCondition.
                list.Add(new GroupCondition { Key = attr("key"), Group = attr("group"), Type = attr("type"), AllValues = attr("allValues"), Values = attr("values"), Name = attr("name"), Title = attr("title") });
            }
            return list;
        }

        /// <summary>
        /// 保存组号方案（isOther：另存，名称由frmGroupNumberName输入）
        /// </summary>
        public void SaveGroupPlan(bool isOther)
        {
            // Without authorization both save and save-as stop here, leaving the plan list
            // unchanged.
            if (!Session.IsAuthorize)
            {
                Warning("未授权！");
                return;
            }
            string name = null;
            if (isOther)
            {
                // Save-as takes its name from the dialog instead of the combo box; cancelling the
                // dialog returns before anything is read or stored.
                var frm = new frmGroupNumberName();
                if (frm.ShowDialog(this) != DialogResult.OK)
                    return;
                name = frm.GroupNumberName;
            }
            else
            {
                // A plain save writes under whatever name is typed in the combo box, so a new name
                // there also creates a plan, but without rebuilding the list.
                name = Convert.ToString(ExJsGet("$('#SelectZHFA').combobox('getText');")).Trim();
                // 与删除一样，不接受空的方案名
                if (name == "")
                {
                    Warning("方案名称不能为空！");
                    return;
                }
            }
            // The rows are re-read on every save, and GroupConditionList and the plan dictionary
            // then refer to the same list object.
            GroupConditionList = ReadGroupCondition();
            // Saving under an existing name replaces that plan's whole condition list; a new name
            // adds an entry.
            if (Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.ContainsKey(name))
            {
                Session.UserConfig.GroupNumberPlan.GroupNumberPlanList[name] = GroupConditionList;
            }
            else
            {
                Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.Add(name, GroupConditionList);
            }
            var text = isOther ? "另存" : "保存";
            // The bool result only chooses the message; the in-memory dictionary keeps the change
            // either way.
            if (Session.UserConfig.SaveGroupNumberPlan())
            {
                Msg(text + "方案成功！");
            }
            else
            {
                Error(text + "方案失败，请重试！");
            }
            // The saved name becomes the current plan even when writing it out failed.
            Session.UserConfig.GroupNumberPlan.SelectKey = name;
            if (isOther)
            {
                // Only save-as reloads the combo box, so the new name appears in the list and is
                // selected.
                RefreshGroupPlan();
            }
        }

        /// <summary>
        /// 加载组号方案
        /// </summary>
        public void LoadGroupPlan()
        {
            // Loading uses the combo box text; when it is empty, RefreshGroupPlan first makes sure
            // SelectKey names an existing plan and that plan is loaded.
            var name = Convert.ToString(ExJsGet("$('#SelectZHFA').combobox('getText');")).Trim();
            if (name == "")
            {
                RefreshGroupPlan();
                name = Session.UserConfig.GroupNumberPlan.SelectKey;
            }
            else if (Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.ContainsKey(name))
            {
                Session.UserConfig.GroupNumberPlan.SelectKey = name;
            }
            else
            {
                // 输入的方案不存在：提示，当前方案不变
                Warning("方案【" + name + "】不存在！");
                return;
            }
            // The whole script is built first and run in one ExJs call: clear the container, then
            // one AddGroupCondition call per stored condition in saved order.
            var js = new StringBuilder("$('#divGroupCondition').html('');");
            // The rows are rebuilt from whichever plan SelectKey names after the checks above.
            foreach (var gc in Session.UserConfig.GroupNumberPlan.GroupNumberPlanList[Session.UserConfig.GroupNumberPlan.SelectKey])
            {
                // The argument order (key, group, allValues, name, title, values, type) differs
                // from the field order in ReadGroupCondition and has to match AddGroupCondition's
                // parameters on the page.
                js.Append("AddGroupCondition('" + gc.Key + "', '" + gc.Group + "', '" + gc.AllValues + "','" + gc.Name + "','" + gc.Title + "','" + gc.Values + "','" + gc.Type + "');");
            }
            ExJs(js.ToString());
        }

        /// <summary>
        /// 刷新组号方案列表
        /// </summary>
        public void RefreshGroupPlan()
        {
            // Each plan name serves as both the text and the value of its combo box item.
            var data = new List<ComboxItem>();
            foreach (var pair in Session.UserConfig.GroupNumberPlan.GroupNumberPlanList)
            {
                data.Add(new ComboxItem() { text = pair.Key, value = pair.Key });
            }
            // If SelectKey no longer names a plan, for example after a delete, it falls back to
            // the first key in dictionary order.
            if (!Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.ContainsKey(Session.UserConfig.GroupNumberPlan.SelectKey))
            {
                Session.UserConfig.GroupNumberPlan.SelectKey = Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.First().Key;
            }
            // Clearing before loadData drops the old text and items; the selected key is
            // JSON-serialized so it reaches the script as a quoted, escaped string literal.
            ExJs("$('#SelectZHFA').combobox('clear').combobox('loadData', " + JsonConvert.SerializeObject(data) + ").combobox('select', " + JsonConvert.SerializeObject(Session.UserConfig.GroupNumberPlan.SelectKey) + ");");
        }

        /// <summary>
        /// 清空组号方案（只留默认方案）
        /// </summary>
        public void ClearGroupPlan()
        {
            // Clearing needs authorization too, and it asks for confirmation before anything
            // changes.
            if (!Session.IsAuthorize)
            {
                Warning("未授权！");
                return;
            }
            if (!MsgYesNo("系统提示", "是否清空所有组号方案？"))
                return;
            if (Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.Count > 0)
            {
                // The "默认" list is taken out before the dictionary is emptied and then added back
                // under the same name; e.g. plans {默认, A, B} become {默认}.
                var list = Session.UserConfig.GroupNumberPlan.GroupNumberPlanList["默认"];
                Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.Clear();
                Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.Add("默认", list);
            }
            // RefreshGroupPlan then moves SelectKey to "默认" when the current plan was one of those
            // removed.
            Session.UserConfig.SaveGroupNumberPlan();
            RefreshGroupPlan();
            Msg("清空方案成功！");
        }

        /// <summary>
        /// 删除组号方案
        /// </summary>
        public void DeleteGroupPlan()
        {
            if (!Session.IsAuthorize)
            {
                Warning("未授权！");
                return;
            }
            // Deletion acts on the combo box text, not on SelectKey.
            var name = Convert.ToString(ExJsGet("$('#SelectZHFA').combobox('getText');")).Trim();
            if (name == "")
            {
                Warning("请选择需要删除的方案！");
                return;
            }
            // The default plan is protected here; ClearGroupPlan reads the plan stored under this
            // name.
            if (name == "默认")
            {
                Warning("不能删除默认方案！");
                return;
            }
            if (!MsgYesNo("系统提示", "是否删除组号方案【" + name + "】？"))
                return;
            // A name that is not in the dictionary is passed over; the list is still saved and
            // refreshed and the same message is shown.
            if (Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.ContainsKey(name))
            {
                Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.Remove(name);
            }
            Session.UserConfig.SaveGroupNumberPlan();
            // After a delete SelectKey may still name the removed plan; RefreshGroupPlan moves it
            // to the first remaining key.
            RefreshGroupPlan();
            Msg("已删除方案【" + name + "】！");
        }
        #endregion

        #region 显示统计页面
        /// <summary>
        /// 显示统计页面
        /// </summary>
        public void ShowTJ(string type)
        {
            // Only the type "ZHFX" opens a window; any other value does nothing.
            if (type == "ZHFX")
            {
                var frm = new frmComplexAnalysis();
                // Show is non-modal, so each call opens another analysis window next to the main
                // form.
                frm.Show();
            }
        }
        #endregion

        /// <summary>
        /// QQ群发参数设置
        /// </summary>
        public void ShowQQSendConfig()
        {
            // Modal and owned by this form; the dialog fills its fields from Session.UserConfig
            // and saves them back itself.
            frmQQSendConfig frm = new frmQQSendConfig();
            frm.ShowDialog(this);
        }
    }
}
