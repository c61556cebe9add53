using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using L.BrineLor._11x5.Config;

namespace L.BrineLor._11x5 {
    [ComVisible(true)]
    public class frmAbout : ProjectWebForm {
        public frmAbout() {
            Text = "关于";
            Size = new Size(300, 180);
            MinimizeBox = false;
            MaximizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            LoadUrl = @"Html\frmAbout.html";
        }

        public void HTMLInitCompleted() {
            SetEscClose();

            ExJs("$('#spanSoftName').html('" + SystemConfig.SoftName.Replace("'", "\\'") + "').select();");
            // The displayed version is SystemConfig.SoftVer, not read from Config.VerTool.
            ExJs("$('#spanSoftVer').html('" + SystemConfig.SoftVer.ToString().Replace("'","\\'")+ "').select();");
            ExJs("$('#spanSite').html('" + "http://site.example/".Replace("'", "\\'") + "').select();");
        }

        public void OpenSite() {
            // Opens the address in the system's default handler for the URL, usually the browser.
            System.Diagnostics.Process.Start("http://site.example/");
        }
    }
}
