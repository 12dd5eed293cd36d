namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the recommended attribute table.
    /// </summary>
    [System.Serializable]
    public class HeroAttriRecomData
    {
    }
}
