namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the jewel box table.
    /// </summary>
    [System.Serializable]
    public class JewelBoxData
    {
    }
}
