using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// Whether the prize with the given ID has been received.
    /// </summary>
    [Serializable]
    public class RewardSaveData
    {
        public int PriceId;
        public bool IsGet;
    }
}
