namespace L.BrineLor.Socket
{
    /// <summary>
    /// 消息命令
    /// </summary>
    public enum CommandType
    {
        /// <summary>
        /// 登录
        /// </summary>
        UserLogin,
        /// <summary>
        /// 获取最新开奖数据
        /// </summary>
        GetNewLotteryData,
        /// <summary>
        /// 成功
        /// </summary>
        OK,
        /// <summary>
        /// 开奖数据
        /// </summary>
        LotteryData,
        /// <summary>
        /// 被迫下线
        /// </summary>
        LoginOffline,
        /// <summary>
        /// 失败，Data为提示文字
        /// </summary>
        Error
    }
}
