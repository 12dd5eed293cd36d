namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the genius table.
    /// </summary>
    [System.Serializable]
    public class GeniusData
    {
    }
}
