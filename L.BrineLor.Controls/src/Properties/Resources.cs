using System.Drawing;

namespace L.BrineLor.Controls.Properties
{
    /// <summary>
    /// 库内资源(空白占位图)
    /// </summary>
    internal class Resources
    {
        private static Icon _Licon16;

        /// <summary>
        /// 加载中图片
        /// </summary>
        internal static Bitmap loading
        {
            get { return new Bitmap(1, 1); }
        }

        /// <summary>
        /// 窗体图标(16x16)
        /// </summary>
        internal static Icon Licon16
        {
            get { return _Licon16 ?? (_Licon16 = Icon.FromHandle(new Bitmap(16, 16).GetHicon())); }
        }
    }
}
