namespace IxdeZo.Data
{
    /// <summary>
    /// One pet of the pet table, with the state it has for the current hero.
    /// </summary>
    public class PetInfo
    {
        public int PetID;
        public string PetName;
        public PetState CurrentPetState;

        public PetInfo(PetData data)
        {
            PetID = data.PetID;
            PetName = data.PetName;
        }

        public PetInfo GetCopy()
        {
            return (PetInfo)MemberwiseClone();
        }
    }
}
