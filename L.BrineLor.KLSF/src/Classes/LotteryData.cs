namespace L.BrineLor.KLSF.Classes
{
    using System;

    /// <summary>
    /// 开奖数据
    /// </summary>
    [Serializable]
    public class LotteryData
    {
        /// <summary>
        /// 当前开奖日期
        /// </summary>
        public string OpenDate { get; set; }
        /// <summary>
        /// 当前开奖期号
        /// </summary>
        public string Expect { get; set; }
        /// <summary>
        /// 当前开奖时间
        /// </summary>
        public string OpenTime { get; set; }
        /// <summary>
        /// 开奖号码，多个之间以逗号分隔
        /// </summary>
        public string OpenCode { get; set; }
        /// <summary>
        /// 开奖数据序号
        /// </summary>
        public int Num { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public LotteryData()
        {
        }
    }
}
