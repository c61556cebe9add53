/*
 * Declares a callback that takes a MessageProcess instance and a message string.
 */
namespace L.BrineLor._11x5
{
    public delegate void MessageProcessHander(MessageProcess mp, string message);
}
