using L.BrineLor._11x5.Classes;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace L.BrineLor._11x5.Config
{
    /// <summary>
    /// 系统配置
    /// </summary>
    public static class SystemConfig
    {
        public const Double SoftVer = 5.3;
        public const string ServerHost = "api.vendor.example"; //域名
        public const int ServerPort = 54264;
        public const string OfficialWebsite = "http://www.vendor.example/";
        public const string IE = "http://www.vendor.example/IE8.exe";
        /// <summary>
        /// 本地最大允许开奖长度
        /// </summary>
        public const int LotteryMaxCount = 1000;
        /// <summary>
        /// 数字个数
        /// </summary>
        public const int NumberCount = 5;
        /// <summary>
        /// 默认公式名称
        /// </summary>
        public const string DefaultLFKey = "默认";
        /// <summary>
        /// 刷新开奖号 秒单位
        /// </summary>
        public const int RefLotteryDataSecond = 10;
        /// <summary>
        /// 开奖提示音名称
        /// </summary>
        public const string LotterySoundName = "Lottery";

        public static bool IsDebug = false;

        #region 基本参数
        /// <summary>
        /// Product takes the first entry, so a ticket placed first in this list becomes the active
        /// product.
        /// </summary>
        public static readonly List<Ticket> TicketKeys = new List<Ticket>() { 
            new Ticket{ ProductName = "广东11选5", ProductKey = "GD11X5" ,ExceptCount = 84,NumCount=2,ProductVer=5.3},
            new Ticket{ ProductName = "山东11选5", ProductKey = "SD11X5" ,ExceptCount = 87,NumCount=2,ProductVer=5.3},
            new Ticket{ ProductName = "江西11选5", ProductKey = "JX11X5" ,ExceptCount = 84,NumCount=2,ProductVer=5.3}
        };
        /// <summary>
        /// Built on every read, so changing BrandsName, Product or VerName at run time changes the
        /// name shown everywhere.
        /// </summary>
        public static string SoftName { get { return BrandsName + Product.ProductName + " " + VerName; } }
        /// <summary>
        /// The data file names include brand and product, so each product keeps separate files.
        /// </summary>
        public static string EIFileName { get { return BrandsName + Product.ProductName + " - 开奖数据.txt"; } }
        public static string GroupNumberFileName { get { return BrandsName + Product.ProductName + " - 组号结果.txt"; } }
        /// <summary>
        /// The resource library is expected beside the executable and is not searched for on a
        /// path.
        /// </summary>
        public static readonly string ResourcesPath = Application.StartupPath + "\\L.BrineLor.Resources.dll";
        #endregion

        #region 版本配置
        /// <summary>
        /// 相关票种
        /// </summary>
        public static Ticket Product = TicketKeys[0];
        /// <summary>
        /// 厂商名称
        /// </summary>
        public static string BrandsName = "星辰";
        /// <summary>
        /// 版本名称
        /// </summary>
        public static string VerName = "专业版";
        /// <summary>
        /// 版本编码
        /// </summary>
        public static string VerKey = "ZYB";
        public static readonly string VerUrl = "http://www.vendor.example/ver/11X5.txt";
        /// <summary>
        /// The bracketed tokens are placeholders filled in when a message is built. The FOR and END
        /// pairs mark blocks repeated for each plan and each draw. Brand and product names are
        /// fixed in when the text is read.
        /// </summary>
        public static string DefaultQQContent { get { return "=======================================\r\n" + BrandsName + Product.ProductName + "\r\n=======================================\r\n最新 [NEW:EXCEPET] 期，号码：[NEW:CODE] 时间：[NEW:TIME]\r\n=======================================\r\n[PLAN:FOR]\r\n[PLAN:GROUP] - [PLAN:NAME]\r\n[LOTTERY:FOR]\r\n[ID]. [PERIOD] 期，第[[ON]-[EXCEPET]]期【[CODE]】，预测 [NUMBER] 【[IS]】\r\n[LOTTERY:END]\r\n[PLAN:END]\r\n=======================================\r\n最新 [NEW:EXCEPET] 期，号码：[NEW:CODE] 时间：[NEW:TIME]\r\n=======================================\r\n信息来自：" + BrandsName + Product.ProductName + "\r\n发布时间：[RELEASETIME]\r\n======================================="; } }
        #endregion

        #region 相关连接
        public static readonly string Register = "http://www.vendor.example/register.html";
        public static readonly string ForgotPwd = "http://www.vendor.example/help.html";
        public static readonly string TicketMore = "http://www.vendor.example/list.html";
        #endregion

        #region 关键字配置
        #region 50组
        /// <summary>
        /// Each key is 100 characters of 1s followed by 0s. The number in the name grows with the
        /// number of leading 1s, from 3 up to 98, and the pattern is used as it is written.
        /// </summary>
        public const string SearchKeys0 = "1110000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";
        public const string SearchKeys10 = "1111110000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";
        public const string SearchKeys20 = "1111111111100000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";
        public const string SearchKeys30 = "1111111111111111000000000000000000000000000000000000000000000000000000000000000000000000000000000000";
        public const string SearchKeys40 = "1111111111111111111111100000000000000000000000000000000000000000000000000000000000000000000000000000";
        public const string SearchKeys50 = "1111111111111111111111111111000000000000000000000000000000000000000000000000000000000000000000000000";
        public const string SearchKeys60 = "1111111111111111111111111111111111110000000000000000000000000000000000000000000000000000000000000000";
        public const string SearchKeys70 = "1111111111111111111111111111111111111111111100000000000000000000000000000000000000000000000000000000";
        public const string SearchKeys80 = "1111111111111111111111111111111111111111111111111111111100000000000000000000000000000000000000000000";
        public const string SearchKeys90 = "1111111111111111111111111111111111111111111111111111111111111111111100000000000000000000000000000000";
        public const string SearchKeys100 = "1111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111100";
        #endregion

        #endregion
        #region 配置文件
        /// <summary>
        /// Initialized once at type load from the initial BrandsName. Changing BrandsName later
        /// does not move this folder, although it does change the file names above.
        /// </summary>
        public static readonly string BaseDocumentDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\" + BrandsName + "软件\\";
        #endregion
    }
}
