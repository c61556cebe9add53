using System;

namespace L.BrineLor._11x5.Classes
{
    /// <summary>
    /// 用途：彩票公式类
    /// 日期：2013年1月24日
    /// </summary>
    [Serializable]
    public class LotteryFormula
    {
        /// <summary>
        /// 公式唯一键值
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// 准确率
        /// </summary>
        public decimal CorrectRate { get; set; }
        /// <summary>
        /// ok次数
        /// </summary>
        public int OKCycle { get; set; }
        /// <summary>
        /// 上一次开奖连接公式对应的期号
        /// </summary>
        public int LastPeriod { get; set; }
        /// <summary>
        /// 当前连肯次数
        /// </summary>
        public int CurrentLinkYes { get; set; }
        /// <summary>
        /// 当前连否次数
        /// </summary>
        public int CurrentLinkNo { get; set; }
        /// <summary>
        /// 历史最大连肯次数
        /// </summary>
        public int HistoryMaxLinkYes { get; set; }
        /// <summary>
        /// 历史最大连否次数
        /// </summary>
        public int HistoryMaxLinkNo { get; set; }
        /// <summary>
        /// 例外号码集合
        /// </summary>
        public XmlDictionary<string, string> ExceptNumbers { get; set; }
        /// <summary>
        /// 卡定码
        /// </summary>
        public int FixedCode { get; set; }
        /// <summary>
        /// 制作方案期数
        /// </summary>
        public int PlanCycle { get; set; }
        /// <summary>
        /// 当前执行号码
        /// </summary>
        public string CurNumbers { get; set; }
        /// <summary>
        /// 显示运算结果
        /// </summary>
        public string ShowNumbers { get; set; }
   
    }
}
