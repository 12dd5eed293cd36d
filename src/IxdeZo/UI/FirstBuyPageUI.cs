/*
 * Shows the first-purchase activity page. Awake finds the child widgets, wires the go button and
 * subscribes EventHandler to the message manager. After that, purchase-related messages make
 * RefreshUI push the activity's first non-null detail into a single SingleActivityItemUI.
 */
using IxdeZo.Data;
using FensaVel.UI;
using System;
using System.Collections;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    [LuaCallCSharp(GenFlag.No)]
    public class FirstBuyPageUI : BaseSecondPage
    {
        private GameObject btn_go;
        private GameObject fristbuyItem;
        private static UIEventListener.VoidDelegate byy;

        public void Register(string type)
        {
            // Awake calls this with "Data", so EventHandler is registered under that message type.
            Singleton<MessageManager>.Instance.AddListener(new MessageDelegate(this.EventHandler), type);
        }

        public void Obsolete()
        {
        }

        public void EventHandler(string key, Hashtable hash)
        {
            // Refreshes only while the page is active and the key is one of the four purchase or
            // reward events; other keys and hidden pages are ignored.
            if (base.gameObject.activeSelf && ((((key == "PurchaseSuccesss") || (key == "purchaseMonthCard")) || (key == "purchaseUltraCard")) || (key == "GetFirstBuyReward")))
            {
                this.RefreshUI();
            }
        }

        private void Awake()
        {
            this.LoadContent();
            // LoadContent must run first, because btn_go is unset until it is found there. The
            // click opens the purchase popup, then closes the activity popup.
            UIEventListener.Get(this.btn_go).onClick = delegate (GameObject go)
            {
                Singleton<MMUIManager>.Instance.OpenWindow("EDPurchasePopup");
                Singleton<MMUIManager>.Instance.CloseWindow("EDActivityPopup");
            };
            this.Register("Data");
            base.ActivityTips = LocalizationHelper.FormatString("LOCAL_TEXT_CS_473");
        }

        private void LoadContent()
        {
            this.btn_go = MMUIHelper.FindDeepChild(base.gameObject, "btn_go").gameObject;
            this.fristbuyItem = MMUIHelper.FindDeepChild(base.gameObject, "fristbuyItem").gameObject;
            this.label_timecount = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "label_timecount");
        }

        public override void RefreshUI()
        {
            ActivityDetailInfo thisActivity = null;
            // Takes the first non-null value in the dictionary's enumeration order and ignores the
            // rest. If the dictionary is empty or every value is null, the item widget keeps its
            // previous contents.
            foreach (ActivityDetailInfo item in base.Activity.DetailDic.Values)
            {
                if (item != null)
                {
                    thisActivity = item;
                    break;
                }
            }
            if (thisActivity != null)
            {
                this.fristbuyItem.GetComponent<SingleActivityItemUI>().SetThisActivity(thisActivity);
            }
        }
    }
}
