namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the world boss rank reward table.
    /// </summary>
    [System.Serializable]
    public class WorldBossRankRewardData
    {
    }
}
