/*
 * Polls the server on a background thread. When the shared client is disconnected, each pass
 * reconnects and logs in again. Then, if the client is connected and auto fetch is on, the pass
 * requests lottery data and passes the expect of the last item held. Returned items are appended
 * to the session's list, and when the last expect changes NewLotteryData is raised. Staying
 * disconnected for more than five minutes hides the open forms and shows a warning when the main
 * form is found, then restarts the application. Start replaces any running poll thread, and Stop
 * aborts it.
 */
using System;
using System.Threading;
using System.Linq;
using L.BrineLor.Runtime;
using L.BrineLor.XML;

namespace L.BrineLor._11x5.Service
{
    public class LotteryDataService
    {
        private LotteryDataServiceHander newLotteryData;

        public event LotteryDataServiceHander NewLotteryData
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.newLotteryData += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.newLotteryData -= value;
            }
        }

        public void OnNewLotteryData()
        {
            if (this.newLotteryData != null)
            {
                // Only the last-added handler's target decides whether the handler list is posted
                // asynchronously to that target's thread or called directly here.
                System.ComponentModel.ISynchronizeInvoke syncInvoke = this.newLotteryData.Target as System.ComponentModel.ISynchronizeInvoke;
                if (syncInvoke != null && syncInvoke.InvokeRequired)
                {
                    object[] param = new object[] { this };
                    syncInvoke.BeginInvoke(this.newLotteryData, param);
                }
                else
                {
                    this.newLotteryData(this);
                }
            }
        }

        Thread RefThread;

        /// <summary>
        /// Holds the time the connection was last seen up, or the time the poll thread started; the
        /// five-minute limit counts from it.
        /// </summary>
        DateTime StartTime = DateTime.Now;

        /// <summary>
        /// 开始
        /// </summary>
        public void Start()
        {
            // Aborting the old thread first keeps a single poll thread per instance when Start is
            // called again.
            if (RefThread != null)
            {
                RefThread.Abort();
            }
            RefThread = new Thread(new ThreadStart(delegate ()
            {
                StartTime = DateTime.Now;
                while (true)
                {
                    try
                    {
                        // Stays true when the client is already connected, so a fetch happens in
                        // the same pass; it is set false when reconnecting or logging in fails.
                        bool isSucess = true;
                        //连接服务器
                        if (Session.MessageProcess.Client.IsConnected == false)
                        {
                            //超过5分钟断开连接，就提示重新登录
                            if ((DateTime.Now - StartTime).TotalMinutes > 5)
                            {
                                System.Windows.Forms.MethodInvoker showDisconnectWarning = null;
                                frmMain frm = Classes.BrineLorForm.SearchForm<frmMain>();
                                if (frm != null)
                                {
                                    if (showDisconnectWarning == null)
                                    {
                                        showDisconnectWarning = delegate ()
                                        {
                                            // Forms owned by other threads are hidden by posting
                                            // Hide to them, and the rest are hidden directly.
                                            for (int i = 0; i < System.Windows.Forms.Application.OpenForms.Count; i++)
                                            {
                                                System.Windows.Forms.Form form = System.Windows.Forms.Application.OpenForms[i];
                                                if (form.InvokeRequired)
                                                    form.BeginInvoke(new System.Windows.Forms.MethodInvoker(form.Hide)); // 开奖数据窗口在自己的线程上
                                                else
                                                    form.Hide();
                                            }
                                            Controls.MessageBox box = new Controls.MessageBox("断线提醒", "已与服务器长时间断开连接，请重新登录！", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                            box.TopMost = true;
                                            box.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                                            box.ShowDialog(frm);
                                        };
                                    }
                                    // Invoke waits until the dialog is closed on frmMain's thread,
                                    // so Restart runs only after the user confirms; without a
                                    // frmMain the app restarts at once.
                                    frm.Invoke(showDisconnectWarning);
                                }
                                System.Windows.Forms.Application.Restart();
                                break;
                            }
                            // A fresh connection must log in again with the stored credentials.
                            // Any reply other than OK, or no reply within the wait, drops the
                            // connection so that the next pass retries.
                            if (Session.MessageProcess.Client.Connect(Config.SystemConfig.ServerHost, Config.SystemConfig.ServerPort))
                            {
                                Socket.Message msg = Session.MessageProcess.UserLogin(Session.User.LoginName, Session.User.LoginPassword, Config.SystemConfig.Product.ProductKey);

                                if (msg == null || msg.Command != Socket.CommandType.OK)
                                {
                                    isSucess = false;
                                    Session.MessageProcess.Client.Disconnect();
                                }
                                else
                                {
                                    // The data in the OK reply is JSON, and its ServerTime field
                                    // sets the session clock.
                                    Session.ServerTime = Convert.ToDateTime(Newtonsoft.Json.Linq.JObject.Parse(Convert.ToString(msg.Data))["ServerTime"]);
                                }
                            }
                            else
                            {
                                isSucess = false;
                            }
                        }
                        else
                        {
                            // Seeing the connection up resets the five-minute disconnect timer.
                            StartTime = DateTime.Now;
                        }

                        if (Session.MessageProcess.Client.IsConnected)
                        {
                            if (isSucess && Session.UserConfig.Config.IsAutoLotteryData)
                            {
                                GetLotteryData();
                            }
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // An abort ends the loop. Any other error is ignored below, and the loop
                        // goes on after the usual sleep.
                        break;
                    }
                    catch (Exception)
                    {
                    }
                    // The pause between passes comes from config in seconds, so a value of 10
                    // gives 10000 ms; failed passes wait the same time.
                    Thread.Sleep(Config.SystemConfig.RefLotteryDataSecond * 1000);
                }
            }));
            // The thread runs in the background, so it does not keep the process alive once the
            // forms close.
            RefThread.IsBackground = true;
            RefThread.Start();
        }

        bool IsGet = false;
        /// <summary>
        /// 获取开奖数据
        /// </summary>
        public void GetLotteryData()
        {
            // Returns at once while a fetch is running. The flag is cleared in finally, even when
            // the fetch throws.
            if (IsGet)
            {
                return;
            }
            IsGet = true;

            try
            {
                try
                {
                    string expect = null;
                    // Sends the expect of the last item held, or null when no item is held.
                    if (Session.UserConfig.LotteryDataList.Count > 0)
                    {
                        expect = Session.UserConfig.LotteryDataList.Last().Expect;
                    }
                    var msg = Session.MessageProcess.GetNewLotteryData(expect);

                    if (msg.Command == Socket.CommandType.LotteryData)
                    {
                        // The reply data is deserialized from XML into a list, and an empty list
                        // changes nothing.
                        var dataList = XMLHelper.DeserializeContent<System.Collections.Generic.List<Classes.LotteryData>>(Convert.ToString(msg.Data));
                        if (dataList.Count > 0)
                        {
                            lock (Session.UserConfig.LotteryDataList)
                            {
                                Session.UserConfig.LotteryDataList.AddRange(dataList);
                            }
                            Session.UserConfig.RefreshLotteryData();

                            // Example: the last expect held is A and the reply adds B and C. The
                            // new last is C, which differs from A, so the session refreshes and
                            // NewLotteryData fires. If the last is still A, nothing is raised.
                            if (Session.UserConfig.LotteryDataList.Last().Expect != expect)
                            {
                                Session.RefreshLotteryData();
                                OnNewLotteryData();
                            }
                        }
                    }
                }
                catch (System.Threading.ThreadAbortException ex)
                {
                    // Aborts are rethrown so that they are not logged and reach the poll loop,
                    // which then stops.
                    throw ex;
                }
                catch (Exception ex)
                {
                    Log.Save("获取最新信息时错误：" + ex.Message + "\r\n位置：L.BrineLor._11x5.GetNewLotteryData 函数：GetLotteryData()");
                }
            }
            finally
            {
                IsGet = false;
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            // Errors from aborting are ignored. RefThread is cleared after a successful abort, so
            // a later Start creates a new thread without aborting again.
            try
            {
                if (RefThread != null)
                {
                    RefThread.Abort();
                }
                RefThread = null;
            }
            catch (Exception)
            {

            }
        }
    }
}
