namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the world boss rank reward table.
    /// </summary>
    [System.Serializable]
    public class WorldBossRankRewardData
    {
        public string Rank;
        public string RewardType1;
        public int RewardID1;
        public int RewardNum1;
        public string RewardType2;
        public int RewardID2;
        public int RewardNum2;
    }
}
