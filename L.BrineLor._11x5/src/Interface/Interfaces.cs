/*
 * Declares two single-method contracts, one for reloading configuration and one for refreshing
 * lottery data.
 */
namespace L.BrineLor._11x5.Interface
{
    public interface IRefreshConfig
    {
        void RefreshConfig();
    }

    /// <summary>
    /// 刷新彩票的数据
    /// </summary>
    public interface IRefreshLotteryData
    {
        void RefreshLotteryData();
    }
}
