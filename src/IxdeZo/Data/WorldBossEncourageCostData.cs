namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the world boss encourage cost table.
    /// </summary>
    [System.Serializable]
    public class WorldBossEncourageCostData
    {
    }
}
