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
}
