using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The chest that a first clear of a stage gives: its rewards go to the hero and are shown.
    /// </summary>
    public class EDStageChestManager : Singleton<EDStageChestManager>
    {
        /// <summary>The chests waiting to be opened, the next first.</summary>
        public List<EDStageChestInfo> CurrentStageChestInfo = new List<EDStageChestInfo>();

        /// <summary>Opens the chest: it leaves the waiting list and its rewards go to the hero.</summary>
        public void UseStageChest(EDStageChestInfo chest)
        {
            CurrentStageChestInfo.Remove(chest);
            RewardHelper.GetReward(chest.RewardList, RewardSourceType.NormalStage);
        }

        public void GetStageChest(List<CommonRewardData> rewardList)
        {
            RewardHelper.GetReward(rewardList, RewardSourceType.NormalStage);
            RewardHelper.ShowCommonRewardPopup(rewardList);
        }
    }
}
