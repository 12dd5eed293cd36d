using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// A stage's chest waiting to be opened: its rewards, and whether a boss dropped it.
    /// </summary>
    public class EDStageChestInfo
    {
        public int Id;
        public bool IsBoss;
        public List<CommonRewardData> RewardList = new List<CommonRewardData>();
    }
}
