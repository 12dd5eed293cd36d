using System;
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The rewards of a pet draw ("PetDrawingPopup", queued by RewardHelper.ShowPetDrawingPopUp):
    /// the rewards of "RewardList", btn_close, after which the action under "CallBack" runs, and
    /// btn_again, which closes the popup and runs "AgainCallBack" (a draw of the same kind).
    /// </summary>
    public class PetDrawingPopupUI : MMUIBaseWindow
    {
        private RewardPanelHelper rewardPanel;
        private GameObject btn_close;
        private GameObject btn_again;
        private Action closeCallBack;
        private Action againCallBack;

        public override void LoadContent()
        {
            rewardPanel = MMUIHelper.FindDeepChild<RewardPanelHelper>(gameObject, "rewardPanel");
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
            btn_again = MMUIHelper.FindDeepChild(gameObject, "btn_again").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_close).onClick = go => MMUIManager.Instance.CloseWindow("PetDrawingPopup");
            UIEventListener.Get(btn_again).onClick = go =>
            {
                Action again = againCallBack;
                closeCallBack = null;
                MMUIManager.Instance.CloseWindow("PetDrawingPopup");
                again();
            };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            closeCallBack = hash["CallBack"] as Action;
            againCallBack = hash["AgainCallBack"] as Action;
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
    }
}
