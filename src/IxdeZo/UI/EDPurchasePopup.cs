using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The purchase popup. Its purchase page lists the diamond products and the hero's VIP level;
    /// a product's purchase goes to the platform's billing, and only a paid purchase gives its
    /// diamonds. The other pages (first buy, privilege gifts, develop fund, total purchase, the
    /// purchase ranks) are children of "pages", each one with its tab in "tabs" (btn_ and the
    /// page's name), shown while its activity is open and handed that activity.
    /// </summary>
    public class EDPurchasePopup : MMUIBaseWindow
    {
        private const string PurchasePage = "PurchasePage";

        private static readonly Dictionary<string, ActivityModel> PageModels = new Dictionary<string, ActivityModel>
        {
            { "FirstBuyPage", ActivityModel.首冲奖励 },
            { "PrivilegeGiftPage", ActivityModel.特权礼包 },
            { "DevelopFundPage", ActivityModel.成长基金 },
            { "TotalPurchasePage", ActivityModel.充值返利 },
            { "OnePurchaseRankPage", ActivityModel.本服充值榜 },
            { "TotalPurchaseRankPage", ActivityModel.全服充值榜 },
        };

        private readonly List<GameObject> pages = new List<GameObject>();
        private Transform tabs;
        private GameObject purchasePage;
        private UILabel label_vip;
        private UILabel label_purchaseValue;
        private readonly List<GameObject> products = new List<GameObject>();
        private GameObject btn_close;
        private GameObject currentPage;

        public override void LoadContent()
        {
            foreach (Transform page in MMUIHelper.FindDeepChild(gameObject, "pages"))
            {
                pages.Add(page.gameObject);
            }
            tabs = MMUIHelper.FindDeepChild(gameObject, "tabs");
            purchasePage = MMUIHelper.FindDeepChild(gameObject, PurchasePage).gameObject;
            label_vip = MMUIHelper.FindDeepChild<UILabel>(purchasePage, "label_vip");
            label_purchaseValue = MMUIHelper.FindDeepChild<UILabel>(purchasePage, "label_purchaseValue");
            foreach (Transform product in MMUIHelper.FindDeepChild(purchasePage, "content"))
            {
                products.Add(product.gameObject);
            }
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            MessageManager.Instance.AddListener(EventHandler, "Data");
            MessageManager.Instance.AddListener(EventHandler, "Activity");
            foreach (GameObject page in pages)
            {
                GameObject shown = page;
                UIEventListener.Get(MMUIHelper.FindDeepChild(tabs.gameObject, "btn_" + page.name).gameObject).onClick = delegate { ShowPage(shown); };
            }
            UIEventListener.Get(btn_close).onClick = delegate { MMUIManager.Instance.CloseWindow("EDPurchasePopup"); };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            foreach (GameObject page in pages)
            {
                MMUIHelper.FindDeepChild(tabs.gameObject, "btn_" + page.name).gameObject.SetActive(
                    !PageModels.ContainsKey(page.name) || EDActivityManager.Instance.CheckActivityModel(PageModels[page.name]));
            }
            ShowPage(purchasePage);
        }

        public void EventHandler(string key, Hashtable hash)
        {
            if (!MMUIManager.Instance.IsWindowOpen("EDPurchasePopup"))
            {
                return;
            }
            if (currentPage == purchasePage && (key == "PurchaseSuccesss" || key == "Diamond"))
            {
                RefreshPurchasePage();
            }
            else if (currentPage != purchasePage && key == "RefreshActivityData")
            {
                currentPage.GetComponent<BaseSecondPage>().RefreshUI();
            }
        }

        private void ShowPage(GameObject shown)
        {
            currentPage = shown;
            foreach (GameObject page in pages)
            {
                page.SetActive(page == shown);
            }
            if (shown == purchasePage)
            {
                RefreshPurchasePage();
                return;
            }
            BaseSecondPage secondPage = shown.GetComponent<BaseSecondPage>();
            secondPage.SetActivityInfo(EDActivityManager.Instance.GetActivity(PageModels[shown.name]));
            secondPage.RefreshUI();
        }

        private void RefreshPurchasePage()
        {
            label_vip.text = "VIP " + PrivilegeManager.Instance.UserPrivilege;
            label_purchaseValue.text = ((float)PurchaseManager.Instance.PurchaseValue).ToString();
            List<PurchaseInfo> productList = new List<PurchaseInfo>(PurchaseManager.Instance.ProductDic.Values);
            for (int i = 0; i < products.Count; i++)
            {
                products[i].SetActive(i < productList.Count);
                if (i < productList.Count)
                {
                    PurchaseInfo product = productList[i];
                    MMUIHelper.FindDeepChild<UILabel>(products[i], "label_name").text = product.ProductName;
                    MMUIHelper.FindDeepChild<UILabel>(products[i], "label_diamond").text = product.RewardDiamond.ToString();
                    MMUIHelper.FindDeepChild<UILabel>(products[i], "label_price").text = product.Price.ToString();
                    UIEventListener.Get(MMUIHelper.FindDeepChild(products[i], "btn_buy").gameObject).onClick =
                        delegate { SDKPayMentManager.Instance.StartPurchase(product); };
                }
            }
        }
    }
}
