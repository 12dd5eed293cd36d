/*
 * Confirms rebirth of the pet passed under "Pet", at a cost of one item with id 45. Opening shows
 * how many of that item are owned, against 1. Confirm spends the item, asks PetManager to rebirth
 * the pet and closes the popup. If too few items are owned, it shows a short message instead.
 * Cancel closes the popup.
 */
using System.Collections;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class PetRebornPopup : MMUIBaseWindow
    {
        private GameObject btn_confirm, btn_cancel;
        private UILabel label_rebornPrice;

        /// <summary>
        /// The cost is kept as an ObscuredInt and cast to int when the item is used.
        /// </summary>
        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt useNum = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1;

        private PetInfo curPet;

        public override void LoadContent()
        {
            btn_confirm = MMUIHelper.FindDeepChild(gameObject, "btn_confirm").gameObject;
            btn_cancel = MMUIHelper.FindDeepChild(gameObject, "btn_cancel").gameObject;
            label_rebornPrice = MMUIHelper.FindDeepChild<UILabel>(btn_confirm, "label_rebornPrice");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_confirm).onClick = RebornPet;
            UIEventListener.Get(btn_cancel).onClick = delegate { MMUIManager.Instance.CloseWindow("PetRebornPopup"); };

        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // Without a "Pet" key, curPet keeps its value from the previous open.
            if (hash.ContainsKey("Pet")) curPet = hash["Pet"] as PetInfo;

            RefreshUI();
        }

        private void RefreshUI()
        {
            // The label always shows "/1", whatever the value of useNum.
            label_rebornPrice.text = string.Format("{0}/1", ItemManager.Instance.GetItemNumById(PetManager.RebornItemId).ToString());
        }

        private void RebornPet(GameObject btn)
        {
            if (ItemManager.Instance.GetItemNumById(PetManager.RebornItemId) >= useNum)
            {
                // The item is taken before the rebirth call, then the popup closes.
                ItemManager.Instance.UseItem(PetManager.RebornItemId, (int)useNum);

                PetManager.Instance.RebornPetByItem(curPet);

                MMUIManager.Instance.CloseWindow("PetRebornPopup");
            }
            else
            {
                MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_641") });
            }

        }
    }
}
