/*
 * Declares a callback signature that receives a MessageProcess instance and a message string.
 */
namespace L.BrineLor.KLSF
{
    public delegate void MessageProcessHander(MessageProcess mp, string message);
}
