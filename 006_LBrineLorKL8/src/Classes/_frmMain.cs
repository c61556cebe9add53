using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using L.BrineLor.XML;
using L.BrineLor.KL8.Classes;
using L.BrineLor.KL8;
using L.BrineLor.FilePackage;
using L.BrineLor.KL8.Config;

namespace L.BrineLor.KL8.Classes {
    /// <summary>
    /// 配置信息
    /// </summary>
	public class Config {
		public Config(){
			// Automatic data lookup is on by default; every other flag defaults to false.
			IsAutoLotteryData = true;
		}
		/// <summary>
		/// 是否自动查询期数
		/// </summary>	
		public bool IsAutoLotteryData { get; set; }
		/// <summary>
		/// 是否自动QQ群发
		/// </summary>
		public bool IsAutoQQSend { get; set; }
		/// <summary>
		/// 最后一次比对的期数
		/// </summary>
		public string LastExcept { get; set; }
		/// <summary>
		/// 是否具有提示声
		/// </summary>
		public bool IsSound { get; set; }
		/// <summary>
		/// 预测工具的版本
		/// </summary>
		public double VerTool { get; set; }
	}

}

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
            Opacity = 0;
        }

        public void HTMLInitCompleted()
        {
            Opacity = 1;
            Activate();

            SetEscClose();

            // The form starts fully transparent and only becomes visible here, so the user never
            // sees the page before its fields are filled.
            ExJs("$('#txtExceptCount').val(" + Session.UserConfig.QQConfig.ExceptCount + ");");
            ExJs("$('#txtSendInterval').val(" + Session.UserConfig.QQConfig.SendInterval + ");");
            // Backslashes are escaped first and single quotes after, because each value is inserted
            // into a single-quoted script string literal; an unescaped quote would end it early.
            ExJs("$('#txtOK').val('" + Session.UserConfig.QQConfig.OK.Replace("\\", "\\\\").Replace("'", "\\'") + "');");
            ExJs("$('#txtNO').val('" + Session.UserConfig.QQConfig.NO.Replace("\\", "\\\\").Replace("'", "\\'") + "');");
            // CRLF pairs become the two-character sequence \r\n so the script literal stays on one
            // line and the textarea receives real line breaks.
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
            Session.UserConfig.QQConfig.ExceptCount = exceptCount;
            Session.UserConfig.QQConfig.SendInterval = sendInterval;
            Session.UserConfig.QQConfig.OK = (ExJsGet("$('#txtOK').val();") + "").Trim();
            Session.UserConfig.QQConfig.NO = (ExJsGet("$('#txtNO').val();") + "").Trim();
            // The page returns bare LF line breaks; they are turned back into CRLF so stored
            // content matches the CRLF form that HTMLInitCompleted escapes when loading.
            Session.UserConfig.QQContent = (ExJsGet("$('#txtQQContent').val();") + "").Replace("\n", "\r\n");

            // On failure the dialog stays open with the edited values, so the user can retry.
            if (!Session.UserConfig.SaveQQConfig()) {   //如果保存失败
                Error("保存失败，请重试，详细信息请查看日志文件！");
                return;
            }

            Close();
        }
        /// <summary>
        /// 恢复默认设置
        /// </summary>
        public void ToDefault() {
            ExJs("$('#txtExceptCount').val(10);");
            ExJs("$('#txtSendInterval').val(100);");
            ExJs("$('#txtOK').val('中');");
            ExJs("$('#txtNO').val('挂');");
            ExJs("$('#txtQQContent').val('" + SystemConfig.DefaultQQContent.Replace("'", "\\'").Replace("\r\n", "\\r\\n") + "');");
        }
    }
}

namespace L.BrineLor.KL8 {
    [ComVisible(true)]
    public class frmGroupNumberName : ProjectWebForm {
        public frmGroupNumberName() {
            GroupNumberName = "";
            Text = "请输入方案名称";
            Size = new Size(250, 120);
            MinimizeBox = false;
            MaximizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            LoadUrl = @"Html\frmGroupNumberName.html";
        }

        /// <summary>
        /// 得到的名称
        /// </summary>
        public string GroupNumberName;

        public void HTMLInitCompleted() {
            SetEscClose();

            // Pre-fills any name the caller set before showing the dialog and selects it for
            // overwriting.
            ExJs("$('#txtName').val('" + GroupNumberName.Replace("'", "\\'") + "').select();");
        }

        public void Sure() {
            GroupNumberName = ExJsGet("$('#txtName').val();").ToString().Trim();

            // The name is trimmed first, so whitespace-only input counts as empty.
            if (GroupNumberName == "") {
                Msg("方案名称不能为空！");
                ExJs("$('#txtName').focus();");
                return;
            }

            // Names are dictionary keys, so a duplicate is rejected rather than overwriting an
            // existing plan.
            if (Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.ContainsKey(GroupNumberName)) {
                Msg("方案名称【" + GroupNumberName + "】已存在！");
                ExJs("$('#txtName').select();");
                return;
            }

            // Setting DialogResult closes a modal dialog; the caller reads GroupNumberName only
            // when the result is OK.
            DialogResult = DialogResult.OK;
        }
    }
}
