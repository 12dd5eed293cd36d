using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the monster table: a monster's attributes at level 1.
    /// </summary>
    [System.Serializable]
    public class MonsterData
    {
        public int ID;
        public string Name;
        public float MaxHP;
        public float Attack;
        public float Armour;
        public float AttackInterval;
        public string Title;
        public bool IsBoss;
        public string ShowModelName;
        public DamageType DamageType;
        public string ModelName;
        public int MSkill1_ID;
        public int MSkill2_ID;
        public int ExSkill_ID;
        /// <summary>The monster's geniuses by ID; 0 is an empty slot.</summary>
        public List<int> GeniusIdList = new List<int>();
    }
}
