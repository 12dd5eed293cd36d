namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the pet random event table.
    /// </summary>
    [System.Serializable]
    public class PetRandomEventData
    {
    }
}
