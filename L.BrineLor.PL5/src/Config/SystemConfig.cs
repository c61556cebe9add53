/*
 * Holds the program's fixed settings as constants and readonly fields, plus several mutable static
 * fields. Static initializers run in the order they are written, so TicketKeys is filled before
 * Product takes its first entry. SoftName, EIFileName, GroupNumberFileName and DefaultQQContent
 * build their text again on every read from BrandsName, Product.ProductName and VerName, so
 * changing those fields changes every later result. GetExceptCount chooses between two fixed
 * counts based only on the year it is given.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using L.BrineLor.PL5.Classes;

namespace L.BrineLor.PL5.Config
{
    /// <summary>
    /// 系统配置类
    /// </summary>
    public static class SystemConfig
    {
        #region 常量
        /// <summary>
        /// 软件版本号
        /// </summary>
        public const double SoftVer = 5.3;


        /// <summary>
        /// 获取基本 目录路径
        /// </summary>
        public static readonly string BaseDocumentDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\彩宝软件\";

        /// <summary>
        /// 刷新开奖数据的间隔（秒）
        /// </summary>
        public const int RefLotteryDataSecond = 60;
        /// <summary>
        /// 开奖提示音名称
        /// </summary>
        public const string LotterySoundName = "Lottery";

        /// <summary>
        /// Each SearchKeys string is a run of '1' characters followed by '0' characters, and the
        /// run of ones is longer in each key with a larger suffix, from SearchKeys0 up to
        /// SearchKeys100.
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

        #region 网络连接设置
        /// <summary>
        /// 服务器IP地址
        /// </summary>
        public const string ServerHost = "app-server.example";
        /// <summary>
        /// 服务器端口
        /// </summary>
        public const int ServerPort = 54264;
        /// <summary>
        /// 官方网站
        /// </summary>
        public const string OfficialWebsite = "http://www.app-site.example/";
        /// <summary>
        /// 默认浏览器
        /// </summary>
        public const string IE = "http://www.app-site.example/IE8.exe";
        #endregion

        #region Web浏览器设置
        /// <summary>
        /// 是否调试模式
        /// </summary>
        public static bool IsDebug = false;
        #endregion

        /// <summary>
        /// Display name built from the brand, the current product and the edition name; with the
        /// default field values it reads "彩宝排列五 标准版".
        /// </summary>
        public static string SoftName
        {
            // Nothing is cached, so assigning BrandsName, Product or VerName at runtime shows up
            // on the next read.
            get
            {
                // Only the edition name is set off by a space; the brand and product name are
                // joined directly.
                return BrandsName + Product.ProductName + " " + VerName;
            }
        }

        #region 彩种设置
        /// <summary>
        /// 获取一年中的未开奖的期数
        /// </summary>
        public static int GetExceptCount(int year)
        {
            // A year divisible by 4 but not by 100 takes this branch; no other year rule is
            // checked.
            if (year % 4 == 0 && year % 100 != 0)//闰年
            {
                // For example, a year that is a multiple of 4 but not of 100 returns 359.
                return 359;
            }
            // Every other year returns 358, including any year divisible by 100.
            return 358;
        }
        /// <summary>
        /// 最大开奖数据记录数
        /// </summary>
        public const int LotteryMaxCount = 1000;
        /// <summary>
        /// 彩种号码个数
        /// </summary>
        public const int NumberCount = 5;

        /// <summary>
        /// 彩种列表
        /// </summary>
        public static readonly List<Ticket> TicketKeys = new List<Ticket>()
        {
            new Ticket(){ProductName="排列五",ProductKey="PL5",ExceptCount=-1,NumCount=3},
        };
        /// <summary>
        /// 资源文件
        /// </summary>
        public static readonly string ResourcesPath = Application.StartupPath + "\\L.BrineLor.Resources.dll";
        #endregion

        #region 系统配置
        /// <summary>
        /// 用户配置目录名称
        /// </summary>
        public const string DefaultLFKey = "默认";
        /// <summary>
        /// 当前的彩种
        /// </summary>
        public static Ticket Product = TicketKeys[0];
        #endregion

        /// <summary>
        /// 行业名称
        /// </summary>
        public static string BrandsName = "彩宝";
        /// <summary>
        /// 版本名称
        /// </summary>
        public static string VerName = "标准版";
        /// <summary>
        /// 版本标识
        /// </summary>
        public static string VerKey = "BZB";
        /// <summary>
        /// 版本链接
        /// </summary>
        public static readonly string VerUrl = "http://www.app-site.example/ver/gxklsf.txt";
        /// <summary>
        /// 用户注册链接
        /// </summary>
        public static readonly string Register = "http://www.app-site.example/register.html";
        /// <summary>
        /// 找回密码链接
        /// </summary>
        public static readonly string ForgotPwd = "http://www.app-site.example/help.html";
        /// <summary>
        /// 更多彩种链接
        /// </summary>
        public static readonly string TicketMore = "http://www.app-site.example/list.html";

        /// <summary>
        /// 开奖结果文件名
        /// </summary>
        public static string EIFileName
        {
            // Rebuilt on each read, so the file name follows the current Product.
            get
            {
                // With the defaults this gives "彩宝排列五 - 开奖数据.txt"; the name has no directory part.
                return BrandsName + Product.ProductName + " - 开奖数据.txt";
            }
        }

        /// <summary>
        /// 组号结果文件名
        /// </summary>
        public static string GroupNumberFileName
        {
            // Like EIFileName, this depends on BrandsName and Product at the moment it is read.
            get
            {
                // With the defaults this gives "彩宝排列五 - 组号结果.txt", which differs from the draw
                // data file name only in its suffix.
                return BrandsName + Product.ProductName + " - 组号结果.txt";
            }
        }

        /// <summary>
        /// QQ群发默认的发送内容
        /// </summary>
        public static string DefaultQQContent
        {
            // Returns a message template, not a finished message: only the brand and product name
            // are filled in here.
            get
            {
                // Lines are joined with "\r\n". Bracketed tokens such as [NEW:CODE] and
                // [RELEASETIME] stay as literal text in the result. [PLAN:FOR]…[PLAN:END] encloses
                // [LOTTERY:FOR]…[LOTTERY:END], so the nested pairs mark a repeated block inside
                // another repeated block. The last separator has no trailing line break.
                return "=======================================\r\n" +
                    BrandsName + Product.ProductName + "\r\n" +
                    "=======================================\r\n" +
                    "最新 [NEW:EXCEPET] 期，号码：[NEW:CODE] 时间：[NEW:TIME]\r\n" +
                    "=======================================\r\n" +
                    "[PLAN:FOR]\r\n" +
                    "[PLAN:GROUP] - [PLAN:NAME]\r\n" +
                    "[LOTTERY:FOR]\r\n" +
                    "[ID]. [PERIOD] 期，第[[ON]-[EXCEPET]]期【[CODE]】，预测 [NUMBER] 【[IS]】\r\n" +
                    "[LOTTERY:END]\r\n" +
                    "[PLAN:END]\r\n" +
                    "=======================================\r\n" +
                    "最新 [NEW:EXCEPET] 期，号码：[NEW:CODE] 时间：[NEW:TIME]\r\n" +
                    "=======================================\r\n" +
                    "信息来自：" + BrandsName + Product.ProductName + "\r\n" +
                    "发布时间：[RELEASETIME]\r\n" +
                    "=======================================";
            }
        }
         
    }
}
