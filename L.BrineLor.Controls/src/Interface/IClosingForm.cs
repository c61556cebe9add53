namespace L.BrineLor.Controls.Interface
{
    /// <summary>
    /// 可查询关闭状态的窗体
    /// </summary>
    public interface IClosingForm
    {
        /// <summary>
        /// 正在释放(窗体已经Close)
        /// </summary>
        bool IsClosing { get; set; }

        /// <summary>
        /// 已经释放(窗体已经Close或Dispose)
        /// </summary>
        bool IsDisposed { get; }
    }
}
