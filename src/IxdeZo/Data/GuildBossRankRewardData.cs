namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the guild boss rank reward table.
    /// </summary>
    [System.Serializable]
    public class GuildBossRankRewardData
    {
    }
}
