using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One totem of the current hero: its level and the pets placed in its slots (slot ids from 0;
    /// an empty slot holds null).
    /// </summary>
    public class TotemInfo
    {
        public int CurLevel;
        public AdvGridType GridType;
        public List<PetInfo> InsidePetList = new List<PetInfo>();

        /// <summary>
        /// Puts the pet into the slot, or empties it with null, and saves the placement.
        /// </summary>
        public void ChangePet(int slotId, PetInfo pet)
        {
            InsidePetList[slotId] = pet;
            TotemManager.Instance.SaveTotemPets();
        }
    }
}
