/*
 * Settings for one play: a formula key, a fixed code, a plan cycle length, a QQ sending flag, and
 * formula entries nested by string key, then int key.
 */
using L.BrineLor.XML;

namespace L.BrineLor.PL5.Classes
{
    public class PlayInfo
    {
        public string FormulaKey { get; set; }
        public int FixedCode { get; set; }
        /// <summary>
        /// 方案循环期数
        /// </summary>
        public int PlanCycel { get; set; }
        public bool IsQQSend { get; set; }
        public XmlDictionary<string,XmlDictionary<int, LotteryFormulaMin>> FormulaList { get; set; }
    }
}
