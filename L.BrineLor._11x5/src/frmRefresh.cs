using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using L.BrineLor._11x5.Config;

namespace L.BrineLor._11x5
{
    /// <summary>
    /// 更新日志窗口
    /// </summary>
    [ComVisible(true)]
    public class frmRefresh : ProjectWebForm
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public frmRefresh()
        {
            this.Text = SystemConfig.BrandsName + "软件 - 更新日志";
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Size = new Size(500, 420);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;//设置窗口居中
            this.LoadUrl = @"Html\frmRefresh.html";
            // Hidden until HTMLInitCompleted runs, so the unfinished page is never shown.
            this.Opacity = 0;
        }

        /// <summary>
        /// Called from the page script when the HTML has loaded. It shows the window and lets Esc
        /// close it.
        /// </summary>
        public void HTMLInitCompleted()
        {
            this.Opacity = 1;
            this.Activate();
            this.SetEscClose();
        }
    }
}
