namespace FensaVel.Guider
{
    /// <summary>
    /// One row of the first-open guide table.
    /// </summary>
    [System.Serializable]
    public class FirstOpenGuiderData
    {
    }
}
