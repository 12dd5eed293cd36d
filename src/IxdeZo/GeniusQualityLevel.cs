namespace IxdeZo
{
    /// <summary>
    /// A genius's QualityLevel: blue, purple and orange (gold) ones.
    /// </summary>
    public enum GeniusQualityLevel
    {
        Blue = 1,
        Purple = 2,
        Orange = 3,
    }
}
