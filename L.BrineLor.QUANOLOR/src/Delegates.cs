using L.BrineLor.QUANOLOR.Classes;
using L.BrineLor.QUANOLOR.Service;

namespace L.BrineLor.QUANOLOR
{
    /// <summary>
    /// Receives the MessageProcess that raised the message together with its text.
    /// </summary>
    public delegate void MessageProcessHander(MessageProcess mp, string message);
}
