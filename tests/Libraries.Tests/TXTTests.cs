using System;
using System.IO;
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
            File.WriteAllText(file, Text, new UTF8Encoding(false));
            Assert.Equal(Encoding.UTF8.CodePage, TXTHelper.GetFileEncoding(file).CodePage);
            Assert.Equal(Text, TXTHelper.ReadFileString(file));
        }

        // The suite's host is a Chinese system, whose ANSI code page (Encoding.Default) is GB2312;
        // the README's test command runs under that locale.
        [Fact]
        public void Gb2312FileIsDetectedAndReadBackAndKeptOnSave()
        {
            Assert.Equal(936, Encoding.Default.CodePage);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllText(file, Text, Encoding.GetEncoding("GB2312"));
            Assert.Equal(936, TXTEncoding.GetEncoding(file).CodePage);
            Assert.Equal(Text, TXTHelper.ReadFileString(file));
            TXTHelper.SaveFileString(file, Text + "！");
            Assert.Equal(Encoding.GetEncoding("GB2312").GetBytes(Text + "！"), File.ReadAllBytes(file));
            Assert.Equal("", TXTHelper.ReadFileString(file + ".missing"));
        }
    }
}
