using System;

namespace L.BrineLor.PL5.Classes
{
    /// <summary>
    /// 用途：开奖数据类（插值列计算等还有迁移设置数据）
    /// 日期：2013年8月1日
    /// 修改日期：2013年9月16日    修改内容：增加开奖时间
    /// 说明：类名和属性名必须与Json串一致，区分大小写
    /// </summary>
    [Serializable]
    public class LotteryData
    {
        /// <summary>
        /// 开奖日期
        /// </summary>
        public string OpenDate { get; set; }
        /// <summary>
        /// 开奖期号
        /// </summary>
        public string Expect { get; set; }
        /// <summary>
        /// 开奖时间
        /// </summary>
        public string OpenTime { get; set; }
        /// <summary>
        /// 开奖号码
        /// </summary>
        public string OpenCode { get; set; }
        /// <summary>
        /// 结果列数据
        /// </summary>
        public int Num { get; set; }
    }
}
