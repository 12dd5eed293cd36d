namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the upgrade title table: a hero class's title and rewards at an upgrade level.
    /// </summary>
    [System.Serializable]
    public class UpgradeHeroTypeRewardData
    {
        public string HeroType; // a HeroType name
        public int Level;
        public string NickName;
        public string Label1;
        public int RewardSkillID; // a SkillData ID; 0 when the level gives no skill
    }
}
