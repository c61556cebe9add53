using L.BrineLor.TXT;
using System.Text;
using System.IO;

namespace L.BrineLor.TXT
{
    public class TXTHelper
    {
        public static Encoding GetFileEncoding(string filename)
        {
            return TXTEncoding.GetEncoding(filename);
        }

        /// <summary>
        /// 读取文本文件
        /// </summary>
        public static string ReadFileString(string file)
        {
            if (!File.Exists(file))
            {
                // A missing file reads as empty text instead of throwing.
                return "";
            }
            Encoding code = GetFileEncoding(file);
            return File.ReadAllText(file, code);
        }

        /// <summary>
        /// 读取文本文件
        /// </summary>
        public static string[] ReadFileArray(string file)
        {
            if (!File.Exists(file))
            {
                return new string[0];
            }
            Encoding code = GetFileEncoding(file);
            return File.ReadAllLines(file, code);
        }

        /// <summary>
        /// 写入文本文件
        /// </summary>
        public static void SaveFileString(string file, string content)
        {
            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(Path.GetFullPath(file)));
            if (!dir.Exists)
            {
                dir.Create();
            }


            // A new file is written in the system ANSI code page. An existing file keeps the
            // encoding detected from its current bytes.
            Encoding code = Encoding.Default;

            if (File.Exists(file))
            {
                code = GetFileEncoding(file);
            }

            // When code is Encoding.UTF8, a BOM is written, so the next detection finds the same
            // encoding.
            File.WriteAllText(file, content, code);
        }

        /// <summary>
        /// 写入文本文件
        /// </summary>
        public static void SaveFileArray(string file, string[] contents)
        {
            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(Path.GetFullPath(file)));
            if (!dir.Exists)
            {
                dir.Create();
            }

            // Same encoding rule as SaveFileString: Default for new files, the detected encoding
            // for existing ones.
            Encoding code = Encoding.Default;

            if (File.Exists(file))
            {
                code = GetFileEncoding(file);
            }
            File.WriteAllLines(file, contents, code);
        }
    }
}
