namespace IxdeZo.Data
{
    /// <summary>
    /// A genius's quality level (GeniusInfo.QualityLevel), from the lowest.
    /// </summary>
    public enum GeniusQualityLevel
    {
        Blue = 1,
        Purple,
        Orange,
    }
}
