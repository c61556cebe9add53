using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Authentication;
using L.BrineLor._11x5.Config;
using L.BrineLor._11x5.Classes;
using Newtonsoft.Json;
using Microsoft.Win32;

namespace L.BrineLor._11x5
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            #region 检测IE版本
            try
            {
                using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer"))
                {
                    // Only the first character of the version string is read, so "11.0" is read as
                    // 1.
                    if (Convert.ToInt32(regKey.GetValue("Version").ToString().Trim().Substring(0, 1)) <= 6)
                    {
                        MessageBox.Show("对不起，检测到你的IE版本过低，请安装【IE7.0】以上版本！\r\n\r\n给您带来的不便，尽情谅解！我们会努力改善，并做得更好！");
                        Process.Start("http://update.example/IE8.exe");
                        return;
                    }
                }
            }
            catch
            {
                //我们的软件是IE内核，IE必须不能太低
            }
            #endregion

            #region 检测新版本
            //清除代理服务器
            WebRequest.DefaultWebProxy = null;

            //新版更新
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(SystemConfig.VerUrl);
                request.Timeout = 5000;
                string newVer;
                // The response and its reader are closed even when reading fails or times out.
                using (WebResponse response = request.GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    newVer = sr.ReadToEnd().Replace("V", "");
                }
                // The reply, with "V" removed, must parse as a number. It is compared with SoftVer,
                // and no reply or a bad one within the 5-second timeout just continues to login.
                if (Convert.ToDouble(newVer) > SystemConfig.SoftVer)
                {
                    if (MessageBox.Show("发现新版本【" + newVer + "】，是否更新？", "更新提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        Process.Start("http://update.example/");
                        return;
                    }
                }
            }
            catch
            {
            }
            #endregion

            #region 启动登陆窗体
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmLogin());
            #endregion
        }
    }
}
