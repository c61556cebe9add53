using System;

namespace L.BrineLor.PL5.Classes
{
    /// <summary>
    /// 登录用户
    /// </summary>
    [Serializable]
    public class User
    {
        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// 登录账号
        /// </summary>
        public string LoginName { get; set; }
        /// <summary>
        /// 登录密码
        /// </summary>
        public string LoginPassword { get; set; }
        /// <summary>
        /// 是否记住密码
        /// </summary>
        public bool IsRememberPassword { get; set; }
        /// <summary>
        /// 是否自动登录
        /// </summary>
        public bool IsAutoLogin { get; set; }
        /// <summary>
        /// 用户类型
        /// </summary>
        public int UType { get; set; }
        /// <summary>
        /// IsEndless and ETime go together. How ETime is read when IsEndless is set is decided by
        /// the caller.
        /// </summary>
        public bool IsEndless { get; set; }
        public DateTime ETime { get; set; }
        /// <summary>
        /// Key of the chosen product, presumably matching a Ticket's ProductKey.
        /// </summary>
        public string SelectProductKey { get; set; }
    }
}
