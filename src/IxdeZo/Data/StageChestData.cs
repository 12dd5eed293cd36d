using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the stage chest table: the chest of every ten stages and its rewards.
    /// </summary>
    [System.Serializable]
    public class StageChestData
    {
        public int Id;
        public List<CommonRewardSaveData> RewardList = new List<CommonRewardSaveData>();
    }
}
