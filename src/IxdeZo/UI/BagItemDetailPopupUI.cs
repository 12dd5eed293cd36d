/*
 * Shows one bag item, chosen by the window that opens it and passed under "ItemInfo". LoadContent
 * finds the widgets and OnInitialize wires the buttons once. Each OnWindowOpen stores the item in
 * itemInfo and fills the icon, name and count. The sell and source buttons read itemInfo when they
 * are tapped, so they act on the item of the latest opening. Both close this popup before they
 * open the next window.
 */
using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The detail of a bag item ("ItemInfo"): its icon, name and count; it can be sold
    /// (SellItemPopup) or looked for (ItemFromDetailPopup).
    /// </summary>
    public class BagItemDetailPopupUI : MMUIBaseWindow
    {
        private UISprite itemIcon;
        private UILabel label_name;
        private UILabel label_num;
        private GameObject btn_sell;
        private GameObject btn_from;
        private GameObject btn_close;
        /// <summary>
        /// Set on each opening. It is read by the sell and source handlers that OnInitialize wires.
        /// </summary>
        private ItemInfo itemInfo;

        public override void LoadContent()
        {
            itemIcon = MMUIHelper.FindDeepChild<UISprite>(gameObject, "itemIcon");
            label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
            label_num = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_num");
            btn_sell = MMUIHelper.FindDeepChild(gameObject, "btn_sell").gameObject;
            btn_from = MMUIHelper.FindDeepChild(gameObject, "btn_from").gameObject;
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_close).onClick = go => Close();
            UIEventListener.Get(btn_sell).onClick = go =>
            {
                Close();
                // "CurSelect" set to "Sell" goes with the item, so SellItemPopup gets both.
                MMUIManager.Instance.OpenWindow("SellItemPopup", MMUIHelper.Hash("ItemInfo", itemInfo, "CurSelect", "Sell"));
            };
            UIEventListener.Get(btn_from).onClick = go =>
            {
                Close();
                MMUIManager.Instance.OpenWindow("ItemFromDetailPopup", MMUIHelper.Hash("ItemInfo", itemInfo));
            };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            itemInfo = hash["ItemInfo"] as ItemInfo;
            itemIcon.spriteName = ItemUIUtil.GetItemSpriteName(itemInfo);
            label_name.text = itemInfo.LocalName;
            // The count comes from the hero's ItemInfoList, with this ItemInfo as the key, not
            // from the ItemInfo itself.
            label_num.text = User.Me.CurHero.ItemInfoList[itemInfo].ToString();
        }

        /// <summary>
        /// Closes by the name "BagItemDetailPopup". This must be the name under which this window
        /// is opened.
        /// </summary>
        private void Close()
        {
            MMUIManager.Instance.CloseWindow("BagItemDetailPopup");
        }
    }
}
