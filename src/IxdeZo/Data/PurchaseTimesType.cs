namespace IxdeZo.Data
{
    /// <summary>
    /// The daily purchases whose diamond price rises with each purchase of the day.
    /// </summary>
    public enum PurchaseTimesType
    {
        BlackStore,
        Build,
        Stage,
        FastFight,
        GuildTask,
        GuildStore,
        Pvp,
        WorldStore,
        Adventure,
        Dungeon,
        PetDrawing,
    }
}
