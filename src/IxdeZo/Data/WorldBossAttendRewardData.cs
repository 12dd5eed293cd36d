namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the world boss attend reward table: prizes for a fight's damage.
    /// </summary>
    [System.Serializable]
    public class WorldBossAttendRewardData
    {
        public double NeedValue;
        public string PrizeType1; // a CommonRewardType name
        public int PrizeID1;
        public int PrizeValue1; // 0 gives no prize
        public string PrizeType2; // a CommonRewardType name
        public int PrizeID2;
        public int PrizeValue2;
    }
}
