using L.BrineLor.Socket.Client;
using L.BrineLor.KLSF.Service;
using L.BrineLor.KLSF.Entity;
using Newtonsoft.Json;

namespace L.BrineLor.KLSF
{
    /// <summary>
    /// Handler for a received message; the sender's MessageProcess comes first so one handler can
    /// serve several instances.
    /// </summary>
    public delegate void MessageProcessHander(MessageProcess mp, string message);
}
