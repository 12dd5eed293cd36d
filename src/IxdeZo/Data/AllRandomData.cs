namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the drop tables: a reward of the drop RandomId, picked by Weight among the rows of
    /// that drop.
    /// </summary>
    [System.Serializable]
    public class AllRandomData : RandomObject
    {
        public int RandomId;
        public CommonRewardType RewardType;
        public int RewardId;
        public int Value;
    }
}
