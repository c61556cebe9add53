using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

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
