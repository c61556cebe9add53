namespace L.BrineLor._3DPL3
{
    /// <summary>
    /// Receives the MessageProcess that raised the message together with its text.
    /// </summary>
    public delegate void MessageProcessHander(MessageProcess mp, string message);
}

namespace L.BrineLor._3DPL3.Service
{
    /// <summary>
    /// Receives the LotteryDataService instance that raised the event.
    /// </summary>
    public delegate void LotteryDataServiceHander(LotteryDataService getNewLotteryData);
}
