/*
 * Groups lists of analysis plans by string key and records which key is selected. SystemPlanList
 * is marked XmlIgnore, so the XML serializer leaves it out.
 */
using System.Collections.Generic;
using L.BrineLor.XML;
using L.BrineLor._11x5.Config;

namespace L.BrineLor._11x5.Classes {
    public class AnalysisPlanList {
        /// <summary>
        /// 当前选择的方案
        /// </summary>
        public string SelectKey { get; set; }
        /// <summary>
        /// 方案集合
        /// </summary>
        public XmlDictionary<string, List<AnalysisPlan>> PlanList { get; set; }
        /// <summary>
        /// 系统方案
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public XmlDictionary<string, List<AnalysisPlan>> SystemPlanList { get; set; }

        /// <summary>
        /// Assigns nothing, so both dictionaries start null.
        /// </summary>
        public AnalysisPlanList() {
        }
    }
}
