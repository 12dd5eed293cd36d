namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the guild settings table: a named guild cost, e.g. of creating a guild.
    /// </summary>
    [System.Serializable]
    public class GuildCommonSetting
    {
        public string ValueDescribe; // the setting's name, e.g. CreateGuildCost
        public float CostValue;
    }
}
