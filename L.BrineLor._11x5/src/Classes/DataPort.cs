using System;

namespace L.BrineLor._11x5.Classes
{
    /// <summary>
    /// 开奖数据接口
    /// </summary>
    [Serializable]
    public class DataPort
    {
        /// <summary>
        /// 数据分割符
        /// </summary>
        public string DataSplit { get; set; }
        /// <summary>
        /// 号码分割符
        /// </summary>
        public string NumberSplit { get; set; }
    }
}
