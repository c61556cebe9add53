using System;

namespace L.BrineLor._11x5.Classes
{
    /// <summary>
    /// 开奖号码数据
    /// </summary>
    [Serializable()]
    public class LotteryData
    {
        /// <summary>
        /// 开奖日期
        /// </summary>
        public string OpenDate { set; get; }
        /// <summary>
        /// 开奖期号
        /// </summary>
        public string Expect { set; get; }
        /// <summary>
        /// 开奖时间
        /// </summary>
        public string OpenTime { set; get; }
        /// <summary>
        /// 开奖号由5个号码组成
        /// </summary>
        public string OpenCode { set; get; }
        /// <summary>
        /// 取前几天的开奖数据，默认为0表示取全部
        /// </summary>
        public int Num { set; get; }
    }
}
