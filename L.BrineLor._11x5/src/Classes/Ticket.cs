namespace L.BrineLor._11x5.Classes
{
    /// <summary>
    /// 玩法
    /// </summary>
    public class Ticket
    {
        #region 属性
        /// <summary>
        /// 玩法名称
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// 玩法键值
        /// </summary>
        public string ProductKey { get; set; }
        /// <summary>
        /// 期数
        /// </summary>
        public int ExceptCount { get; set; }
        /// <summary>
        /// 号码个数
        /// </summary>
        public int NumCount { get; set; }
        /// <summary>
        /// 预测工具的版本
        /// </summary>
        public double ProductVer { get; set; }
        #endregion

        #region 重写ToString()
        /// <summary>
        /// 重写ToString()
        /// </summary>
        public override string ToString()
        {
            // The product name is what list controls show for this item.
            return this.ProductName;
        }
        #endregion
    }
}
