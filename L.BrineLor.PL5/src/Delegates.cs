using L.BrineLor.PL5.Classes;
using L.BrineLor.PL5.Service;

namespace L.BrineLor.PL5
{
    /// <summary>
    /// Receives the MessageProcess that raised the message together with its text.
    /// </summary>
    public delegate void MessageProcessHander(MessageProcess mp, string message);
}
