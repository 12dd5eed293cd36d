using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The chest that clearing ten stages opens (chest Id n after stage n * 10), with its rewards.
    /// </summary>
    public class StageChestInfo
    {
        public int Id;
        public List<CommonRewardData> RewardList;

        public StageChestInfo(StageChestData data)
        {
            Id = data.Id;
            RewardList = data.RewardList.ConvertAll(t => new CommonRewardData(t));
        }
    }
}
