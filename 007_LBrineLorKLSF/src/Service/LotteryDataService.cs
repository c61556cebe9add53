using L.BrineLor.KLSF.Entity;
using Newtonsoft.Json;

namespace L.BrineLor.KLSF.Service
{
    /// <summary>
    /// Raised with the service instance itself, so a handler reads the new draw data from that
    /// instance.
    /// </summary>
    public delegate void LotteryDataServiceHander(LotteryDataService getNewLotteryData);
}
