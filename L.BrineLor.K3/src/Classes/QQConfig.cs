using System;
using System.Collections.Generic;

namespace L.BrineLor.K3.Classes
{
    /// <summary>
    /// 用途：QQ配置类
    /// 日期：2014年5月10日
    /// </summary>
    [Serializable]
    public class QQConfig
    {
        /// <summary>
        /// 例外数
        /// </summary>
        public int ExceptCount { get; set; }
        /// <summary>
        /// 发送间隔
        /// </summary>
        public int SendInterval { get; set; }
        /// <summary>
        /// 标识【对】
        /// </summary>
        public string OK { get; set; }
        /// <summary>
        /// 标识【错】
        /// </summary>
        public string NO { get; set; }
        /// <summary>
        /// QQ小窗口列表
        /// </summary>
        public List<string> QQWindowList { get; set; }
    }
}
