using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the genius table.
    /// </summary>
    [System.Serializable]
    public class GeniusData
    {
        public int Id;
        public string Name;
        public int QualityLevel;
        public string OccupationType;
        public int DiamondPrice;
        public int GoldPrice;
        public int ChangeFragNum;
        public int UnlockNextLevelHonour;
        public int GiftNum;
        public int GuildGoldGet;
        public string EffectDes;
        public int MaxLevel;
        /// <summary>Where its fragments come from: a localization key each.</summary>
        public List<string> SourceList = new List<string>();
        public int RequestNum;
    }
}
