namespace IxdeZo.Data
{
    /// <summary>
    /// One row of a guild or world store table.
    /// </summary>
    [System.Serializable]
    public class GuildStoreData
    {
        public int ID;

        /// <summary>A CommonRewardType name.</summary>
        public string RewardType;

        public int RewardID;

        public int Value;

        /// <summary>The price in guild gold.</summary>
        public int Price;

        public int MaxPurchaseTimes;
    }
}
