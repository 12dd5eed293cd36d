namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the fashion table.
    /// </summary>
    [System.Serializable]
    public class FashionData
    {
    }
}
