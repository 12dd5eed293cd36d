using IxdeZo.DataInterface;

namespace IxdeZo.Skill
{
    /// <summary>
    /// A skill of a role in battle: its row and the cool-down left before it can be cast again.
    /// </summary>
    public class RoleSkillData
    {
        public ISkillData SkillBaseData;
        public int SkillLevel;
        public float SkillCDRemain;

        public RoleSkillData(ISkillData baseData, int level)
        {
            SkillBaseData = baseData;
            SkillLevel = level;
        }

        public float SkillCDInGame
        {
            get { return SkillBaseData.SkillCD; }
        }
    }
}
