/*
 * Declares a callback that receives a LotteryDataService instance and returns nothing.
 */
namespace L.BrineLor._11x5.Service
{
    public delegate void LotteryDataServiceHander(LotteryDataService getNewLotteryData);
}
