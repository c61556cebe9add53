/*
 * Log.Save appends a line to the current day's file under the base directory's Logs folder; a
 * unique marker follows the "]:" separator.
 */
using System;
using System.IO;
using L.BrineLor.Runtime;
using Xunit;

namespace L.BrineLor.Tests
{
    public class LogTests
    {
        [Fact]
        public void SaveAppendsStampedLine()
        {
            string marker = "log-" + Guid.NewGuid().ToString("N");
            Log.Save(marker);
            string file = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/') + "\\Logs\\" + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
            Assert.Contains("]:" + marker, File.ReadAllText(file));
        }
    }
}
