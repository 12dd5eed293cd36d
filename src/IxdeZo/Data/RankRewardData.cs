namespace IxdeZo.Data
{
    /// <summary>
    /// One row of an activity rank reward table (power, PVP damage, purchase and cost ranks): the
    /// places as text ("4-10") and the saved reward.
    /// </summary>
    [System.Serializable]
    public class RankRewardData
    {
        public int ID;
        public string Rank;
        public string RewardType;
        public int RewardId;
        public int Value;
    }
}
