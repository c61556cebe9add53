/*
 * Serializable QQ message settings: an except count and send interval, two strings OK and NO, and
 * a list of window entries.
 */
using System;
using System.Collections.Generic;

namespace L.BrineLor.PL5.Classes
{
    /// <summary>
    /// QQ消息配置
    /// </summary>
    [Serializable]
    public class QQConfig
    {
        /// <summary>
        /// QQ消息发送例外期数
        /// </summary>
        public int ExceptCount { get; set; }
        /// <summary>
        /// QQ消息循环发送时间间隔
        /// </summary>
        public int SendInterval { get; set; }
        public string OK { get; set; }
        public string NO { get; set; }
        public List<string> QQWindowList { get; set; }
    }
}
