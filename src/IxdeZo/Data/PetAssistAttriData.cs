namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the pet assist attribute table.
    /// </summary>
    [System.Serializable]
    public class PetAssistAttriData
    {
    }
}
