using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Net.Sockets;
using L.BrineLor.K3.Classes;
using L.BrineLor.FilePackage;
using L.BrineLor.XML;
using L.BrineLor.TXT;
using L.BrineLor.Runtime;

namespace L.BrineLor.K3.Config
{
    /// <summary>
    /// 用途：用户配置类
    /// 日期：2013年9月14日
    /// </summary>
    [Serializable]
    public class UserConfig
    {
        /// <summary>
        /// The login user list is shared by all products and users, so it sits directly in the base
        /// document directory rather than under a user folder.
        /// </summary>
        public static readonly string LoginUsersPath = SystemConfig.BaseDocumentDirectory + "LoginUsers.xml";
        public UserConfig(Ticket ticket, string loginName)
        {
            //附初值
            SystemConfig.Product = ticket;
            // Each product and login name gets its own folder, so the same login name keeps
            // separate files per product. Setting SystemConfig.Product here makes the last
            // constructed UserConfig decide the current product for the whole process.
            UserPath = SystemConfig.BaseDocumentDirectory + ticket.ProductName + "\\" + loginName + "\\";
            PlayInfoDirectory = UserPath + "PlayInfo\\";
            GroupNumberPlanPath = UserPath + "GroupNumberPlan.xml";
            ImportPath = UserPath + "Import.xml";
            ExportPath = UserPath + "Export.xml";
            LotteryDataPath = UserPath + "LotteryData.xml";
            ConfigPath = UserPath + "Config.xml";
            // QQ send files sit in a QQSend subfolder of the user folder, apart from the other XML
            // files.
            QQConfigPath = UserPath + "QQSend\\Config.xml";
            QQContentPath = UserPath + "QQSend\\Content.txt";
        }
        /// <summary>
        /// 用户文档文件夹
        /// </summary>
        public string UserPath;
        /// <summary>
        /// 组号方案文件路径
        /// </summary>
        public string GroupNumberPlanPath;
        /// <summary>
        /// 导入设置文件路径
        /// </summary>
        public string ImportPath;
        /// <summary>
        /// 导出设置文件路径
        /// </summary>
        public string ExportPath;
        /// <summary>
        /// 开奖数据文件路径
        /// </summary>
        public string LotteryDataPath;
        /// <summary>
        /// 玩法文件夹
        /// </summary>
        public string PlayInfoDirectory;
        /// <summary>
        /// 配置文件路径
        /// </summary>
        public string ConfigPath;
        /// <summary>
        /// QQ配置文件路径
        /// </summary>
        public string QQConfigPath;
        /// <summary>
        /// QQ内容文件路径
        /// </summary>
        public string QQContentPath;
        /// <summary>
        /// 导入设置
        /// </summary>
        public DataPort Import { get; set; }
        /// <summary>
        /// 导出设置
        /// </summary>
        public DataPort Export { get; set; }
        /// <summary>
        /// 开奖数据
        /// </summary>
        public List<LotteryData> LotteryDataList { get; set; }
        /// <summary>
        /// 玩法全部数据
        /// </summary>
        public XmlDictionary<string, PlayInfo> PlayInfoList { get; set; }
        /// <summary>
        /// 组号方案
        /// </summary>
        public GroupNumberPlan GroupNumberPlan { get; set; }
        /// <summary>
        /// 其他配置信息
        /// </summary>
        public Classes.Config Config { get; set; }
        /// <summary>
        /// QQ配置信息
        /// </summary>
        public QQConfig QQConfig { get; set; }
        /// <summary>
        /// QQ内容
        /// </summary>
        public string QQContent { get; set; }
        #region [用户配置]
        #region [保存用户配置]
        #region [保存组号方案]

        /// <summary>
        /// 用途：保存组号方案
        /// </summary>
        public bool SaveGroupNumberPlan()
        {
            // Socket and thread-abort exceptions are rethrown so that network failures and thread
            // shutdown still reach the caller. Any other failure is only logged, and false is
            // returned.
            try
            {
                XMLHelper.Serialize(GroupNumberPlanPath, GroupNumberPlan);
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("保存组号方案时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：SaveGroupNumberPlan()");
                return false;
            }
            return true;
        }

        #endregion
        #region [保存导入设置]
        /// <summary>
        /// 用途：保存导入设置
        /// </summary>
        public void SaveImport()
        {
            try
            {
                XMLHelper.Serialize(ImportPath, Import);
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("保存导入设置时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：SaveImport()");
            }
        }
        #endregion
        #region [保存导出设置]
        /// <summary>
        /// 用途：保存导出设置
        /// </summary>
        public void SaveExport()
        {
            try
            {
                XMLHelper.Serialize(ExportPath, Export);
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("保存导出设置时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：SaveExport()");
            }
        }
        #endregion
        #region [保存开奖号码]
        /// <summary>
        /// 用途：保存开奖号码
        /// </summary>
        public void SaveLotteryData()
        {
            try
            {
                XMLHelper.Serialize(LotteryDataPath, LotteryDataList);
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("保存开奖数据时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：SaveLotteryData()");
            }
        }
        #endregion
        #region [保存玩法信息集合]
        /// <summary>
        /// 用途：保存玩法信息集合
        /// </summary>
        public void SavePlayInfo()
        {
            try
            {
                if (PlayInfoList != null)
                {
                    foreach (KeyValuePair<string, PlayInfo> item in PlayInfoList)
                    {
                        // Each play is written to its own file named after its dictionary key,
                        // which ReadPlayInfo reads back through the file name. A failure stops the
                        // loop, so plays already written stay saved and later ones are skipped.
                        XMLHelper.Serialize(PlayInfoDirectory + item.Key + ".xml", item.Value);
                    }
                }
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("保存所有玩法信息时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：SavePlayInfo()");
            }
        }
        #endregion
        #region [保存玩法信息集合的某一个玩法信息]
        /// <summary>
        /// 用途：保存某一个玩法信息
        /// 日期：2014年6月15日
        /// </summary>
        public void SavePlayInfo(string key)
        {
            try
            {
                // A missing key or a null list writes nothing and logs nothing.
                if (PlayInfoList != null && PlayInfoList.ContainsKey(key))
                {
                    XMLHelper.Serialize(PlayInfoDirectory + key + ".xml", PlayInfoList[key]);
                }
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("保存单个玩法信息时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：SavePlayInfo(string key)");
            }
        }
        #endregion
        #region [保存玩法信息集合的某一个玩法信息2]
        /// <summary>
        /// 用途：保存某一个玩法信息
        /// 日期：2014年5月10日
        /// </summary>
        public void SavePlayInfo(string key, PlayInfo play)
        {
            try
            {
                // This writes the given play without touching PlayInfoList, so the file and the
                // in-memory list can differ until the list is updated too.
                XMLHelper.Serialize(PlayInfoDirectory + key + ".xml", play);
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("保存单个玩法信息时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：SavePlayInfo(string key, PlayInfo play)");
            }
        }
        #endregion
        #region [保存其他配置信息]
        /// <summary>
        /// 用途：保存其他配置信息
        /// </summary>
        public void SaveConfig()
        {
            try
            {
                XMLHelper.Serialize(ConfigPath, Config);
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("保存其他配置信息时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：SaveConfig()");
            }
        }
        #endregion
        #region [保存QQ配置]
        /// <summary>
        /// 用途：保存QQ配置
        /// 日期：2014年5月10日
        /// </summary>
        public bool SaveQQConfig()
        {
            try
            {
                // The XML is written before the text file. If the text write fails, the new config
                // stays on disk while the method returns false.
                XMLHelper.Serialize(QQConfigPath, QQConfig);
                TXTHelper.SaveFileString(QQContentPath, QQContent);
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("保存QQ群发配置时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：SaveQQConfig()");
                return false;
            }
            return true;
        }
        #endregion
        #endregion
        #region [读取用户配置]

        #region [读取组号方案]
        /// <summary>
        /// 用途：读取组号方案
        /// </summary>
        public GroupNumberPlan ReadGroupNumberPlan()
        {
            try
            {
                GroupNumberPlan = XMLHelper.Deserialize<GroupNumberPlan>(GroupNumberPlanPath);
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("读取组号方案时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：ReadGroupNumberPlan()");
            }
            // A missing or unreadable file leaves the property null, so a fresh plan is built with
            // one empty group list under the key "默认". That key is also the selected key, so
            // SelectKey always names an existing entry.
            if (GroupNumberPlan == null)
            {
                GroupNumberPlan = new GroupNumberPlan();
                GroupNumberPlan.SelectKey = SystemConfig.DefaultLFKey;
                GroupNumberPlan.GroupNumberPlanList = new XmlDictionary<string, List<GroupCondition>>();
                GroupNumberPlan.GroupNumberPlanList.Add(GroupNumberPlan.SelectKey, new List<GroupCondition>());
            }
            return GroupNumberPlan;
        }
        #endregion
        #region [读取导入设置]
        /// <summary>
        /// 用途：读取导入设置
        /// </summary>
        public DataPort ReadImport()
        {
            try
            {
                Import = XMLHelper.Deserialize<DataPort>(ImportPath);
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("读取导入设置时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：ReadImport()");
            }
            // The default import format puts a space between records and a comma between numbers.
            if (Import == null)
            {
                Import = new DataPort()
                {
                    DataSplit = " ",
                    NumberSplit = ","
                };
            }
            return Import;
        }
        #endregion
        #region [读取导出设置]
        /// <summary>
        /// 用途：读取导出设置
        /// </summary>
        public DataPort ReadExport()
        {
            try
            {
                Export = XMLHelper.Deserialize<DataPort>(ExportPath);
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("读取导出设置时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：ReadExport()");
            }
            if (Export == null)
            {
                Export = new DataPort()
                {
                    DataSplit = " ",
                    NumberSplit = ","
                };
            }
            return Export;
        }
        #endregion
        #region [读取开奖号码]
        /// <summary>
        /// 用途：读取开奖号码
        /// </summary>
        public List<LotteryData> ReadLotteryData()
        {
            try
            {
                LotteryDataList = XMLHelper.Deserialize<List<LotteryData>>(LotteryDataPath);
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("读取开奖数据时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：ReadLotteryData()");
            }
            if (LotteryDataList == null)
            {
                LotteryDataList = new List<LotteryData>();
            }
            return LotteryDataList;
        }
        #endregion
        #region [刷新开奖号码]
        /// <summary>
        /// 用途：刷新开奖号码数据集合，按期号升序排序、去除重复数据，保存最新1000条
        /// 日期：2013年12月24日
        /// </summary>
        public void RefreshLotteryData()
        {
            // This works on Session.UserConfig, not on this instance. The list is reordered in
            // place, so every thread locks the same list object.
            if (Session.UserConfig.LotteryDataList.Count > 0)
            {
                lock (Session.UserConfig.LotteryDataList)
                {
                    //按期号升序排序，去除重复数据（在原列表上重排，锁对象不变）
                    List<LotteryData> list = Session.UserConfig.LotteryDataList.OrderBy(p => p.Expect).Distinct(new LotteryDataComparer()).ToList();
                    Session.UserConfig.LotteryDataList.Clear();
                    Session.UserConfig.LotteryDataList.AddRange(list);
                    //保存最新1000条
                    int count = Session.UserConfig.LotteryDataList.Count - SystemConfig.LotteryMaxCount;
                    // Sorting comes first, so this removes the oldest issues from the front. For
                    // example, 1200 distinct rows give count 200, and rows 0 to 199 are dropped,
                    // leaving the newest 1000.
                    if (count > 0)
                    {
                        Session.UserConfig.LotteryDataList.RemoveRange(0, count);
                    }
                    //保存开奖数据
                    Session.UserConfig.SaveLotteryData();
                }
            }
        }
        #endregion
        #region [读取玩法信息]
        /// <summary>
        /// 用途：读取玩法信息
        /// 修改日期：2014年6月15日    修改内容：玩法文件存储方式改为每个文件只存储一个玩法
        /// </summary>
        public Dictionary<string, PlayInfo> ReadPlayInfo()
        {
            // The list is rebuilt on every call, so a play whose file was deleted disappears from
            // memory. If one file throws, the plays loaded before it are kept and the rest are
            // skipped.
            PlayInfoList = new XmlDictionary<string, PlayInfo>();
            try
            {
                DirectoryInfo folder = new DirectoryInfo(PlayInfoDirectory);
                if (folder.Exists)
                {
                    FileInfo[] filelist = folder.GetFiles("*.xml");
                    for (int i = 0; i < filelist.Length; i++)
                    {
                        PlayInfo play = XMLHelper.Deserialize<PlayInfo>(filelist[i].FullName);
                        if (play != null)
                        {
                            // The key is the file name without ".xml", matching how SavePlayInfo
                            // names the files.
                            PlayInfoList.Add(Path.GetFileNameWithoutExtension(filelist[i].FullName), play);
                        }
                    }
                }
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("读取玩法信息时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：ReadPlayInfo()");
            }
            if (PlayInfoList == null)
            {
                PlayInfoList = new XmlDictionary<string, PlayInfo>();
            }
            return PlayInfoList;
        }
        #endregion
        #region [读取配置]
        /// <summary>
        /// 用途：读取配置
        /// </summary>
        public Classes.Config ReadConfig()
        {
            try
            {
                Config = XMLHelper.Deserialize<Classes.Config>(ConfigPath);
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("读取开奖数据时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：ReadConfig()");
            }
            if (Config == null)
            {
                Config = new Classes.Config()
                {
                    IsAutoLotteryData = true,
                    IsAutoQQSend = false,
                    LastExcept = "",
                    IsSound = true
                };
            }
            return Config;
        }
        #endregion
        #region [读取QQ配置]
        /// <summary>
        /// 用途：读取QQ配置
        /// 日期：2014年5月10日
        /// </summary>
        public QQConfig ReadQQConfig()
        {
            try
            {
                // The content text and the XML config are read separately. When no content file
                // exists, the built-in default text is used.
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
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("读取QQ群发配置时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：ReadQQConfig()");
            }
            // The defaults here match the values frmQQSendConfig.ToDefault puts into the form.
            if (QQConfig == null)
            {
                QQConfig = new QQConfig()
                {
                    ExceptCount = 10,
                    SendInterval = 100,
                    OK = "中",
                    NO = "挂",
                    QQWindowList = new List<string>()
                };
            }
            return QQConfig;
        }
        #endregion
        #endregion
        #endregion
        #region [全部设置]
        #region [保存全部设置]
        /// <summary>
        /// 用途：保存全部设置
        /// </summary>
        public void SaveAll()
        {
            //保存组号方案
            SaveGroupNumberPlan();
            //保存导入设置
            SaveImport();
            //保存导出设置
            SaveExport();
            //保存开奖号码
            SaveLotteryData();
            //保存玩法
            SavePlayInfo();
            //保存配置
            SaveConfig();
            //保存QQ
            SaveQQConfig();
        }
        #endregion
        #region [读取全部设置]
        /// <summary>
        /// 用途：读取全部设置
        /// </summary>
        public void ReadAll()
        {
            //读取组号方案
            ReadGroupNumberPlan();
            //读取导入设置
            ReadImport();
            //读取导出设置
            ReadExport();
            //读取开奖号码
            ReadLotteryData();
            //读取玩法信息
            ReadPlayInfo();
            //读取配置
            ReadConfig();
            //读取QQ配置
            ReadQQConfig();
        }
        #endregion
        #endregion
        #region [登录用户配置操作]
        #region [保存登录用户列表]
        /// <summary>
        /// 用途：保存登录用户列表
        /// 日期：2014年2月8日
        /// </summary>
        public static void SaveLoginUsers( List<User> loginUsers)
        {
            try
            {
                //空不保存
                if (loginUsers == null || loginUsers.Count <= 0)
                {
                    // A null or empty list returns early, so the file on disk keeps its previous
                    // users.
                    return;
                }
                // Passwords are encrypted into copies, so the caller's User objects keep their
                // plain passwords.
                List<User> list = new List<User>();//加密列表

                for (int i = 0; i < loginUsers.Count; i++)
                {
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
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("保存登录用户配置文件时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：SaveLoginUsers(List<User> loginUsers)");
            }
        }
        #endregion
        #region [读取登录用户列表]
        /// <summary>
        /// 用途：读取登录用户列表
        /// 日期：2014年2月8日
        /// </summary>
        public static List<User> ReadLoginUsers()
        {
            List<User> loginUsers = new List<User>();
            try
            {
                loginUsers = XMLHelper.Deserialize<List<User>>(LoginUsersPath);
                // A password that fails to decrypt is left as the stored text, and the other users
                // are still processed. If the deserialize returns null, the Count call throws, the
                // error is logged, and an empty list is returned.
                for (int i = 0; i < loginUsers.Count; i++)
                {
                    try
                    {
                        loginUsers[i].LoginPassword = DESC.Decrypt(loginUsers[i].LoginPassword);
                    }
                    catch (SocketException seex) { throw seex; }
                    catch (ThreadAbortException thex) { throw thex; }
                    catch (Exception) { }
                }
            }
            catch (SocketException seex) { throw seex; }
            catch (ThreadAbortException thex) { throw thex; }
            catch (Exception ex)
            {
                Log.Save("读取登录用户配置文件时出错：" + ex.Message + "\r\n位置：L.BrineLor.K3.Config.UserConfig 函数：ReadLoginUsers()");
            }
            if (loginUsers == null)
            {
                loginUsers = new List<User>();
            }
            return loginUsers;
        }
        #endregion
        #endregion
    }
}
