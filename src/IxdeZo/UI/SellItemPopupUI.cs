/*
 * Opened with the item under "ItemInfo". RefreshUI reads the count from the current hero's
 * ItemInfoList, using the item as the key. Each sale adds the gold, saves, and takes one item
 * away. The popup then either closes at zero or redraws the new count.
 */
using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// Sells a bag item ("ItemInfo") one at a time for its gold price, and shows the count left;
    /// it closes when none is left.
    /// </summary>
    public class SellItemPopupUI : MMUIBaseWindow
    {
        private UILabel label_name;
        private UILabel label_num;
        private UILabel label_price;
        private GameObject btn_sell;
        private GameObject btn_close;
        private ItemInfo itemInfo;

        public override void LoadContent()
        {
            label_name = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name");
            label_num = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_num");
            label_price = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_price");
            btn_sell = MMUIHelper.FindDeepChild(gameObject, "btn_sell").gameObject;
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_close).onClick = go => MMUIManager.Instance.CloseWindow("SellItemPopup");
            UIEventListener.Get(btn_sell).onClick = Sell;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            itemInfo = hash["ItemInfo"] as ItemInfo;
            RefreshUI();
        }

        private void RefreshUI()
        {
            label_name.text = itemInfo.LocalName;
            // The count is looked up in the hero's bag by the same ItemInfo the popup was opened
            // with.
            label_num.text = User.Me.CurHero.ItemInfoList[itemInfo].ToString();
            label_price.text = itemInfo.GoldPrice.ToString();
        }

        private void Sell(GameObject button)
        {
            HeroInfo hero = User.Me.CurHero;
            // The gold is added and saved through SaveCommonData before the item is taken out of
            // the bag.
            hero.Gold += itemInfo.GoldPrice;
            hero.SaveCommonData();
            // A count of -1 removes one of this item, with the source given as Other.
            hero.AddNewItem(itemInfo, -1, RewardSourceType.Other);
            // With 1 item left, the sale leaves 0, so the popup closes without a redraw. With 3
            // left, it redraws to show 2.
            if (hero.ItemInfoList[itemInfo] <= 0)
            {
                MMUIManager.Instance.CloseWindow("SellItemPopup");
                return;
            }
            RefreshUI();
        }
    }
}
