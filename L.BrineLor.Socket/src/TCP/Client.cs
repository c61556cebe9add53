/*
 * Keeps one connection to a server that exchanges one JSON message per line. Connect opens the
 * socket, stores a writer and starts a background thread running Receive, which turns each line
 * into a Message and raises ReceiveServerMessage. SendMessage writes through the same writer, and
 * the tcp and writer fields are replaced only under lock(this).
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace L.BrineLor.Socket.TCP
{
    public delegate void ReceiveServerMessageHander(object sender, Message message);

    /// <summary>
    /// 服务器客户端，每条消息一行UTF-8 JSON
    /// </summary>
    public class Client
    {
        /// <summary>
        /// 收到服务器消息，在接收线程上触发
        /// </summary>
        public event ReceiveServerMessageHander ReceiveServerMessage;

        TcpClient tcp;
        StreamWriter writer;

        public bool IsConnected
        {
            get { return tcp != null; }
        }

        public bool Connect(string host, int port)
        {
            // Any earlier connection is closed first; its receive thread then finds tcp changed
            // and leaves the new connection alone.
            Disconnect();
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(host, port);
            }
            catch (SocketException)
            {
                // On failure the fields stay null from the Disconnect above, so IsConnected is
                // false.
                client.Close();
                return false;
            }
            NetworkStream stream = client.GetStream();
            lock (this)
            {
                tcp = client;
                // UTF8Encoding(false) writes no byte-order mark, so the first line sent begins
                // directly with the JSON.
                writer = new StreamWriter(stream, new UTF8Encoding(false));
            }
            // The thread captures this particular client so Receive can later tell whether it is
            // still the current connection.
            Thread thread = new Thread(() => Receive(client, new StreamReader(stream, Encoding.UTF8)));
            thread.IsBackground = true;
            thread.Start();
            return true;
        }

        void Receive(TcpClient client, StreamReader reader)
        {
            try
            {
                string line;
                // ReadLine returns null once the server closes the stream, which ends the loop.
                while ((line = reader.ReadLine()) != null)
                {
                    JObject json = JObject.Parse(line);
                    JToken data = json["Data"];
                    Message msg = new Message();
                    msg.Key = (string)json["Key"];
                    // Enum.Parse is case-sensitive here, so the name must match a CommandType
                    // member exactly; an unknown name throws and stops receiving.
                    msg.Command = (CommandType)Enum.Parse(typeof(CommandType), (string)json["Command"]);
                    // A JSON string becomes its text, as "hi" gives hi; an object such as {"a":1}
                    // becomes its compact JSON text; a missing or null Data becomes null.
                    msg.Data = data == null || data.Type == JTokenType.Null ? null
                        : data.Type == JTokenType.String ? (string)data : data.ToString(Formatting.None);
                    ReceiveServerMessage?.Invoke(this, msg);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                lock (this)
                {
                    // Only the thread whose client is still current clears the fields.
                    if (tcp == client)
                    {
                        Disconnect();
                    }
                }
            }
        }

        public void Disconnect()
        {
            lock (this)
            {
                if (tcp != null)
                {
                    tcp.Close();
                }
                tcp = null;
                writer = null;
            }
        }

        public void SendMessage(Message msg)
        {
            lock (this)
            {
                // StringEnumConverter writes Command by name, the same form Receive parses.
                writer.WriteLine(JsonConvert.SerializeObject(msg, new StringEnumConverter()));
                writer.Flush();
            }
        }
    }
}
