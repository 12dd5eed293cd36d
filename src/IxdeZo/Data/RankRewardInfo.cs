namespace IxdeZo.Data
{
    /// <summary>
    /// The reward of a range of places in a ranking: Rank is the range as the player reads it
    /// ("1", "4-10").
    /// </summary>
    public class RankRewardInfo
    {
        public int ID;
        public string Rank;
        public CommonRewardData theReward;

        public RankRewardInfo(RankRewardData data)
        {
            ID = data.ID;
            Rank = data.Rank;
            theReward = new CommonRewardData(new CommonRewardSaveData { RewardType = data.RewardType, RewardId = data.RewardId, Value = data.Value });
        }
    }
}
