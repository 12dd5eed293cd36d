namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the pet store: what it sells (type, table ID, amount) for how many pet coins.
    /// </summary>
    [System.Serializable]
    public class PetStoreData
    {
        public int Id;
        public CommonRewardType RewardType;
        public int RewardId;
        public int Value;
        public int Price;
    }
}
