using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One skill of the skill table at the level a hero has raised it to.
    /// </summary>
    public class SkillInfo
    {
        public int Id;
        public string LocalName;
        public string LocalDes;
        /// <summary>
        /// Skills start at level 1.
        /// </summary>
        public int CurrentLevel = 1;

        public SkillInfo(SkillData data)
        {
            Id = data.ID;
            LocalName = data.Name;
            LocalDes = data.Des;
        }

        /// <summary>It sits in one of the current hero's skill slots.</summary>
        public bool IsSelect
        {
            get { return User.Me.CurHero.SkillSlotInfo.ContainsValue(this); }
        }

        /// <summary>Its level has reached the hero's, which it may not pass.</summary>
        public bool IsOverHeroLevel
        {
            get { return CurrentLevel >= User.Me.CurHero.CurLevel; }
        }

        /// <summary>
        /// Spends the honour that the current level costs, raises the level and saves the skills.
        /// </summary>
        public void LevelUp()
        {
            HeroInfo hero = User.Me.CurHero;
            hero.CurrentHonour -= Singleton<CommonData>.Instance.SkillLevelUpDic[CurrentLevel];
            CurrentLevel++;
            hero.SaveCommonData();
            List<SkillSaveData> skills;
            List<SkillSlotSaveData> slots;
            hero.SaveSkillData(out skills, out slots);
            Singleton<NewLogicManager>.Instance.RaiseNewLogicEvent("NewSkillLogicDataChange");
        }

        /// <summary>
        /// The honour spent to raise the skill from level 1 to the given level: the sum of the
        /// level-up costs of the levels below it.
        /// </summary>
        public int GetTotalHonourNum(int level)
        {
            int total = 0;
            for (int i = 1; i < level; i++)
            {
                total += (int)Singleton<CommonData>.Instance.SkillLevelUpDic[i];
            }
            return total;
        }
    }
}
