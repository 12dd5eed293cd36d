namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the guild tech table: a tech level, its gold cost and its bonuses.
    /// </summary>
    [System.Serializable]
    public class GuildTechSetting
    {
        public int TechLevel;
        public int CostGold;
        public float HPBonusValue; // a ratio: 0.05 is +5%
        public float DMGBonusValue;
    }
}
