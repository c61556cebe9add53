using System;
using System.Windows.Forms;
using L.BrineLor._11x5.Config;
using L.BrineLor.Runtime;

namespace L.BrineLor._11x5
{
    /// <summary>
    /// 用途：群发参数配置窗口
    /// 日期：2013年12月22日
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class frmQQSendConfig : ProjectWebForm
    {
        #region [构造函数]
        /// <summary>
        /// 用途： 构造函数
        /// 日期： 2014年5月13日
        /// </summary>
        public frmQQSendConfig()
        {
            Text = "QQ群发参数设置";
            Size = new System.Drawing.Size(700, 500);
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            StartPosition = FormStartPosition.CenterParent;
            LoadUrl = "Html\\frmQQSendConfig.html";
            // The form stays invisible until HTMLInitCompleted sets Opacity to 1, so the page is
            // never shown half loaded.
            Opacity = 0;
        }
        #endregion
        #region [HTML加载完毕之后执行]
        /// <summary>
        /// HTML加载完后执行
        /// </summary>
        public void HTMLInitCompleted()
        {
            Opacity = 1d;
            Activate();

            //ESC关闭
            SetEscClose();

            //加载数据
            ExJs("$('#txtExceptCount').val(" + Session.UserConfig.QQConfig.ExceptCount + ");");
            ExJs("$('#txtSendInterval').val(" + Session.UserConfig.QQConfig.SendInterval + ");");
            // Backslashes are escaped first and quotes after, so each added backslash is not
            // escaped a second time. Text such as a'b becomes a\'b inside the single-quoted JS
            // string.
            ExJs("$('#txtOK').val('" + Session.UserConfig.QQConfig.OK.Replace("\\", "\\\\").Replace("'", "\\'") + "');");
            ExJs("$('#txtNO').val('" + Session.UserConfig.QQConfig.NO.Replace("\\", "\\\\").Replace("'", "\\'") + "');");
            // CRLF is turned into a \r\n escape because a raw line break would end the JS string
            // literal.
            ExJs("$('#txtQQContent').val('" + Session.UserConfig.QQContent.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r\n", "\\r\\n") + "');");
        }
        #endregion
        #region [保存]
        /// <summary>
        /// 用途：保存
        /// 日期：2014年5月10日
        /// </summary>
        public void Save()
        {
            // An empty or non-numeric count is refused with a warning before anything is changed,
            // and the dialog stays open.
            int exceptCount, sendInterval;
            if (!int.TryParse("" + ExJsGet("$('#txtExceptCount').val();"), out exceptCount) || !int.TryParse("" + ExJsGet("$('#txtSendInterval').val();"), out sendInterval))
            {
                Warning("发送期数和发送间隔必须是整数！");
                return;
            }
            Session.UserConfig.QQConfig.ExceptCount = exceptCount;
            Session.UserConfig.QQConfig.SendInterval = sendInterval;
            Session.UserConfig.QQConfig.OK = ("" + ExJsGet("$('#txtOK').val();")).Trim();
            Session.UserConfig.QQConfig.NO = ("" + ExJsGet("$('#txtNO').val();")).Trim();
            // The browser returns bare LF line breaks, which are changed back to CRLF to match how
            // the content is stored.
            Session.UserConfig.QQContent = ("" + ExJsGet("$('#txtQQContent').val();")).Replace("\n", "\r\n");
            if (!Session.UserConfig.SaveQQConfig())
            {
                // On a failed save the dialog stays open, so the user can retry with the entered
                // values.
                Error("保存失败，请重试，详细信息请查看日志文件！");
                return;
            }
            Close();
        }
        #endregion
        #region [恢复默认]
        /// <summary>
        /// 用途：恢复默认
        /// 日期：2014年5月10日
        /// </summary>
        public void ToDefault()
        {
            ExJs("$('#txtExceptCount').val(10);");
            ExJs("$('#txtSendInterval').val(100);");
            ExJs("$('#txtOK').val('中');");
            ExJs("$('#txtNO').val('挂');");
            ExJs("$('#txtQQContent').val('" + SystemConfig.DefaultQQContent.Replace("'", "\\'").Replace("\r\n", "\\r\\n") + "');");
        }
        #endregion
    }
}
