namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the choose-reward item table: one of the rewards that the choose box ItemId
    /// offers.
    /// </summary>
    [System.Serializable]
    public class ChooseRewardItemData
    {
        public int ItemId;
        public CommonRewardType RewardType;
        public int RewardId;
        public int Value;
    }
}
