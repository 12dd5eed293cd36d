namespace FensaVel.Guider
{
    /// <summary>
    /// The base of the tutorial guiders (first-open, soft and event-triggered guides).
    /// </summary>
    public abstract class BaseGuider
    {
    }
}
