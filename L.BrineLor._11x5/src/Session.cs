using System;
using L.BrineLor._11x5.Config;
using L.BrineLor._11x5.Classes;
using System.Windows.Forms;
using L.BrineLor._11x5.Service;
using L.BrineLor._11x5.Interface;
using L.BrineLor.FilePackage;

namespace L.BrineLor._11x5
{
    /// <summary>
    /// 当期会话数据
    /// </summary>
    public class Session
    {
        /// <summary>
        /// 程序配置
        /// </summary>
        public static Config.UserConfig UserConfig { get; set; }
        /// <summary>
        /// 当前用户信息
        /// </summary>
        public static Classes.User User = null;
        /// <summary>
        /// 服务器时间
        /// </summary>
        public static DateTime ServerTime { get; set; }
        /// <summary>
        /// 传送消息处理
        /// </summary>
        public static MessageProcess MessageProcess = new MessageProcess();
        /// <summary>
        /// 获取开奖数据
        /// </summary>
        public static LotteryDataService GetNewLotteryData = new LotteryDataService();
        /// <summary>
        /// 服务器
        /// </summary>
        public static WebServer WebServer = new WebServer(SystemConfig.ResourcesPath);

        /// <summary>
        /// 刷新配置信息
        /// </summary>
        public static void RefreshConfig()
        {
            RefreshConfig(null);
        }
        /// <summary>
        /// 刷新配置信息
        /// </summary>
        /// <param name="form">提交人(null表示全部)</param>
        public static void RefreshConfig(Form form)
        {
            for (int i = 0; i < Application.OpenForms.Count; i++)
            {
                Form f = Application.OpenForms[i];
                if (f is IRefreshConfig)
                {
                    // The form that made the change is skipped, because it has already updated
                    // itself.
                    if (form == null || f != form)
                    {
                        // BeginInvoke queues the refresh on each form's own UI thread and returns
                        // at once, so the loop is not blocked by a slow handler.
                        f.BeginInvoke(new MethodInvoker((Application.OpenForms[i] as IRefreshConfig).RefreshConfig));
                    }
                }
            }
        }
        /// <summary>
        /// 刷新开奖数据
        /// </summary>
        public static void RefreshLotteryData()
        {
            RefreshLotteryData(null);
        }
        /// <summary>
        /// 刷新开奖数据
        /// </summary>
        /// <param name="form">提交人(null表示全部)</param>
        public static void RefreshLotteryData(Form form)
        {
            for (int i = 0; i < Application.OpenForms.Count; i++)
            {
                Form f = Application.OpenForms[i];
                if (f is IRefreshLotteryData)
                {
                    if (form == null || f != form)
                    {
                        // Queued in the same way as the config refresh, with the same skip for the
                        // submitting form.
                        f.BeginInvoke(new MethodInvoker((Application.OpenForms[i] as IRefreshLotteryData).RefreshLotteryData));
                    }
                }
            }
        }


        /// <summary>
        /// true表示已授权
        /// </summary>
        public static bool IsAuthorize
        {
            // Throws if no user is logged in, because User is null.
            get
            {
                //判断运行权限
                if (User.UType > 0 || User.IsEndless)
                {
                    // A non-zero user type or a never-expiring licence skips the expiry check.
                    return true;
                }
                // Compares against server time, not the local clock, so changing the PC clock does
                // not extend the licence. The licence stays valid up to and including its expiry
                // instant.
                return User.ETime >= ServerTime;
            }
        }
    }
}
