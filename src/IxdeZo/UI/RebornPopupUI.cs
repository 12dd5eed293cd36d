/*
 * The rebirth's gift ("RebornPopup"), which UpgradeManager.AddQueue queues after a rebirth (the
 * announcement's confirm, while UpgradeManager.OnReborn): the
 * rebirth's reward ("Reward", UpgradeManager.RebornGenius). btn_get gives it to the hero, ends the
 * pending rebirth (OnReborn, saved) and closes.
 */
using System.Collections;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class RebornPopupUI : MMUIBaseWindow
    {
        private ActivityRewardItemUI reward;
        private CommonRewardData rebornReward;

        public override void LoadContent()
        {
            reward = MMUIHelper.FindDeepChild<ActivityRewardItemUI>(gameObject, "reward");
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_get").gameObject).onClick = GetReward;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            rebornReward = (CommonRewardData)hash["Reward"];
            reward.SetReward(rebornReward);
        }

        private void GetReward(GameObject btn)
        {
            RewardHelper.GetReward(rebornReward, RewardSourceType.Other);
            UpgradeManager.Instance.OnReborn = false;
            UpgradeManager.Instance.Save();
            MMUIManager.Instance.CloseWindow("RebornPopup");
        }
    }
}
