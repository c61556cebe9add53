/*
 * Hosts the HTML main window: it builds a settings context menu, shows the user's nickname and
 * licence state through jQuery scripts, and opens the settings, search, update-log, about and
 * draw-history dialogs. The window starts fully transparent, and HTMLInitCompleted fills the page,
 * starts the data fetching and then makes the window visible. Formula choices are read from and
 * written back to the per-play entries in Session.UserConfig.PlayInfoList. Reset deletes the
 * current user's saved login and data folder, then restarts the application.
 */
using L.BrineLor._11x5.Classes;
using L.BrineLor._11x5.Config;
using L.BrineLor.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using L.BrineLor._11x5.Interface;
using Newtonsoft.Json.Linq;
namespace L.BrineLor._11x5
{
    /// <summary>
    /// 主窗体
    /// </summary>
    [ComVisible(true)]
    public partial class frmMain : ProjectWebForm, IRefreshLotteryData, IRefreshConfig
    {
        #region 字段、属性
        /// <summary>
        /// Prepared with the group-number file name and a text-file filter.
        /// </summary>
        private SaveFileDialog SaveFileDialog;
        public frmMain()
        {
            // The menu is built once here and shown below the window's menu button by
            // OnMenuButtonClick.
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
            Mabo.Image = Properties.Resources.cb_16x16.ToBitmap();
            Mabo.Click += new EventHandler(about_Click);

            // Items appear in this order: settings, reset, a separator, update log, about.
            CmsMenu.Items.Add(Miset);
            CmsMenu.Items.Add(Mire);
            CmsMenu.Items.Add(MSep);
            CmsMenu.Items.Add(Mura);
            CmsMenu.Items.Add(Mabo);

            // The minimum size equals the start size, and with a fixed border and no maximize box
            // the window stays at 1000x700.
            this.Size = new Size(1000, 700);
            this.MinimumSize = this.Size;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.LoadUrl = "Html\\frmMain.html";
            Session.MessageProcess.LoginOffline += MessageProcess_LoginOffline;

            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.DisplayMenuButton = true;

            this.SaveFileDialog = new SaveFileDialog();
            this.SaveFileDialog.FileName = SystemConfig.GroupNumberFileName;
            this.SaveFileDialog.Filter = "文本文件|*.txt";
            // Kept invisible until HTMLInitCompleted sets Opacity to 1, so the page is not seen
            // before scripts have filled it.
            this.Opacity = 0;

        }
        /// <summary>
        /// 组合条件列表
        /// </summary>
        List<GroupCondition> GroupConditionList = new List<GroupCondition>();
        #endregion
        void refreshLog_Click(object sender, EventArgs e)
        {
            frmRefresh fm = new frmRefresh();
            fm.ShowDialog(this);
        }
        void reset_Click(object sender, EventArgs e)
        {
            if (this.MsgYesNo("系统提示", "重置软件配置将清空当前用户的所有数据，是否执行？"))
            {
                try
                {
                    var users = UserConfig.ReadLoginUsers();
                    // Login names are compared case-insensitively. Only the first match is
                    // removed, and the break also keeps the loop index valid after RemoveAt.
                    for (int i = 0; i < users.Count; i++)
                    {
                        var user = users[i];
                        if (user.LoginName.ToLower() == Session.User.LoginName.ToLower())
                        {
                            users.RemoveAt(i);
                            break;
                        }
                    }
                    // The list is saved even when no entry matched.
                    UserConfig.SaveLoginUsers(users);
                    var userPath = new DirectoryInfo(Session.UserConfig.UserPath);
                    if (userPath.Exists)
                    {
                        // Deletes the user's whole folder recursively.
                        userPath.Delete(true);
                    }
                    // Fetching is stopped and the client disconnected before the restart.
                    Session.GetNewLotteryData.Stop();
                    Session.MessageProcess.Client.Disconnect();

                    this.Msg("重置软件配置成功，请重新登录！");
                    Application.Restart();

                }
                catch (Exception ex)
                {
                    // A failure at any step lands here, and steps that already ran, such as saving
                    // the shortened user list, stay in effect.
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
        void MessageProcess_LoginOffline(MessageProcess mp, string message)
        {
            // 同一账号在别处登录：停止获取、断开连接，提示后回到登录窗口
            Session.GetNewLotteryData.Stop();
            mp.Client.Disconnect();
            this.Warning(message);
            Application.Restart();
        }
        protected override Boolean OnMenuButtonClick(Control sender)
        {
            // Places the menu one pixel right of the button's left edge and directly below it.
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
                // Single quotes are escaped because the nickname goes inside a single-quoted
                // script string, so a'b becomes a\'b.
                this.ExJs("$('#divNickName').html('" + Session.User.NickName.Replace("'", "\\'") + "');");
                // UType above zero or IsEndless wins over any expiry date. Otherwise a future
                // ETime shows as a date, and an expired or missing licence shows in red.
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
                // Data is shown first, fetching starts next, and only then are the first menu item
                // and its first child clicked.
                this.RefreshLotteryData();
                Session.GetNewLotteryData.Start();
                this.ExJs("$('#divLeftMenu_JHZH .div_menu_item:eq(0)').click();$('#divLeftMenu_JHZH .div_child_menu_item:eq(0)').click();");

                if (Session.UserConfig.Config.IsAutoQQSend)
                {
                    this.ExJs("$('#chkAutoQQSend').trigger('sClick');");
                }
            }
            catch (Exception ex)
            {
                this.Error("页面初始化出错：" + ex.Message);
            }
            finally
            {
                // Running in finally makes sure the window appears and IsLoad is set even if a
                // script above threw.
                this.Opacity = 1;
                this.Activate();
                IsLoad = true;
                // The new version is saved before the update notes open, so the notes show once
                // per version change.
                if (Session.UserConfig.Config.VerTool != SystemConfig.Product.ProductVer)
                {
                    Session.UserConfig.Config.VerTool = SystemConfig.Product.ProductVer;
                    Session.UserConfig.SaveConfig();
                    refreshLog_Click(null, null);
                }
            }
        }
        /// <summary>
        /// 设置用户信息
        /// </summary>
        public void SetUserInfo()
        {
        }

        /// <summary>
        /// 组合搜索
        /// </summary>
        public void SearchFormula(string group, string key, string name)
        {
            // Values come from page inputs, and Convert.ToInt32 throws if a field is not numeric.
            int lotteryDataCount = Convert.ToInt32(this.ExJsGet("$('#txtLotteryDataCount').val();"));
            int fixedCode = Convert.ToInt32(this.ExJsGet("$('#txtFixedCode" + key + "').val();"));
            int planCycel = Convert.ToInt32(this.ExJsGet("$('#txtPlanCycel" + key + "').val();"));
            string kjlx = this.ExJsGet("$('#selectLF" + key + "').combobox('getText');").ToString();
            int numberCount = 0;
            // For these groups the second character of key gives the count, with X read as 5: a
            // second character of 3 gives 3, and X gives 5. The remainder groups read index 5 or 3
            // instead, and any other group keeps 0.
            if (group == "定位(直选)系列"
                || group == "单选(大底)系列"
                || group == "顺子系列"
                || group == "不同数系列"
                || group == "大小个数系列"
                || group == "单双个数系列"
                || group == "和值系列"
                || group == "连号个数系列")
            {
                numberCount = Convert.ToInt32(key[1].ToString().Replace("X", "5"));
            }
            else if (group == "和值余数系列")
            {
                numberCount = Convert.ToInt32(key[5].ToString());
            }
            else if (group == "余数系列")
            {
                numberCount = Convert.ToInt32(key[3].ToString());
            }
            frmSearchFormula frm = new frmSearchFormula(group, key, name, lotteryDataCount, fixedCode, planCycel);
            frm.NumberCount = numberCount;
            frm.ShowDialog(this);
            // A non-empty AddFirst reloads the formula list with that formula selected.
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
            // The stored list is used only when the play entry exists, is non-null and holds at
            // least one formula.
            if (Session.UserConfig.PlayInfoList.ContainsKey(key) && Session.UserConfig.PlayInfoList[key] != null
                && Session.UserConfig.PlayInfoList[key].FormulaList != null && Session.UserConfig.PlayInfoList[key].FormulaList.Count > 0)
            {
                // With no requested formula, the stored FormulaKey is used if it still exists;
                // otherwise both lfkey and the stored key fall back to 默认.
                if (string.IsNullOrEmpty(lfkey))
                {
                    if (Session.UserConfig.PlayInfoList[key].FormulaList.ContainsKey(Session.UserConfig.PlayInfoList[key].FormulaKey))
                    {
                        lfkey = Session.UserConfig.PlayInfoList[key].FormulaKey;
                    }
                    else
                    {
                        lfkey = Session.UserConfig.PlayInfoList[key].FormulaKey = SystemConfig.DefaultLFKey;
                    }
                }
                else
                {
                    // An unknown requested formula becomes 默认, and the outcome is always stored as
                    // the play's FormulaKey.
                    if (!Session.UserConfig.PlayInfoList[key].FormulaList.ContainsKey(lfkey))
                    {
                        lfkey = SystemConfig.DefaultLFKey;
                    }
                    Session.UserConfig.PlayInfoList[key].FormulaKey = lfkey;
                }
                foreach (var item in Session.UserConfig.PlayInfoList[key].FormulaList)
                {
                    // Each formula name serves as both the display text and the value.
                    list.Add(new ComboxItem { text = item.Key, value = item.Key });
                }
            }
            else
            {
                // With no formulas, a single 默认 entry is offered, and the stored settings are left
                // untouched.
                lfkey = SystemConfig.DefaultLFKey;
                list.Add(new ComboxItem { text = SystemConfig.DefaultLFKey, value = SystemConfig.DefaultLFKey });
            }
            // The list and lfkey are serialized to JSON for the combobox, and lfkey is selected;
            // the caller gets back the key that was actually chosen.
            this.ExJs("$('#selectLF" + key + "').combobox('clear').combobox('loadData', " + Newtonsoft.Json.JsonConvert.SerializeObject(list) + ").combobox('select', " + Newtonsoft.Json.JsonConvert.SerializeObject(lfkey) + ");");
            return lfkey;
        }
        #region 彩票数据
        /// <summary>
        /// 显示彩票数据
        /// </summary>
        public void ShowLotteryData()
        {
            try
            {
                // An open draw-history window is reused rather than opened a second time.
                var frm = BrineLorForm.SearchForm<frmLotteryData>();
                if (frm != null)
                {
                    // BeginInvoke is used because that window runs its message loop on its own
                    // thread.
                    frm.BeginInvoke(new MethodInvoker(() =>
                        {
                            if (frm.WindowState == FormWindowState.Minimized)
                            {
                                frm.WindowState = FormWindowState.Normal;
                            }
                            frm.Activate();
                        }));

                }
                else
                {
                    // The window gets a separate STA thread with its own modal loop, so it does
                    // not block this form. Making the thread a background thread lets it end with
                    // the process.
                    var threadx = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                    {
                        frm = new frmLotteryData();
                        frm.ShowDialog();
                    }));
                    threadx.IsBackground = true;
                    threadx.SetApartmentState(System.Threading.ApartmentState.STA);
                    threadx.Start();
                }

            }
            catch (Exception ex)
            {

            }
        }

        #endregion
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Ends this thread's message loop once the main window closes.
            Application.ExitThread();
        }
        /// <summary>
        /// 加载Tab其他信息
        /// </summary>
        /// <param name="group"></param>
        /// <param name="key"></param>
        public void LoadTabInfo(string group, string key, string name, bool isFirst)
        {
            // GetInfo runs through ExThread with null as its last argument.
            this.ExThread(() =>
            {
                GetInfo(group, key, name, isFirst, null);
            });
        }
        /// <summary>
        /// Set to true only in the finally block of HTMLInitCompleted.
        /// </summary>
        private bool IsLoad = false;
        private ContextMenuStrip CmsMenu;
        private static MethodInvoker dg;
    }
}
