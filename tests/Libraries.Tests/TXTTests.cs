/*
 * Checks that TXTHelper and TXTEncoding detect a text file's encoding from its bytes, read it
 * back, and keep that encoding when saving. The cases cover UTF-8 without a BOM, GB2312, both
 * UTF-16 byte orders, a stray high byte, and files saved under bare names.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using L.BrineLor.TXT;
using Xunit;

namespace L.BrineLor.Tests
{
    public class TXTTests
    {
        const string Text = "开奖号码：01,02,03\r\n第二行";

        [Fact]
        public void Utf8FileIsDetectedAndReadBack()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            // UTF-8 is written without a BOM, so detection has to come from the content, not a
            // preamble.
            File.WriteAllText(file, Text, new UTF8Encoding(false));
            Assert.Equal(Encoding.UTF8.CodePage, TXTHelper.GetFileEncoding(file).CodePage);
            Assert.Equal(Text, TXTHelper.ReadFileString(file));
        }

        // The suite's host is a Chinese system, whose ANSI code page (Encoding.Default) is GB2312;
        // the README's test command runs under that locale.
        [Fact]
        public void Gb2312FileIsDetectedAndReadBackAndKeptOnSave()
        {
            // This precondition fails the test outright on hosts whose ANSI code page is not 936.
            Assert.Equal(936, Encoding.Default.CodePage);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllText(file, Text, Encoding.GetEncoding("GB2312"));
            Assert.Equal(936, TXTEncoding.GetEncoding(file).CodePage);
            Assert.Equal(Text, TXTHelper.ReadFileString(file));
            TXTHelper.SaveFileString(file, Text + "！");
            // Saving rewrites the file in GB2312 with no preamble, byte for byte.
            Assert.Equal(Encoding.GetEncoding("GB2312").GetBytes(Text + "！"), File.ReadAllBytes(file));
            // A missing file reads as an empty string rather than throwing.
            Assert.Equal("", TXTHelper.ReadFileString(file + ".missing"));
        }
    
        [Fact]
        public void Utf16FilesAreDetectedAndKeptOnSave()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            foreach (Encoding utf16 in new[] { Encoding.Unicode, Encoding.BigEndianUnicode })
            {
                File.WriteAllText(file, Text, utf16);
                Assert.Equal(utf16.CodePage, TXTEncoding.GetEncoding(file).CodePage);
                TXTHelper.SaveFileString(file, Text + "！");
                // The saved file must start with the encoding's BOM, then hold the new text in the
                // same byte order.
                Assert.Equal(utf16.GetPreamble().Concat(utf16.GetBytes(Text + "！")), File.ReadAllBytes(file));
            }
        }

        [Fact]
        public void FileEndingInAnAccentedLetterIsTheAnsiCodePage()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            // 0xE9 as the last byte starts a UTF-8 sequence that never completes, so the file is
            // taken as the ANSI code page.
            File.WriteAllBytes(file, new byte[] { 0x43, 0x61, 0x66, 0xE9 });
            Assert.Equal(Encoding.Default.CodePage, TXTEncoding.GetEncoding(file).CodePage);
        }

        [Fact]
        public void TextIsSavedToABareFileName()
        {
            // Bare names resolve against the current directory; the reads use GetFullPath to reach
            // the same files.
            string file = Guid.NewGuid() + ".txt", lines = Guid.NewGuid() + ".txt";
            try
            {
                TXTHelper.SaveFileString(file, Text);
                TXTHelper.SaveFileArray(lines, new[] { "01,02", "第二行" });
                Assert.Equal(Text, TXTHelper.ReadFileString(Path.GetFullPath(file)));
                Assert.Equal(new[] { "01,02", "第二行" }, TXTHelper.ReadFileArray(Path.GetFullPath(lines)));
            }
            finally
            {
                File.Delete(file);
                File.Delete(lines);
            }
        }
    }
}
