namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the pet drawing item table.
    /// </summary>
    [System.Serializable]
    public class PetDrawingItemData
    {
    }
}
