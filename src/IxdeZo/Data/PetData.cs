namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the pet table.
    /// </summary>
    [System.Serializable]
    public class PetData
    {
        public int PetID;
        public string PetName;
    }
}
