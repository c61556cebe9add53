// Compile-level placeholder: the sound player is written under issue 9; until then it plays nothing.
namespace L.BrineLor._11x5.Utility
{
    /// <summary>
    /// 声音播放
    /// </summary>
    public static class Player
    {
        /// <summary>
        /// 播放提示音
        /// </summary>
        public static void AutoPlay(string soundName)
        {
        }
    }
}
