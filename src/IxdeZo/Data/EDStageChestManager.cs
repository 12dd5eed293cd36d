using System.Collections.Generic;
using FensaVel.UI;

namespace IxdeZo.Data
{
    /// <summary>
    /// The chests that first clears of stages give: each waits in turn to be opened in GeniusChestPopup,
    /// and its rewards go to the hero when it opens.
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

        /// <summary>The stage just cleared gives its chest: it waits its turn, and shows at once when no chest is showing.</summary>
        public void GetStageChest(List<CommonRewardData> rewardList)
        {
            StageInfo stage = Singleton<StageManager>.Instance.CurrentStage;
            EDStageChestInfo chest = new EDStageChestInfo { Id = stage.ID, IsBoss = stage.IsBossStage, RewardList = rewardList };
            CurrentStageChestInfo.Add(chest);
            if (!MMUIManager.Instance.IsWindowOpen("GeniusChestPopup"))
            {
                RewardHelper.ShowStageChest(chest);
            }
        }
    }
}
