/*
 * Declares a callback that takes a MessageProcess instance and a message string.
 */
namespace L.BrineLor._11x5
{
    public delegate void MessageProcessHander(MessageProcess mp, string message);
}

/*
 * Declares a callback that receives a LotteryDataService instance and returns nothing.
 */
namespace L.BrineLor._11x5.Service
{
    public delegate void LotteryDataServiceHander(LotteryDataService getNewLotteryData);
}
