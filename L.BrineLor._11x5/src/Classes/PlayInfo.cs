namespace L.BrineLor._11x5.Classes
{
    /// <summary>
    /// 玩法信息
    /// </summary>
    public class PlayInfo
    {
        /// <summary>
        /// 公式Key
        /// </summary>
        public string FormulaKey { get; set; }
        /// <summary>
        /// 期号(固定数)
        /// </summary>
        public int FixedCode { get; set; }
        /// <summary>
        /// 期号(方案周期数)
        /// </summary>
        public int PlanCycel { get; set; }
        /// <summary>
        /// 是否QQ群发
        /// </summary>
        public bool IsQQSend { get; set; }
        /// <summary>
        /// 所选公式(每个公式的值为&lt;0-9,LotteryFormulaMin&gt;)
        /// </summary>
        public XmlDictionary<string, XmlDictionary<int, LotteryFormulaMin>> FormulaList { get; set; }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public PlayInfo()
        {
        }
    }
}
