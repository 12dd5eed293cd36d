/*
 * Both cards are drawn through one shared SetCard, fed from MonthCardManager. The popup redraws
 * when a purchase or daily claim key arrives on the Data channel while it is open. The four card
 * buttons only start manager requests, and their outcome shows up through those keys rather than
 * directly here. Only the month card shows an end date.
 */
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The month card and the ultra card: each one's price, daily reward and state. A card that
    /// the hero does not hold offers its purchase (through the platform's billing); a held card
    /// offers its daily reward until it is taken today.
    /// </summary>
    public class MonthCardPopup : MMUIBaseWindow
    {
        private GameObject monthCard;
        private GameObject ultraCard;
        private GameObject btn_close;

        public override void LoadContent()
        {
            monthCard = MMUIHelper.FindDeepChild(gameObject, "monthCard").gameObject;
            ultraCard = MMUIHelper.FindDeepChild(gameObject, "ultraCard").gameObject;
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            MessageManager.Instance.AddListener(EventHandler, "Data");
            // The manager singleton is read once here and captured by all four button delegates.
            MonthCardManager manager = MonthCardManager.Instance;
            UIEventListener.Get(MMUIHelper.FindDeepChild(monthCard, "btn_buy").gameObject).onClick = delegate { manager.StartPurchaseMonthCard(); };
            UIEventListener.Get(MMUIHelper.FindDeepChild(monthCard, "btn_get").gameObject).onClick = delegate { manager.StartGetTodayMonthCard(); };
            UIEventListener.Get(MMUIHelper.FindDeepChild(ultraCard, "btn_buy").gameObject).onClick = delegate { manager.StartPurchaseUltraCard(); };
            UIEventListener.Get(MMUIHelper.FindDeepChild(ultraCard, "btn_get").gameObject).onClick = delegate { manager.StartGetTodayUltraCard(); };
            UIEventListener.Get(btn_close).onClick = delegate { MMUIManager.Instance.CloseWindow("MonthCardPopup"); };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            RefreshUI();
        }

        public void EventHandler(string key, Hashtable hash)
        {
            // Requires the popup to be open as tracked by MMUIManager, so keys that arrive while
            // it is closed are ignored until OnWindowOpen redraws.
            if (MMUIManager.Instance.IsWindowOpen("MonthCardPopup") &&
                (key == "purchaseMonthCard" || key == "purchaseUltraCard" || key == "getMonthCard" || key == "getUltraCard"))
            {
                RefreshUI();
            }
        }

        private void RefreshUI()
        {
            MonthCardManager manager = MonthCardManager.Instance;
            SetCard(monthCard, manager.price_monthCard, manager.MonthCardDailyReawrd, manager.IsMonthCardUser, manager.HasTodayMonthCardGet);
            SetCard(ultraCard, manager.price_ultraCard, manager.UltraCardDailyReward, manager.IsUltraCardUser, manager.HasTodayUltraCardGet);
            // The date is formatted as year-month-day; a non-holder sees an empty label.
            MMUIHelper.FindDeepChild<UILabel>(monthCard, "label_endDate").text =
                manager.IsMonthCardUser ? manager.MonthCardEndDate.ToString("yyyy-MM-dd") : string.Empty;
        }

        private static void SetCard(GameObject card, string price, List<CommonRewardData> dailyReward, bool isUser, bool hasTodayGet)
        {
            MMUIHelper.FindDeepChild<UILabel>(card, "label_price").text = price;
            // Each reward becomes its own text plus " x" and its Value, joined by commas. For
            // example, two rewards with values 50 and 2 give "A x50, B x2", where A and B are
            // their texts. An empty list gives an empty label.
            MMUIHelper.FindDeepChild<UILabel>(card, "label_reward").text = string.Join(", ", dailyReward.ConvertAll(reward => reward + " x" + reward.Value));
            // Exactly one of buy, get and got shows: buy when the card is not held, get when it is
            // held and unclaimed today, and got when it is held and claimed.
            MMUIHelper.FindDeepChild(card, "btn_buy").gameObject.SetActive(!isUser);
            MMUIHelper.FindDeepChild(card, "btn_get").gameObject.SetActive(isUser && !hasTodayGet);
            MMUIHelper.FindDeepChild(card, "got").gameObject.SetActive(isUser && hasTodayGet);
        }
    }
}
