/*
 * A purchase popup that fills a title, two text lines and a price-or-count line from a Hashtable,
 * and runs an action supplied by the caller when the purchase button is pressed. LoadContent finds
 * the child widgets, OnInitialize wires the two buttons, and every OnWindowOpen ends in
 * RefreshUI(hash) with the caller's table. The IsThisOpen flag splits a first open, which goes
 * through the base window, from an open while already showing, which only restacks depth and
 * refreshes. Certain messages on the "Adventure" channel close the window.
 */
using UnityEngine;
using System.Collections;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class NormalPurchasePopup : FensaVel.UI.MMUIBaseWindow
    {
        //save ui component
        private UILabel label_title;

        private UILabel label_content1;
        private UILabel label_content2;
        private GameObject btn_close;
        private GameObject btn_purchase;
        private UILabel label_price;
        private UISprite spriteIcon;
        
        /// <summary>
        /// Read from the "PurchaseCallBack" key and replaced on every refresh; when it is null the
        /// purchase button does nothing.
        /// </summary>
        private System.Action PurchaseCallBack;

        /// <summary>
        /// Set on the first open and cleared by ClosePage or OnDisable; while it is true,
        /// OnWindowOpen skips base.OnWindowOpen.
        /// </summary>
        private bool IsThisOpen = false;  // popUp 已经打开
        private ItemInfo theItem;
        #region 继承
        /// <summary>
        /// 1.UI Window 加载 UI组建
        /// </summary>
        public override void LoadContent()
        {
            //get UI component from resource manager or something
            label_title = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_title");
            label_content1 = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_content1");
            label_content2 = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_content2");
            btn_close = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
            btn_purchase = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_purchase").gameObject;
            label_price = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_price");
            spriteIcon = FensaVel.UI.MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "spriteIcon");
        }

        /// <summary>
        /// 2.初始化按钮的事件
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_purchase).onClick = PurchaseTimes;
            UIEventListener.Get(btn_close).onClick = ClosePage;
            
        }
        /// <summary>
        /// 3.打开页面
        /// </summary>
        public override void OnWindowOpen(System.Collections.Hashtable hash, FensaVel.UI.MMUIWindowInfo windowInfoData)
        {
            // Already showing: restack above the current top window instead of opening again.
            if (IsThisOpen)
            {
                if (AutoSetDepth)
                {
                    int tmpCurrentDepth = this.Panel.depth;
                    this.Panel.depth = 0;
                    this.Panel.depth = FensaVel.UI.MMUIManager.Instance.GetCurUIMaxDepth() + 15;
                    this.Panel.sortingOrder = FensaVel.UI.MMUIManager.Instance.GetMaxUISortOrder() + 15;

                    //attach pop up to cursor window layer
                    if (windowInfoData.AssetName == "ShortPopUpWindow")
                    {
                        this.Panel.depth += 50;
                    }
                    // The child panels move by the same amount as this panel. For example, an old
                    // depth of 20 and a max depth of 100 give 115, and 165 for "ShortPopUpWindow",
                    // so the children shift by 145.
                    int NewDepthDiff = this.Panel.depth - tmpCurrentDepth;
                    UpdateChildPanels(NewDepthDiff);
                    UpdateChildSortOrder(this.Panel.sortingOrder);

                }
                // The early return keeps RefreshUI from running twice on this path.
                RefreshUI(hash);
                return;
            }
            else
            {
                base.OnWindowOpen(hash, windowInfoData);
                IsThisOpen = true;
            }

            RefreshUI(hash);
        }

        /// <summary>
        ///  监听事件
        /// </summary>
        public override void InitEventListener()
        {
            MessageManager.Instance.AddListener(DataEventHandler, "Adventure");
        }

        /// <summary>
        ///  MessageManager 传进来的事件
        /// </summary>
        private void DataEventHandler(string key, System.Collections.Hashtable hash)
        {
            // Both keys close the popup. Every other key on the channel is ignored.
            if (key == "RecoverThrowTime" || key == "UseRecoverItem")
            {
                ClosePage(null);
            }
        }

        #endregion

        /// <summary>
        /// 1.刷新 UI
        /// </summary>

        public void RefreshUI()
        {
        }
        /// <summary>
        /// Clears the flag whenever the object is disabled, whatever the route, so the next open
        /// takes the full path through base.OnWindowOpen.
        /// </summary>
        void OnDisable()
        {
            IsThisOpen = false;
        }
        public void ClosePage(GameObject btn)
        {
            FensaVel.UI.MMUIManager.Instance.CloseWindow("NormalPurchasePopup");
            IsThisOpen = false;
        }
        public void PurchaseTimes(GameObject btn)
        {
            if(PurchaseCallBack!=null)
            PurchaseCallBack();
        }
        public void RefreshUI(System.Collections.Hashtable hash)
        {
           // The keys "Title", "Content", "ContentTips" and "PurchaseCallBack" must be present. A
           // missing one gives null, and calling ToString on null throws.
           label_title.text=hash["Title"].ToString();
           label_content1.text=hash["Content"].ToString();
           label_content2.text=hash["ContentTips"].ToString();
           // A value that is not an Action throws InvalidCastException here.
           PurchaseCallBack=(System.Action)hash["PurchaseCallBack"];
           if(hash.Contains("Item"))
           {
               theItem = hash["Item"] as ItemInfo;
               // If the hero holds a positive count of the item, the icon shows that item and the
               // label shows the owned count. Otherwise the label falls back to "Price" with a
               // fixed sprite.
               if(User.Me.CurHero.ItemInfoList[theItem] > 0)
               {
                   spriteIcon.spriteName = ItemUIUtil.GetItemSpriteName(theItem);
                   label_price.text= User.Me.CurHero.ItemInfoList[theItem].ToString();
               }
               else
               {
                   spriteIcon.spriteName = "ding_5_2";
                   label_price.text=hash["Price"].ToString();
               }
           }
           else
           {
               // Without an "Item" key the "Price" key is required.
               spriteIcon.spriteName = "ding_5_2";
               label_price.text = hash["Price"].ToString();
           }
        }
    }
}
