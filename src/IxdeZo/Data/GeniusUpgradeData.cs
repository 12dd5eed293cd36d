namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the genius upgrade table.
    /// </summary>
    [System.Serializable]
    public class GeniusUpgradeData
    {
    }
}
