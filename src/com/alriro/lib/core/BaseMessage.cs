namespace com.alriro.lib.core
{
    /// <summary>
    /// A message that the state machine's dispatcher hands to a MessageHandlerDelegate.
    /// </summary>
    public class BaseMessage
    {
    }
}
