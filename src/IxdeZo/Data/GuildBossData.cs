namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the guild boss table: a guild boss level, its boss and up to three kill prizes.
    /// </summary>
    [System.Serializable]
    public class GuildBossData
    {
        public int LevelID;
        public int BOSSID; // the boss's MonsterData ID
        public int BOSSLevel; // the level the boss fights at
        public int UltraID;
        public string PrizeType1; // a CommonRewardType name
        public int PrizeID1;
        public int PrizeValue1;
        public string PrizeType2; // a CommonRewardType name
        public int PrizeID2;
        public int PrizeValue2;
        public string PrizeType3; // a CommonRewardType name
        public int PrizeID3;
        public int PrizeValue3;
    }
}
