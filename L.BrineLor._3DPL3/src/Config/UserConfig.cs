/*
 * Keeps one login's settings and data as files under a folder made from the product name and the
 * login name. Each piece is stored as XML, except QQContent, which is plain text. The constructor
 * only computes the paths and sets the shared SystemConfig.Product, so every data property stays
 * null until its Read method or ReadAll fills it. Each Read falls back to a built-in default when
 * nothing could be loaded. The single-item Save and Read methods log and swallow errors, except
 * socket and thread-abort exceptions, which they rethrow. Static members handle one login-user
 * list shared by all users: passwords are encrypted on save and decrypted on read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using L.BrineLor.XML;
using L.BrineLor.Runtime;
using L.BrineLor.FilePackage;
using L.BrineLor.TXT;
using L.BrineLor.Socket;
using L.BrineLor._3DPL3.Classes;

namespace L.BrineLor._3DPL3.Config
{
    /// <summary>
    /// One instance per logged-in user; each public path field is fixed at construction and pairs
    /// with one data property, for example ImportPath with Import.
    /// </summary>
    [Serializable]
    public class UserConfig
    {
        /// <summary>
        /// 用户主目录
        /// </summary>
        public string UserPath;

        /// <summary>
        /// 组号方案路径
        /// </summary>
        public string GroupNumberPlanPath;

        /// <summary>
        /// 导入设置路径
        /// </summary>
        public string ImportPath;

        /// <summary>
        /// 导出设置路径
        /// </summary>
        public string ExportPath;

        /// <summary>
        /// 开奖数据路径
        /// </summary>
        public string LotteryDataPath;

        /// <summary>
        /// 玩法信息目录
        /// </summary>
        public string PlayInfoDirectory;

        /// <summary>
        /// 其他配置路径
        /// </summary>
        public string ConfigPath;

        /// <summary>
        /// QQ群发配置路径
        /// </summary>
        public string QQConfigPath;

        /// <summary>
        /// QQ群发内容路径
        /// </summary>
        public string QQContentPath;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ticket">产品</param>
        /// <param name="loginName">登录名</param>
        public UserConfig(Ticket ticket, string loginName)
        {
            // Sets process-wide state first, so creating a UserConfig changes SystemConfig.Product
            // for all code that reads it, including GetNewLotteryData, which sends its ProductKey.
            // The paths then follow one pattern, e.g. login name "abc" gives BaseDocumentDirectory
            // + ProductName + "\abc\Import.xml".
            SystemConfig.Product = ticket;

            //用户主目录
            UserPath = SystemConfig.BaseDocumentDirectory + ticket.ProductName + "\\" + loginName + "\\";

            //玩法信息 目录
            PlayInfoDirectory = UserPath + "PlayInfo\\";

            //组号方案
            GroupNumberPlanPath = UserPath + "GroupNumberPlan.xml";

            //导入设置
            ImportPath = UserPath + "Import.xml";

            //导出设置
            ExportPath = UserPath + "Export.xml";

            //开奖数据
            LotteryDataPath = UserPath + "LotteryData.xml";

            //其他配置
            ConfigPath = UserPath + "Config.xml";

            //QQ群发配置
            QQConfigPath = UserPath + "QQSend\\Config.xml";

            //QQ群发内容
            QQContentPath = UserPath + "QQSend\\Content.txt";
        }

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
        /// 玩法信息队列
        /// </summary>
        public XmlDictionary<string, PlayInfo> PlayInfoList { get; set; }

        /// <summary>
        /// 组号方案
        /// </summary>
        public GroupNumberPlan GroupNumberPlan { get; set; }

        /// <summary>
        /// 其他配置
        /// </summary>
        public Classes.Config Config { get; set; }

        /// <summary>
        /// QQ群发配置
        /// </summary>
        public QQConfig QQConfig { get; set; }

        /// <summary>
        /// QQ群发内容
        /// </summary>
        public string QQContent { get; set; }

        /// <summary>
        /// 保存组号方案
        /// </summary>
        public bool SaveGroupNumberPlan()
        {
            // Returns true only when serialization completes; any other failure is logged and
            // reported as false.
            try
            {
                // The constructor leaves GroupNumberPlan null, so call ReadGroupNumberPlan or
                // assign the property before saving.
                XMLHelper.Serialize(GroupNumberPlanPath, GroupNumberPlan);
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存组号方案时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：SaveGroupNumberPlan()");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 读取组号方案
        /// </summary>
        /// <returns>组号方案</returns>
        public GroupNumberPlan ReadGroupNumberPlan()
        {
            try
            {
                // If deserialization throws, the assignment never happens and GroupNumberPlan
                // keeps its earlier value; the default below is built only when that value is
                // null.
                GroupNumberPlan = XMLHelper.Deserialize<GroupNumberPlan>(GroupNumberPlanPath);
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取组号方案时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：ReadGroupNumberPlan()");
            }

            if (GroupNumberPlan == null)
            {
                // The default plan stores one empty condition list under SelectKey, so looking up
                // the selected key in GroupNumberPlanList succeeds at once.
                GroupNumberPlan = new GroupNumberPlan();
                GroupNumberPlan.SelectKey = SystemConfig.DefaultLFKey;
                GroupNumberPlan.GroupNumberPlanList = new XmlDictionary<string, List<GroupCondition>>();
                GroupNumberPlan.GroupNumberPlanList.Add(GroupNumberPlan.SelectKey, new List<GroupCondition>());
            }
            return GroupNumberPlan;
        }

        /// <summary>
        /// 保存导入设置
        /// </summary>
        public void SaveImport()
        {
            // Unlike SaveGroupNumberPlan this returns nothing, so a failed write shows up only in
            // the log.
            try
            {
                XMLHelper.Serialize(ImportPath, Import);
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存导入设置时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：SaveImport()");
            }
        }

        /// <summary>
        /// 读取导入设置
        /// </summary>
        /// <returns></returns>
        public DataPort ReadImport()
        {
            try
            {
                Import = XMLHelper.Deserialize<DataPort>(ImportPath);
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取导入设置时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：ReadImport()");
            }

            // Same fallback rule as the group-number plan: a failed read keeps any earlier value,
            // and only null gets the default, with DataSplit a space and NumberSplit a comma.
            if (Import == null)
            {
                Import = new DataPort()
                {
                    DataSplit = " ",
                    NumberSplit = ",",
                };
            }
            return Import;
        }

        /// <summary>
        /// 保存导出设置
        /// </summary>
        public void SaveExport()
        {
            try
            {
                XMLHelper.Serialize(ExportPath, Export);
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存导出设置时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：SaveExport()");
            }
        }

        /// <summary>
        /// 读取导出设置
        /// </summary>
        /// <returns></returns>
        public DataPort ReadExport()
        {
            try
            {
                Export = XMLHelper.Deserialize<DataPort>(ExportPath);
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取导出设置时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：ReadExport()");
            }

            // Export gets the same default separators as Import, so both directions share one
            // format until changed.
            if (Export == null)
            {
                Export = new DataPort()
                {
                    DataSplit = " ",
                    NumberSplit = ",",
                };
            }
            return Export;
        }

        /// <summary>
        /// 保存开奖数据
        /// </summary>
        public void SaveLotteryData()
        {
            try
            {
                // Writes the list in its current order; RefreshLotteryData calls this after
                // sorting and trimming, so the file then holds the cleaned list.
                XMLHelper.Serialize(LotteryDataPath, LotteryDataList);
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存开奖数据时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：SaveLotteryData()");
            }
        }

        /// <summary>
        /// 读取开奖数据
        /// </summary>
        /// <returns></returns>
        public List<LotteryData> ReadLotteryData()
        {
            try
            {
                LotteryDataList = XMLHelper.Deserialize<List<LotteryData>>(LotteryDataPath);
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取开奖数据时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：ReadLotteryData()");
            }

            if (LotteryDataList == null)
            {
                // An empty list instead of null lets RefreshLotteryData read Count without a null
                // check.
                LotteryDataList = new List<LotteryData>();
            }

            return LotteryDataList;
        }

        /// <summary>
        /// 刷新开奖数据
        /// </summary>
        public void RefreshLotteryData()
        {
            // Works on Session.UserConfig's list rather than this instance's, and does nothing,
            // not even the save, when that list is empty.
            if (Session.UserConfig.LotteryDataList.Count > 0)
            {
                // Any other code locking the same list waits until sorting, trimming and saving
                // finish. The list is ordered by Expect ascending, and Distinct with
                // LotteryDataComparer keeps the first item of each group it treats as equal, in
                // sorted order.
                lock (Session.UserConfig.LotteryDataList)
                {
                    // 在原列表上排序去重，其他线程锁的仍是同一对象
                    List<LotteryData> list = Session.UserConfig.LotteryDataList.OrderBy(p => { return p.Expect; }).Distinct(new LotteryDataComparer()).ToList();
                    Session.UserConfig.LotteryDataList.Clear();
                    Session.UserConfig.LotteryDataList.AddRange(list);
                    // Trims from the front, where the lowest Expect values sit; e.g. 105 entries
                    // left after deduplication with LotteryMaxCount 100 give overCount 5, so
                    // RemoveRange(0, 5) keeps the last 100, while zero or negative removes
                    // nothing.
                    int overCount = Session.UserConfig.LotteryDataList.Count - SystemConfig.LotteryMaxCount;
                    if (overCount > 0)
                    {
                        Session.UserConfig.LotteryDataList.RemoveRange(0, overCount);
                    }

                    // Saving inside the lock writes exactly the trimmed list before another thread
                    // can change it.
                    Session.UserConfig.SaveLotteryData();
                }
            }
        }

        /// <summary>
        /// 保存排法信息
        /// </summary>
        public void SavePlayInfo()
        {
            try
            {
                if (PlayInfoList != null)
                {
                    // Each entry goes to its own file named by its key, matching how ReadPlayInfo
                    // takes keys from file names; the first failing write ends the loop, so later
                    // entries stay unsaved.
                    foreach (KeyValuePair<string, PlayInfo> item in PlayInfoList)
                    {
                        XMLHelper.Serialize(PlayInfoDirectory + item.Key + ".xml", item.Value);
                    }
                }
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存所有玩法信息时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：SavePlayInfo()");
            }
        }

        /// <summary>
        /// 保存排法信息
        /// </summary>
        public void SavePlayInfo(string key)
        {
            try
            {
                // A null list or unknown key writes nothing and raises no error.
                if (PlayInfoList != null && PlayInfoList.ContainsKey(key))
                {
                    XMLHelper.Serialize(PlayInfoDirectory + key + ".xml", PlayInfoList[key]);
                }
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存单个玩法信息时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：SavePlayInfo(string key)");
            }
        }

        /// <summary>
        /// 保存排法信息
        /// </summary>
        public void SavePlayInfo(string key, PlayInfo play)
        {
            try
            {
                // Writes the given object without adding it to PlayInfoList, so memory and disk
                // can differ until ReadPlayInfo runs again.
                XMLHelper.Serialize(PlayInfoDirectory + key + ".xml", play);
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存单个玩法信息时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：SavePlayInfo(string key, PlayInfo play)");
            }
        }

        /// <summary>
        /// 读取排法信息
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, PlayInfo> ReadPlayInfo()
        {
            // Starting from a fresh dictionary drops entries from any earlier read, even when the
            // directory is missing.
            PlayInfoList = new XmlDictionary<string, PlayInfo>();

            try
            {
                DirectoryInfo dif = new DirectoryInfo(PlayInfoDirectory);
                if (dif.Exists)
                {
                    FileInfo[] fiList = dif.GetFiles("*.xml");
                    for (int i = 0; i < fiList.Length; i++)
                    {
                        // If one file fails to load, the entries already added stay and the
                        // remaining files are skipped.
                        PlayInfo play = XMLHelper.Deserialize<PlayInfo>(fiList[i].FullName);
                        if (play != null)
                        {
                            // Files that deserialize to null are skipped; the key is the file name
                            // without extension, e.g. "abc.xml" becomes "abc".
                            PlayInfoList.Add(Path.GetFileNameWithoutExtension(fiList[i].FullName), play);
                        }
                    }
                }
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取玩法信息时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：ReadPlayInfo()");
            }

            if (PlayInfoList == null)
            {
                PlayInfoList = new XmlDictionary<string, PlayInfo>();
            }

            return PlayInfoList;
        }

        /// <summary>
        /// 保存其他配置
        /// </summary>
        public void SaveConfig()
        {
            try
            {
                XMLHelper.Serialize(ConfigPath, Config);
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存其他配置信息时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：SaveConfig()");
            }
        }

        /// <summary>
        /// 读取其他配置
        /// </summary>
        /// <returns></returns>
        public Classes.Config ReadConfig()
        {
            try
            {
                Config = XMLHelper.Deserialize<Classes.Config>(ConfigPath);
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取开奖数据时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：ReadConfig()");
            }

            // The default turns IsAutoLotteryData and IsSound on, turns IsAutoQQSend off and sets
            // LastExcept to empty.
            if(Config == null)
            {
                Config = new Classes.Config() { IsAutoLotteryData = true, IsAutoQQSend = false, LastExcept = "", IsSound=true, };
            }

            return Config;
        }

        /// <summary>
        /// 保存QQ群发配置
        /// </summary>
        public bool SaveQQConfig()
        {
            try
            {
                // The XML config is written first; if it fails, the content text file is not
                // written either and the method returns false.
                XMLHelper.Serialize(QQConfigPath, QQConfig);
                TXTHelper.SaveFileString(QQContentPath, QQContent);
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存QQ群发配置时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：SaveQQConfig()");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取QQ群发配置
        /// </summary>
        /// <returns></returns>
        public QQConfig ReadQQConfig()
        {
            try
            {
                // Content is loaded before the XML config, so it is set even when the config fails
                // to deserialize; a missing content file yields SystemConfig.DefaultQQContent.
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
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取QQ群发配置时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：ReadQQConfig()");
            }

            if (QQConfig == null)
            {
                // The default holds ExceptCount 10, SendInterval 100, the OK and NO marker strings
                // and an empty QQWindowList.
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

        /// <summary>
        /// 保存全部配置
        /// </summary>
        public void SaveAll()
        {
            // Each save catches its own errors, so one failure does not stop the later saves,
            // apart from the rethrown socket and thread-abort exceptions; the bool results of
            // SaveGroupNumberPlan and SaveQQConfig are ignored here.
            SaveGroupNumberPlan();
            SaveImport();
            SaveExport();
            SaveLotteryData();
            SavePlayInfo();
            SaveConfig();
            SaveQQConfig();
        }

        /// <summary>
        /// 读取全部配置
        /// </summary>
        public void ReadAll()
        {
            // Once this completes, each Read method has left the property it returns non-null,
            // either loaded or defaulted.
            ReadGroupNumberPlan();
            ReadImport();
            ReadExport();
            ReadLotteryData();
            ReadPlayInfo();
            ReadConfig();
            ReadQQConfig();
        }

        /// <summary>
        /// 登录用户信息保存路径
        /// </summary>
        public static readonly string LoginUsersPath = SystemConfig.BaseDocumentDirectory + "LoginUsers.xml";

        /// <summary>
        /// 保存登录用户配置文件
        /// </summary>
        /// <param name="loginUsers"></param>
        public static void SaveLoginUsers(List<User> loginUsers)
        {
            try
            {
                // A null or empty list returns before writing, so the existing file stays as it
                // was and cannot be emptied through this method.
                if (loginUsers == null || loginUsers.Count <= 0)
                {
                    return;
                }

                List<User> userList = new List<User>();
                for (int i = 0; i < loginUsers.Count; i++)
                {
                    // Copies each user into a new User, so only the copy carries the encrypted
                    // password and the caller's objects keep theirs; only the fields copied here
                    // reach the file.
                    User user = new User();
                    user.ETime = loginUsers[i].ETime;
                    user.IsAutoLogin = loginUsers[i].IsAutoLogin;
                    user.IsEndless = loginUsers[i].IsEndless;
                    user.IsRememberPassword = loginUsers[i].IsRememberPassword;
                    user.LoginName = loginUsers[i].LoginName;
                    // DESC.Encrypt here pairs with DESC.Decrypt in ReadLoginUsers; both must
                    // change together for stored passwords to read back.
                    user.LoginPassword = DESC.Encrypt(loginUsers[i].LoginPassword);
                    user.NickName = loginUsers[i].NickName;
                    user.UType = loginUsers[i].UType;
                    user.SelectProductKey = loginUsers[i].SelectProductKey;
                    userList.Add(user);
                }
                XMLHelper.Serialize(LoginUsersPath, userList);
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("保存登录用户配置文件时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：SaveLoginUsers(List<User> loginUsers)");
            }
        }

        /// <summary>
        /// 读取登录用户配置文件
        /// </summary>
        /// <returns></returns>
        public static List<User> ReadLoginUsers()
        {
            List<User> loginUsers = new List<User>();
            try
            {
                loginUsers = XMLHelper.Deserialize<List<User>>(LoginUsersPath);

                // If deserialization yields null, reading Count throws; the outer catch logs it
                // and the null check below returns an empty list.
                for (int i = 0; i < loginUsers.Count; i++)
                {
                    try
                    {
                        // A password that fails to decrypt stays as stored and the other users
                        // still load; these failures are not logged.
                        loginUsers[i].LoginPassword = DESC.Decrypt(loginUsers[i].LoginPassword);
                    }
                    catch (System.Net.Sockets.SocketException ex) { throw ex; }
                    catch (System.Threading.ThreadAbortException ex) { throw ex; }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (System.Net.Sockets.SocketException ex) { throw ex; }
            catch (System.Threading.ThreadAbortException ex) { throw ex; }
            catch (Exception ex)
            {
                Log.Save("读取登录用户配置文件时出错：" + ex.Message + "\r\n位置：L.BrineLor._3DPL3.Config.UserConfig 函数：ReadLoginUsers()");
            }

            if (loginUsers == null)
            {
                loginUsers = new List<User>();
            }
            return loginUsers;
        }
    }
}
