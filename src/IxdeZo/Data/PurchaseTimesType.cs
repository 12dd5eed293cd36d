namespace IxdeZo.Data
{
    /// <summary>
    /// The daily purchases whose diamond price rises with each purchase of the day.
    /// </summary>
    public enum PurchaseTimesType
    {
        BlackStore,
        Stage,
        FastFight,
        Build,
        GuildTask,
        GuildStore,
        Dungeon,
    }
}
