using System;

namespace L.BrineLor.QUANOLOR.Classes
{
    /// <summary>
    /// 用途：分析预测方案的映射类
    /// 日期：2013年8月3日
    /// </summary>
    [Serializable]
    public class AnalysisPlan
    {
        /// <summary>
        /// 是否是系统方案
        /// </summary>
        public bool IsSystemPlan { get; set; }
    }
}
