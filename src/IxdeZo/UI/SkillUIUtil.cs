using IxdeZo.Data;

namespace IxdeZo.UI
{
    /// <summary>
    /// The sprite names of a skill's icon and of its level's rank.
    /// </summary>
    public static class SkillUIUtil
    {
        public static string GetSkillIconSprite(SkillInfo skill)
        {
            return "skill_" + skill.Id;
        }

        public static string GetSkillRankSprite(SkillInfo skill)
        {
            return "skillRank_" + skill.CurrentLevel;
        }
    }
}
