namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the bag enlarge table.
    /// </summary>
    [System.Serializable]
    public class EnlargeBagData
    {
    }
}
