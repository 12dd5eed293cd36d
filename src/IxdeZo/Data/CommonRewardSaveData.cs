using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A saved reward: its type, the table ID of what it gives and the amount.
    /// </summary>
    [Serializable]
    public class CommonRewardSaveData
    {
        public string RewardType;
        public int RewardId;
        public int Value;
    }
}
