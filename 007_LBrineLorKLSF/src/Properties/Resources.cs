using System.Drawing;

namespace L.BrineLor.KLSF.Properties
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
    }
}
