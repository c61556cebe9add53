/*
 * Supplies images, icons and a sound stream built in memory, and creates each of them again on
 * every property access. The icons come from a blank bitmap of the requested size that is turned
 * into an icon handle.
 */
using System.Drawing;
using System.IO;
using System.Text;

namespace L.BrineLor._11x5.Properties
{
    /// <summary>
    /// 程序资源(空白占位图)
    /// </summary>
    internal class Resources
    {
        static Icon BlankIcon(int size)
        {
            return Icon.FromHandle(new Bitmap(size, size).GetHicon());
        }

        internal static Icon cb_16x16 { get { return BlankIcon(16); } }
        internal static Icon cb_24x24 { get { return BlankIcon(24); } }
        internal static Icon cb_32x32 { get { return BlankIcon(32); } }
        internal static Bitmap main1 { get { return new Bitmap(1, 1); } }
        internal static Bitmap Setting { get { return new Bitmap(16, 16); } }
        internal static Bitmap reset { get { return new Bitmap(16, 16); } }
        internal static Bitmap refresh { get { return new Bitmap(16, 16); } }

        /// <summary>
        /// 开奖提示音(空白占位：不含采样的WAV)
        /// </summary>
        internal static Stream Lottery
        {
            get
            {
                // Writes a RIFF/WAVE header whose data chunk length is 0, so no samples follow.
                // The 36 is the byte count after the RIFF size field: 4 for "WAVE", 24 for the fmt
                // chunk and 8 for the data chunk header.
                var stream = new MemoryStream();
                var writer = new BinaryWriter(stream);
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                writer.Write(36);
                writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(8000);
                writer.Write(8000);
                writer.Write((short)1);
                writer.Write((short)8);
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write(0);
                // Rewound so that a reader starts at the RIFF header and not at the end, where
                // writing stopped.
                stream.Position = 0;
                return stream;
            }
        }
    }
}
