/*
 * Drives an embedded web page from a Windows form: ExJs runs script in the page and ExJsGet reads
 * a script result back. Grouping plans live in Session.UserConfig.GroupNumberPlan, a dictionary
 * from plan name to condition list, plus a SelectKey naming the current plan. The save, load,
 * clear and delete methods read the plan combobox text from the page, change the dictionary,
 * persist it through SaveGroupNumberPlan, and let RefreshGroupPlan rebuild the combobox.
 * RefreshLotteryData renders the newest draw. The first time it sees a new issue number, it
 * records that number and can start sound playback and a background forward.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using L.BrineLor.Controls;
using L.BrineLor._11x5.Classes;
using L.BrineLor._11x5.Interface;
using Newtonsoft.Json;
using L.BrineLor._11x5.Config;
using L.BrineLor._11x5.Utility;

namespace L.BrineLor._11x5
{
    public partial class frmMain : L.BrineLor._11x5.ProjectWebForm, IRefreshLotteryData, IRefreshConfig
    {
        #region 保存组号方案
        /// <summary>
        /// 读取主页面的条件列表(AddGroupCondition添加的各行)
        /// </summary>
        List<GroupCondition> ReadGroupCondition()
        {
            var list = new List<GroupCondition>();
            var count = Convert.ToInt32(ExJsGet("$('#divGroupCondition .condition').length;"));
            for (var i = 0; i < count; i++)
            {
                var row = "$('#divGroupCondition .condition:eq(" + i + ")')";
                Func<string, string> attr = name => Convert.ToString(ExJsGet(row + ".attr('" + name + "');"));
                list.Add(new GroupCondition { Key = attr("key"), Group = attr("group"), Type = attr("type"), AllValues = attr("allValues"), Values = attr("values"), Name = attr("name"), Title = attr("title") });
            }
            return list;
        }

        /// <summary>
        /// 保存组号方案
        /// </summary>
        public void SaveGroupPlan(bool isOther)
        {
            // Unauthorized sessions are stopped here, before any name is read or any plan is
            // changed.
            if (!Session.IsAuthorize)
            {
                Warning("未授权！");
                return;
            }

            string name = null;

            // Save-as takes its name from a dialog, and cancelling leaves every plan unchanged. A
            // plain save uses the combobox text, so an edited text is stored as a new plan, and an
            // empty text is rejected as delete rejects it.
            if (isOther)
            {
                var frm = new frmGroupNumberName();

                if (frm.ShowDialog(this) != DialogResult.OK)
                    return;

                name = frm.GroupNumberName;
            }
            else
            {
                name = Convert.ToString(ExJsGet("$('#SelectZHFA').combobox('getText');")).Trim();

                if (name == "")
                {
                    Warning("方案名称不能为空！");
                    return;
                }
            }

            // An existing name is overwritten with the page's current conditions, and an unknown
            // name adds a new entry.
            GroupConditionList = ReadGroupCondition();
            if (Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.ContainsKey(name))
            {
                Session.UserConfig.GroupNumberPlan.GroupNumberPlanList[name] = GroupConditionList;
            }
            else
            {
                Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.Add(name, GroupConditionList);
            }

            var text = isOther ? "另存" : "保存";

            // A failed save is only reported: the in-memory dictionary keeps the change, and
            // SelectKey is still set below.
            if (Session.UserConfig.SaveGroupNumberPlan())
            {
                Msg(text + "方案成功！");
            }
            else
            {
                Error(text + "方案失败，请重试！");
            }

            Session.UserConfig.GroupNumberPlan.SelectKey = name;
            
            // Only save-as rebuilds the combobox list; a plain save leaves the list as it is.
            if (isOther)
            {
                RefreshGroupPlan();
            }
        }
        #endregion

        #region 加载组号方案
        /// <summary>
        /// 加载组号方案
        /// </summary>
        public void LoadGroupPlan()
        {
            var name = Convert.ToString(ExJsGet("$('#SelectZHFA').combobox('getText');")).Trim();

            // With empty combobox text, RefreshGroupPlan first moves SelectKey to an existing plan
            // if needed, and that plan is then loaded. Otherwise a typed name of an existing plan
            // becomes SelectKey, and an unknown name is rejected with SelectKey left as it was.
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
                Warning("方案【" + name + "】不存在！");
                return;
            }

            // The container is emptied first and then receives one AddGroupCondition call per
            // condition, in list order. All of it is sent in a single ExJs call.
            var js = new StringBuilder("$('#divGroupCondition').html('');");

            for (var i = 0; i < Session.UserConfig.GroupNumberPlan.GroupNumberPlanList[Session.UserConfig.GroupNumberPlan.SelectKey].Count; i++)
            {
                var gc = Session.UserConfig.GroupNumberPlan.GroupNumberPlanList[Session.UserConfig.GroupNumberPlan.SelectKey][i];

                js.Append("AddGroupCondition('" + gc.Key + "', '" + gc.Group + "', '" + gc.AllValues + "','" + gc.Name + "','" + gc.Title + "','" + gc.Values + "','" + gc.Type + "');");
            }
            ExJs(js);
        }
        #endregion

        #region 刷新组号方案列表
        /// <summary>
        /// 刷新组号方案列表
        /// </summary>
        public void RefreshGroupPlan()
        {
            // Each plan name serves as both the text and the value of its combobox item.
            var data = new List<ComboxItem>();

            foreach (var pair in Session.UserConfig.GroupNumberPlan.GroupNumberPlanList)
            {
                data.Add(new ComboxItem()
                {
                    text = pair.Key,
                    value = pair.Key,
                });
            }

            // If SelectKey no longer names a plan, for example after a delete, it falls back to
            // the first key in dictionary order. This requires at least one plan to exist.
            if (!Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.ContainsKey(Session.UserConfig.GroupNumberPlan.SelectKey))
            {
                Session.UserConfig.GroupNumberPlan.SelectKey = Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.First().Key;
            }

            // Clear, loadData and select are chained, so the old items and selection are replaced
            // in one script call. The selected name goes in as a JSON string, so a quote in it
            // stays part of the name.
            ExJs("$('#SelectZHFA').combobox('clear').combobox('loadData', " + JsonConvert.SerializeObject(data) + ").combobox('select', " + JsonConvert.SerializeObject(Session.UserConfig.GroupNumberPlan.SelectKey) + ");");
        }
        #endregion

        #region 清空组号方案
        /// <summary>
        /// 清空组号方案
        /// </summary>
        public void ClearGroupPlan()
        {
            if (!Session.IsAuthorize)
            {
                Warning("未授权！");
                return;
            }
            if (!MsgYesNo("系统提示", "是否清空所有组号方案？"))
                return;

            // Only the plan keyed 默认 survives: its list is taken before Clear and added back under
            // the same key.
            if (Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.Count > 0)
            {
                var list = Session.UserConfig.GroupNumberPlan.GroupNumberPlanList["默认"];

                Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.Clear();

                Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.Add("默认", list);
            }

            // The save and the refresh run even when the dictionary was already empty. The save
            // result is not checked.
            Session.UserConfig.SaveGroupNumberPlan();

            RefreshGroupPlan();

            Msg("清空方案成功！");
        }
        #endregion

        #region 删除组号方案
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

            var name = Convert.ToString(ExJsGet("$('#SelectZHFA').combobox('getText');")).Trim();

            // An empty name and the 默认 plan are rejected before the user is asked to confirm.
            if (name == "")
            {
                Warning("请选择需要删除的方案！");
                return;
            }
            if (name == "默认")
            {
                Warning("不能删除默认方案！");
                return;
            }

            if (!MsgYesNo("系统提示", "是否删除组号方案【" + name + "】？"))
                return;

            // A name missing from the dictionary still leads to a save, a refresh and the deleted
            // message.
            if (Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.ContainsKey(name))
            {
                Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.Remove(name);
            }

            Session.UserConfig.SaveGroupNumberPlan();

            RefreshGroupPlan();

            Msg("已删除方案【" + name + "】！");
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        public void Export(string text)
        {
            // Null or empty text shows a message and never opens the file dialog.
            if (string.IsNullOrEmpty(text))
            {
                Msg("没有数据！");
                return;
            }

            if (SaveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // File.CreateText writes UTF-8 and replaces any existing file. Disposing flushes
                // the text to disk and closes the file even when the write throws.
                using (var file = File.CreateText(SaveFileDialog.FileName))
                {
                    file.Write(text);
                }

                MsgOK("导出成功！");
            }
        }
        #endregion

        #region 刷新开奖数据
        /// <summary>
        /// 刷新开奖数据
        /// </summary>
        public void RefreshLotteryData()
        {
            try
            {
                // With no draws stored, only the RefreshSelectTAB call at the end runs.
                if (Session.UserConfig.LotteryDataList.Count > 0)
                {
                    var data = Session.UserConfig.LotteryDataList.Last();
                    // OpenCode is split on commas and the first five pieces are shown, each
                    // HTML-encoded inside a span. The markup is serialized to JSON so it enters
                    // the script as a quoted string literal.
                    var codes = data.OpenCode.Split(',');

                    ExJs("$('#div_numbers').html(" + JsonConvert.SerializeObject("<span>" + WebUtility.HtmlEncode(codes[0]) + "</span><span>" + WebUtility.HtmlEncode(codes[1]) + "</span><span>" + WebUtility.HtmlEncode(codes[2]) + "</span><span>" + WebUtility.HtmlEncode(codes[3]) + "</span><span>" + WebUtility.HtmlEncode(codes[4]) + "</span>") + ");");
                    var numCount = SystemConfig.Product.NumCount;

                    // Long issue numbers are split so the last numCount characters are shown
                    // separately. For example, with numCount 2, "1234567" becomes
                    // "12345-<span>67</span>".
                    if (data.Expect.Length >= numCount)
                    {
                        ExJs("$('#spanExcept').html(" + JsonConvert.SerializeObject(WebUtility.HtmlEncode(data.Expect.Substring(0, data.Expect.Length - numCount)) + "-<span>" + WebUtility.HtmlEncode(data.Expect.Substring(data.Expect.Length - numCount).PadLeft(SystemConfig.Product.NumCount, '0')) + "</span>") + ");");
                    }
                    else
                    {
                        // An issue shorter than numCount is shown whole, with commas removed.
                        ExJs("$('#spanExcept').html(" + JsonConvert.SerializeObject(WebUtility.HtmlEncode(data.Expect.Replace(",", ""))) + ");");
                    }
                    ExJs("$('#spanOpenTime').html(" + JsonConvert.SerializeObject(WebUtility.HtmlEncode(Convert.ToString(data.OpenTime))) + ");");

                    #region 开奖

                    // Comparing with the stored LastExcept makes sound and forwarding fire once
                    // per issue. The new value is saved at once, so repeated refreshes of the same
                    // draw trigger nothing more.
                    if (Session.UserConfig.Config.LastExcept != data.Expect)
                    {
                        Session.UserConfig.Config.LastExcept = data.Expect;
                        Session.UserConfig.SaveConfig();

                        // 是否声音播报
                        if (Session.UserConfig.Config.IsSound)
                        {
                            // BeginInvoke queues the playback on the form's UI thread instead of
                            // running it inline.
                            BeginInvoke((MethodInvoker) delegate
                            {
                                Player.AutoPlay("Lottery");
                            });
                        }
                        
                        // 自动QQ转发
                        if (Session.UserConfig.Config.IsAutoQQSend && Session.IsAuthorize)
                        {
                            // If the page has not loaded yet, the background delegate polls IsLoad
                            // every second and then waits five more seconds before sending. If the
                            // page is already loaded, it sends immediately.
                            ExThread(delegate
                            {
                                if (!IsLoad)
                                {
                                    while (!IsLoad)
                                    {
                                        Thread.Sleep(1000);
                                    }

                                    Thread.Sleep(5000);
                                }

                                QQSend.Send(this);
                            });
                        }
                    }
                    #endregion
                }

                // RefreshSelectTAB runs whether or not any draw data exists.
                ExJs("RefreshSelectTAB();");
            }
            catch (Exception ex)
            {
                // Any exception from rendering or saving is shown to the user as an error message,
                // not rethrown.
                Error("刷新开奖数据出错：" + ex.Message);
            }
        }
        #endregion

        #region 刷新配置
        /// <summary>
        /// 刷新配置
        /// </summary>
        public void RefreshConfig()
        {
            // Reads the page checkbox state. When it differs from the stored setting, the page's
            // sClick handler is fired on that checkbox.
            var value = Convert.ToBoolean(ExJsGet("$('#chkAutoQQSend').attr('checked') ? true : false;"));

            if (Session.UserConfig.Config.IsAutoQQSend != value)
            {
                ExJs("$('#chkAutoQQSend').trigger('sClick');");
            }
        }
        #endregion

        #region 显示统计页面
        /// <summary>
        /// 显示统计页面
        /// </summary>
        public void ShowTJ(string type)
        {
           // Only "ZHFX" does anything: it opens a new, non-modal frmComplexAnalysis on every
           // call.
           if(type=="ZHFX")
           {
               var frm = new frmComplexAnalysis();

               frm.Show();
           }
        }
        #endregion

        /// <summary>
        /// QQ群发参数设置
        /// </summary>
        public void ShowQQSendConfig()
        {
            frmQQSendConfig frm = new frmQQSendConfig();
            frm.ShowDialog(this);
        }
    }
}
