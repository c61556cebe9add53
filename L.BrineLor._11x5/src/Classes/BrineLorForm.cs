/*
 * Scans Application.OpenForms in order and returns the first form of type T, or null if none is
 * open.
 */
using System.Windows.Forms;

namespace L.BrineLor._11x5.Classes
{
    /// <summary>
    /// 窗体查找
    /// </summary>
    public static class BrineLorForm
    {
        /// <summary>
        /// 查找已打开的T类型窗体，没有则返回null
        /// </summary>
        public static T SearchForm<T>() where T : Form
        {
            for (int i = 0; i < Application.OpenForms.Count; i++)
            {
                if (Application.OpenForms[i] is T)
                {
                    // The is test also accepts forms derived from T.
                    return (T)Application.OpenForms[i];
                }
            }
            return null;
        }
    }
}
