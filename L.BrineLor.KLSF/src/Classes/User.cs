using System;

namespace L.BrineLor.KLSF.Classes
{
    /// <summary>
    /// 用户
    /// </summary>
    [Serializable]
    public class User
    {
        /// <summary>
        /// 用户昵称
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// 登录名
        /// </summary>
        public string LoginName { get; set; }
        /// <summary>
        /// 登录密码
        /// </summary>
        public string LoginPassword { set; get; }
        /// <summary>
        /// 是否记住
        /// </summary>
        public bool IsRememberPassword { get; set; }
        /// <summary>
        /// 是否自动登录
        /// </summary>
        public bool IsAutoLogin { get; set; }

        /// <summary>
        /// 用户类型(0正常，1演示模式，2测试模式)
        /// </summary>
        public int UType { get; set; }
        /// <summary>
        /// 是否是永不到期软件
        /// </summary>
        public bool IsEndless { get; set; }
        /// <summary>
        /// 授权到期时间
        /// </summary>
        public DateTime ETime { get; set; }
        /// <summary>
        /// 选中的产品KEY
        /// </summary>
        public string SelectProductKey { get; set; }
    }
}
