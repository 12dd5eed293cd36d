namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the offline reward table.
    /// </summary>
    [System.Serializable]
    public class OfflineRewarData
    {
    }
}
