using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using L.BrineLor.XML;
using L.BrineLor._11x5.Classes;
using L.BrineLor.FilePackage;
using L.BrineLor._11x5.Config;

namespace L.BrineLor._11x5 {
    [ComVisible(true)]
    public class frmFormulaName : ProjectWebForm {
        /// <summary>
        /// The given name is shown pre-selected when the page finishes loading, so the user can
        /// keep it or type over it.
        /// </summary>
        public frmFormulaName(string name) {
            FormulaName = "";
            FormulaName = name;
            Text = "请输入公式的主体名称";
            Size = new Size(300, 153);
            MinimizeBox = false;
            MaximizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            LoadUrl = @"Html\frmFormulaName.html";
        }

        /// <summary>
        /// 公式的主体名称
        /// </summary>
        public string FormulaName;

        public void HTMLInitCompleted() {
            SetEscClose();

            ExJs("$('#txtName').val('" + FormulaName.Replace("'", "\\'") + "').select();");
        }

        public void Sure() {
            FormulaName = ExJsGet("$('#txtName').val();").ToString().Trim();

            if (FormulaName == "") {
                Warning("名称不能为空！");
                ExJs("$('#txtName').focus();");
                return;
            }

            // Returns OK with the trimmed name; unlike group plan names, uniqueness is not checked
            // here.
            DialogResult = DialogResult.OK;
        }
    }
}
