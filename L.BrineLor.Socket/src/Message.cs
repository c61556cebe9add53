/*
 * Carries one command between client and server; the Key ties a reply to its request, and Data
 * holds the payload.
 */
using System;

namespace L.BrineLor.Socket
{
    /// <summary>
    /// 消息，在线路上为一行JSON：{"Key":..,"Command":"命令名","Data":..}
    /// </summary>
    public class Message
    {
        public Message()
        {
            // Each new message gets its own GUID key, so requests need no key set by hand.
            Key = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// 识别码，回复与请求相同
        /// </summary>
        public string Key { get; set; }

        public CommandType Command { get; set; }

        /// <summary>
        /// 请求时为Dictionary&lt;string,object&gt;；收到时为字符串（对象为其JSON文本）
        /// </summary>
        public object Data { get; set; }
    }
}
