/*
 * Builds one account's file layout under SystemConfig.BaseDocumentDirectory from a product and a
 * login name. It then moves each settings object between its in-memory property and an XML or text
 * file there. Each Read method deserializes into its property, falls back to hard-coded defaults
 * when the property is still null, and returns it. Each Save method writes the property back, and
 * SaveAll and ReadAll run them in a fixed sequence. Every method logs and swallows ordinary
 * exceptions but rethrows SocketException and ThreadAbortException. The static login-user methods
 * share one file across accounts and pass passwords through DESC on the way out and back in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using L.BrineLor.PL5.Classes;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using L.BrineLor.XML;
using L.BrineLor.TXT;
using L.BrineLor.Runtime;
using L.BrineLor.FilePackage;

namespace L.BrineLor.PL5.Config
{
    /// <summary>
    /// 用户配置类
    /// </summary>
    [Serializable]
    public class UserConfig
    {
        /// <summary>
        /// 用户登录的配置文件
        /// </summary>
        public static readonly string LoginUsersPath = SystemConfig.BaseDocumentDirectory + "LoginUsers.xml";
        
        /// <summary>
        /// 创建用户配置
        /// </summary>
        /// <param name="ticket">彩种</param>
        /// <param name="loginName">登录名</param>
        public UserConfig(Ticket ticket, string loginName)
        {
            // Sets the static SystemConfig.Product before any path is built, so constructing any
            // UserConfig changes the product for all code that reads SystemConfig.Product.
            SystemConfig.Product = ticket;
            UserPath = SystemConfig.BaseDocumentDirectory + ticket.ProductName + @"\" + loginName + @"\";
            // Play entries are kept as one XML file each in this folder rather than as a single
            // file; SavePlayInfo and ReadPlayInfo rely on that layout.
            PlayInfoDirectory = UserPath + @"PlayInfo\";
            GroupNumberPlanPath = UserPath + "GroupNumberPlan.xml";
            ImportPath = UserPath + "Import.xml";
            ExportPath = UserPath + "Export.xml";
            LotteryDataPath = UserPath + "LotteryData.xml";
            ConfigPath = UserPath + "Config.xml";

            // Both QQ files sit in a QQSend subfolder, so this Config.xml does not clash with
            // ConfigPath in UserPath itself.
            QQConfigPath = UserPath + @"QQSend\Config.xml";
            QQContentPath = UserPath + @"QQSend\Content.txt";
        }

        /// <summary>
        /// 用户配置目录
        /// </summary>
        public string UserPath;
        /// <summary>
        /// 组号方案保存路径
        /// </summary>
        public string GroupNumberPlanPath;
        /// <summary>
        /// 导入设置保存路径
        /// </summary>
        public string ImportPath;
        /// <summary>
        /// 导出设置保存路径
        /// </summary>
        public string ExportPath;
        /// <summary>
        /// 开奖数据的保存路径
        /// </summary>
        public string LotteryDataPath;
        /// <summary>
        /// 玩法配置文件保存路径
        /// </summary>
        public string PlayInfoDirectory;
        /// <summary>
        /// 其他配置信息保存路径
        /// </summary>
        public string ConfigPath;
        /// <summary>
        /// QQ群发配置文件保存路径
        /// </summary>
        public string QQConfigPath;
        /// <summary>
        /// QQ群发内容文件保存路径
        /// </summary>
        public string QQContentPath;

        /// <summary>
        /// 导入配置信息
        /// </summary>
        public DataPort Import { get; set; }

        /// <summary>
        /// 导出配置信息
        /// </summary>
        public DataPort Export { get; set; }

        /// <summary>
        /// 开奖数据记录
        /// </summary>
        public List<LotteryData> LotteryDataList { get; set; }
       
        /// <summary>
        /// 玩法信息
        /// </summary>
        public XmlDictionary<string, PlayInfo> PlayInfoList { get; set; }

        /// <summary>
        /// 组号方案配置
        /// </summary>
        public GroupNumberPlan GroupNumberPlan { get; set; }

        /// <summary>
        /// 其他配置信息
        /// </summary>
        public Classes.Config Config { get; set; }

        /// <summary>
        /// QQ群发信息配置
        /// </summary>
        public QQConfig QQConfig { get; set; }

        /// <summary>
        /// 获取QQ群发的发送内容
        /// </summary>
        public string QQContent { get; set; }

        #region 组号配置
        /// <summary>
        /// 保存组号方案
        /// </summary>
        /// <returns></returns>
        public bool SaveGroupNumberPlan()
        {
            // Unlike most Save methods here, this one reports the outcome: false after an ordinary
            // exception has been logged, true otherwise, while socket and thread-abort exceptions
            // propagate to the caller.
            try
            {
                XMLHelper.Serialize(GroupNumberPlanPath, GroupNumberPlan);
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存组号方案时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：SaveGroupNumberPlan()");
                return false;
            }
            return true;
        }
        /// <summary>
        /// 读取组号方案
        /// </summary>
        /// <returns></returns>
        public GroupNumberPlan ReadGroupNumberPlan()
        {
            try
            {
                // If deserialization throws, the assignment never happens, so the property keeps
                // whatever it held before and the fallback below is only built when it was already
                // null.
                GroupNumberPlan = XMLHelper.Deserialize<GroupNumberPlan>(GroupNumberPlanPath);
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取组号方案时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：ReadGroupNumberPlan()");
            }
            if (GroupNumberPlan == null)
            {
                // The default plan is built so that its selected key already exists in the
                // dictionary with an empty condition list, letting callers index
                // GroupNumberPlanList by SelectKey right after a fresh read.
                GroupNumberPlan = new GroupNumberPlan();
                GroupNumberPlan.SelectKey = SystemConfig.DefaultLFKey;
                GroupNumberPlan.GroupNumberPlanList = new XmlDictionary<string, List<GroupCondition>>();
                GroupNumberPlan.GroupNumberPlanList.Add(
                    GroupNumberPlan.SelectKey,
                    new List<GroupCondition>());
            }
            return GroupNumberPlan;
        }
        #endregion

        #region 导入配置
        /// <summary>
        /// 保存导入设置
        /// </summary>
        public void SaveImport()
        {
            try
            {
                // Returns nothing, so a caller cannot tell a logged failure from a successful
                // write.
                XMLHelper.Serialize(ImportPath, Import);
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存导入设置时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：SaveImport()");
            }
        }
        /// <summary>
        /// 读取导入设置
        /// </summary>
        public DataPort ReadImport()
        {
            try
            {
                Import = XMLHelper.Deserialize<DataPort>(ImportPath);
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取导入设置时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：ReadImport()");
            }
            if (Import == null)
            {
                // Fallback separators are a single space for data and a comma between numbers,
                // used only when no earlier value is held.
                Import = new DataPort
                {
                    DataSplit = new string(' ', 1),
                    NumberSplit = ",",
                };
            }
            return Import;
        }
        #endregion

        #region 导出配置
        /// <summary>
        /// 保存导出设置
        /// </summary>
        public void SaveExport()
        {
            try
            {
                XMLHelper.Serialize(ExportPath, Export);
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存导出设置时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：SaveExport()");
            }
        }
        /// <summary>
        /// 读取导出设置
        /// </summary>
        public DataPort ReadExport()
        {
            try
            {
                Export = XMLHelper.Deserialize<DataPort>(ExportPath);
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取导出设置时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：ReadExport()");
            }
            if (Export == null)
            {
                // Same fallback as ReadImport, so import and export start with matching separators
                // until one of them is changed.
                Export = new DataPort
                {
                    DataSplit = new string(' ', 1),
                    NumberSplit = ",",
                };
            }
            return Export;
        }
        #endregion

        #region 开奖数据配置
        /// <summary>
        /// 保存开奖数据
        /// </summary>
        public void SaveLotteryData()
        {
            try
            {
                XMLHelper.Serialize(LotteryDataPath, LotteryDataList);
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存开奖数据时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：SaveLotteryData()");
            }
        }
        /// <summary>
        /// 读取开奖数据
        /// </summary>
        public List<LotteryData> ReadLotteryData()
        {
            try
            {
                LotteryDataList = XMLHelper.Deserialize<List<LotteryData>>(LotteryDataPath);
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取开奖数据时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：ReadLotteryData()");
            }
            // A missing or unreadable file leaves an empty list rather than null, so
            // RefreshLotteryData and other callers can read Count without a null check.
            if (LotteryDataList == null)
                LotteryDataList = new List<LotteryData>();

            return LotteryDataList;
        }
        /// <summary>
        /// 刷新并保存开奖数据列表
        /// </summary>
        public void RefreshLotteryData()
        {
            // Operates on Session.UserConfig rather than on this instance, so calling it on any
            // UserConfig refreshes and saves the session account's data; an empty list is neither
            // sorted nor saved.
            if (Session.UserConfig.LotteryDataList.Count > 0)
            {
                // The lock is held through sorting, trimming and saving, so no other block locking
                // this list sees or writes it while it is half rebuilt.
                lock (Session.UserConfig.LotteryDataList)
                {
                    //排序去重，在原列表上重排，其他线程锁的仍是同一对象
                    var list = Session.UserConfig.LotteryDataList.OrderBy(p => p.Expect).Distinct(new LotteryDataComparer()).ToList();
                    // Clearing before AddRange works only because ToList has already copied the
                    // sorted, deduplicated result; a lazy query would read the list while it is
                    // being emptied.
                    Session.UserConfig.LotteryDataList.Clear();
                    Session.UserConfig.LotteryDataList.AddRange(list);
                    // Example: 105 distinct entries with LotteryMaxCount 100 give overCount 5, and
                    // RemoveRange(0, 5) drops the five lowest Expect values so the 100 highest
                    // remain; a zero or negative overCount removes nothing.
                    var overCount = Session.UserConfig.LotteryDataList.Count - SystemConfig.LotteryMaxCount;//去除
                    if (overCount > 0)
                        Session.UserConfig.LotteryDataList.RemoveRange(0, overCount);
                    // Runs while still locked and on Session.UserConfig, so that instance's
                    // LotteryDataPath receives the trimmed list.
                    Session.UserConfig.SaveLotteryData();
                }
            }
        }
        #endregion

        #region 玩法信息配置
        /// <summary>
        /// 保存玩法信息
        /// </summary>
        public void SavePlayInfo()
        {
            try
            {
                // A null dictionary writes nothing; otherwise each key becomes the file name,
                // which lets ReadPlayInfo rebuild the same keys from the file names.
                if(PlayInfoList!=null)
                    foreach(var item in PlayInfoList)
                    {
                        // All entries share one try block, so an ordinary failure on one entry
                        // stops the remaining entries from being written.
                        XMLHelper.Serialize(PlayInfoDirectory + item.Key + ".xml", item.Value);
                    }
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存所有玩法信息时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：SavePlayInfo()");
            }
        }
        /// <summary>
        /// 保存玩法信息
        /// </summary>
        /// <param name="key"></param>
        public void SavePlayInfo(string key)
        {
            try
            {
                // An unknown key is ignored silently, with nothing written and nothing logged.
                if (PlayInfoList != null && PlayInfoList.ContainsKey(key))
                {
                        XMLHelper.Serialize(PlayInfoDirectory + key + ".xml", PlayInfoList[key]);
                }
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存单个玩法信息时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：SavePlayInfo(string key)");
            }
        }
        /// <summary>
        /// 保存玩法信息
        /// </summary>
        /// <param name="key"></param>
        /// <param name="play"></param>
        public void SavePlayInfo(string key,PlayInfo play)
        {
            try
            {
                // Writes the given object directly without adding it to PlayInfoList; the
                // dictionary only picks it up on the next ReadPlayInfo.
                XMLHelper.Serialize(PlayInfoDirectory + key + ".xml", play);
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存单个玩法信息时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：SavePlayInfo(string key, PlayInfo play)");
            }
        }
        /// <summary>
        /// 读取玩法信息
        /// </summary>
        public Dictionary<string, PlayInfo> ReadPlayInfo()
        {
            // The dictionary is replaced before reading, so entries from an earlier read are
            // dropped even when the directory turns out to be missing.
            PlayInfoList = new XmlDictionary<string, PlayInfo>();
            try
            {
                var dir = new DirectoryInfo(PlayInfoDirectory);
                // A missing directory yields an empty dictionary with no error logged.
                if (dir.Exists)
                {
                    FileInfo[] files = dir.GetFiles("*.xml");
                    for (var i = 0; i < files.Length; i++)
                    {
                        // A file that deserializes to null is skipped, while one that throws ends
                        // the loop, leaving only the entries added before it.
                        var play = XMLHelper.Deserialize<PlayInfo>(files[i].FullName);
                        if(play != null)
                        PlayInfoList.Add(Path.GetFileNameWithoutExtension(files[i].FullName), play);
                    }
                }
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取玩法信息时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：ReadPlayInfo()");
            }
            if (PlayInfoList == null)
                PlayInfoList = new XmlDictionary<string, PlayInfo>();
            return PlayInfoList;
        }
        #endregion

        #region 其他配置读取与保存
        /// <summary>
        /// 保存其他配置信息
        /// </summary>
        public void SaveConfig()
        {
            try
            {
                XMLHelper.Serialize(ConfigPath, this.Config);
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存其他配置信息时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：SaveConfig()");
            }
        }
        /// <summary>
        /// 读取其他配置信息
        /// </summary>
        public Classes.Config ReadConfig()
        {
            try
            {
                this.Config = XMLHelper.Deserialize<Classes.Config>(ConfigPath);
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取开奖数据时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：ReadConfig()");
            }
            // The fallback is built only when Config is still null, so a failed read after a
            // successful one keeps the older values.
            if (this.Config == null)
                this.Config = new Classes.Config() { 
                    IsAutoLotteryData = true, 
                    IsAutoQQSend = false,
                    LastExcept = "",
                    IsSound = true
                };
            return this.Config;
        }
        #endregion

        #region QQ群发配置
        /// <summary>
        /// 保存QQ群发的配置
        /// </summary>
        public bool SaveQQConfig()
        {
            try
            {
                // The XML config is written before the content text; if the XML write fails, the
                // text file is left untouched and false is returned.
                XMLHelper.Serialize(QQConfigPath, this.QQConfig);
                TXTHelper.SaveFileString(QQContentPath, QQContent);
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存QQ群发配置时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：SaveQQConfig()");
                return false;
            }
            return true;
        }
        /// <summary>
        /// 读取QQ群发配置
        /// </summary>
        public QQConfig ReadQQConfig()
        {
            try
            {
                // The content text is read first and falls back to SystemConfig.DefaultQQContent
                // only when the file is absent; if reading it throws, the config deserialization
                // below is skipped for this call.
                if (File.Exists(QQContentPath))
                {
                    QQContent = TXTHelper.ReadFileString(QQContentPath);
                }
                else
                {
                    QQContent = SystemConfig.DefaultQQContent;
                }
                QQConfig = XMLHelper.Deserialize<QQConfig>(QQConfigPath);
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取QQ群发配置时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：ReadQQConfig()");
            }
            if (QQConfig == null)
            {
                // Fallback used when no config could be loaded and none was held before;
                // QQWindowList starts as an empty list rather than null.
                QQConfig = new QQConfig()
                {
                    ExceptCount = 10,
                    SendInterval = 100,
                    OK = "中",
                    NO = "挂",
                    QQWindowList = new List<string>(),
                };
            }
            return QQConfig;
        }
        #endregion

        /// <summary>
        /// 本账户所有配置信息保存
        /// </summary>
        public void SaveAll()
        {
            // Each step catches its own ordinary exceptions, so one failed file does not stop the
            // later ones; the bool results of the group-plan and QQ saves are discarded here.
            SaveGroupNumberPlan();
            SaveImport();
            SaveExport();
            SaveLotteryData();
            SavePlayInfo();
            SaveConfig();
            SaveQQConfig();
        }
        /// <summary>
        /// 本账户所有配置信息读取
        /// </summary>
        public void ReadAll()
        {
            // Once this completes without a rethrown exception, every settings property is
            // non-null, because each Read method substitutes a default or an empty collection.
            ReadGroupNumberPlan();
            ReadImport();
            ReadExport();
            ReadLotteryData();
            ReadPlayInfo();
            ReadConfig();
            ReadQQConfig();
        }

        /// <summary>
        /// 保存登录的信息
        /// </summary>
        /// <param name="loginUsers"></param>
        public static void SaveLoginUsers(List<User> loginUsers)
        {
            try
            {
                // A null or empty list returns before writing, so the existing login file is kept
                // rather than emptied.
                if (loginUsers == null || loginUsers.Count <= 0)
                    return;
                List<User> list = new List<User>();
                for (var i = 0; i < loginUsers.Count; i++)
                {
                    // Copies into fresh User objects so that only the file receives the
                    // DESC-processed password and the caller's objects keep theirs unchanged; only
                    // the fields assigned below are persisted.
                    User u = new User();
                    u.ETime = loginUsers[i].ETime;
                    u.IsAutoLogin = loginUsers[i].IsAutoLogin;
                    u.IsEndless = loginUsers[i].IsEndless;
                    u.IsRememberPassword = loginUsers[i].IsRememberPassword;
                    u.LoginName = loginUsers[i].LoginName;
                    u.LoginPassword = DESC.Encrypt(loginUsers[i].LoginPassword);
                    u.NickName = loginUsers[i].NickName;
                    u.UType = loginUsers[i].UType;
                    u.SelectProductKey = loginUsers[i].SelectProductKey;
                    list.Add(u);
                }
                XMLHelper.Serialize(LoginUsersPath, list);
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存登录用户配置文件时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：SaveLoginUsers(List<User> loginUsers)");
            }
        }

        /// <summary>
        /// 读取登录的信息
        /// </summary>
        /// <returns></returns>
        public static List<User> ReadLoginUsers()
        {
            var loginUsers = new List<User>();
            try
            {
                // If the file yields a null list, the Count access throws, the outer catch logs
                // it, and the null check below returns an empty list instead.
                loginUsers = XMLHelper.Deserialize<List<User>>(LoginUsersPath);
                for (var i = 0; i < loginUsers.Count; i++)
                {
                    // A decryption failure is swallowed for that entry only, leaving its password
                    // as it was stored in the file while the remaining users are still processed.
                    try
                    {
                        loginUsers[i].LoginPassword = DESC.Decrypt(loginUsers[i].LoginPassword);
                    }
                    catch (SocketException ex) { throw ex; }
                    catch (ThreadAbortException ex) { throw ex; }
                    catch (Exception) { }
                }
            }
            catch (SocketException ex) { throw ex; }
            catch (ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取登录用户配置文件时出错：" + ex.Message + "\r\n位置：L.BrineLor.PL5.Config.UserConfig 函数：ReadLoginUsers()");
            }
            if (loginUsers == null)
                loginUsers = new List<User>();
            return loginUsers;
        }
    }//UserConfig
}
