/*
 * Drives the guild boss window. It binds widgets by child name, wires five buttons, and listens
 * both on the "Data" message channel and to NewLogicManager's change event. Opening the window, or
 * a "RefreshGuildBossData" message, redraws the header labels from GuildDataManager's current
 * guild status. It then rebuilds the boss list through a LoopScrollView, whose callback hands each
 * entry to a GuildBossBarUI. The encourage button and the header both index the encourage cost
 * list by the current EncourageCount, which the code treats as capped at 10.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class GuildBossWindowUI : MMUIBaseWindow
    {
        public GameObject BossInfoBarPrefeb;

        private UILabel curGuildGold;
        private GameObject guildRankBtn;
        private GameObject lootBtn;
        private GameObject encourageBtn;
        private GameObject backBtn;
        private GameObject helpBtn;

        /// <summary>
        /// Marker whose visibility follows NewLogicManager.IsNewGuildBossLoot on each "NewGuild"
        /// change.
        /// </summary>
        private GameObject haveNewTag;

        private UILabel remainChanceLabel;

        private UIScrollView GuildBossScroll;

        private UILabel encourageCostLabel;

        private UISprite guildIcon;

        private UILabel encourageCountLabel;

        private UILabel encourageInsLabel;

        /// <summary>
        /// Reads the button fields that LoadContent fills, so LoadContent has to run before this.
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();

            Register("Data");

            UIEventListener.Get(guildRankBtn).onClick = OnGuildRankBtnClick;
            UIEventListener.Get(lootBtn).onClick = OnLootBtnClick;
            UIEventListener.Get(encourageBtn).onClick = OnEncourageBtnClick;
            UIEventListener.Get(backBtn).onClick = OnBackBtnClick;
            UIEventListener.Get(helpBtn).onClick = OnHelpBtnClick;

            Singleton<NewLogicManager>.Instance.NewLogicEvent += HandleNewLogicChange;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData) 
        {
            base.OnWindowOpen(hash, windowInfoData);

            // RefreshUI runs before the scroll rebuild; both read GuildDataManager's current
            // state, so opening catches up on any messages EventHandler dropped while the window
            // was inactive.
            RefreshUI();

            RefreshBossScroll();
        }

        public override void LoadContent()
        {
            curGuildGold = MMUIHelper.FindDeepChild(gameObject, "goldLabel").gameObject.GetComponent<UILabel>();

            guildRankBtn = MMUIHelper.FindDeepChild(gameObject, "btn_rank").gameObject;
            lootBtn = MMUIHelper.FindDeepChild(gameObject, "btn_loot").gameObject;
            encourageBtn = MMUIHelper.FindDeepChild(gameObject, "btn_encourage").gameObject;
            backBtn = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;
            helpBtn = MMUIHelper.FindDeepChild(gameObject, "btn_help").gameObject;

            haveNewTag = MMUIHelper.FindDeepChild(gameObject, "haveNew").gameObject;

            remainChanceLabel = MMUIHelper.FindDeepChild(gameObject, "requestTime").gameObject.GetComponent<UILabel>();

            GuildBossScroll = MMUIHelper.FindDeepChild(gameObject, "BossScroll").gameObject.GetComponent<UIScrollView>();

            encourageCostLabel = MMUIHelper.FindDeepChild(gameObject, "diamondLabel").gameObject.GetComponent<UILabel>();

            guildIcon = MMUIHelper.FindDeepChild(gameObject, "guildIcon").gameObject.GetComponent<UISprite>();

            encourageCountLabel = MMUIHelper.FindDeepChild(gameObject, "encourageCountLabel").gameObject.GetComponent<UILabel>();

            encourageInsLabel = MMUIHelper.FindDeepChild(gameObject, "encourageInsLabel").gameObject.GetComponent<UILabel>();
        }

        public void Register(string type)
        {
            MessageManager.Instance.AddListener(EventHandler, type);
        }

        public void Obsolete()
        {
            NewLogicManager.Instance.NewLogicEvent -= HandleNewLogicChange;
        }


        public void HandleNewLogicChange(string key)
        {
            if (key == "NewGuild")
            {
                if (NewLogicManager.Instance.IsNewGuildBossLoot)
                {
                    haveNewTag.SetActive(true);
                }
                else
                {
                    haveNewTag.SetActive(false);
                }
            }
        }

        public void EventHandler(string key, Hashtable hash)
        {
            // Messages that arrive while the window object is inactive are dropped here; the full
            // refresh in OnWindowOpen covers them later.
            if (gameObject.activeSelf == false)
            {
                return;
            }

            if (key == "GuildGold")
            {
                // The hash must carry a "newValue" entry, whose ToString is shown as is.
                curGuildGold.text = hash["newValue"].ToString();
            }

            if (key == "RefreshGuildBossData")
            {
                RefreshUI();
                RefreshBossScroll();
            }

            // Encourage changes only affect header labels, so the boss list is not rebuilt.
            if (key == "RefreshEncourageData")
            {
                RefreshUI();
            }
        }

        private void OnGuildRankBtnClick(GameObject btn)
        {
            GuildDataManager.Instance.AskForGuildBossRankData();
        }

        private void OnLootBtnClick(GameObject btn)
        {
            MMUIManager.Instance.OpenWindow("GuildBossLootPopup");
        }

        private void OnEncourageBtnClick(GameObject btn)
        {
            // 10 is the encourage cap. At the cap a message is shown and no request is sent, which
            // also keeps the cost lookup below from reading entry 10.
            if (GuildDataManager.Instance.MyCurrentGuildStatus.BossInfo.EncourageCount == 10)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_587"));
                return;
            }

            // The cost of the next encourage is the list entry at the current count, e.g. count 3
            // reads entry 3. The diamond check happens before EncourageGuildBossFight is called.
            int curCost = MonoSingleton<LocalData>.Instance.GuildBossEncourageCostDataList[GuildDataManager.Instance.MyCurrentGuildStatus.BossInfo.EncourageCount].CurCost;
            if (User.Me.CurHero.Diamond < curCost)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_437"));//提示钻石不足
                return;
            }

            GuildDataManager.Instance.EncourageGuildBossFight();
        }

        private void OnBackBtnClick(GameObject btn)
        {
            // This window is closed first, then the guild main window is opened in its place.
            MMUIManager.Instance.CloseWindow("GuildBossWindow");

            MMUIManager.Instance.OpenWindow("GuildMainWindow");
        }

        private void OnHelpBtnClick(GameObject btn)
        {
            MessageHelper.ShowNormalText(LocalizationHelper.FormatString("LOCAL_TEXT_CS_588"), LocalizationHelper.FormatString("LOCAL_TEXT_CS_589"));
        }

        private void RefreshUI()
        {
            // The sprite name is the fixed prefix followed by the guild icon id, e.g. id 7 gives
            // "5.8_tb_7".
            guildIcon.spriteName = "5.8_tb_" + GuildDataManager.Instance.MyCurrentGuildStatus.BasicGuildData.GuildIconID.ToString();

            remainChanceLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_150", GuildDataManager.Instance.MyCurrentGuildStatus.BossInfo.ChallengeChanceRemain.ToString());

            curGuildGold.text = GuildDataManager.Instance.MyGuildGoldNumber.ToString();

            // This localized text stays when EncourageCount is 10; otherwise the numeric cost
            // below replaces it.
            encourageCostLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_151");

            if (GuildDataManager.Instance.MyCurrentGuildStatus.BossInfo.EncourageCount != 10)
            {
                EncourageCostDataObscured costData = new EncourageCostDataObscured(
                    MonoSingleton<LocalData>.Instance.GuildBossEncourageCostDataList[GuildDataManager.Instance.MyCurrentGuildStatus.BossInfo.EncourageCount]);
                encourageCostLabel.text = costData.CurCost.ToString();
            }

            encourageCountLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_152", GuildDataManager.Instance.MyCurrentGuildStatus.BossInfo.EncourageCount.ToString()); ;

            // The bonus text receives ten times the encourage count, e.g. 4 encourages pass "40".
            encourageInsLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_153", (10 * GuildDataManager.Instance.MyCurrentGuildStatus.BossInfo.EncourageCount).ToString());

            // Broadcasts on the same "Data" channel this window listens to; EventHandler ignores
            // the "RefreshGuildBossUI" key, so this does not set off another refresh here.
            MessageManager.Instance.CastEvent("Data","RefreshGuildBossUI");
        }

        /// <summary>
        /// Wraps each boss entry in a GuildBossScrollData in list order and passes the list, with
        /// OnInitMemberData, to the LoopScrollView; an empty boss list gives an empty item list.
        /// </summary>
        private void RefreshBossScroll()
        {
            List<LoopItemData> itemData = new List<LoopItemData>();

            List<GuildBossSimpleData> rewardData = GuildDataManager.Instance.MyCurrentGuildStatus.BossInfo.GuildBossDataList;

            for (int i = 0; i < rewardData.Count; i++)
            {
                GuildBossScrollData data = new GuildBossScrollData(rewardData[i]);

                itemData.Add(data);
            }

            GuildBossScroll.gameObject.GetComponent<LoopScrollView>().CommonInitOrReset(itemData, OnInitMemberData);
        }

        /// <summary>
        /// Casts back to GuildBossScrollData, so every item given to this scroll must be of that
        /// type, as RefreshBossScroll ensures.
        /// </summary>
        private void OnInitMemberData(LoopItemObject member, LoopItemData itemData)
        {
            GuildBossScrollData data = itemData as GuildBossScrollData;

            GuildBossBarUI element = member.widget.GetComponent<GuildBossBarUI>();

            element.InitBar(data.bossData);
        }

    }
}
