namespace L.BrineLor.KL8.Interface
{
    /// <summary>
    /// 刷新参数
    /// </summary>
    public interface IRefreshConfig
    {
        /// <summary>
        /// 刷新参数
        /// </summary>
        void RefreshConfig();
    }

    /// <summary>
    /// Implemented by views that reload after the draw history changes.
    /// </summary>
    public interface IRefreshLotteryData
    {
        void RefreshLotteryData();
    }
}
