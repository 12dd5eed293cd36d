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

        /// <summary>The name as the player reads it: Name is its key in the localization tables.</summary>
        public string LocalName
        {
            get { return LocalizationHelper.FormatString(PetName); }
        }

        public PetInfo GetCopy()
        {
            return (PetInfo)MemberwiseClone();
        }
    }
}
