namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the guild boss total damage reward table: the prizes the guild's members may take
    /// once the guild's total damage to its bosses reaches DamageValue. IDs count from 1.
    /// </summary>
    [System.Serializable]
    public class GuildBossTotalDamageRewardData
    {
        public int ID;
        public double DamageValue;
        public string PrizeType1; // a CommonRewardType name
        public int PrizeID1;
        public int PrizeValue1; // 0 gives no prize
        public string PrizeType2;
        public int PrizeID2;
        public int PrizeValue2;
        public string PrizeType3;
        public int PrizeID3;
        public int PrizeValue3;
    }
}
