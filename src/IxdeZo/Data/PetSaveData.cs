using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A saved pet of a hero: its state (empty when the hero only has fragments of it) and
    /// fragments, or, in the slot list, the slot it assists in.
    /// </summary>
    [Serializable]
    public class PetSaveData
    {
        public int PetID;
        public string PetState;
        public int FragNum;
        public int SlotId;
        public int CurLevel;
        public int CurStar;
        public int Rank;
        public int ColorType;
        public int SkillLevel;
        /// <summary>The attribute slots' qualities and refine levels, slot N at N-1.</summary>
        public int[] AttriQuality;
        public int[] AttriLevel;
    }
}
