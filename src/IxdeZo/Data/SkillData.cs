using IxdeZo.DataInterface;

namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the hero skill table: a hero skill, its cool-down and its damage (SkillValue times
    /// the caster's attack, plus SkillFixDamage).
    /// </summary>
    [System.Serializable]
    public class SkillData : ISkillData
    {
        public int ID;
        public string Name;
        public float CD;
        public float Value;
        public float FixDamage;
        public string Des;

        public string SkillName { get { return Name; } }
        public SkillType SkillType { get { return SkillType.Active; } }
        public RoleSkillEffect SkillEffect { get { return default(RoleSkillEffect); } }
        public int SkillID { get { return ID; } }
        public float SkillCD { get { return CD; } }
        public float SkillLastTime { get { return 0f; } }
        public float SkillValue { get { return Value; } }
        public float SkillFixDamage { get { return FixDamage; } }
    }
}
