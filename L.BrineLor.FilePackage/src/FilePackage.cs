/*
 * Packs one directory tree, or several, into a single file on a background thread. Each file's
 * bytes are appended in turn, with text types DES-encrypted first. Meanwhile an XML index
 * mirroring the folder hierarchy records each file's name, offset and stored length in a memory
 * buffer. When traversal ends, the encrypted index is appended, followed by its byte length as a
 * 4-byte int; this is the tail ReadFile reads back. Progress, completion, error and stop are
 * raised as events, marshalled to a UI thread when the handler needs it. Dispose resets the shared
 * streams and state after every run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;

namespace L.BrineLor.FilePackage
{
    public delegate void PackageProgress(string readFileName, int writeBytesLength, long totleLength, int filesCount);
    public delegate void PackageComplete(int filesCount, long totleLength);
    public delegate void PackageError(string error);
    public delegate void PackageStop();

    public class FilePackage : IDisposable
    {
        /// <summary>
        /// Number of files written in the current run; reset when each run starts, and copied out
        /// before Dispose clears it.
        /// </summary>
        private int _Count = 0;

        /// <summary>
        /// When true, the index is written with no indentation or line breaks.
        /// </summary>
        public bool IsZipXML { get; set; }

        /// <summary>
        /// Extensions to skip, separated by '|', parsed by GetExtensionList at the start of each
        /// run.
        /// </summary>
        public string NotExtension { get; set; }

        public string FilesPath { get; set; }

        public string[] FilesPathList { get; set; }

        public string SaveFilePath { get; set; }

        /// <summary>
        /// Set just before the worker thread starts and cleared by Dispose; traversal loops stop
        /// early once it turns false.
        /// </summary>
        public bool IsStart { get; private set; }

        /// <summary>
        /// When true, each File element carries the file's relative path as text; otherwise the
        /// element is self-closing.
        /// </summary>
        public bool IsShowPath { get; set; }

        /// <summary>
        /// Honoured only in single-directory runs: it wraps the root's contents in an element named
        /// after the root folder.
        /// </summary>
        public bool IsBasePath { get; set; }

        private FileStream _FileStream = null;

        private List<string> _NotExtension = null;

        private Thread _PackageThread = null;

        private MemoryStream _XmlStream = null;

        /// <summary>
        /// True for a single-directory run and false for a list run; it decides whether IsBasePath
        /// applies.
        /// </summary>
        private bool _IsONE = false;

        #region 事件

        public event PackageProgress PackageProgress;

        void OnPackageProgress(string readFileName, int writeBytesLength, long totleLength, int filesCount)
        {
            // 线程安全的
            if (PackageProgress != null)
            {
                // If the handler belongs to an object such as a Windows Forms control, the call is
                // posted to that object's thread with BeginInvoke, so the worker never calls it
                // directly. For a multicast delegate, Target is that of the last handler added.
                ISynchronizeInvoke target = PackageProgress.Target as ISynchronizeInvoke;

                if (target != null && target.InvokeRequired)
                {
                    object[] paramss = new object[] { readFileName, writeBytesLength, totleLength, filesCount };
                    target.BeginInvoke(this.PackageProgress, paramss);
                }
                else
                {
                    this.PackageProgress(readFileName, writeBytesLength, totleLength, filesCount);
                }
            }
        }

        public event PackageComplete PackageComplete;

        void OnPackageComplete(int filesCount, long totleLength)
        {
            // 线程安全的
            if (PackageComplete != null)
            {
                ISynchronizeInvoke target = PackageComplete.Target as ISynchronizeInvoke;

                if (target != null && target.InvokeRequired)
                {
                    target.BeginInvoke(this.PackageComplete, new object[] { filesCount, totleLength });
                }
                else
                {
                    this.PackageComplete(filesCount, totleLength);
                }
            }
        }

        public event PackageError PackageError;

        void OnPackageError(string error)
        {
            // 线程安全的
            if (PackageError != null)
            {
                ISynchronizeInvoke target = PackageError.Target as ISynchronizeInvoke;

                if (target != null && target.InvokeRequired)
                {
                    target.BeginInvoke(this.PackageError, new object[] { error });
                }
                else
                {
                    this.PackageError(error);
                }
            }
        }

        public event PackageStop PackageStop;

        void OnPackageStop()
        {
            // Disposes first, so handlers already see IsStart false and the output file closed.
            Dispose();
            // 线程安全的
            if (PackageStop != null)
            {
                ISynchronizeInvoke target = PackageStop.Target as ISynchronizeInvoke;

                if (target != null && target.InvokeRequired)
                {
                    target.BeginInvoke(this.PackageStop, null);
                }
                else
                {
                    this.PackageStop();
                }
            }
        }

        #endregion 事件

        #region 构造

        public FilePackage()
        {
            IsZipXML = false;
            IsStart = false;
            IsShowPath = true;
        }

        public FilePackage(string filesPath, string savePath)
        {
            IsZipXML = false;
            IsStart = false;
            IsShowPath = true;

            FilesPath = filesPath;
            SaveFilePath = savePath;
        }

        #endregion 构造

        /// <summary>
        /// 开始
        /// </summary>
        public void Start()
        {
            // Ignored while a run is in progress.
            if (IsStart) return;
            StartPackage(FilesPath, SaveFilePath);
        }

        public void StartList()
        {
            if (IsStart) return;
            StartPackage(FilesPathList, SaveFilePath);
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            if (_PackageThread != null)
            {
                // Aborting raises ThreadAbortException in the worker, whose catch raises
                // PackageStop after Dispose. The exception is rethrown when that catch ends, so no
                // complete or error event follows.
                _PackageThread.Abort();
                _PackageThread = null;
            }
        }

        public void StartPackage(string filesPath, string saveFilePath)
        {
            // Validation failures are reported through PackageError rather than thrown, and no
            // thread is started.
            if (string.IsNullOrEmpty(filesPath) || string.IsNullOrEmpty(saveFilePath))
            {
                OnPackageError("打包路径 和 保存打包文件路径都不能为空！");
                return;
            }

            DirectoryInfo directoryInfo = new DirectoryInfo(filesPath);
            if (!directoryInfo.Exists)
            {
                OnPackageError("打包路径不存在！");
                return;
            }

            FilesPath = filesPath;
            SaveFilePath = saveFilePath;
            // Selects the single-directory index layout.
            _IsONE = true;
            _PackageThread = new Thread(new ThreadStart(() =>
                {
                    _Count = 0;
                    Exception error = null;
                    try
                    {
                        GetExtensionList();
                        // FileMode.Create truncates any existing package at this path.
                        _FileStream = new FileStream(SaveFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                        _XmlStream = new MemoryStream();
                        WriteXML("<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + (IsZipXML ? "" : "\r\n"));
                        // In this mode the root call writes the BaseDirectory element itself.
                        ChildDirectoryPackge("", true, directoryInfo, FilesPath);

                        // Tail layout: the encrypted index, then its length as a 4-byte int in
                        // machine byte order. For example, a 1000-byte index is followed by the
                        // four bytes of 1000, so a reader can locate it from the end of the file.
                        byte[] bytesXml = DESC.EncryptBuffer(_XmlStream.ToArray());
                        _FileStream.Write(bytesXml, 0, bytesXml.Length);
                        bytesXml = BitConverter.GetBytes(bytesXml.Length);
                        _FileStream.Write(bytesXml, 0, bytesXml.Length);
                        _FileStream.Flush();
                    }//接收到关闭主轴消息
                    catch (ThreadAbortException ex)
                    {
                        OnPackageStop();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }

                    int filesCount = _Count;
                    // Captured before Dispose resets the counter and closes the stream.
                    long totleLength = _FileStream != null ? _FileStream.Length : 0;
                    Dispose();
                    // Dispose 清空了路径，留下本次的路径以便再次 Start
                    FilesPath = filesPath;
                    SaveFilePath = saveFilePath;

                    if (error != null)
                    {
                        OnPackageError(error.Message);
                        return;
                    }

                    OnPackageComplete(filesCount, totleLength);
                }))
            {
                IsBackground = true
            };
            // 在线程启动前置位，连续两次 Start 不会启动两个线程
            IsStart = true;
            _PackageThread.Start();
        }

        /// <summary>
        /// 开始打包
        /// </summary>
        /// <param name="filesPathList"></param>
        /// <param name="saveFilePath"></param>
        public void StartPackage(string[] filesPathList, string saveFilePath)
        {
            if (filesPathList == null || filesPathList.Length == 0 || string.IsNullOrEmpty(saveFilePath))
            {
                OnPackageError("打包路径 和 保存打包文件路径都不能为空！");
                return;
            }

            FilesPathList = filesPathList;
            SaveFilePath = saveFilePath;
            _IsONE = false;
            _PackageThread = new Thread(new ThreadStart(() =>
                {
                    _Count = 0;
                    Exception error = null;
                    try
                    {
                        GetExtensionList();
                        _FileStream = new FileStream(SaveFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                        _XmlStream = new MemoryStream();
                        WriteXML("<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + (IsZipXML ? "" : "\r\n"));
                        // In list mode BaseDirectory is opened here, and each listed folder
                        // becomes a child element named after that folder.
                        WriteXML("<BaseDirectory>" + (IsZipXML ? "" : "\r\n"));
                        for (int i = 0; i < FilesPathList.Length; i++)
                        {
                            if (!IsStart) break;

                            string filesPath = FilesPathList[i];
                            DirectoryInfo directoryInfo = new DirectoryInfo(filesPath);
                            if (!directoryInfo.Exists)
                            {
                                // A missing folder ends the whole run through the outer catch,
                                // whereas a file that fails to pack is reported and skipped.
                                throw new Exception("打包路径不存在！");
                            }

                            ChildDirectoryPackge("    ", false, directoryInfo, filesPath);
                        }
                        WriteXML("</BaseDirectory>");

                        byte[] bytesXml = DESC.EncryptBuffer(_XmlStream.ToArray());
                        _FileStream.Write(bytesXml, 0, bytesXml.Length);
                        bytesXml = BitConverter.GetBytes(bytesXml.Length);
                        _FileStream.Write(bytesXml, 0, bytesXml.Length);

                        _FileStream.Flush();
                    }//接收到关闭主轴消息
                    catch (ThreadAbortException ex)
                    {
                        OnPackageStop();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }

                    int filesCount = _Count;
                    long totleLength = _FileStream != null ? _FileStream.Length : 0;
                    Dispose();
                    // Dispose 清空了路径，留下本次的路径以便再次 StartList
                    SaveFilePath = saveFilePath;

                    if (error != null)
                    {
                        OnPackageError(error.Message);
                        return;
                    }

                    OnPackageComplete(filesCount, totleLength);
                }))
            {
                IsBackground = true
            };
            // 在线程启动前置位，连续两次 Start 不会启动两个线程
            IsStart = true;
            _PackageThread.Start();
        }

        /// <summary>
        /// 遍历文件夹打包
        /// </summary>
        /// <param name="parentSpace"></param>
        /// <param name="isRoot"></param>
        /// <param name="dicInfo"></param>
        /// <param name="filesPath"></param>
        private void ChildDirectoryPackge(string parentSpace, bool isRoot, DirectoryInfo dicInfo, string filesPath)
        {
            // The root-folder element appears only in single-directory runs with IsBasePath set.
            bool isShowPath = (_IsONE && IsBasePath);
            string xmlPath = string.Empty;
            string basePathSpace = string.Empty;

            if (isRoot)
            {
                xmlPath = (IsZipXML ? string.Empty : parentSpace) + "<BaseDirectory>";

                if (isShowPath)
                {
                    basePathSpace = "    ";
                    // Example: root folder "Site" with IsBasePath set gives "<BaseDirectory>",
                    // then "<site>" on the next line indented four spaces, and every deeper level
                    // shifts four more.
                    xmlPath += (IsZipXML ? string.Empty : parentSpace + "\r\n    ") + "<" + XmlConvert.EncodeLocalName(dicInfo.Name.ToLower()) + ">";
                }
            }
            else
            {
                // Folder names are lowercased, '&' becomes '-', and EncodeLocalName escapes
                // characters not valid in an element name, so "My Docs" becomes "my_x0020_docs".
                // ReadFile builds its XPath the same way.
                xmlPath = "<" + XmlConvert.EncodeLocalName(dicInfo.Name.ToLower().Replace("&", "-")) + ">";
            }

            WriteXML((IsZipXML ? "" : parentSpace) + xmlPath + (IsZipXML ? "" : "\r\n"));

            // Subfolders are written before this folder's own files.
            DirectoryInfo[] dicArray = dicInfo.GetDirectories();
            for (int i = 0; i < dicArray.Length; i++)
            {
                if (!IsStart) break;

                // Each level indents four more spaces, plus four when the root-folder element was
                // added.
                ChildDirectoryPackge(parentSpace + "    " + basePathSpace, false, dicArray[i], filesPath);
            }

            FileInfo[] fileArray = dicInfo.GetFiles();
            for (int i = 0; i < fileArray.Length; i++)
            {
                if (!IsStart) break;

                FileInfo fileInfo = fileArray[i];

                // The extension match is case-insensitive, since both sides are lowercase.
                if (!_NotExtension.Contains(fileInfo.Extension.ToLower()))
                {
                    FileStream fs = null;
                    byte[] fileBuffer = null;
                    Exception error = null;
                    try
                    {
                        fs = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        // The whole file is loaded into memory with one read.
                        fileBuffer = new byte[fs.Length];
                        fs.Read(fileBuffer, 0, fileBuffer.Length);

                        // Only these text types are encrypted; ReadFile decrypts the same list,
                        // keyed on the extension of the requested name.
                        switch (Path.GetExtension(fileInfo.FullName).ToLower())
                        {
                            case ".htm":
                            case ".html":
                            case ".css":
                            case ".js":
                            case ".txt":
                                fileBuffer = DESC.EncryptBuffer(fileBuffer);
                                break;
                        }

                        // The package's current end becomes this file's offset, recorded as Index.
                        long filePos = _FileStream.Length;
                        _FileStream.Write(fileBuffer, 0, fileBuffer.Length);
                        _FileStream.Flush();

                        // Example: root C:\site\ and file C:\site\css\a.css give \css\a.css here,
                        // then css/a.css on the next line.
                        string path = fileInfo.FullName.Trim().Replace(filesPath.Trim().TrimEnd('\\'), "");

                        path = path.TrimStart('\\').Replace("\\", "/").Replace("&", "-");

                        // Length is the stored size, that is, after encryption for text types, so
                        // a 5-byte .txt file is recorded as 8.
                        WriteXML((IsZipXML ? "" : parentSpace + "    " + basePathSpace) + "<File Name=\"" + fileInfo.Name.ToLower().Replace("&", "-") + "\" Index=\"" + filePos + "\" Length=\"" + fileBuffer.Length + "\"" + (IsShowPath ? ">" + path + "</File>" : " />") + (IsZipXML ? "" : "\r\n"));
                        _Count++;
                        OnPackageProgress(fileInfo.FullName, fileBuffer.Length, _FileStream.Length, _Count);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }

                    fileBuffer = null;
                    if (fs != null)
                    {
                        fs.Close();
                        fs.Dispose();
                        fs = null;
                    }
                    if (error != null)
                    {
                        // A failing file is reported through PackageError and the loop goes on to
                        // the next file.
                        OnPackageError(error.Message);
                    }
                }
            }

            xmlPath = "";
            if (isRoot)
            {
                if (isShowPath)
                {
                    xmlPath += (IsZipXML ? "" : parentSpace + "    ") + "</" + XmlConvert.EncodeLocalName(dicInfo.Name.ToLower()) + ">" + (IsZipXML ? "" : "\r\n");
                }

                // The root call closes BaseDirectory itself, after the optional root-folder
                // element.
                xmlPath += (IsZipXML ? "" : parentSpace) + "</BaseDirectory>";
            }
            else
            {
                xmlPath = "</" + XmlConvert.EncodeLocalName(dicInfo.Name.ToLower().Replace("&", "-")) + ">" + (IsZipXML ? "" : "\r\n");
            }

            WriteXML((IsZipXML ? "" : parentSpace) + xmlPath);
        }

        /// <summary>
        /// 设置排除压缩文件类型格式
        /// </summary>
        private void GetExtensionList()
        {
            // Rebuilds the exclusion list from NotExtension; for example, "|exe|.DLL|" gives
            // ".exe" and ".dll".
            if (_NotExtension == null)
            {
                _NotExtension = new List<string>();
            }
            else
            {
                _NotExtension.Clear();
            }

            if (string.IsNullOrEmpty(NotExtension)) return;

            string notExtensions = NotExtension.Trim().Trim('|');
            foreach (string item in notExtensions.Split('|'))
            {
                string ext = item.Trim().TrimStart('.');
                if (ext == "") continue;
                _NotExtension.Add("." + ext.ToLower());
            }
        }

        /// <summary>
        /// 生成配置文件
        /// </summary>
        /// <param name="xml"></param>
        private void WriteXML(string xml)
        {
            // Index text is stored as UTF-8, matching the declaration written at the start of each
            // run.
            byte[] xmlByts = Encoding.UTF8.GetBytes(xml);
            _XmlStream.Write(xmlByts, 0, xmlByts.Length);
            _XmlStream.Flush();
        }

        public void Dispose()
        {
            // Any cleanup error is swallowed, so Dispose can run from the worker, from
            // OnPackageStop and from callers without throwing.
            try
            {
                _Count = 0;
                IsStart = false;
                FilesPath = null;
                SaveFilePath = null;
                _NotExtension = null;
                _PackageThread = null;

                if (_FileStream != null)
                {
                    _FileStream.Close();
                    _FileStream.Dispose();
                    _FileStream = null;
                }

                if (_XmlStream != null)
                {
                    _XmlStream.Close();
                    _XmlStream.Dispose();
                    _XmlStream = null;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
