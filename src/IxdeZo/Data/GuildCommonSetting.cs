namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the guild settings table: a named guild cost, e.g. of creating a guild, and for a
    /// donation the guild gold it gives.
    /// </summary>
    [System.Serializable]
    public class GuildCommonSetting
    {
        public string ValueDescribe; // the setting's name, e.g. CreateGuildCost
        public float CostValue;
        public float GetValue1; // the guild gold that a donation gives
        public float GetValue2; // the guild exp that a donation gives
    }
}
