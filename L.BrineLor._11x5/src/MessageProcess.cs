/*
 * Sends request messages over a TCP client and blocks each caller until the reply with the same
 * key arrives. The client's receive handler stores each reply in a dictionary under its key, and
 * ReciveMessage polls for that key and removes the entry, with both sides locking the dictionary.
 * A LoginOffline command skips the dictionary and raises the LoginOffline event instead. UserLogin
 * and GetNewLotteryData each build a name-value payload, send it, then wait on its key, so they
 * return null when no reply comes within 60 seconds.
 */
using System;
using System.Collections.Generic;
using L.BrineLor.XML;

namespace L.BrineLor._11x5
{
    public class MessageProcess
    {
        private MessageProcessHander loginOffline;

        /// <summary>
        /// Both accessors are Synchronized, so add and remove each lock this instance and cannot
        /// run at the same time.
        /// </summary>
        public event MessageProcessHander LoginOffline
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.loginOffline += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.loginOffline -= value;
            }
        }

        public void OnLoginOffline( string message)
        {
            if (this.loginOffline != null)
            {
                // For a multicast delegate, Target is that of the last-added handler, so that
                // handler's object decides whether the whole list is posted to its thread with
                // BeginInvoke, which returns without waiting.
                System.ComponentModel.ISynchronizeInvoke syncInvoke = this.loginOffline.Target as System.ComponentModel.ISynchronizeInvoke;
                if (syncInvoke != null && syncInvoke.InvokeRequired)
                {
                    object[] param = new object[] { this, message };
                    syncInvoke.BeginInvoke(this.loginOffline, param);
                }
                else
                {
                    this.loginOffline(this, message);
                }
            }
        }

        /// <summary>
        ///  客户端
        /// </summary>
        public Socket.TCP.Client Client { get; private set; }

        /// <summary>
        /// 消息队列
        /// </summary>
        Dictionary<string, Socket.Message> MessageList = new Dictionary<string, Socket.Message>();

        public MessageProcess()
        {
            Client = new Socket.TCP.Client();
            Client.ReceiveServerMessage += new Socket.TCP.ReceiveServerMessageHander(Client_ReceiveServerMessage);
        }

        void Client_ReceiveServerMessage(object sender,Socket.Message message)
        {
            if (message.Command == Socket.CommandType.LoginOffline)
            {
                OnLoginOffline(Convert.ToString(message.Data));
            }
            else
            {
                // 接收线程写入、等待回复的线程读取，须加锁
                lock (MessageList)
                {
                    // A second reply under a key that has not been read yet replaces the first, so
                    // a waiter gets only the latest one.
                    if (MessageList.ContainsKey(message.Key))
                    {
                        MessageList[message.Key] = message;
                    }
                    else
                    {
                        MessageList.Add(message.Key, message);
                    }
                }
            }
        }

        /// <summary>
        /// 接收消息
        /// </summary>
        /// <param name="key">识别理</param>
        /// <returns></returns>
        public Socket.Message ReciveMessage(string key)
        {
            // Each pass checks for the key and removes it under the lock, then releases the lock
            // and yields with Sleep(0), so the receive handler can add replies between passes.
            Socket.Message msg = null;
            DateTime startTime = DateTime.Now;
            while (true)
            {
                lock (MessageList)
                {
                    if (MessageList.TryGetValue(key, out msg))
                    {
                        MessageList.Remove(key);
                        return msg;
                    }
                }
                // After 60 seconds with no reply the caller gets null, and a reply that arrives
                // later under this key is left in the dictionary.
                if ((DateTime.Now - startTime).TotalSeconds >= 60)
                {
                    return null;
                }
                System.Threading.Thread.Sleep(0);
            }
        }

        /// <summary>
        /// 登录方法
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="userPwd"></param>
        /// <returns></returns>
        public Socket.Message UserLogin(string userName, string userPwd, string pCode)
        {
            // The payload keys are fixed strings and the password is put in as passed; the key
            // read from msg after SendMessage is the one waited on.
            Dictionary<string,object> dic = new Dictionary<string, object>();
            dic.Add("LoginName", userName);
            dic.Add("LoginPwd", userPwd);
            dic.Add("PCode", pCode);
            dic.Add("VerKey", Config.SystemConfig.VerKey);//验证码
            dic.Add("VerName", Config.SystemConfig.VerName);//验证码
            dic.Add("SoftVer", Config.SystemConfig.SoftVer);//软件版本;

            Socket.Message msg = new Socket.Message();
            msg.Command = Socket.CommandType.UserLogin;
            msg.Data = dic;
            Client.SendMessage(msg);
            return ReciveMessage(msg.Key);
        }

        /// <summary>
        /// 获取全部开奖数据
        /// </summary>
        /// <param name="expect"></param>
        /// <returns></returns>
        public Socket.Message GetNewLotteryData(string expect)
        {
            // Carries the product key, LotteryMaxCount and the expect passed in, which
            // LotteryDataService sets to null when it holds no data.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("Key", Config.SystemConfig.Product.ProductKey);
            dic.Add("Count", Config.SystemConfig.LotteryMaxCount);
            dic.Add("Expect", expect);

            Socket.Message msg = new Socket.Message();
            msg.Command = Socket.CommandType.GetNewLotteryData;
            msg.Data = dic;
            Client.SendMessage(msg);
            return ReciveMessage(msg.Key);
        }
    }
}
