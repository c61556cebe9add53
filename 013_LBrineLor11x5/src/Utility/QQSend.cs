// Compile-level placeholder: QQ sending is written under issue 9; until then it sends nothing.
namespace L.BrineLor._11x5.Utility
{
    /// <summary>
    /// QQ群发
    /// </summary>
    public static class QQSend
    {
        /// <summary>
        /// 发送计划信息
        /// </summary>
        public static void Send(frmMain form)
        {
        }
    }
}
