namespace L.BrineLor.PL5.Interface
{
    public interface IRefreshLotteryData
    {
        /// <summary>
        /// Implemented by screens whose shown draw results must be reloaded when new draw data
        /// arrives.
        /// </summary>
        void RefreshLotteryData();
    }
}
