/*
 * Popup that buys more bag space with diamonds. The price comes from CommonData.EnlargeBagCost,
 * keyed by the hero's current bag capacity. RefreshUI shows the current capacity, that capacity
 * plus 10, and the price, and it closes the popup when the table has no price for the current
 * capacity. Purchase checks diamonds against the same price before calling EnlargeBagCap and
 * refreshing.
 */
using UnityEngine;
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;


namespace IxdeZo.UI
{
    public class EnlargeBagPopupUI : MMUIBaseWindow
    {
        GameObject btn_close;
        GameObject btn_purchase;
        UILabel label_price;
        UILabel label_curValue;
        UILabel label_nextValue;

        public override void LoadContent()
        {
            base.LoadContent();
            this.btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
            this.btn_purchase = MMUIHelper.FindDeepChild(this.gameObject, "btn_purchase").gameObject;
            this.label_price = MMUIHelper.FindDeepChild<UILabel>(btn_purchase,"valueLabel");
            this.label_curValue = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_curValue");
            this.label_nextValue = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_nextValue");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            UIEventListener.Get(btn_close).onClick = this.ClosePage;
            UIEventListener.Get(btn_purchase).onClick = this.Purchase;

        }

        public override void OnWindowOpen(System.Collections.Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            RefreshUI();
        }

        private void RefreshUI()
        {
            // A capacity missing from the cost table has no next step, so the popup closes instead
            // of showing values. This check also runs after each purchase, so the popup closes
            // once the new capacity has no price.
            if (!Singleton<CommonData>.Instance.EnlargeBagCost.ContainsKey((int)User.Me.CurHero.BagCapacity))
            {
                ClosePage(btn_close);
                return;
            }
            label_curValue.text = User.Me.CurHero.BagCapacity.ToString();
            // The next value is computed here as capacity + 10 rather than read from the table;
            // for example, 50 shows 60.
            label_nextValue.text = ((int)User.Me.CurHero.BagCapacity+10).ToString();
            label_price.text = Singleton<CommonData>.Instance.EnlargeBagCost[(int)User.Me.CurHero.BagCapacity].ToString();
        }

        private void ClosePage(GameObject button)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("EnlargeBagPopup");
        }
        private void Purchase(GameObject button)
        {
            // Having exactly as many diamonds as the price is enough. Otherwise only a short
            // message is shown and nothing changes.
            if (User.Me.CurHero.Diamond >= Singleton<CommonData>.Instance.EnlargeBagCost[(int)User.Me.CurHero.BagCapacity])
            {
                User.Me.CurHero.EnlargeBagCap();
                RefreshUI();
                MessageHelper.ShowShortMessage(new string[]
                {
                    LocalizationHelper.FormatString("LOCAL_TEXT_CS_498")
                }
                );
            }
            else
            {
                MessageHelper.ShowShortMessage(new string[]
                {
                    LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_62")
                }
                );
            }
        }
    }

}
