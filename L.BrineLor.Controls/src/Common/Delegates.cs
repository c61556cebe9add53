using System.Windows.Forms;

namespace L.BrineLor.Controls.Common
{
    /// <summary>
    /// 线程执行的方法
    /// </summary>
    public delegate void ThreadMethodHander();

    /// <summary>
    /// 子窗体关闭时返回对话框结果
    /// </summary>
    public delegate void DialogResultHandler(DialogResult result);

    /// <summary>
    /// 带参数的回调
    /// </summary>
    public delegate void ParamsHandler(params object[] Params);

    /// <summary>
    /// 在主线程中执行回调
    /// </summary>
    public delegate void CallbackParamsHandler(Control sender, ParamsHandler callback, params object[] Params);
}
