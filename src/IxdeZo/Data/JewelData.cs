namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the jewel table.
    /// </summary>
    [System.Serializable]
    public class JewelData
    {
    }
}
