using System;
using System.Collections.Generic;

namespace L.BrineLor._11x5.Classes
{
    #region 开奖数据对比
    public class LotteryDataComparer
        : IEqualityComparer<LotteryData>
    {
        #region 比较数据
        /// <summary>
        /// 比较数据
        /// </summary>
        public bool Equals(LotteryData a, LotteryData b)
        {
            return a.Expect.ToLower().Equals(b.Expect.ToLower());
        }
        #endregion

        #region 获取哈希码
        /// <summary>
        /// 获取哈希码
        /// </summary>
        public int GetHashCode(LotteryData lotteryData)
        {
            // Every draw returns the same hash, so hashing operations such as Distinct fall back
            // to calling Equals on each pair.
            return 0;
        }
        #endregion
     
    }
    #endregion
}
