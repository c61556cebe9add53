using System;

namespace L.BrineLor._11x5.Classes
{
    /// <summary>
    /// 下拉框选项
    /// </summary>
    [Serializable]
    public class ComboxItem
    {
        /// <summary>
        /// 文本
        /// </summary>
        public string text { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public string value { get; set; }
        /// <summary>
        /// 重载
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The list and combo boxes show ToString, so the item shows its text while value stays
            // hidden.
            return this.text;
        }
    }
}
