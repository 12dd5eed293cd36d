using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A saved skill of a hero: its ID and level.
    /// </summary>
    [Serializable]
    public class SkillSaveData
    {
        public int Id;
        public int CurrentLevel;
    }
}
