using System.Collections.Generic;

namespace L.BrineLor._11x5.Classes {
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
