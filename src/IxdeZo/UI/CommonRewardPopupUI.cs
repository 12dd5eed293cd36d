using System;
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The popup that shows rewards just gained ("CommonRewardPopup", queued by
    /// RewardHelper.ShowCommonRewardPopup): the rewards of "RewardList" in a row, and a close button.
    /// The action under "CallBack", when given, runs when the popup closes.
    /// </summary>
    public class CommonRewardPopupUI : MMUIBaseWindow
    {
        private RewardPanelHelper rewardPanel;
        private GameObject btn_close;
        protected Action closeCallBack;

        public override void LoadContent()
        {
            rewardPanel = MMUIHelper.FindDeepChild<RewardPanelHelper>(gameObject, "rewardPanel");
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_close).onClick = ClosePage;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            closeCallBack = hash["CallBack"] as Action;
            rewardPanel.SetCurrentReward(hash["RewardList"] as List<CommonRewardData>);
        }

        public override void OnWindowClose(Hashtable hash)
        {
            base.OnWindowClose(hash);
            Action callBack = closeCallBack;
            closeCallBack = null;
            if (callBack != null)
            {
                callBack();
            }
        }

        public virtual void ClosePage(GameObject btn)
        {
            MMUIManager.Instance.CloseWindow("CommonRewardPopup");
        }
    }
}
