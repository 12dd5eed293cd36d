namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the pet store table.
    /// </summary>
    [System.Serializable]
    public class PetStoreData
    {
    }
}
