/*
 * Edits the QQ group-send settings kept in Session.UserConfig through an HTML dialog. The form
 * opens fully transparent and becomes visible in HTMLInitCompleted, which copies the stored values
 * into the page fields. Save parses the fields, writes them into the session config and persists
 * them.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using L.BrineLor.KL8.Config;

namespace L.BrineLor.KL8 {
    [ComVisible(true)]
    public class frmQQSendConfig : ProjectWebForm {
        public frmQQSendConfig() {
            Text = "QQ群发参数设置";
            Size = new Size(700, 500);
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            LoadUrl = @"Html\frmQQSendConfig.html";
            // Keeps the window invisible until HTMLInitCompleted sets Opacity to 1.
            Opacity = 0;
        }

        public void HTMLInitCompleted()
        {
            Opacity = 1;
            Activate();

            SetEscClose();

            // The two counts are inserted unquoted, as script number literals.
            ExJs("$('#txtExceptCount').val(" + Session.UserConfig.QQConfig.ExceptCount + ");");
            ExJs("$('#txtSendInterval').val(" + Session.UserConfig.QQConfig.SendInterval + ");");
            // Backslashes are escaped first and single quotes after, because each value is inserted
            // into a single-quoted script string literal; an unescaped quote would end it early.
            ExJs("$('#txtOK').val('" + Session.UserConfig.QQConfig.OK.Replace("\\", "\\\\").Replace("'", "\\'") + "');");
            ExJs("$('#txtNO').val('" + Session.UserConfig.QQConfig.NO.Replace("\\", "\\\\").Replace("'", "\\'") + "');");
            // CR LF pairs become \r\n escapes, because a raw line break inside a script string
            // literal would break the statement.
            ExJs("$('#txtQQContent').val('" + Session.UserConfig.QQContent.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r\n", "\\r\\n") + "');");
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void Save() {
            // An empty or non-numeric count is refused with a warning before anything is changed,
            // and the dialog stays open.
            int exceptCount, sendInterval;
            if (!int.TryParse(ExJsGet("$('#txtExceptCount').val();") + "", out exceptCount) || !int.TryParse(ExJsGet("$('#txtSendInterval').val();") + "", out sendInterval)) {
                Warning("发送期数和发送间隔必须是整数！");
                return;
            }
            // The values change Session.UserConfig before persisting. If the save below fails,
            // they stay changed in memory while the dialog remains open.
            Session.UserConfig.QQConfig.ExceptCount = exceptCount;
            Session.UserConfig.QQConfig.SendInterval = sendInterval;
            Session.UserConfig.QQConfig.OK = (ExJsGet("$('#txtOK').val();") + "").Trim();
            Session.UserConfig.QQConfig.NO = (ExJsGet("$('#txtNO').val();") + "").Trim();
            // Reverses the line-break escaping: text such as "a\nb" from the page is stored as
            // "a\r\nb".
            Session.UserConfig.QQContent = (ExJsGet("$('#txtQQContent').val();") + "").Replace("\n", "\r\n");

            if (!Session.UserConfig.SaveQQConfig()) {   //如果保存失败
                Error("保存失败，请重试，详细信息请查看日志文件！");
                return;
            }

            // The dialog closes only after a successful save.
            Close();
        }
        /// <summary>
        /// 恢复默认设置
        /// </summary>
        public void ToDefault() {
            // Only the page fields are reset. Session.UserConfig is untouched until Save runs.
            ExJs("$('#txtExceptCount').val(10);");
            ExJs("$('#txtSendInterval').val(100);");
            ExJs("$('#txtOK').val('中');");
            ExJs("$('#txtNO').val('挂');");
            // The default content gets the same quote and line-break escaping as in
            // HTMLInitCompleted.
            ExJs("$('#txtQQContent').val('" + SystemConfig.DefaultQQContent.Replace("'", "\\'").Replace("\r\n", "\\r\\n") + "');");
        }
    }
}
