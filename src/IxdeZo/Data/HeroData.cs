namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the hero table.
    /// </summary>
    [System.Serializable]
    public class HeroData
    {
    }
}
