/*
 * Shows one prize cell in the sign-up reward list. Awake makes the whole cell clickable and caches
 * its child objects, and a click hands this cell's ItemID to SignUpManager. The owner must set
 * ItemID before the player can tap, and it toggles the claimed marker through SetAlreadyGetTip.
 */
using UnityEngine;
using FensaVel;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class SignUpPrizeItemUI : MonoBehaviour
    {
        public GameObject IDLabel;
        public GameObject NameLabel;
        GameObject AlreadyGetTip;
        public GameObject PrizeItemIcon;
        public GameObject ChooseK;
        public GameObject PrizeItemIconFrame;
        public int ItemID;

        public void SetPrizeWindow()
        {


        }

        void Awake()
        {
            // The handler sits on the cell's root object, so a tap anywhere on the cell counts.
            UIEventListener.Get(this.gameObject).onClick = OnCurrentPrizeGetClick;

            LoadContent();
        }

        void OnCurrentPrizeGetClick(GameObject button)
        {
            SignUpManager.Instance.TryGetSignUpPrizeFromTappingPrizeIcon(ItemID);
        }

        public void LoadContent()
        {
            IDLabel = MMUIHelper.FindDeepChild(this.gameObject, "IDLabel").gameObject;
            NameLabel = MMUIHelper.FindDeepChild(this.gameObject, "NameLabel").gameObject;
            AlreadyGetTip = MMUIHelper.FindDeepChild(this.gameObject, "AlreadyGetTip").gameObject;
            PrizeItemIcon = MMUIHelper.FindDeepChild(this.gameObject, "PrizeIcon").gameObject;
            ChooseK = MMUIHelper.FindDeepChild(this.gameObject, "ChooseK").gameObject;
            // The frame is found under the child name "PrizeIconKuang", which differs from the
            // field name.
            PrizeItemIconFrame = MMUIHelper.FindDeepChild(this.gameObject, "PrizeIconKuang").gameObject;
        }

        public void SetAlreadyGetTip(bool how)
        {
            // The marker is only shown or hidden here; whether the prize was claimed is decided by
            // the caller.
            AlreadyGetTip.SetActive(how);
        }

    }

}
