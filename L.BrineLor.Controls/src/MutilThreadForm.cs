using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using L.BrineLor.Controls.Interface;
using L.BrineLor.Controls.Common;


namespace L.BrineLor.Controls
{
    /// <summary>
    /// 多线程Form界面基类
    /// </summary>
    [ComVisible(true)]
    public class MutilThreadForm : SkinForm, IClosingForm
    {
        private bool FormIsClosed = false;

        public MutilThreadForm()
            : base()
        {
            this.BackColor = Color.White;
        }


        /// <summary>
        /// 已经释放(获取一个值，该值标识子窗体是否已经Close或Dispose 与<see cref="IsClosing" />属性功能只是命名相反)
        /// </summary>
        public new bool IsDisposed
        {
            get { return base.IsDisposed || FormIsClosed; }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            FormIsClosed = true;
        }

        /// <summary>
        /// 正在释放(获取一个值，该值标识子窗体是否已经Close)
        /// </summary>
        public bool IsClosing
        {
            get { return FormIsClosed; }
            set { ;}
        }





        /// <summary>
        /// 创建新线程执行(提升UI流畅度)
        /// </summary>
        /// <param name="method"></param>
        public void ExThread(params Common.ThreadMethodHander[] method)
        {
            for (int i = 0; i < method.Length; i++)
            {
                Thread th = new Thread(new ThreadStart(method[i].Invoke));
                th.IsBackground = true;
                th.Start();
            }
        }

        /// <summary>
        /// 创建新线程执行(提升UI流畅度)-STA单线程公寓模式（解决COM对象操作错误）
        /// </summary>
        /// <param name="method"></param>
        public void ExThreadSTA(params Common.ThreadMethodHander[] method)
        {
            for (int i = 0; i < method.Length; i++)
            {
                Thread thread = new Thread(new ThreadStart(method[i].Invoke));
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }

        /// <summary>
        /// 创建新线程实例(不执行)
        /// </summary>
        /// <param name="method"></param>
        public Thread ThreadNew(Common.ThreadMethodHander method)
        {
            Thread th = new Thread(new ThreadStart(method.Invoke));
            th.IsBackground = true;
            return th;
        }

        /// <summary>
        /// 创建新线程实例(不执行)-STA单线程公寓模式（解决COM对象操作错误）
        /// </summary>
        /// <param name="threadMethodHander"></param>
        public Thread ThreadNewSTA(Common.ThreadMethodHander threadMethodHander)
        {
            Thread thread = new Thread(new ThreadStart(threadMethodHander.Invoke));
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            return thread;
        }
    }
}
