namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the guild boss total damage reward table.
    /// </summary>
    [System.Serializable]
    public class GuildBossTotalDamageRewardData
    {
    }
}
