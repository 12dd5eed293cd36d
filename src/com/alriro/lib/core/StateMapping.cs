namespace com.alriro.lib.core
{
    /// <summary>
    /// The methods of one state of a state machine, found once and kept while the state lasts.
    /// </summary>
    public class StateMapping
    {
    }
}
