/*
 * Serves one package's contents over HTTP on the loopback address, so packaged pages can be loaded
 * by URL. Start binds an HttpListener to a random port, retrying only on port conflicts, then runs
 * a background loop that answers one request at a time. Each URL path is looked up through the
 * shared ReadFile and returned with a MIME type from a fixed extension table, or answered with
 * 404. Stop aborts the listener, which ends that loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web;

namespace L.BrineLor.FilePackage
{
    public class WebServer
    {
        HttpListener HttpListener = null;
        Dictionary<string, string> MIMEs = null;
        Thread ServerThread = null;

        /// <summary>
        /// Must be set before Start when the parameterless constructor is used, because every
        /// request is read through it.
        /// </summary>
        public ReadFile ReadFile = null;

        /// <summary>
        /// Loopback by default, so only the local machine can connect.
        /// </summary>
        public string IP = "127.0.0.1";

        /// <summary>
        /// Chosen by Start; read it after Start returns true to build URLs.
        /// </summary>
        public int Port;

        /// <summary>
        /// Set only once the listener thread has started; Stop clears it.
        /// </summary>
        public bool IsStart = false;

        public WebServer()
        {
            InitMIMEs();
        }

        public WebServer(string packPath)
        {
            ReadFile = new ReadFile(packPath);
            InitMIMEs();
        }

        /// <summary>
        /// Keys are lowercase extensions without the dot. Dictionary.Add throws on a repeated key,
        /// so each extension may appear only once.
        /// </summary>
        public void InitMIMEs()
        {
            MIMEs = new Dictionary<string, string>();
            MIMEs.Add("ez", "application/andrew-inset");
            MIMEs.Add("hqx", "application/mac-binhex40");
            MIMEs.Add("cpt", "application/mac-compactpro");
            MIMEs.Add("doc", "application/msword");
            MIMEs.Add("bin", "application/octet-stream");
            MIMEs.Add("dms", "application/octet-stream");
            MIMEs.Add("lha", "application/octet-stream");
            MIMEs.Add("lzh", "application/octet-stream");
            MIMEs.Add("exe", "application/octet-stream");
            MIMEs.Add("class", "application/octet-stream");
            MIMEs.Add("so", "application/octet-stream");
            MIMEs.Add("dll", "application/octet-stream");
            MIMEs.Add("oda", "application/oda");
            MIMEs.Add("pdf", "application/pdf");
            MIMEs.Add("ai", "application/postscript");
            MIMEs.Add("eps", "application/postscript");
            MIMEs.Add("ps", "application/postscript");
            MIMEs.Add("smi", "application/smil");
            MIMEs.Add("smil", "application/smil");
            MIMEs.Add("mif", "application/vnd.mif");
            MIMEs.Add("xls", "application/vnd.ms-excel");
            MIMEs.Add("ppt", "application/vnd.ms-powerpoint");
            MIMEs.Add("wbxml", "application/vnd.wap.wbxml");
            MIMEs.Add("wmlc", "application/vnd.wap.wmlc");
            MIMEs.Add("wmlsc", "application/vnd.wap.wmlscriptc");
            MIMEs.Add("bcpio", "application/x-bcpio");
            MIMEs.Add("vcd", "application/x-cdlink");
            MIMEs.Add("pgn", "application/x-chess-pgn");
            MIMEs.Add("cpio", "application/x-cpio");
            MIMEs.Add("csh", "application/x-csh");
            MIMEs.Add("dcr", "application/x-director");
            MIMEs.Add("dir", "application/x-director");
            MIMEs.Add("dxr", "application/x-director");
            MIMEs.Add("dvi", "application/x-dvi");
            MIMEs.Add("spl", "application/x-futuresplash");
            MIMEs.Add("gtar", "application/x-gtar");
            MIMEs.Add("hdf", "application/x-hdf");
            MIMEs.Add("js", "application/x-javascript");
            MIMEs.Add("skp", "application/x-koan");
            MIMEs.Add("skd", "application/x-koan");
            MIMEs.Add("skt", "application/x-koan");
            MIMEs.Add("skm", "application/x-koan");
            MIMEs.Add("latex", "application/x-latex");
            MIMEs.Add("nc", "application/x-netcdf");
            MIMEs.Add("cdf", "application/x-netcdf");
            MIMEs.Add("sh", "application/x-sh");
            MIMEs.Add("shar", "application/x-shar");
            MIMEs.Add("swf", "application/x-shockwave-flash");
            MIMEs.Add("sit", "application/x-stuffit");
            MIMEs.Add("sv4cpio", "application/x-sv4cpio");
            MIMEs.Add("sv4crc", "application/x-sv4crc");
            MIMEs.Add("tar", "application/x-tar");
            MIMEs.Add("tcl", "application/x-tcl");
            MIMEs.Add("tex", "application/x-tex");
            MIMEs.Add("texinfo", "application/x-texinfo");
            MIMEs.Add("texi", "application/x-texinfo");
            MIMEs.Add("t", "application/x-troff");
            MIMEs.Add("tr", "application/x-troff");
            MIMEs.Add("roff", "application/x-troff");
            MIMEs.Add("man", "application/x-troff-man");
            MIMEs.Add("me", "application/x-troff-me");
            MIMEs.Add("ms", "application/x-troff-ms");
            MIMEs.Add("ustar", "application/x-ustar");
            MIMEs.Add("src", "application/x-wais-source");
            MIMEs.Add("xhtml", "application/xhtml+xml");
            MIMEs.Add("xht", "application/xhtml+xml");
            MIMEs.Add("zip", "application/zip");
            MIMEs.Add("au", "audio/basic");
            MIMEs.Add("snd", "audio/basic");
            MIMEs.Add("mid", "audio/midi");
            MIMEs.Add("midi", "audio/midi");
            MIMEs.Add("kar", "audio/midi");
            MIMEs.Add("mpga", "audio/mpeg");
            MIMEs.Add("mp2", "audio/mpeg");
            MIMEs.Add("mp3", "audio/mpeg");
            MIMEs.Add("aif", "audio/x-aiff");
            MIMEs.Add("aiff", "audio/x-aiff");
            MIMEs.Add("aifc", "audio/x-aiff");
            MIMEs.Add("m3u", "audio/x-mpegurl");
            MIMEs.Add("ram", "audio/x-pn-realaudio");
            MIMEs.Add("rm", "audio/x-pn-realaudio");
            MIMEs.Add("rpm", "audio/x-pn-realaudio-plugin");
            MIMEs.Add("ra", "audio/x-realaudio");
            MIMEs.Add("wav", "audio/x-wav");
            MIMEs.Add("pdb", "chemical/x-pdb");
            MIMEs.Add("xyz", "chemical/x-xyz");
            MIMEs.Add("bmp", "image/bmp");
            MIMEs.Add("gif", "image/gif");
            MIMEs.Add("ief", "image/ief");
            MIMEs.Add("jpeg", "image/jpeg");
            MIMEs.Add("jpg", "image/jpeg");
            MIMEs.Add("jpe", "image/jpeg");
            MIMEs.Add("png", "image/png");
            MIMEs.Add("ico", "image/x-icon");
            MIMEs.Add("tiff", "image/tiff");
            MIMEs.Add("tif", "image/tiff");
            MIMEs.Add("djvu", "image/vnd.djvu");
            MIMEs.Add("djv", "image/vnd.djvu");
            MIMEs.Add("wbmp", "image/vnd.wap.wbmp");
            MIMEs.Add("ras", "image/x-cmu-raster");
            MIMEs.Add("pnm", "image/x-portable-anymap");
            MIMEs.Add("pbm", "image/x-portable-bitmap");
            MIMEs.Add("pgm", "image/x-portable-graymap");
            MIMEs.Add("ppm", "image/x-portable-pixmap");
            MIMEs.Add("rgb", "image/x-rgb");
            MIMEs.Add("xbm", "image/x-xbitmap");
            MIMEs.Add("xpm", "image/x-xpixmap");
            MIMEs.Add("xwd", "image/x-xwindowdump");
            MIMEs.Add("igs", "model/iges");
            MIMEs.Add("iges", "model/iges");
            MIMEs.Add("msh", "model/mesh");
            MIMEs.Add("mesh", "model/mesh");
            MIMEs.Add("silo", "model/mesh");
            MIMEs.Add("wrl", "model/vrml");
            MIMEs.Add("vrml", "model/vrml");
            MIMEs.Add("css", "text/css");
            MIMEs.Add("html", "text/html");
            MIMEs.Add("htm", "text/html");
            MIMEs.Add("asc", "text/plain");
            MIMEs.Add("txt", "text/plain");
            MIMEs.Add("rtx", "text/richtext");
            MIMEs.Add("rtf", "text/rtf");
            MIMEs.Add("sgml", "text/sgml");
            MIMEs.Add("sgm", "text/sgml");
            MIMEs.Add("tsv", "text/tab-separated-values");
            MIMEs.Add("wml", "text/vnd.wap.wml");
            MIMEs.Add("wmls", "text/vnd.wap.wmlscript");
            MIMEs.Add("etx", "text/x-setext");
            MIMEs.Add("xsl", "text/xml");
            MIMEs.Add("xml", "text/xml");
            MIMEs.Add("mpeg", "video/mpeg");
            MIMEs.Add("mpg", "video/mpeg");
            MIMEs.Add("mpe", "video/mpeg");
            MIMEs.Add("qt", "video/quicktime");
            MIMEs.Add("mov", "video/quicktime");
            MIMEs.Add("mxu", "video/vnd.mpegurl");
            MIMEs.Add("avi", "video/x-msvideo");
            MIMEs.Add("movie", "video/x-sgi-movie");
            MIMEs.Add("ice", "x-conference/x-cooltalk");
        }

        /// <summary>
        /// Example: ".CSS" becomes "css" and maps to text/css. Unknown extensions, empty input, and
        /// null (whose exception is swallowed) all return null.
        /// </summary>
        public string GetMIME(string ext)
        {
            try
            {
                ext = ext.Replace(".", "").Trim().ToLower();
                if (MIMEs.ContainsKey(ext))
                {
                    return MIMEs[ext];
                }

            }
            catch (Exception ex)
            {
            }

            return null;
        }

        public bool Start()
        {
            // Returns at once while already listening, so repeated calls keep the same port.
            if (HttpListener != null)
            {
                if (HttpListener.IsListening)
                {
                    return true;
                }
            }

            // A new listener is created for each start.
            HttpListener = new HttpListener();
            HttpListener.AuthenticationSchemes = AuthenticationSchemes.Anonymous;

            Random rnd = new Random();

            while (true)
            {
                try
                {
                    // Random.Next excludes its upper bound, so ports range from 10000 to 65535.
                    Port = rnd.Next(10000, 65536);
                    // Cleared so that a port which failed is not kept alongside the next attempt.
                    HttpListener.Prefixes.Clear();
                    HttpListener.Prefixes.Add("http://" + IP + ":" + Port +"/");
                    HttpListener.Start();
                }
                catch (Exception ex)
                {
                    // 端口被占用（Windows 为 32、183，Mono 为 400 或 AddressAlreadyInUse）时换一个端口，其它错误（如没有管理员权限）换端口也无用
                    HttpListenerException listenerEx = ex as HttpListenerException;
                    SocketException socketEx = ex as SocketException;
                    if ((listenerEx != null && (listenerEx.ErrorCode == 32 || listenerEx.ErrorCode == 183 || listenerEx.ErrorCode == 400))
                        || (socketEx != null && socketEx.SocketErrorCode == SocketError.AddressAlreadyInUse))
                    {
                        continue;
                    }
                    return false;
                }
                // Reached only once the listener has started.
                break;
            }

            ServerThread = new Thread(new ThreadStart(ServerListener));
            ServerThread.IsBackground = true;
            ServerThread.Start();
            IsStart = true;
            return true;
        }

        private void ServerListener()
        {
            // Runs until Stop clears HttpListener: aborting the listener makes the blocked
            // GetContext throw, and the catch below returns once it sees null. Any other error
            // just moves on to the next request.
            while (HttpListener != null)
            {
                HttpListenerContext http = null;
                try
                {
                    // Blocks until a request arrives; requests are handled one after another on
                    // this thread.
                    http = HttpListener.GetContext();
                    // Example: "/css/Site%20A.css?v=2" becomes "css/Site A.css", which ReadFile
                    // lowercases and looks up.
                    string path = HttpUtility.UrlDecode(http.Request.RawUrl.Split('?')[0]).Replace("\\", "/").Trim().Trim('/');
                    byte[] resBuffer = ReadFile.Read(path);

                    // ContentType stays null for extensions missing from the table.
                    http.Response.ContentType = GetMIME(Path.GetExtension(path));
                    if (resBuffer != null)
                    {
                        http.Response.OutputStream.Write(resBuffer, 0, resBuffer.Length);
                    }
                    else
                    {
                        http.Response.StatusCode = 404;
                    }
                }
                // 接收到关闭主轴消息
                catch (ThreadAbortException ex)
                {
                    break;
                }
                // 服务已停止
                catch { if (HttpListener == null) return; }

                // Each response is closed whether or not the lookup succeeded, which completes it
                // for the client.
                try
                {
                    if (http != null)
                    {
                        http.Response.Close();
                        http = null;
                    }
                }
                catch { }
            }

            Stop();
        }

        public void Stop()
        {
            if (HttpListener != null)
            {
                // Abort closes the listener and drops pending requests, which unblocks GetContext
                // on the server thread.
                HttpListener.Abort();
                HttpListener = null;
            }

            if (ServerThread != null)
            {
                ServerThread.Abort();
                ServerThread = null;
            }

            // Cleared last, after both the listener and the thread are released.
            IsStart = false;
        }
    }
}
