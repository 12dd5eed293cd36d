/*
 * Each time the window opens, and on each "PurchaseSuccesss" or "Diamond" event on "Data" while it
 * is open, RefreshPurchasePage redraws the page. LoadContent must run first, because it stores the
 * labels and takes each child of "content" as a product slot. The redraw matches slots to the
 * products in PurchaseManager.ProductDic by position. It also rebinds each slot's buy button to
 * that slot's product.
 */
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The purchase popup: the diamond products and the hero's VIP level and purchase total. A
    /// product's purchase goes to the platform's billing, and only a paid purchase gives its
    /// diamonds. (The purchase activities' pages, such as first buy and the develop fund, are
    /// pages of the activity popup, EDActivityPopup.)
    /// </summary>
    public class EDPurchasePopup : MMUIBaseWindow
    {
        private GameObject purchasePage;
        private UILabel label_vip;
        private UILabel label_purchaseValue;
        /// <summary>
        /// The product slots, in their transform order. The list is filled once in LoadContent, so
        /// its length caps how many products can ever be shown.
        /// </summary>
        private readonly List<GameObject> products = new List<GameObject>();
        private GameObject btn_close;

        public override void LoadContent()
        {
            purchasePage = MMUIHelper.FindDeepChild(gameObject, "PurchasePage").gameObject;
            label_vip = MMUIHelper.FindDeepChild<UILabel>(purchasePage, "label_vip");
            label_purchaseValue = MMUIHelper.FindDeepChild<UILabel>(purchasePage, "label_purchaseValue");
            // Enumerating a Transform yields only its direct children, so objects nested inside a
            // slot do not become slots of their own.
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
            UIEventListener.Get(btn_close).onClick = delegate { MMUIManager.Instance.CloseWindow("EDPurchasePopup"); };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            RefreshPurchasePage();
        }

        public void EventHandler(string key, Hashtable hash)
        {
            // While the window is closed, events are ignored. This loses nothing, because
            // OnWindowOpen redraws the page anyway.
            if (MMUIManager.Instance.IsWindowOpen("EDPurchasePopup") && (key == "PurchaseSuccesss" || key == "Diamond"))
            {
                RefreshPurchasePage();
            }
        }

        private void RefreshPurchasePage()
        {
            label_vip.text = "VIP " + PrivilegeManager.Instance.UserPrivilege;
            label_purchaseValue.text = ((float)PurchaseManager.Instance.PurchaseValue).ToString();
            // Copies the dictionary's values so that slots can be indexed by position, in the
            // dictionary's enumeration order. For example, 3 products and 5 slots fill slots 0 to
            // 2 and hide slots 3 and 4. With 7 products, the last 2 are not shown.
            List<PurchaseInfo> productList = new List<PurchaseInfo>(PurchaseManager.Instance.ProductDic.Values);
            for (int i = 0; i < products.Count; i++)
            {
                products[i].SetActive(i < productList.Count);
                if (i < productList.Count)
                {
                    // `product` is declared inside the loop, so each button's delegate captures
                    // its own product and not the last one of the loop.
                    PurchaseInfo product = productList[i];
                    MMUIHelper.FindDeepChild<UILabel>(products[i], "label_name").text = product.ProductName;
                    MMUIHelper.FindDeepChild<UILabel>(products[i], "label_diamond").text = product.RewardDiamond.ToString();
                    MMUIHelper.FindDeepChild<UILabel>(products[i], "label_price").text = product.Price.ToString();
                    // Assigning onClick replaces the previous handler. Repeated refreshes
                    // therefore never stack purchase calls on one button.
                    UIEventListener.Get(MMUIHelper.FindDeepChild(products[i], "btn_buy").gameObject).onClick =
                        delegate { SDKPayMentManager.Instance.StartPurchase(product); };
                }
            }
        }
    }
}
