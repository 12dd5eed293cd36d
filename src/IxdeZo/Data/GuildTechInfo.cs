using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The player's guild techs: the HP and damage tiers with what is learned, and the bonus
    /// ratios that the learned tiers give.
    /// </summary>
    public class GuildTechInfo
    {
        public int myHPTechLevel;
        public int myDMGTechLevel;
        public List<GuildTechItemData> HPTechDataList = new List<GuildTechItemData>();
        public List<GuildTechItemData> DMGTechDataList = new List<GuildTechItemData>();

        /// <summary>
        /// The sum of the learned HP tiers' ratios: 0.15 is +15%.
        /// </summary>
        public float HPbonusValue
        {
            get { return PurchasedBonus(HPTechDataList); }
        }

        /// <summary>
        /// The sum of the learned damage tiers' ratios.
        /// </summary>
        public float DMGbonusValue
        {
            get { return PurchasedBonus(DMGTechDataList); }
        }

        private static float PurchasedBonus(List<GuildTechItemData> techList)
        {
            float sum = 0f;
            foreach (GuildTechItemData tech in techList)
            {
                if (tech.isPurchased)
                {
                    sum += tech.value;
                }
            }
            return sum;
        }
    }
}
