/*
 * Handler signature that takes a BaseMessage and returns a bool result.
 */
using com.alriro.lib.core;
using FensaVel;

namespace com.alriro.lib.core
{
    public delegate bool MessageHandlerDelegate(BaseMessage message);
}
