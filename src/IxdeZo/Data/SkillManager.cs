using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The skill table's skills. The table has no class column, so every class has all of them.
    /// </summary>
    public class SkillManager : Singleton<SkillManager>
    {
        public List<SkillInfo> GetHeroAllSkillList(HeroType type)
        {
            return LocalData.Instance.SkillDataList.ConvertAll(t => new SkillInfo(t));
        }
    }
}
