using System.Collections.Generic;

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
        public PetQualityType Quality;
        public PetMoveType MoveType;
        /// <summary>Where the pet can be had, as its detail popup lists it.</summary>
        public List<PetSourceType> ComeFrom = new List<PetSourceType>();
        public string SkillName;
        public string SkillDes;
        public string SkillType;
    }
}
