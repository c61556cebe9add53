/*
 * Appends a timestamped message to a per-day log file in a Logs folder under the application's
 * base directory, ignoring any failure.
 */
using System;
using System.IO;

namespace L.BrineLor.Runtime
{
	/// <summary>
	/// 运行日志类
	/// </summary>
	public class Log
	{
        // 记录保存 
        public static void Save(string Message)
        {
            try
            {
                String System_WorkPath = AppDomain.CurrentDomain.BaseDirectory;

                // Trimming the trailing backslash keeps the separator single, so "C:\App\" becomes
                // "C:\App\Logs\".
                string FilePath = System_WorkPath.TrimEnd('\\') + "\\Logs\\";

                DirectoryInfo DirInfo = new DirectoryInfo(FilePath);
                if (!DirInfo.Exists) DirInfo.Create();

                string FileFullPath = FilePath + DateTime.Now.ToString("yyyy-MM-dd") + ".log";

                FileInfo AllFileInfo = new FileInfo(FileFullPath);
                // A day's file over 10 MB is deleted before writing, so that day's log starts
                // again from empty.
                if (AllFileInfo.Exists && AllFileInfo.Length > 10 * 1024 * 1024) AllFileInfo.Delete(); //日志文件大于10M就删除掉不存了

                FileStream FileStreams = new FileStream(FileFullPath, FileMode.OpenOrCreate, FileAccess.Write);

                StreamWriter StreamWriters = new StreamWriter(FileStreams);

                // OpenOrCreate keeps existing content, so seeking to the end makes this write an
                // append.
                StreamWriters.BaseStream.Seek(0, SeekOrigin.End);
                // The extra "\r\n" after WriteLine leaves a blank line between entries.
                StreamWriters.WriteLine("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "]:" + Message + "\r\n");

                StreamWriters.Flush();
                StreamWriters.Close();
                FileStreams.Close();
            }
            catch 
            {                
                ;
            }
        }
    }    
}
