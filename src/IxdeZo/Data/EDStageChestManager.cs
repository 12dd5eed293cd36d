using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The chest that a first clear of a stage gives: its rewards go to the hero and are shown.
    /// </summary>
    public class EDStageChestManager : Singleton<EDStageChestManager>
    {
        public void GetStageChest(List<CommonRewardData> rewardList)
        {
            RewardHelper.GetReward(rewardList, RewardSourceType.NormalStage);
            RewardHelper.ShowCommonRewardPopup(rewardList);
        }
    }
}
