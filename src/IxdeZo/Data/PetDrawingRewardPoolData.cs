namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the pet drawing reward pool table: a reward that the wheel's slot ItemId may
    /// hold, and the weight with which a reset of the wheel puts it there.
    /// </summary>
    [System.Serializable]
    public class PetDrawingRewardPoolData
    {
        public int ItemId;
        public CommonRewardType RewardType;
        public int RewardId;
        public int Value;
        public int Weight;
    }
}
