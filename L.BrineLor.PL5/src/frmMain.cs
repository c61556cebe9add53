/*
 * 主窗口：设置菜单（系统设置、重置、更新日志、关于），页面载入后显示昵称、授权状态和最新一期开奖，
 * 开始自动获取开奖数据；被迫下线时提示并重新启动；各玩法从页面打开公式搜索并加载保存的公式。
 */
using L.BrineLor.PL5.Classes;
using L.BrineLor.PL5.Config;
using L.BrineLor.PL5.Interface;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace L.BrineLor.PL5
{
    /// <summary>
    /// 主窗体
    /// </summary>
    [ComVisible(true)]
    public class frmMain : ProjectWebForm, IRefreshLotteryData
    {
        #region 字段、属性
        /// <summary>
        /// Builds the settings menu, sizes the window, and subscribes to forced-offline notices
        /// before the page loads.
        /// </summary>
        public frmMain()
        {
            CmsMenu = new ContextMenuStrip();
            CmsMenu.RenderMode = ToolStripRenderMode.Professional;
            CmsMenu.BackColor = Color.White;

            ToolStripMenuItem Miset = new ToolStripMenuItem();
            Miset.Text = "系统设置";
            Miset.Click += new EventHandler(system_Click);
            Miset.Image = Properties.Resources.Setting;

            ToolStripMenuItem Mire = new ToolStripMenuItem();
            Mire.Text = "重置软件配置";
            Mire.Click += new EventHandler(reset_Click);
            Mire.Image = Properties.Resources.reset;

            ToolStripSeparator MSep = new ToolStripSeparator();

            ToolStripMenuItem Mura = new ToolStripMenuItem();
            Mura.Text = "更新日志";
            Mura.Image = Properties.Resources.refresh;
            Mura.Click += new EventHandler(refreshLog_Click);

            ToolStripMenuItem Mabo = new ToolStripMenuItem();
            Mabo.Text = "关于";
            // The about image is an Icon resource, so it is converted to a bitmap for the menu
            // item.
            Mabo.Image = Properties.Resources.cb_16x16.ToBitmap();
            Mabo.Click += new EventHandler(about_Click);

            CmsMenu.Items.Add(Miset);
            CmsMenu.Items.Add(Mire);
            CmsMenu.Items.Add(MSep);
            CmsMenu.Items.Add(Mura);
            CmsMenu.Items.Add(Mabo);

            this.Size = new Size(1000, 700);
            // The minimum size equals the start size, and with the fixed border and no maximize
            // box the window keeps it.
            this.MinimumSize = this.Size;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.LoadUrl = "Html\\frmMain.html";
            // Attached once per main window; the handler stops polling and restarts the program.
            Session.MessageProcess.LoginOffline += MessageProcess_LoginOffline;

            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.DisplayMenuButton = true;
            // 页面载入(HTMLInitCompleted)后才显示
            this.Opacity = 0;
        }
        #endregion
        void refreshLog_Click(object sender, EventArgs e)
        {
            // Opened modally with the main window as owner, as are the settings and about dialogs.
            frmRefresh fm = new frmRefresh();
            fm.ShowDialog(this);
        }
        void reset_Click(object sender, EventArgs e)
        {
            if (this.MsgYesNo("系统提示", "重置软件配置将清空当前用户的所有数据，是否执行？"))
            {
                try
                {
                    // At most one saved login is removed, the first whose name matches the current
                    // user without regard to case; the others stay.
                    var users = UserConfig.ReadLoginUsers();
                    for (int i = 0; i < users.Count; i++)
                    {
                        var user = users[i];
                        if (user.LoginName.ToLower() == Session.User.LoginName.ToLower())
                        {
                            users.RemoveAt(i);
                            break;
                        }
                    }
                    UserConfig.SaveLoginUsers(users);
                    // The user's data folder is deleted with everything in it, if it exists.
                    var userPath = new DirectoryInfo(Session.UserConfig.UserPath);
                    if (userPath.Exists)
                    {
                        userPath.Delete(true);
                    }
                    // Polling and the connection are stopped first so the old session does no more
                    // work before the restart.
                    Session.GetNewLotteryData.Stop();
                    Session.MessageProcess.Client.Disconnect();

                    this.Msg("重置软件配置成功，请重新登录！");
                    // Application.Restart closes this instance and starts a new one.
                    Application.Restart();
                }
                catch (Exception ex)
                {
                    // A failure at any step shows the error and skips the restart, so the program
                    // keeps running.
                    this.Error("重置软件出错：" + ex.Message);
                }
            }
        }
        void system_Click(object sender, EventArgs e)
        {
            frmSystemSettings frm = new frmSystemSettings();
            frm.ShowDialog(this);
        }
        void about_Click(object sender, EventArgs e)
        {
            frmAbout frm = new frmAbout();
            frm.ShowDialog(this);
        }
        /// <summary>
        /// 被迫下线：停止获取数据，提示后重新启动到登录窗口
        /// </summary>
        void MessageProcess_LoginOffline(MessageProcess mp, string message)
        {
            // Same order as a reset: stop polling, disconnect, show the message, then restart.
            Session.GetNewLotteryData.Stop();
            Session.MessageProcess.Client.Disconnect();
            this.Warning(message);
            Application.Restart();
        }
        protected override Boolean OnMenuButtonClick(Control sender)
        {
            // The menu opens just below the button, one pixel right of its left edge.
            CmsMenu.Show(this, sender.Location.X + 1, sender.Location.Y + sender.Height);
            return true;
        }
        /// <summary>
        /// HTML初始化完成
        /// </summary>
        public void HTMLInitCompleted()
        {
            try
            {
                this.ExJs("$('#imgSSC').attr('src', 'Images/" + SystemConfig.Product.ProductKey + ".gif');");
                // The nickname is escaped because it sits inside a single-quoted script string.
                this.ExJs("$('#divNickName').html('" + Session.User.NickName.Replace("'", "\\'") + "');");
                // UType above zero or IsEndless counts as lifetime authorization; otherwise an
                // expiry later than the server time, not the local clock, is shown as a date, and
                // anything else is marked unauthorized in red.
                if (Session.User.UType > 0 || Session.User.IsEndless)
                {
                    this.ExJs("$('#aToDate').html('终身授权');");
                }
                else if (Session.User.ETime > Session.ServerTime)
                {
                    this.ExJs("$('#aToDate').html('" + Session.User.ETime.ToString("yyyy-MM-dd") + "');");
                }
                else
                {
                    this.ExJs("$('#aToDate').css('color','red').html('未授权');");
                }
                // The latest stored draw is shown at once, and only then does the fetcher start.
                this.RefreshLotteryData();
                Session.GetNewLotteryData.Start();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // In finally so the window becomes visible even if filling the page failed.
                this.Opacity = 1;
                this.Activate();
                // 排列五的票种没有工具版本，以软件版本为准
                if (Session.UserConfig.Config.VerTool != SystemConfig.SoftVer)
                {
                    // The stored version is updated and saved before the update log opens, so the
                    // log is shown once per new version.
                    Session.UserConfig.Config.VerTool = SystemConfig.SoftVer;
                    Session.UserConfig.SaveConfig();
                    refreshLog_Click(null, null);
                }
            }
        }

        /// <summary>
        /// 搜索公式
        /// </summary>
        public void SearchFormula(string group, string key, string name)
        {
            // Values come from the page's text boxes; a non-numeric or empty entry makes
            // Convert.ToInt32 throw.
            int lotteryDataCount = Convert.ToInt32(this.ExJsGet("$('#txtLotteryDataCount').val();"));
            int fixedCode = Convert.ToInt32(this.ExJsGet("$('#txtFixedCode" + key + "').val();"));
            int planCycel = Convert.ToInt32(this.ExJsGet("$('#txtPlanCycel" + key + "').val();"));
            int numberCount = 0;
            // 定位、和值：KEY的第二个字符为号码个数，X为5个
            if (group == "定位(直选)系列" || group == "和值系列")
            {
                // For example, key "H3..." gives 3 and key "WX..." gives 5; other groups keep 0.
                numberCount = Convert.ToInt32(key[1].ToString().Replace("X", "5"));
            }
            frmSearchFormula frm = new frmSearchFormula(group, key, name, lotteryDataCount, fixedCode, planCycel);
            frm.NumberCount = numberCount;
            frm.ShowDialog(this);
            // AddFirst names the first formula saved in the dialog; when set, the key's box is
            // reloaded with that formula selected and saved as its choice.
            if (!string.IsNullOrEmpty(frm.AddFirst))
            {
                LoadFormula(key, frm.AddFirst);
            }
        }
        /// <summary>
        /// 加载公式
        /// </summary>
        public string LoadFormula(string key, string lfkey)
        {
            var list = new List<ComboxItem>();
            // A missing entry, a null entry, a null list or an empty list all fall to the default
            // below.
            if (Session.UserConfig.PlayInfoList.ContainsKey(key) && Session.UserConfig.PlayInfoList[key] != null
                && Session.UserConfig.PlayInfoList[key].FormulaList != null && Session.UserConfig.PlayInfoList[key].FormulaList.Count > 0)
            {
                // With no requested key, the saved FormulaKey is kept if it still exists;
                // otherwise the first formula becomes the FormulaKey.
                if (string.IsNullOrEmpty(lfkey))
                {
                    if (Session.UserConfig.PlayInfoList[key].FormulaList.ContainsKey(Session.UserConfig.PlayInfoList[key].FormulaKey ?? ""))
                    {
                        lfkey = Session.UserConfig.PlayInfoList[key].FormulaKey;
                    }
                    else
                    {
                        // This choice is set in memory only; SavePlayInfo is not called on this
                        // path.
                        lfkey = Session.UserConfig.PlayInfoList[key].FormulaKey = Session.UserConfig.PlayInfoList[key].FormulaList.Keys.First();
                    }
                }
                else
                {
                    // A requested key that is not in the list is replaced by the first formula,
                    // and the result is saved as the key's choice.
                    if (!Session.UserConfig.PlayInfoList[key].FormulaList.ContainsKey(lfkey))
                    {
                        lfkey = Session.UserConfig.PlayInfoList[key].FormulaList.Keys.First();
                    }
                    Session.UserConfig.PlayInfoList[key].FormulaKey = lfkey;
                    Session.UserConfig.SavePlayInfo(key);
                }
                // Items follow the dictionary's order, with the formula name as both text and
                // value.
                foreach (var item in Session.UserConfig.PlayInfoList[key].FormulaList)
                {
                    list.Add(new ComboxItem { text = item.Key, value = item.Key });
                }
            }
            else
            {
                // With no saved formulas only the default key is offered and returned, and the
                // play settings are left untouched.
                lfkey = SystemConfig.DefaultLFKey;
                list.Add(new ComboxItem { text = SystemConfig.DefaultLFKey, value = SystemConfig.DefaultLFKey });
            }
            // The box is cleared before loading so no items from an earlier load remain.
            this.ExJs("$('#selectLF" + key + "').combobox('clear').combobox('loadData', " + JsonConvert.SerializeObject(list) + ").combobox('select', " + JsonConvert.SerializeObject(lfkey) + ");");
            return lfkey;
        }

        #region 刷新开奖数据
        /// <summary>
        /// 刷新开奖数据
        /// </summary>
        public void RefreshLotteryData()
        {
            try
            {
                // With no stored draws the page is left as it is.
                if (Session.UserConfig.LotteryDataList.Count > 0)
                {
                    // The last entry is taken as the latest draw.
                    var data = Session.UserConfig.LotteryDataList.Last();
                    // The first five comma-separated codes are shown, each HTML-encoded; a draw
                    // with fewer parts throws and is reported by the catch below.
                    var codes = data.OpenCode.Split(',');

                    ExJs("$('#div_numbers').html(" + JsonConvert.SerializeObject("<span>" + WebUtility.HtmlEncode(codes[0]) + "</span><span>" + WebUtility.HtmlEncode(codes[1]) + "</span><span>" + WebUtility.HtmlEncode(codes[2]) + "</span><span>" + WebUtility.HtmlEncode(codes[3]) + "</span><span>" + WebUtility.HtmlEncode(codes[4]) + "</span>") + ");");
                    var numCount = SystemConfig.Product.NumCount;
                    // The period is split into prefix and number. For example, Expect "18056" with
                    // NumCount 3 shows "18-" followed by "056" in a span; a shorter Expect is
                    // shown whole with commas removed.
                    if (data.Expect.Length >= numCount)
                    {
                        ExJs("$('#spanExcept').html(" + JsonConvert.SerializeObject(WebUtility.HtmlEncode(data.Expect.Substring(0, data.Expect.Length - numCount)) + "-<span>" + WebUtility.HtmlEncode(data.Expect.Substring(data.Expect.Length - numCount).PadLeft(SystemConfig.Product.NumCount, '0')) + "</span>") + ");");
                    }
                    else
                    {
                        ExJs("$('#spanExcept').html(" + JsonConvert.SerializeObject(WebUtility.HtmlEncode(data.Expect.Replace(",", ""))) + ");");
                    }
                    ExJs("$('#spanOpenTime').html(" + JsonConvert.SerializeObject(WebUtility.HtmlEncode(Convert.ToString(data.OpenTime))) + ");");

                    // 新的一期只提示一次：记下期号，开启开奖提示音时播放
                    if (Session.UserConfig.Config.LastExcept != data.Expect)
                    {
                        Session.UserConfig.Config.LastExcept = data.Expect;
                        Session.UserConfig.SaveConfig();
                        // LastExcept is updated whether or not sound is on, so turning sound on
                        // later does not replay the current draw.
                        if (Session.UserConfig.Config.IsSound)
                        {
                            Utility.Player.AutoPlay(SystemConfig.LotterySoundName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed refresh shows an error and leaves the page as it was before the failing
                // step.
                Error("刷新开奖数据出错：" + ex.Message);
            }
        }
        #endregion

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // 主窗口关闭即结束程序的消息循环(登录窗口只是隐藏)
            Application.ExitThread();
        }
        /// <summary>
        /// Built in the constructor and shown from OnMenuButtonClick.
        /// </summary>
        private ContextMenuStrip CmsMenu;
    }
}
