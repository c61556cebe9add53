using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using L.BrineLor._11x5.Classes;

namespace L.BrineLor._11x5 {
    [ComVisible(true)]
    public class frmAnalysisPlan : ProjectWebForm {
        public frmAnalysisPlan() {
            Text = "分析方案管理";
            Size = new Size(780, 630);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            LoadUrl = @"Html\frmAnalysisPlan.html";
        }

        /// <summary>
        /// 统计方案（由综合统计窗口传入，SelectKey为选定的方案）
        /// </summary>
        public AnalysisPlanList AnalysisPlanList;

        public void HTMLInitCompleted(){
            // 系统方案在前，自定义方案在后
            var data = new List<ComboxItem>();
            foreach (var plans in new[] { AnalysisPlanList.SystemPlanList, AnalysisPlanList.PlanList })
                foreach (var pair in plans)
                    data.Add(new ComboxItem { text = pair.Key, value = pair.Key });
            ExJs("$('#selectPlan').combobox('loadData', " + Newtonsoft.Json.JsonConvert.SerializeObject(data) + ").combobox('select', " + Newtonsoft.Json.JsonConvert.SerializeObject(AnalysisPlanList.SelectKey) + ");");
        }

        /// <summary>
        /// 选定方案
        /// </summary>
        public void Sure(){
            AnalysisPlanList.SelectKey = System.Convert.ToString(ExJsGet("$('#selectPlan').combobox('getValue');"));
            DialogResult = DialogResult.OK;
        }
    }
}
