using System;
using System.Collections.Generic;

namespace L.BrineLor._11x5.Classes
{
    /// <summary>
    /// QQ发送配置
    /// </summary>
    [Serializable]
    public class QQConfig
    {
        /// <summary>
        /// Given the default of 10 when no saved config exists.
        /// </summary>
        public int ExceptCount { get; set; }
        /// <summary>
        /// 发送间隔时间
        /// </summary>
        public int SendInterval { get; set; }
        /// <summary>
        /// 中标记
        /// </summary>
        public string OK { get; set; }
        /// <summary>
        /// 挂标记
        /// </summary>
        public string NO { get; set; }
        /// <summary>
        /// QQ窗口列表
        /// </summary>
        public List<string> QQWindowList { get; set; }
    }
}
