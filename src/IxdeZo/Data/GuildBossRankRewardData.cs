namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the guild boss rank reward table: the ranks it covers (e.g. "2-10") and two
    /// prizes, each a type ("gold", "diamond", "guildGold", "honor", "item", "jewel"), an id and a
    /// count.
    /// </summary>
    [System.Serializable]
    public class GuildBossRankRewardData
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
