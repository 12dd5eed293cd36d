namespace IxdeZo.Data
{
    /// <summary>
    /// One skill of the skill table at the level a hero has raised it to.
    /// </summary>
    public class SkillInfo
    {
        public int Id;
        public string LocalName;
        /// <summary>
        /// Skills start at level 1.
        /// </summary>
        public int CurrentLevel = 1;

        public SkillInfo(SkillData data)
        {
            Id = data.ID;
            LocalName = data.Name;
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
