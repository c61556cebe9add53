/*
 * Holds one user's login, saved-login and licence details as a serializable record whose
 * auto-properties do no validation. Unset members keep their defaults: null strings, false flags,
 * UType 0 and ETime at DateTime.MinValue. Nothing here links IsEndless to ETime.
 */
using System;

namespace L.BrineLor._11x5.Classes
{
    /// <summary>
    /// 用户信息
    /// </summary>
    [Serializable()]
    public class User
    {
        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { set; get; }
        /// <summary>
        /// 登录名
        /// </summary>
        public string LoginName { set; get; }
        /// <summary>
        /// 登录密码
        /// </summary>
        public string LoginPassword { set; get; }
        /// <summary>
        /// 是否记住密码
        /// </summary>
        public bool IsRememberPassword { set; get; }
        /// <summary>
        /// 是否自动登录
        /// </summary>
        public bool IsAutoLogin { set; get; }
        /// <summary>
        /// 账户类型（1：普通系统用户 2：代理 3：金皇冠/钻石会员）
        /// </summary>
        public int UType { set; get; }
        /// <summary>
        /// 授权是否永久
        /// </summary>
        public bool IsEndless { set; get; }
        /// <summary>
        /// 授权截止日期
        /// </summary>
        public DateTime ETime { set; get; }
        /// <summary>
        /// 上次选择的产品
        /// </summary>
        public string SelectProductKey
        {
            // The accessors have no checks, so any string, including empty, is stored and returned
            // as given.
            set;
            get;
        }
    }
}
