namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the jewel box drop table.
    /// </summary>
    [System.Serializable]
    public class JewelDropData
    {
    }
}
