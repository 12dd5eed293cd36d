namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the adventure map table.
    /// </summary>
    [System.Serializable]
    public class AdventureMapData
    {
    }
}
