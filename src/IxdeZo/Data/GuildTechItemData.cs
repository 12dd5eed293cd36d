using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    /// <summary>
    /// One tier of a guild tech column (HP or damage), from a GuildTechSetting row: its level,
    /// gold cost, bonus ratio and whether the player has learned it.
    /// </summary>
    public class GuildTechItemData
    {
        public int techLevel;
        public ObscuredInt costGold;
        public ObscuredFloat value;
        public GuildTechBonusType bonusType;
        public bool isPurchased;

        public GuildTechItemData(GuildTechSetting setting, bool purchased, GuildTechBonusType type)
        {
            techLevel = setting.TechLevel;
            costGold = setting.CostGold;
            value = type == GuildTechBonusType.HP ? setting.HPBonusValue : setting.DMGBonusValue;
            bonusType = type;
            isPurchased = purchased;
        }
    }
}
