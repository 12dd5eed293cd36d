using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// The guild battle's window, opened by the battle's basic data: the hero's soul coins, the
    /// cheering popup (GuildBattleEncouragePopup) and the battle store (StoreWindow's BattlePage).
    /// </summary>
    public class GuildBattleWindowUI : MMUIBaseWindow
    {
        private GameObject btn_back;
        private GameObject btn_encourage;
        private GameObject btn_store;
        private UILabel label_soulCoin;

        public override void LoadContent()
        {
            btn_back = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;
            btn_encourage = MMUIHelper.FindDeepChild(gameObject, "btn_encourage").gameObject;
            btn_store = MMUIHelper.FindDeepChild(gameObject, "btn_store").gameObject;
            label_soulCoin = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_soulCoin");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_back).onClick = go =>
            {
                MMUIManager.Instance.CloseWindow("GuildBattleWindow");
                MMUIManager.Instance.OpenWindow("GuildMainWindow");
            };
            UIEventListener.Get(btn_encourage).onClick = go => MMUIManager.Instance.OpenWindow("GuildBattleEncouragePopup");
            UIEventListener.Get(btn_store).onClick = go =>
            {
                MMUIManager.Instance.CloseWindow("GuildBattleWindow");
                MMUIManager.Instance.OpenWindow("StoreWindow", MMUIHelper.Hash("Page", "Battle", "Source", "GuildBattleWindow"));
            };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            label_soulCoin.text = GuildBattleManager.Instance.MySoulCoinNumber.ToString();
        }
    }
}
