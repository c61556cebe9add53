/*
 * 开奖提示音：按名称取程序资源里的声音(SystemConfig.LotterySoundName即"Lottery")，用SoundPlayer在后台播放。
 * 资源里没有该名称的声音就不播放；播放出错只记日志，不打断开奖刷新。
 */
using System;
using System.IO;
using System.Media;
using System.Reflection;
using L.BrineLor.Runtime;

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
            try
            {
                var sound = typeof(Properties.Resources).GetProperty(soundName, BindingFlags.Static | BindingFlags.NonPublic);
                if (sound == null || !typeof(Stream).IsAssignableFrom(sound.PropertyType))
                    return;
                new SoundPlayer((Stream)sound.GetValue(null, null)).Play();
            }
            catch (Exception e)
            {
                Log.Save("播放提示音时出错：" + e.Message + "\r\n位置：L.BrineLor._11x5.Utility.Player 函数：AutoPlay()");
            }
        }
    }
}
