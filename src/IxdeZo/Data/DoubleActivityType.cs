namespace IxdeZo.Data
{
    /// <summary>
    /// The kinds of DoublePageUI: double rewards of a mode, or a discount of a store.
    /// </summary>
    public enum DoubleActivityType
    {
        DoubleDungeon,
        DoubleSecret,
        DoublePvp,
        GeniusDiscount,
        PetDiscount,
        MakeDiscount
    }
}
