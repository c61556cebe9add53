/*
 * Declares the delegate that passes a MessageProcess and a message string.
 */
using L.BrineLor.KL8.Classes;
using L.BrineLor.KL8.Service;

namespace L.BrineLor.KL8
{
    public delegate void MessageProcessHander(MessageProcess mp, string message);
}
