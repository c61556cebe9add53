/*
 * Maps one logged-in user and product to a folder of XML and text files, and loads or saves each
 * part of that user's settings through XMLHelper and TXTHelper. The constructor fixes every path
 * and also replaces the global SystemConfig.Product, so it must run before anything reads
 * product-based names. Each Read method fills its property and falls back to built-in defaults
 * when nothing usable comes back. Each Save method writes the property as it stands. In every
 * method SocketException and ThreadAbortException are rethrown, while other exceptions are logged
 * through Log.Save and swallowed. The two static methods store the shared list of login users,
 * passing passwords through DESC.
 */
namespace L.BrineLor.KLSF.Config
{
    using L.BrineLor.KLSF.Classes;
    using L.BrineLor.Runtime;
    using L.BrineLor.TXT;
    using L.BrineLor.XML;
    using System.Linq;
    using System;
    using System.Collections.Generic;
    using System.Net.Sockets;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// 用户所有配置信息
    /// </summary>
    [Serializable]
    public class UserConfig
    {
        /// <summary>
        /// 登录用户配置文件路径
        /// </summary>
        public static readonly string LoginUsersPath =
            SystemConfig.BaseDocumentDirectory + "LoginUsers.xml";

        /// <summary>
        /// 用户配置文件夹下的文件路径
        /// </summary>
        public string UserPath;

        /// <summary>
        /// 组号方案配置文件路径
        /// </summary>
        public string GroupNumberPlanPath;

        /// <summary>
        /// 数据导入配置文件路径
        /// </summary>
        public string ImportPath;

        /// <summary>
        /// 数据导出配置文件路径
        /// </summary>
        public string ExportPath;
        
        /// <summary>
        /// 开奖数据配置文件路径
        /// </summary>
        public string LotteryDataPath;
        
        /// <summary>
        /// 玩法信息配置文件路径
        /// </summary>
        public string PlayInfoDirectory;
        
        /// <summary>
        /// 其他一些配置文件路径
        /// </summary>
        public string ConfigPath;
        
        /// <summary>
        /// QQ群发配置文件路径
        /// </summary>
        public string QQConfigPath;
        
        /// <summary>
        /// QQ发送数据配置文件路径
        /// </summary>
        public string QQContentPath;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserConfig(Ticket ticket, string loginName)
        {
            // Assigning the shared product here changes SystemConfig.SoftName, the data file names
            // and DefaultQQContent for the whole program, not just for this instance.
            SystemConfig.Product = ticket;
            // Every other path hangs off this folder, one per product and login name. For product
            // 广东快乐十分 and login abc it is the Documents folder plus 星辰软件\广东快乐十分\abc\ with the
            // initial brand. This constructor creates no folders.
            this.UserPath = SystemConfig.BaseDocumentDirectory + ticket.ProductName + "\\" + loginName + "\\";
            this.PlayInfoDirectory = this.UserPath + "PlayInfo\\";
            this.GroupNumberPlanPath = this.UserPath + "GroupNumberPlan.xml";
            this.ImportPath = this.UserPath + "Import.xml";
            this.ExportPath = this.UserPath + "Export.xml";
            this.LotteryDataPath = this.UserPath + "LotteryData.xml";
            this.ConfigPath = this.UserPath + "Config.xml";
            // QQ settings and the message template live in a QQSend subfolder, as one XML file and
            // one plain text file.
            this.QQConfigPath = this.UserPath + "QQSend\\Config.xml";
            this.QQContentPath = this.UserPath + "QQSend\\Content.txt";
        }

        /// <summary>
        /// 数据导入格式
        /// </summary>
        public DataPort Import { get; set; }
        
        /// <summary>
        /// 数据导出格式
        /// </summary>
        public DataPort Export { get; set; }
        
        /// <summary>
        /// 开奖数据
        /// </summary>
        public List<LotteryData> LotteryDataList { get; set; }
        
        /// <summary>
        /// 玩法信息
        /// </summary>
        public XmlDictionary<string, PlayInfo> PlayInfoList { get; set; }
        
        /// <summary>
        /// 组号方案
        /// </summary>
        public GroupNumberPlan GroupNumberPlan { get; set; }
        
        /// <summary>
        /// 其他一些配置信息
        /// </summary>
        public Config Config { get; set; }
        
        /// <summary>
        /// QQ群发配置
        /// </summary>
        public QQConfig QQConfig { get; set; }
        
        /// <summary>
        /// QQ发送数据
        /// </summary>
        public string QQContent { get; set; }
        
        /// <summary>
        /// 保存组号方案
        /// </summary>
        /// <returns></returns>
        public bool SaveGroupNumberPlan()
        {
            // Unlike most Save methods here, this one reports the outcome: false after a logged
            // error, true otherwise.
            try
            {
                XMLHelper.Serialize(this.GroupNumberPlanPath, this.GroupNumberPlan);
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("保存组号方案时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：SaveGroupNumberPlan()");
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
                // On a failed read the property is not assigned, so it keeps whatever plan it held
                // before. The defaults below apply only when it is still null.
                this.GroupNumberPlan = XMLHelper.Deserialize<GroupNumberPlan>(this.GroupNumberPlanPath);

            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("读取组号方案时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：ReadGroupNumberPlan()");
            }

            // A new plan has one entry keyed by the default name 默认, holding an empty condition
            // list, and that key is selected. So the selected key always finds an entry in a
            // freshly built plan.
            if (this.GroupNumberPlan == null)
            {
                this.GroupNumberPlan = new GroupNumberPlan();
                this.GroupNumberPlan.SelectKey = SystemConfig.DefaultLFKey;
                this.GroupNumberPlan.GroupNumberPlanList = new XmlDictionary<string, List<GroupCondition>>();
                this.GroupNumberPlan.GroupNumberPlanList.Add(this.GroupNumberPlan.SelectKey, new List<GroupCondition>());
            }

            // Returns the same object now held in GroupNumberPlan, so edits made through the
            // result are written by SaveGroupNumberPlan.
            return this.GroupNumberPlan;
        }

        /// <summary>
        /// 保存数据导入格式
        /// </summary>
        public void SaveImport()
        {
            // Failures are only logged, and the caller gets no signal that the file was not
            // written.
            try
            {
                XMLHelper.Serialize(this.ImportPath, this.Import);
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("保存导入设置时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：SaveImport()");
            }
        }

        /// <summary>
        /// 读取数据导入格式
        /// </summary>
        /// <returns></returns>
        public DataPort ReadImport()
        {
            try
            {
                // As with the other Read methods, a failed read leaves Import at its previous
                // value rather than clearing it.
                this.Import = XMLHelper.Deserialize<DataPort>(this.ImportPath);
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("读取导入设置时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：ReadImport()");
            }

            // Default format: fields are split by a space and the numbers within a draw by a
            // comma. ReadExport uses the same defaults.
            if (this.Import == null)
            {
                this.Import = new DataPort() { DataSplit = " ", NumberSplit = "," };
            }

            return this.Import;
        }

        /// <summary>
        /// 保存数据导出格式
        /// </summary>
        public void SaveExport()
        {
            try
            {
                XMLHelper.Serialize(this.ExportPath, this.Export);
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("保存导出设置时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：SaveExport()");
            }
        }

        /// <summary>
        /// 读取数据导出格式
        /// </summary>
        /// <returns></returns>
        public DataPort ReadExport()
        {
            try
            {
                this.Export = XMLHelper.Deserialize<DataPort>(this.ExportPath);
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("读取导出设置时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：ReadExport()");
            }

            if (this.Export == null)
            {
                this.Export = new DataPort() { DataSplit = " ", NumberSplit = "," };
            }

            return this.Export;
        }

        /// <summary>
        /// 保存开奖数据
        /// </summary>
        public void SaveLotteryData()
        {
            try
            {
                // Writes the list as it stands. RefreshLotteryData sorts it, removes duplicates
                // and trims it before calling this.
                XMLHelper.Serialize(this.LotteryDataPath, this.LotteryDataList);
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("保存开奖数据时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：SaveLotteryData()");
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
                this.LotteryDataList = XMLHelper.Deserialize<List<LotteryData>>(this.LotteryDataPath);
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("读取开奖数据时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：ReadLotteryData()");
            }

            // An empty list, not null, is returned when nothing was read, so callers can take
            // Count without a null check.
            if (this.LotteryDataList == null)
            {
                this.LotteryDataList = new List<LotteryData>();
            }

            return this.LotteryDataList;
        }
        
        /// <summary>
        /// 刷新开奖数据
        /// </summary>
        public void RefreshLotteryData()
        {
            // Works on Session.UserConfig rather than this instance, so it affects whichever
            // configuration the session holds. An empty list is neither locked nor saved.
            if (Session.UserConfig.LotteryDataList.Count > 0)
            {
                lock (Session.UserConfig.LotteryDataList)
                {
                    // 在原列表上排序去重，其他线程锁的仍是同一对象
                    List<LotteryData> list = Session.UserConfig.LotteryDataList.OrderBy(p => p.Expect).Distinct(new LotteryDataComparer()).ToList();
                    // Refilling the same list rather than replacing it keeps the object that other
                    // code references and locks on.
                    Session.UserConfig.LotteryDataList.Clear();
                    Session.UserConfig.LotteryDataList.AddRange(list);
                    // Keeps only the newest LotteryMaxCount draws. After the ascending sort by
                    // Expect the oldest come first, so with 1005 entries count is 5 and the first
                    // five are removed.
                    int count = Session.UserConfig.LotteryDataList.Count - SystemConfig.LotteryMaxCount;
                    if (count > 0)
                    {
                        Session.UserConfig.LotteryDataList.RemoveRange(0, count);
                    }

                    // Saving inside the lock means no other thread that locks the list can change
                    // it while it is being written.
                    Session.UserConfig.SaveLotteryData();
                }
            }
        }

        /// <summary>
        /// 保存所有玩法信息
        /// </summary>
        public void SavePlayInfo()
        {
            try
            {
                // A null list saves nothing. Each play goes to its own file in PlayInfoDirectory,
                // named by its key.
                if (this.PlayInfoList != null)
                {
                    foreach (KeyValuePair<string, PlayInfo> play in this.PlayInfoList)
                    {
                        // An exception on one file ends the loop, so the plays after it are left
                        // unsaved.
                        XMLHelper.Serialize(PlayInfoDirectory + play.Key + ".xml", play.Value);
                    }
                }
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("保存所有玩法信息时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：SavePlayInfo()");
            }
        }
        
        /// <summary>
        /// 根据玩法信息Key保存玩法信息
        /// </summary>
        public void SavePlayInfo(string key)
        {
            try
            {
                // A key that is not in the list is skipped without logging.
                if (this.PlayInfoList != null &&
                    this.PlayInfoList.ContainsKey(key)
                    )
                {
                    XMLHelper.Serialize(this.PlayInfoDirectory + key + ".xml", this.PlayInfoList[key]);
                }
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("保存单个玩法信息时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：SavePlayInfo(string key)");
            }
        }
        /// <summary>
        /// 根据玩法信息Key保存玩法信息
        /// </summary>
        public void SavePlayInfo(string key, PlayInfo play)
        {
            try
            {
                // Writes the given play whether or not it is in PlayInfoList, and does not add it
                // there.
                XMLHelper.Serialize(this.PlayInfoDirectory + key + ".xml", play);
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("保存单个玩法信息时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：SavePlayInfo(string key, PlayInfo play)");
            }
        }
        
        /// <summary>
        /// 读取所有玩法数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, PlayInfo> ReadPlayInfo()
        {
            // The list is rebuilt from scratch, so entries whose files are gone drop out. If an
            // exception occurs partway, the plays read so far stay in the list.
            this.PlayInfoList = new XmlDictionary<string, PlayInfo>();
            try
            {
                DirectoryInfo directory = new DirectoryInfo(this.PlayInfoDirectory);
                if (directory.Exists)
                {
                    // Only .xml files directly in the folder are read, and a missing folder gives
                    // an empty list.
                    FileInfo[] files = directory.GetFiles("*.xml");
                    for (int i=0;i<files.Length;i++)
                    {
                        PlayInfo play = XMLHelper.Deserialize<PlayInfo>(files[i].FullName);
                        if (play != null)
                        {
                            // The key is the file name without its extension, matching how
                            // SavePlayInfo names files, so saving and reading round-trip.
                            this.PlayInfoList.Add(Path.GetFileNameWithoutExtension(files[i].FullName), play);
                        }
                    }
                }
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("读取玩法信息时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：ReadPlayInfo()");
            }

            if (this.PlayInfoList == null)
            {
                this.PlayInfoList = new XmlDictionary<string, PlayInfo>();
            }

            return this.PlayInfoList;
        }
        
        /// <summary>
        /// 保存其他一些配置信息
        /// </summary>
        public void SaveConfig()
        {
            try
            {
                XMLHelper.Serialize(this.ConfigPath, this.Config);
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("保存其他配置信息时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：SaveConfig()");
            }
        }

        /// <summary>
        /// 读取其他配置信息
        /// </summary>
        /// <returns></returns>
        public Config ReadConfig()
        {
            try
            {
                this.Config = XMLHelper.Deserialize<Config>(this.ConfigPath);
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("读取开奖数据时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：ReadConfig()");
            }

            if (this.Config == null)
            {
                // Defaults: automatic draw data on, automatic QQ sending off, sound on, and an
                // empty last draw number.
                this.Config = new Config() { IsAutoLotteryData = true, IsAutoQQSend = false, LastExcept = "", IsSound = true };
            }

            return this.Config;
        }
        
        /// <summary>
        /// 保存QQ群发配置
        /// </summary>
        public bool SaveQQConfig()
        {
            try
            {
                // The XML config is written before the text template. If the XML write fails, the
                // template is not written either and false is returned.
                XMLHelper.Serialize(this.QQConfigPath, this.QQConfig);
                TXTHelper.SaveFileString(this.QQContentPath, this.QQContent);
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("保存QQ群发配置时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：SaveQQConfig()");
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
                // A missing template file falls back to the built-in template, which carries the
                // brand and product names current at this moment.
                if (File.Exists(this.QQContentPath))
                {
                    this.QQContent = TXTHelper.ReadFileString(this.QQContentPath);
                }
                else
                {
                    this.QQContent = SystemConfig.DefaultQQContent;
                }
                // If reading the template throws, this line is skipped and QQConfig keeps its
                // earlier value.
                this.QQConfig = XMLHelper.Deserialize<QQConfig>(this.QQConfigPath);

            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("读取QQ群发配置时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：ReadQQConfig()");
            }

            if (this.QQConfig == null)
            {
                // Defaults: a send interval of 100, 中 and 挂 as the marks, and an empty QQ window
                // list.
                this.QQConfig = new QQConfig()
                {
                    ExceptCount = 10,
                    SendInterval = 100,
                    OK = "中",
                    NO = "挂",
                    QQWindowList = new List<string>(),
                };
            }

            return this.QQConfig;
        }

        /// <summary>
        /// 保存一切信息
        /// </summary>
        public void SaveAll()
        {
            // Each save runs even if earlier ones failed, since failures are only logged. The
            // results of SaveGroupNumberPlan and SaveQQConfig are discarded. Only a
            // SocketException or ThreadAbortException stops the sequence.
            this.SaveGroupNumberPlan();
            this.SaveImport();
            this.SaveExport();
            this.SaveLotteryData();
            this.SavePlayInfo();
            this.SaveConfig();
            this.SaveQQConfig();
        }

        /// <summary>
        /// 读取一切信息
        /// </summary>
        public void ReadAll()
        {
            // Because each Read ends with a null fallback, every loaded property except QQContent
            // is non-null afterwards, unless a rethrown exception stops the sequence.
            this.ReadGroupNumberPlan();
            this.ReadImport();
            this.ReadExport();
            this.ReadLotteryData();
            this.ReadPlayInfo();
            this.ReadConfig();
            this.ReadQQConfig();
        }

        /// <summary>
        /// 保存登录用户
        /// </summary>
        /// <param name="loginUsers"></param>
        public static void SaveLoginUsers(List<User> loginUsers)
        {
            try
            {
                // A null or empty list returns before anything is written, so the file on disk
                // keeps its previous users.
                if (loginUsers == null ||
                    loginUsers.Count <= 0)
                {
                    return;
                }

                // Copies are built so that the caller's User objects keep their passwords
                // unchanged. Only the copies carry the output of DESC.Encrypt.
                List<User> encryptUsers = new List<User>();
                for (int i = 0; i < loginUsers.Count; i++)
                {
                    User user = new User();
                    user.ETime = loginUsers[i].ETime;
                    user.IsAutoLogin = loginUsers[i].IsAutoLogin;
                    user.IsEndless = loginUsers[i].IsEndless;
                    user.IsRememberPassword = loginUsers[i].IsRememberPassword;
                    user.LoginName = loginUsers[i].LoginName;
                    user.LoginPassword = L.BrineLor.FilePackage.DESC.Encrypt(loginUsers[i].LoginPassword);
                    user.NickName = loginUsers[i].NickName;
                    user.UType = loginUsers[i].UType;
                    user.SelectProductKey = loginUsers[i].SelectProductKey;
                    encryptUsers.Add(user);
                }
               
                // Written to the one shared path under BaseDocumentDirectory, not to a per-product
                // or per-user folder.
                XMLHelper.Serialize(UserConfig.LoginUsersPath, encryptUsers);
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("保存登录用户配置文件时出错：" + ce.Message + "\r\n位置：" + "L.BrineLor.KLSF.Config.UserConfig 函数：SaveLoginUsers(List<User> loginUsers)");
            }
        }

        /// <summary>
        /// 读取登录用户
        /// </summary>
        /// <returns></returns>
        public static List<User> ReadLoginUsers()
        {
            // Starts as an empty list, so if deserialization throws, the method still returns an
            // empty list.
            List<User> users = new List<User>();
            try
            {
                // If the deserializer returns null, users.Count throws. The outer catch logs that,
                // and the null check below then supplies an empty list.
                users = XMLHelper.Deserialize<List<User>>(UserConfig.LoginUsersPath);
                for (int i = 0; i < users.Count; i++)
                {
                    try
                    {
                        // A user whose password cannot be decrypted is kept with the stored value
                        // unchanged, because the inner catch swallows the error.
                        users[i].LoginPassword = L.BrineLor.FilePackage.DESC.Decrypt(users[i].LoginPassword);
                    }
                    catch (SocketException se) { throw se; }
                    catch (ThreadAbortException tae) { throw tae; }
                    catch (Exception) { }
                }
            }
            catch (SocketException se) { throw se; }
            catch (ThreadAbortException tae) { throw tae; }
            catch (Exception ce)
            {
                Log.Save("读取登录用户配置文件时出错：" + ce.Message + "\r\n位置：L.BrineLor.KLSF.Config.UserConfig 函数：ReadLoginUsers()");
            }

            if (users == null)
            {
                users = new List<User>();
            }

            return users;
        }
    }
}
