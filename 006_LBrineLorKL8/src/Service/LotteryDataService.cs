namespace L.BrineLor.KL8.Service
{
    /// <summary>
    /// Receives the LotteryDataService instance that raised the event.
    /// </summary>
    public delegate void LotteryDataServiceHander(LotteryDataService getNewLotteryData);
}
