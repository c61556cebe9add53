using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace L.BrineLor._11x5
{
    /// <summary>
    /// 综合统计
    /// </summary>
    [ComVisible(true)]
    public class frmComplexAnalysis : ProjectWebForm
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public frmComplexAnalysis()
            : base()
        {
            this.Text = "综合统计";
            this.Size = new System.Drawing.Size(1000, 700);
            // Sets a minimum size so the statistics page layout does not collapse when the window
            // is made smaller.
            this.MinimumSize = new System.Drawing.Size(680, 500);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.LoadUrl = @"Html\frmComplexAnalysis.html";
        }
        /// <summary>
        /// 统计方案
        /// </summary>
        public Classes.AnalysisPlanList AnalysisPlanList = new Classes.AnalysisPlanList { PlanList = new XmlDictionary<string, List<Classes.AnalysisPlan>>(), SystemPlanList = new XmlDictionary<string, List<Classes.AnalysisPlan>>() };
        /// <summary>
        /// HTML加载完成时调用该方法
        /// </summary>
        public void HTMLInitCompleted()
        {
        }
        /// <summary>
        /// 统计方案管理
        /// </summary>
        public void AnalysisPlanManage()
        {
            // Disposed once closed: a closed modal form is only hidden.
            using (frmAnalysisPlan frmAnalysisPlan = new frmAnalysisPlan())
            {
                frmAnalysisPlan.AnalysisPlanList = AnalysisPlanList;
                // Opened modally with this form as owner, so the plan manager blocks and stays centred
                // over the statistics window.
                frmAnalysisPlan.ShowDialog(this);
            }
        }
    }
}
