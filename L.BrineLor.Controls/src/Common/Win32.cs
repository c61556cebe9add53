using System;
using System.Runtime.InteropServices;

namespace L.BrineLor.Controls.Common
{
    /// <summary>
    /// Windows API
    /// </summary>
    public static class Win32
    {
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
        private static extern bool SystemParametersInfoApi(int uAction, int uParam, ref IntPtr pvParam, int fWinIni);

        /// <summary>
        /// 查询或设置系统参数(没有user32入口的系统(如Mono)上不做任何操作，返回false)
        /// </summary>
        public static bool SystemParametersInfo(int uAction, int uParam, ref IntPtr pvParam, int fWinIni)
        {
            try
            {
                return SystemParametersInfoApi(uAction, uParam, ref pvParam, fWinIni);
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }
    }
}
