namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the item table.
    /// </summary>
    [System.Serializable]
    public class ItemData
    {
    }
}
