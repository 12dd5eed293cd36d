namespace FensaVel.Guider
{
    /// <summary>
    /// One row of the event guide table.
    /// </summary>
    [System.Serializable]
    public class EventTriggerGuiderData
    {
    }
}
