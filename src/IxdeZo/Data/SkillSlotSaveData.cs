using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A saved skill slot of a hero: the slot and the skill placed in it.
    /// </summary>
    [Serializable]
    public class SkillSlotSaveData
    {
        public int SlotId;
        public int SkillId;
    }
}
