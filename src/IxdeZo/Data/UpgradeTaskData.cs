namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the upgrade task table.
    /// </summary>
    [System.Serializable]
    public class UpgradeTaskData
    {
    }
}
