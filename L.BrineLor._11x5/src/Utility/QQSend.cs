/*
 * QQ群发：新开奖后，授权且开启自动QQ群发时，frmMain.RefreshLotteryData在工作线程上调用Send。页面上勾选了QQ群发的
 * 计划按QQ群发模板(UserConfig.QQContent)组成一条消息：[NEW:EXCEPET]、[NEW:CODE]、[NEW:TIME]为最新一期，
 * [RELEASETIME]为发布时间；[PLAN:FOR]…[PLAN:END]之间的部分对每个计划交给frmMain.GetInfo的QQ模板模式(最近
 * QQConfig.ExceptCount期)填写，依次接上。消息发往QQConfig.QQWindowList所列的每个QQ群窗口，其间隔SendInterval毫秒。
 * QQ群窗口属于QQ客户端，只在Windows上有：按标题找到窗口，经剪贴板粘贴后回车发出。
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using L.BrineLor._11x5.Classes;
using L.BrineLor.Runtime;

namespace L.BrineLor._11x5.Utility
{
    /// <summary>
    /// QQ群发
    /// </summary>
    public static class QQSend
    {
        /// <summary>
        /// 发送计划信息
        /// </summary>
        public static void Send(frmMain form)
        {
            try
            {
                var config = Session.UserConfig.QQConfig;
                if (config.QQWindowList == null || config.QQWindowList.Count == 0 || Session.UserConfig.LotteryDataList.Count == 0)
                    return;
                // 页面上勾选了QQ群发的计划，每行“组|键|名称”
                var plans = Convert.ToString(form.ExJsGet("QQSendPlans();")).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                var message = GetContent(Session.UserConfig.QQContent, Session.UserConfig.LotteryDataList.Last(), plans, (plan, content) =>
                {
                    var item = plan.Split('|');
                    return form.GetInfo(item[0], item[1], item[2], false, content, config.ExceptCount, false, null);
                });
                if (message == null)
                    return;
                foreach (var title in config.QQWindowList)
                {
                    SendToWindow(form, title, message);
                    Thread.Sleep(config.SendInterval);
                }
            }
            catch (Exception e)
            {
                Log.Save("QQ群发时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Utility.QQSend 函数：Send()");
            }
        }

        /// <summary>
        /// 组成群发消息：getPlan(计划, 计划部分的模板)返回该计划填好的内容；没有计划时为null
        /// </summary>
        public static string GetContent(string qqContent, LotteryData data, IList<string> plans, Func<string, string, string> getPlan)
        {
            if (plans.Count == 0)
                return null;
            var content = qqContent.Replace("[NEW:EXCEPET]", data.Expect).Replace("[NEW:CODE]", data.OpenCode).Replace("[NEW:TIME]", data.OpenTime)
                .Replace("[RELEASETIME]", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            var begin = content.IndexOf("[PLAN:FOR]");
            var end = content.IndexOf("[PLAN:END]");
            if (begin == -1 || end < begin)
                return content;
            // 标记后紧跟的一个换行不算内容，与GetInfo对[LOTTERY:FOR]、[LOTTERY:END]的处理相同
            var template = content.Substring(begin + "[PLAN:FOR]".Length, end - begin - "[PLAN:FOR]".Length);
            if (template.IndexOf("\r\n") == 0)
                template = template.Substring(2);
            var tail = content.Substring(end + "[PLAN:END]".Length);
            if (tail.IndexOf("\r\n") == 0)
                tail = tail.Substring(2);
            var sb = new StringBuilder(content.Substring(0, begin));
            foreach (var plan in plans)
                sb.Append(getPlan(plan, template));
            return sb.Append(tail).ToString();
        }

        /// <summary>
        /// 发往标题为title的QQ群窗口(只在Windows上)
        /// </summary>
        static void SendToWindow(frmMain form, string title, string message)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            var window = FindWindow(null, title);
            if (window == IntPtr.Zero)
                return;
            // 剪贴板与按键要在窗体的界面线程上
            form.Invoke((MethodInvoker)delegate
            {
                Clipboard.SetText(message);
                SetForegroundWindow(window);
                SendKeys.SendWait("^v");
                SendKeys.SendWait("{ENTER}");
            });
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr window);
    }
}
