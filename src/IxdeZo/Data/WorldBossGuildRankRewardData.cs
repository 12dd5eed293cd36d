namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the world boss guild rank reward table.
    /// </summary>
    [System.Serializable]
    public class WorldBossGuildRankRewardData
    {
    }
}
