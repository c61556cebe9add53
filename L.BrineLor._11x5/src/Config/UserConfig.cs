using System;
using System.Collections.Generic;
using System.Linq;
using L.BrineLor._11x5.Classes;
using L.BrineLor.XML;
using L.BrineLor.Runtime;
using System.IO;
using L.BrineLor.FilePackage;
using L.BrineLor.TXT;
using System.Security.Cryptography;

namespace L.BrineLor._11x5.Config
{
    /// <summary>
    /// Holds one user's file paths and settings for the selected product, each loaded or saved as
    /// its own XML file. Read methods never leave the matching property null: on a missing or bad
    /// file they log the error and fall back to a default.
    /// </summary>
    [Serializable]
    public class UserConfig
    {
        public static readonly string LoginUsersPath = SystemConfig.BaseDocumentDirectory + "LoginUsers.xml";

        /// <summary>
        /// Sets the process-wide SystemConfig.Product as a side effect, so building a second
        /// UserConfig switches the product for all code. The login name becomes a folder name, so
        /// it must be valid in a Windows path.
        /// </summary>
        public UserConfig(Ticket ticket, string loginName)
        {
            SystemConfig.Product = ticket;

            // Every path below hangs off this folder and ends with a backslash, so file names are
            // simply appended.
            UserPath = SystemConfig.BaseDocumentDirectory + ticket.ProductName + "\\" + loginName + "\\";
            PlayInfoDirectory = UserPath + "PlayInfo\\";
            GroupNumberPlanPath = UserPath + "GroupNumberPlan.xml";
            ImportPath = UserPath + "Import.xml";
            ExportPath = UserPath + "Export.xml";
            LotteryDataPath = UserPath + "LotteryData.xml";
            ConfigPath = UserPath + "Config.xml";
            QQConfigPath = UserPath + "QQSend\\Config.xml";
            QQContentPath = UserPath + "QQSend\\Content.txt";
        }

        #region 路径

        public string UserPath;
        public string GroupNumberPlanPath;
        public string ImportPath;
        public string ExportPath;
        public string LotteryDataPath;
        public string PlayInfoDirectory;
        public string ConfigPath;
        public string QQConfigPath;
        public string QQContentPath;

        #endregion

        #region 配置数据

        public DataPort Import { get; set; }
        public DataPort Export { get; set; }
        public List<LotteryData> LotteryDataList { get; set; }
        public XmlDictionary<string, PlayInfo> PlayInfoList { get; set; }
        public GroupNumberPlan GroupNumberPlan { get; set; }
        public Classes.Config Config { get; set; }

        public QQConfig QQConfig { get; set; }
        public string QQContent { get; set; }

        #endregion

        #region 单个保存读取

        /// <summary>
        /// Returns false and logs when writing fails. Socket and thread-abort exceptions are
        /// rethrown rather than logged here, as in every method of this class.
        /// </summary>
        public bool SaveGroupNumberPlan()
        {
            try
            {
                XMLHelper.Serialize(GroupNumberPlanPath, GroupNumberPlan);
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception ee)
            {
                Log.Save("保存组号方案时出错：" + ee.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：SaveGroupNumberPlan()");
                return false;
            }
            return true;
        }

        /// <summary>
        /// When the file cannot be read, builds a plan with one empty condition list under the key
        /// "默认" and selects it, so callers can always look up SelectKey.
        /// </summary>
        public GroupNumberPlan ReadGroupNumberPlan()
        {
            try
            {
                GroupNumberPlan = XMLHelper.Deserialize<GroupNumberPlan>(GroupNumberPlanPath);
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("读取组号方案时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：ReadGroupNumberPlan()");
            }

            // Deserialize may fail and leave the previous value in place, so this check only
            // covers a null result.
            if (GroupNumberPlan == null)
            {
                GroupNumberPlan = new GroupNumberPlan();
                GroupNumberPlan.SelectKey = SystemConfig.DefaultLFKey;
                GroupNumberPlan.GroupNumberPlanList = new XmlDictionary<string, List<GroupCondition>>();
                GroupNumberPlan.GroupNumberPlanList.Add(GroupNumberPlan.SelectKey, new List<GroupCondition>());
            }

            return GroupNumberPlan;
        }

        public void SaveImport()
        {
            try
            {
                XMLHelper.Serialize(ImportPath, Import);
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("保存导入设置时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：SaveImport()");
            }
        }

        public DataPort ReadImport()
        {
            try
            {
                Import = XMLHelper.Deserialize<DataPort>(ImportPath);
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("读取导入设置时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：ReadImport()");
            }
            // Default format: a space between fields and a comma between numbers.
            if (Import == null)
                Import = new DataPort() { DataSplit = " ", NumberSplit = ",", };
            return Import;
        }

        public void SaveExport()
        {
            try
            {
                XMLHelper.Serialize(ExportPath, Export);
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("保存导出设置时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：SaveExport()");
            }

        }

        public DataPort ReadExport()
        {
            try
            {
                Export = XMLHelper.Deserialize<DataPort>(ExportPath);
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("读取导出设置时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：ReadExport()");
            }
            if (Export == null)
                Export = new DataPort() { DataSplit = " ", NumberSplit = ",", };
            return Export;
        }

        public void SaveLotteryData()
        {
            try
            {
                XMLHelper.Serialize(LotteryDataPath, LotteryDataList);
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("保存开奖数据时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：SaveLotteryData()");
            }
        }

        /// <summary>
        /// Never returns null. A missing or unreadable file gives an empty list.
        /// </summary>
        public List<LotteryData> ReadLotteryData()
        {
            try
            {
                LotteryDataList = XMLHelper.Deserialize<List<LotteryData>>(LotteryDataPath);
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("读取开奖数据时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：ReadLotteryData()");
            }

            if (LotteryDataList == null)
            {
                LotteryDataList = new List<LotteryData>();
            }

            return LotteryDataList;
        }

        /// <summary>
        /// Sorts by Expect, drops duplicates, keeps only the newest 1000 and saves. It works on
        /// Session.UserConfig rather than this instance. The list is reordered in place, so every
        /// caller that locks the list reference gets the same lock.
        /// </summary>
        public void RefreshLotteryData()
        {
            if (Session.UserConfig.LotteryDataList.Count > 0)
            {
                lock (Session.UserConfig.LotteryDataList)
                {
                    // Sort first so the trim below removes the oldest draws. Distinct keeps the
                    // first item of each duplicate group in order, so sorting stays intact.
                    List<LotteryData> list = Session.UserConfig.LotteryDataList.OrderBy(p => p.Expect).Distinct(new LotteryDataComparer()).ToList();
                    Session.UserConfig.LotteryDataList.Clear();
                    Session.UserConfig.LotteryDataList.AddRange(list);

                    // With 1200 draws, count is 200, so the first 200 are removed and 1000 remain.
                    int count = Session.UserConfig.LotteryDataList.Count - SystemConfig.LotteryMaxCount;

                    if (count > 0)
                    {
                        Session.UserConfig.LotteryDataList.RemoveRange(0, count);
                    }

                    Session.UserConfig.SaveLotteryData();
                }
            }
        }

        /// <summary>
        /// Writes one file per entry, named by the key. The first failure stops the loop and the
        /// remaining entries are left unsaved.
        /// </summary>
        public void SavePlayInfo()
        {
            try
            {
                if (PlayInfoList != null)
                {
                    foreach (KeyValuePair<string, PlayInfo> play in PlayInfoList)
                    {
                        XMLHelper.Serialize(PlayInfoDirectory + play.Key + ".xml", play.Value);
                    }
                }
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("保存所有玩法信息时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：SavePlayInfo()");
            }
        }

        /// <summary>
        /// Does nothing when the key is not in PlayInfoList.
        /// </summary>
        public void SavePlayInfo(string key)
        {
            try
            {
                if (PlayInfoList != null && PlayInfoList.ContainsKey(key))
                {
                    XMLHelper.Serialize(PlayInfoDirectory + key + ".xml", PlayInfoList[key]);
                }
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("保存单个玩法信息时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：SavePlayInfo(string key)");
            }
        }

        public void SavePlayInfo(string key, PlayInfo play)
        {
            try
            {
                XMLHelper.Serialize(PlayInfoDirectory + key + ".xml", play);
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("保存单个玩法信息时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：SavePlayInfo(string key, PlayInfo play)");
            }
        }

        /// <summary>
        /// Rebuilds the list from every *.xml file in PlayInfoDirectory, using the file name as the
        /// key. A missing directory gives an empty list. If one file throws, the files read before
        /// it are kept and the rest are skipped.
        /// </summary>
        public Dictionary<string, PlayInfo> ReadPlayInfo()
        {
            PlayInfoList = new XmlDictionary<string, PlayInfo>();

            try
            {
                DirectoryInfo dir = new DirectoryInfo(PlayInfoDirectory);

                if (dir.Exists)
                {
                    FileInfo[] files = dir.GetFiles("*.xml");

                    for (int i = 0; i < files.Length; i++)
                    {
                        PlayInfo play = XMLHelper.Deserialize<PlayInfo>(files[i].FullName);

                        // Files that deserialize to null are skipped.
                        if (play != null)
                        {
                            PlayInfoList.Add(Path.GetFileNameWithoutExtension(files[i].FullName), play);
                        }
                    }
                }
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("读取玩法信息时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：ReadPlayInfo()");
            }

            if (PlayInfoList == null)
            {
                PlayInfoList = new XmlDictionary<string, PlayInfo>();
            }

            return PlayInfoList;
        }

        public void SaveConfig()
        {
            try
            {
                XMLHelper.Serialize(ConfigPath, Config);
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("保存其他配置信息时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：SaveConfig()");
            }
        }

        /// <summary>
        /// Fills Config with defaults when it cannot be read: auto-fetch draws on, auto-send off,
        /// sound on.
        /// </summary>
        public Classes.Config ReadConfig()
        {
            try
            {
                Config = XMLHelper.Deserialize<Classes.Config>(ConfigPath);
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("读取开奖数据时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：ReadConfig()");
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

        /// <summary>
        /// The XML and the message text are two separate files. If the second write fails, the
        /// first one is already saved and the method returns false.
        /// </summary>
        public bool SaveQQConfig()
        {
            try
            {
                XMLHelper.Serialize(QQConfigPath, QQConfig);
                TXTHelper.SaveFileString(QQContentPath, QQContent);
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("保存QQ群发配置时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：SaveQQConfig()");

                return false;
            }

            return true;
        }

        public QQConfig ReadQQConfig()
        {
            try
            {
                // With no content file yet, the default message text is used. It is saved only on
                // the next SaveQQConfig.
                if (System.IO.File.Exists(QQContentPath))
                {
                    QQContent = TXTHelper.ReadFileString(QQContentPath);
                }
                else
                {
                    QQContent = SystemConfig.DefaultQQContent;
                }

                QQConfig = XMLHelper.Deserialize<QQConfig>(QQConfigPath);
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("读取QQ群发配置时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：ReadQQConfig()");
            }

            if (QQConfig == null)
            {
                // Defaults: an ExceptCount of 10, a SendInterval of 100, a "中" hit mark, a "挂"
                // miss mark and no chat windows.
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

        #region 批量保存读取

        /// <summary>
        /// Each save catches and logs its own error, so one failure does not stop the others.
        /// </summary>
        public void SaveAll()
        {
            SaveGroupNumberPlan();
            SaveImport();
            SaveExport();
            SaveLotteryData();
            SavePlayInfo();
            SaveConfig();
            SaveQQConfig();
        }

        /// <summary>
        /// Each read supplies its own default, so after this call every config property is
        /// non-null.
        /// </summary>
        public void ReadAll()
        {
            ReadGroupNumberPlan();
            ReadImport();
            ReadExport();
            ReadLotteryData();
            ReadPlayInfo();
            ReadConfig();
            ReadQQConfig();
        }

        #endregion

        /// <summary>
        /// 保存登录过的用户
        /// </summary>
        public static void SaveLoginUsers(List<User> loginUsers)
        {
            try
            {
                // An empty or null list writes nothing, so the old file stays.
                if (loginUsers == null || loginUsers.Count <= 0)
                    return;

                // Copies each user so the password is encrypted only in the saved copy and the
                // caller's objects keep plain text.
                List<User> users = new List<User>();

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

                    users.Add(u);
                }

                XMLHelper.Serialize(LoginUsersPath, users);
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("保存登录用户配置文件时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：SaveLoginUsers(List<User> loginUsers)");
            }
        }

        /// <summary>
        /// 读取登录过的用户
        /// </summary>
        public static List<User> ReadLoginUsers()
        {
            List<User> users = new List<User>();

            try
            {
                users = XMLHelper.Deserialize<List<User>>(LoginUsersPath);

                // A password that cannot be decrypted is left as stored, and the user stays in the
                // list.
                for (int i = 0; i < users.Count; i++)
                {
                    try
                    {
                        users[i].LoginPassword = DESC.Decrypt(users[i].LoginPassword);
                    }
                    catch (System.Net.Sockets.SocketException e) { throw e; }
                    catch (System.Threading.ThreadAbortException e) { throw e; }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (System.Net.Sockets.SocketException e) { throw e; }
            catch (System.Threading.ThreadAbortException e) { throw e; }
            catch (Exception e)
            {
                Log.Save("读取登录用户配置文件时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Config.UserConfig 函数：ReadLoginUsers()");
            }

            // Deserialize can return null for an empty file. That case, and a failed read, both
            // end as an empty list.
            if (users == null)
                users = new List<User>();

            return users;
        }
    }
}
