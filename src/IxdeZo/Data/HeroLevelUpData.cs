namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the hero level table.
    /// </summary>
    [System.Serializable]
    public class HeroLevelUpData
    {
    }
}
