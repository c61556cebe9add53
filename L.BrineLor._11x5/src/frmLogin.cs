/*
 * 登录窗口：选择产品，选用保存过的登录，注册/找回密码/更多彩种链接。登录成功后建立会话
 * (用户、服务器时间、用户配置)，保存登录，打开主窗口并隐藏自己；被拒绝时显示服务器的提示。
 */
using L.BrineLor.Controls;
using L.BrineLor._11x5.Classes;
using L.BrineLor._11x5.Config;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace L.BrineLor._11x5
{
    /// <summary>
    /// 登录窗体
    /// </summary>
    [ComVisible(true)]
    public class frmLogin : ProjectWebForm
    {
        /// <summary>
        /// 保存过的登录用户(最近登录的在前)
        /// </summary>
        List<User> LoginUsers = new List<User>();

        public frmLogin()
        {
            this.Size = new Size(420, 330);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.LoadUrl = "Html\\frmLogin.html";
            // 所有页面由本地资源服务提供，须在第一个页面加载前启动
            Session.WebServer.Start();
            WebForm.Server = "http://127.0.0.1:" + Session.WebServer.Port;
        }

        /// <summary>
        /// HTML初始化完成
        /// </summary>
        public void HTMLInitCompleted()
        {
            var products = SystemConfig.TicketKeys.Select(t => new ComboxItem { text = t.ProductName, value = t.ProductKey });
            ExJs("$('#selectProduct').combobox('loadData', " + JsonConvert.SerializeObject(products) + ").combobox('select', '" + SystemConfig.Product.ProductKey + "');");

            LoginUsers = UserConfig.ReadLoginUsers();
            var users = LoginUsers.Select(u => new ComboxItem { text = u.LoginName, value = u.LoginName });
            ExJs("$('#selectLoginUsers').combobox('loadData', " + JsonConvert.SerializeObject(users) + ");");
            if (LoginUsers.Count > 0)
            {
                SelectUser(LoginUsers[0].LoginName);
                if (LoginUsers[0].IsAutoLogin && LoginUsers[0].IsRememberPassword)
                {
                    Login();
                }
            }
        }

        /// <summary>
        /// 选用保存过的登录
        /// </summary>
        public void SelectUser(string loginName)
        {
            User user = LoginUsers.Find(u => u.LoginName == loginName);
            if (user == null)
            {
                return;
            }
            ExJs("$('#selectLoginUsers').combobox('select', " + JsonConvert.SerializeObject(user.LoginName) + ");");
            ExJs("$('#txtLoginName').val(" + JsonConvert.SerializeObject(user.LoginName) + ");");
            ExJs("$('#txtPassword').val(" + JsonConvert.SerializeObject(user.IsRememberPassword ? user.LoginPassword : "") + ");");
            SetChecked("#spanIsRememberPassword", user.IsRememberPassword);
            SetChecked("#spanIsAutoLogin", user.IsAutoLogin);
            if (SystemConfig.TicketKeys.Exists(t => t.ProductKey == user.SelectProductKey))
            {
                ExJs("$('#selectProduct').combobox('select', '" + user.SelectProductKey + "');");
            }
        }

        bool GetChecked(string id)
        {
            return Convert.ToBoolean(ExJsGet("$('" + id + "').attr('checked') ? true : false;"));
        }

        void SetChecked(string id, bool value)
        {
            if (GetChecked(id) != value)
            {
                ExJs("$('" + id + "').trigger('sClick');");
            }
        }

        /// <summary>
        /// 登录
        /// </summary>
        public void Login()
        {
            string loginName = ExJsGet("$('#txtLoginName').val();").ToString().Trim();
            string loginPwd = ExJsGet("$('#txtPassword').val();").ToString();
            if (loginName == "")
            {
                Warning("请输入用户名！");
                ExJs("$('#txtLoginName').focus();");
                return;
            }
            if (loginPwd == "")
            {
                Warning("请输入密码！");
                ExJs("$('#txtPassword').focus();");
                return;
            }
            string productKey = Convert.ToString(ExJsGet("$('#selectProduct').combobox('getValue');"));
            Ticket product = SystemConfig.TicketKeys.Find(t => t.ProductKey == productKey) ?? SystemConfig.TicketKeys[0];
            bool isRemember = GetChecked("#spanIsRememberPassword");
            bool isAutoLogin = GetChecked("#spanIsAutoLogin");

            ShowTipLoading("正在登录");
            ExThread(() =>
            {
                string error;
                if (!Session.MessageProcess.Client.IsConnected && !Session.MessageProcess.Client.Connect(SystemConfig.ServerHost, SystemConfig.ServerPort))
                {
                    error = "无法连接服务器，请检查网络！";
                }
                else
                {
                    error = SignIn(loginName, loginPwd, product);
                }
                CloseLoading();
                if (error != null)
                {
                    Error(error);
                    return;
                }
                Invoke(new MethodInvoker(() => OpenMain(isRemember, isAutoLogin)));
            });
        }

        /// <summary>
        /// 向服务器登录并建立会话，成功返回null，否则返回提示文字
        /// </summary>
        public static string SignIn(string loginName, string loginPwd, Ticket product)
        {
            Socket.Message msg = Session.MessageProcess.UserLogin(loginName, loginPwd, product.ProductKey);
            if (msg == null)
            {
                return "服务器没有响应，请稍后再试！";
            }
            if (msg.Command != Socket.CommandType.OK)
            {
                return Convert.ToString(msg.Data);
            }
            JObject data = JObject.Parse(Convert.ToString(msg.Data));
            Session.User = data["User"].ToObject<User>();
            Session.User.LoginPassword = loginPwd;
            Session.ServerTime = Convert.ToDateTime(data["ServerTime"]);
            Session.UserConfig = new UserConfig(product, Session.User.LoginName);
            Session.UserConfig.ReadAll();
            return null;
        }

        /// <summary>
        /// 保存登录，打开主窗口并隐藏登录窗口(关闭会结束程序)
        /// </summary>
        void OpenMain(bool isRemember, bool isAutoLogin)
        {
            Session.User.IsRememberPassword = isRemember;
            Session.User.IsAutoLogin = isAutoLogin;
            Session.User.SelectProductKey = SystemConfig.Product.ProductKey;

            LoginUsers.RemoveAll(u => u.LoginName.ToLower() == Session.User.LoginName.ToLower());
            LoginUsers.Insert(0, new User
            {
                NickName = Session.User.NickName,
                LoginName = Session.User.LoginName,
                LoginPassword = isRemember ? Session.User.LoginPassword : "",
                IsRememberPassword = isRemember,
                IsAutoLogin = isAutoLogin,
                SelectProductKey = Session.User.SelectProductKey
            });
            UserConfig.SaveLoginUsers(LoginUsers);

            new frmMain().Show();
            this.Hide();
        }

        public void Register()
        {
            Process.Start(SystemConfig.Register);
        }

        public void ForgotPwd()
        {
            Process.Start(SystemConfig.ForgotPwd);
        }

        public void TicketMore()
        {
            Process.Start(SystemConfig.TicketMore);
        }
    }
}
