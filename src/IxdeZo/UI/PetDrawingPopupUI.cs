using System;
using System.Collections;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The rewards of a pet draw ("PetDrawingPopup", queued by RewardHelper.ShowPetDrawingPopUp):
    /// CommonRewardPopup's rewards, btn_close and "CallBack", and btn_again, which closes the popup
    /// and runs "AgainCallBack" (a draw of the same kind).
    /// </summary>
    public class PetDrawingPopupUI : CommonRewardPopupUI
    {
        private GameObject btn_again;
        private Action againCallBack;

        public override void LoadContent()
        {
            base.LoadContent();
            btn_again = MMUIHelper.FindDeepChild(gameObject, "btn_again").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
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
            againCallBack = hash["AgainCallBack"] as Action;
        }

        public override void ClosePage(GameObject btn)
        {
            MMUIManager.Instance.CloseWindow("PetDrawingPopup");
        }
    }
}
