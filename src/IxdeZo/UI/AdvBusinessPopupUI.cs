/*
 * Resolves the merchant event in adventure mode. The player can rob the merchant for free, pay
 * diamonds for the same reward, or close without resolving. The cached event comes from the open
 * hash and is finished after either choice. A "NextEvent" message is cast only while more cached
 * events remain.
 */
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class AdvBusinessPopupUI : FensaVel.UI.MMUIBaseWindow
    {
        private Data.CommonRewardData _reward;
        /// <summary>
        /// Set by OnWindowOpen from the "CachedEvent" key; it stays null if that key is missing or
        /// holds another type, and is passed to FinishEvent as it is.
        /// </summary>
        private CachedAdvEvent _cachedEvent;

        private GameObject _btn_rob;
        private GameObject _btn_pay;
        private GameObject _btn_close;

        private UILabel _autoWinPrice;

        public override void LoadContent()
        {
            base.LoadContent();
            _btn_rob = this.gameObject.FindDeepChild("btn_rob").gameObject;
            _btn_pay = this.gameObject.FindDeepChild("btn_pay").gameObject;
            _btn_close = this.gameObject.FindDeepChild("btn_close").gameObject;
            _autoWinPrice = this.gameObject.FindDeepChild<UILabel>(_btn_pay, "valueLabel");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(_btn_rob).onClick = Rob;
            UIEventListener.Get(_btn_pay).onClick = Pay;
            UIEventListener.Get(_btn_close).onClick = Close;

            _autoWinPrice.text = IxdeZo.Data.UniData.Instance.AdvAutuWinPrice.ToString();
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            _cachedEvent = hash["CachedEvent"] as CachedAdvEvent;
        }

        /// <summary>
        /// Closes this popup before showing the reward popup, then finishes the event and chains to
        /// the next cached one.
        /// </summary>
        private void Rob(GameObject btn)
        {
            _reward = AdventureManager.Instance.CheckBusinessRobReward();

            MMUIManager.Instance.CloseWindow("AdvBusinessPopup");

            RewardHelper.ShowCommonRewardPopup(_reward);

            AdventureManager.Instance.FinishEvent(_cachedEvent);

            if (AdventureManager.Instance.CachedEventList.Count > 0)
                MessageManager.Instance.CastEvent("Adventure", "NextEvent");
        }

        private void Pay(GameObject btn)
        {
            // A balance below the price shows a message and leaves diamonds, window and event
            // untouched; for example, 40 diamonds against a price of 50 stops here.
            if (User.Me.CurHero.Diamond < IxdeZo.Data.UniData.Instance.AdvAutuWinPrice)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_437"));
                return;
            }

			// The diamonds are deducted locally before the reward is fetched; every step after
			// this matches Rob.
			User.Me.CurHero.Diamond -= IxdeZo.Data.UniData.Instance.AdvAutuWinPrice;

            _reward = AdventureManager.Instance.CheckBusinessRobReward();

            MMUIManager.Instance.CloseWindow("AdvBusinessPopup");

            RewardHelper.ShowCommonRewardPopup(_reward);

            AdventureManager.Instance.FinishEvent(_cachedEvent);

            if (AdventureManager.Instance.CachedEventList.Count > 0)
                MessageManager.Instance.CastEvent("Adventure", "NextEvent");
        }

        /// <summary>
        /// Closing does not finish the event, so it stays cached; listeners are only asked to
        /// refresh the cached events.
        /// </summary>
        private void Close(GameObject btn)
        {
            MMUIManager.Instance.CloseWindow("AdvBusinessPopup");

            MessageManager.Instance.CastEvent("Adventure", "RefreshCachedEvents");
        }
    }
}
