using L.BrineLor.K3.Classes;
using L.BrineLor.K3.Service;

namespace L.BrineLor.K3
{
    /// <summary>
    /// Receives the MessageProcess that raised the message together with its text.
    /// </summary>
    public delegate void MessageProcessHander(MessageProcess mp, string message);
}
