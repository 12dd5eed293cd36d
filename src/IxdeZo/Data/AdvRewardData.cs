namespace IxdeZo.Data
{
    /// <summary>
    /// One row of an adventure reward table (win or lose): a reward of that type and number; a
    /// won or lost event draws one row of its table.
    /// </summary>
    [System.Serializable]
    public class AdvRewardData
    {
        public CommonRewardType RewardType;
        public int RewardId;
        public int Num;
    }
}
