using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The store. It shows one page at a time, a child of the window named by the hash's "Page"
    /// plus "Page" (GuildPage, PetPage ...), or the black market (StorePage) when no page is given.
    /// A "Source" in the hash is kept in sourceWindowKey, which the pages' back buttons return to.
    /// The black market lists StoreManager's goods, buys them with gold or diamonds and refreshes
    /// them for diamonds; a short purse refuses both.
    /// </summary>
    public class StoreWindowUI : MMUIBaseWindow
    {
        private const string DefaultPage = "Store";

        /// <summary>
        /// The window that opened the store, which the pages' back buttons open again.
        /// </summary>
        public static string sourceWindowKey = string.Empty;

        private readonly List<GameObject> pages = new List<GameObject>();
        private GameObject storePage;
        private UILabel label_gold;
        private UILabel label_diamond;
        private UILabel label_refreshPrice;
        private UILabel label_refreshTime;
        private GameObject btn_refresh;
        private GameObject btn_back;
        private readonly List<GameObject> storeItems = new List<GameObject>();

        public override void LoadContent()
        {
            foreach (Transform child in transform)
            {
                if (child.name.EndsWith("Page"))
                {
                    pages.Add(child.gameObject);
                }
            }
            storePage = MMUIHelper.FindDeepChild(gameObject, DefaultPage + "Page").gameObject;
            label_gold = MMUIHelper.FindDeepChild<UILabel>(storePage, "label_gold");
            label_diamond = MMUIHelper.FindDeepChild<UILabel>(storePage, "label_diamond");
            label_refreshPrice = MMUIHelper.FindDeepChild<UILabel>(storePage, "label_refreshPrice");
            label_refreshTime = MMUIHelper.FindDeepChild<UILabel>(storePage, "label_refreshTime");
            btn_refresh = MMUIHelper.FindDeepChild(storePage, "btn_refresh").gameObject;
            btn_back = MMUIHelper.FindDeepChild(storePage, "btn_back").gameObject;
            foreach (Transform item in MMUIHelper.FindDeepChild(storePage, "content"))
            {
                storeItems.Add(item.gameObject);
            }
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            MessageManager.Instance.AddListener(EventHandler, "Data");
            UIEventListener.Get(btn_refresh).onClick = RefreshStore;
            UIEventListener.Get(btn_back).onClick = delegate
            {
                MMUIManager.Instance.CloseWindow("StoreWindow");
                MMUIManager.Instance.OpenWindow("CastleWindow");
            };
            // The pet store page's start: no line of the game opens the page "PetStore".
            UIEventListener.Get(MMUIHelper.FindDeepChild(storePage, "btn_petStore").gameObject).onClick = delegate { MMUIManager.Instance.OpenWindow("StoreWindow", MMUIHelper.Hash("Page", "PetStore")); };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            if (hash.ContainsKey("Source"))
            {
                sourceWindowKey = hash["Source"].ToString();
            }
            string pageName = (hash.ContainsKey("Page") ? hash["Page"].ToString() : DefaultPage) + "Page";
            foreach (GameObject page in pages)
            {
                page.SetActive(page.name == pageName);
                if (page.name == pageName && page != storePage)
                {
                    page.SendMessage("RefreshUI", SendMessageOptions.DontRequireReceiver);
                }
            }
            if (storePage.activeSelf)
            {
                RefreshStoreUI();
            }
        }

        public void EventHandler(string key, Hashtable hash)
        {
            if (!MMUIManager.Instance.IsWindowOpen("StoreWindow") || !storePage.activeSelf)
            {
                return;
            }
            if (key == "RefreshStoreItem" || key == "SoldStoreItem" || key == "Diamond" || key == "ItemChange")
            {
                RefreshStoreUI();
            }
        }

        private void RefreshStoreUI()
        {
            label_gold.text = ((int)User.Me.CurHero.Gold).ToString();
            label_diamond.text = User.Me.CurHero.Diamond.ToString();
            label_refreshPrice.text = StoreManager.Instance.CurrentRefreshPrice.ToString();
            System.TimeSpan left = StoreManager.Instance.refreshTimeSpan;
            label_refreshTime.text = string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);

            List<StoreItemInfo> goods = new List<StoreItemInfo>(StoreManager.Instance.AllStoreItemInfo.Values);
            for (int i = 0; i < storeItems.Count; i++)
            {
                GameObject item = storeItems[i];
                item.SetActive(i < goods.Count);
                if (i < goods.Count)
                {
                    SetStoreItem(item, goods[i]);
                }
            }
        }

        private void SetStoreItem(GameObject item, StoreItemInfo info)
        {
            MMUIHelper.FindDeepChild<UILabel>(item, "label_name").text = info.ToString();
            MMUIHelper.FindDeepChild<UILabel>(item, "label_num").text = "x" + info.Value;
            MMUIHelper.FindDeepChild<UILabel>(item, "label_price").text = info.Price.ToString();
            MMUIHelper.FindDeepChild<UISprite>(item, "price_spr").spriteName = info.ThisUsedItemType.ToString();
            GameObject discount = MMUIHelper.FindDeepChild(item, "discount").gameObject;
            discount.SetActive(info.IsDiscount);
            MMUIHelper.FindDeepChild<UILabel>(discount, "label_discount").text = info.DiscountLable;
            MMUIHelper.FindDeepChild(item, "soldOut").gameObject.SetActive(info.IsSoldOut);
            GameObject btn_buy = MMUIHelper.FindDeepChild(item, "btn_buy").gameObject;
            btn_buy.SetActive(!info.IsSoldOut);
            UIEventListener.Get(btn_buy).onClick = delegate { BuyStoreItem(info); };
        }

        /// <summary>
        /// Pays the item's price in its currency and buys it; a short purse only shows a message.
        /// </summary>
        private void BuyStoreItem(StoreItemInfo info)
        {
            if (info.IsSoldOut)
            {
                return;
            }
            string lack = info.ThisUsedItemType == UsedItemType.Diamond ? "LOCAL_CS_TEXT_OLD_62" : "LOCAL_CS_TEXT_OLD_40";
            if (!RewardHelper.IsCostAvailable(info.ThisUsedItemType, info.Price, LocalizationHelper.FormatString(lack), IxviVexDataLog.ConsumeChangeType.Other))
            {
                return;
            }
            StoreManager.Instance.PurchaseItem(info);
        }

        /// <summary>
        /// Pays the refresh price in diamonds and draws new goods; a short purse only shows a message.
        /// </summary>
        private void RefreshStore(GameObject button)
        {
            if (!RewardHelper.IsCostAvailable(UsedItemType.Diamond, StoreManager.Instance.CurrentRefreshPrice, LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_62"), IxviVexDataLog.ConsumeChangeType.Other))
            {
                return;
            }
            StoreManager.Instance.RefreshStoreItemInfo();
        }
    }
}
