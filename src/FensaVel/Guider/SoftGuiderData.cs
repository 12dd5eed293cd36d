namespace FensaVel.Guider
{
    /// <summary>
    /// One row of the soft guide table.
    /// </summary>
    [System.Serializable]
    public class SoftGuiderData
    {
    }
}
