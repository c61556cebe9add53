using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using L.BrineLor.XML;
using L.BrineLor._11x5.Classes;
using L.BrineLor.FilePackage;
using L.BrineLor;

namespace L.BrineLor._11x5.Classes {
    /// <summary>
    /// Holds the indicator items, the excluded conditions and the resulting numbers of one formula,
    /// in XML-serializable form.
    /// </summary>
    public class LotteryFormulaMin {
        /// <summary>
        /// 指标项集合
        /// </summary>
        public XmlDictionary<string, string> LotteryItem { get; set; }
        /// <summary>
        /// 排除的条件
        /// </summary>
        public XmlDictionary<string, string> ExceptNumbers { get; set; }
        /// <summary>
        /// 各个指标执行实操作的结果
        /// </summary>
        public string CurNumbers { get; set; }

        public LotteryFormulaMin() { 
        }
    }
    /// <summary>
    /// SelectKey is expected to be a key of GroupNumberPlanList; frmGroupNumberName checks new
    /// names against that dictionary.
    /// </summary>
    public class GroupNumberPlan {
        /// <summary>
        /// 当前选择的方案
        /// </summary>
        public string SelectKey { get; set; }
        /// <summary>
        /// 所有方案
        /// </summary>
        public XmlDictionary<string, List<GroupCondition>> GroupNumberPlanList { get; set; }

        public GroupNumberPlan() {
        }
    }
}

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
