using System;

namespace L.BrineLor._11x5.Classes
{
    /// <summary>
    /// 自定义分析计划
    /// </summary>
    [Serializable]
    public class AnalysisPlan
    {
        /// <summary>
        /// 是否为系统方案
        /// </summary>
        public bool IsSystemPlan { set; get; }
    }
}
