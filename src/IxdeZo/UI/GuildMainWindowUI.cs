/*
 * Shows the player's own guild and routes to the guild's sub-screens. LoadContent finds the
 * widgets by child name. OnInitialize subscribes to the "Data" message channel and the new-content
 * event and wires the buttons. OnWindowOpen fills the window through InitWindow and CheckNewTag.
 * Later, a "RefreshGuildData" message repaints the figures and a "NewGuild" change refreshes the
 * badges on the task and boss buttons. Most buttons close this window and open another; donate,
 * gift and boss only ask GuildDataManager to prepare data, and battle first checks guild level and
 * hero stage.
 */
using UnityEngine;
using System.Collections;
using FensaVel.UI;
using IxdeZo.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class GuildMainWindowUI : MMUIBaseWindow
    {
        UISprite guildBadgeIcon;
        UILabel guildMemberCountLabel;
        UILabel guildNameLabel;

        UILabel guildEXPLabel;
        UISprite guildEXPBar;

        UILabel guildLevelLabel;
        UILabel guildLeaderLabel;

        UILabel guildRankLabel;
        UILabel guildPowerLabel;

        UILabel curHPBonusLabel;
        UILabel curDMGBonusLabel;

        GameObject btn_Donate;
        GameObject btn_Task;
        GameObject btn_Gift;
        GameObject btn_Boss;
        GameObject btn_Tech;

        GameObject btn_Back;
        GameObject btn_Hall;
        GameObject btn_Shop;
        GameObject btn_Battle;

        /// <summary>
        /// Markers under the task and boss buttons, shown or hidden by CheckNewTag.
        /// </summary>
        GameObject haveNewTask;
        GameObject haveNewBoss;

        public override void OnInitialize()
        {
            base.OnInitialize();
            // Register runs before the button wiring, and the wiring below relies on LoadContent
            // having already filled the button fields.
            Register("Data");
            
            UIEventListener.Get(btn_Donate).onClick = OnDonateButtonClick;
            UIEventListener.Get(btn_Task).onClick = OnTaskButtonClick;
            UIEventListener.Get(btn_Gift).onClick = OnGiftButtonClick;
            UIEventListener.Get(btn_Boss).onClick = OnBossButtonClick;
            UIEventListener.Get(btn_Tech).onClick = OnTechButtonClick;

            UIEventListener.Get(btn_Back).onClick = OnBackButtonClick;
            UIEventListener.Get(btn_Hall).onClick = OnHallButtonClick;
            UIEventListener.Get(btn_Shop).onClick = OnShopButtonClick;
            UIEventListener.Get(btn_Battle).onClick = OnBattleButtonClick;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // Both run on every open, so the figures and badges reflect current data even when
            // refresh messages arrived while the window was inactive and were dropped by
            // EventHandler.
            InitWindow();
            CheckNewTag();
        }

        public override void LoadContent(){
            guildBadgeIcon = MMUIHelper.FindDeepChild(gameObject, "guildIcon").gameObject.GetComponent<UISprite>();
            guildMemberCountLabel = MMUIHelper.FindDeepChild(gameObject, "membercount").gameObject.GetComponent<UILabel>();
            guildNameLabel = MMUIHelper.FindDeepChild(gameObject, "guildName").gameObject.GetComponent<UILabel>();

            guildEXPLabel = MMUIHelper.FindDeepChild(gameObject, "explabel").gameObject.GetComponent<UILabel>();
            guildEXPBar = MMUIHelper.FindDeepChild(gameObject, "fillbar").gameObject.GetComponent<UISprite>();

            guildLevelLabel = MMUIHelper.FindDeepChild(gameObject, "guildLevel").gameObject.GetComponent<UILabel>();
            guildLeaderLabel = MMUIHelper.FindDeepChild(gameObject, "leaderName").gameObject.GetComponent<UILabel>();

            guildRankLabel = MMUIHelper.FindDeepChild(gameObject, "guildRank").gameObject.GetComponent<UILabel>();
            guildPowerLabel = MMUIHelper.FindDeepChild(gameObject, "guildPower").gameObject.GetComponent<UILabel>();

            curHPBonusLabel = MMUIHelper.FindDeepChild(gameObject, "HPbonuslabel").gameObject.GetComponent<UILabel>();
            curDMGBonusLabel = MMUIHelper.FindDeepChild(gameObject, "dmgbonuslabel").gameObject.GetComponent<UILabel>();

            btn_Donate = MMUIHelper.FindDeepChild(gameObject, "btn_donate").gameObject;
            btn_Task = MMUIHelper.FindDeepChild(gameObject, "barButtonTsk").gameObject;
            // The boss button has a child with the same name, so each marker is searched under its
            // own button rather than the whole window.
            haveNewTask = MMUIHelper.FindDeepChild(btn_Task, "haveNew").gameObject;

            btn_Gift = MMUIHelper.FindDeepChild(gameObject, "barButtonG").gameObject;

            btn_Boss = MMUIHelper.FindDeepChild(gameObject, "barButtonB").gameObject;
            haveNewBoss = MMUIHelper.FindDeepChild(btn_Boss, "haveNew").gameObject;

            btn_Tech = MMUIHelper.FindDeepChild(gameObject, "barButtonT").gameObject;

            btn_Back = MMUIHelper.FindDeepChild(gameObject, "btn_back").gameObject;
            btn_Hall = MMUIHelper.FindDeepChild(gameObject, "btn_hall").gameObject;
            btn_Shop = MMUIHelper.FindDeepChild(gameObject, "btn_shop").gameObject;
            btn_Battle = MMUIHelper.FindDeepChild(gameObject, "barButtonBattle").gameObject;

        }

        public void Register(string type){
            Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
            // Each call adds another subscription, so calling Register twice would make a single
            // NewLogicEvent run HandleNewLogicChange twice.
            Singleton<NewLogicManager>.Instance.NewLogicEvent += HandleNewLogicChange;
        }

        public void Obsolete(){
            // Removes only the NewLogicEvent handler; the MessageManager listener added by
            // Register is not touched here.
            Singleton<NewLogicManager>.Instance.NewLogicEvent -= HandleNewLogicChange;
        }

        public void EventHandler(string key, Hashtable hash){
            // Messages arriving while the window is hidden are ignored, and OnWindowOpen repaints
            // on the next open. Only the "RefreshGuildData" key has an effect.
            if (gameObject.activeSelf == false){
                return;
            }
            if (key == "RefreshGuildData") {
                InitWindow();
            }
        }

        public void HandleNewLogicChange(string key) {
            // Other keys raised by NewLogicManager are ignored here.
            if (key == "NewGuild") {
                CheckNewTag();
            }
        }

        /// <summary>
        /// Each badge mirrors its NewLogicManager flag directly, so a badge shown earlier is hidden
        /// again once its flag clears.
        /// </summary>
        public void CheckNewTag() {
            if (Singleton<NewLogicManager>.Instance.IsNewGuildBossLoot) {
                haveNewBoss.SetActive(true);
            }
            else {
                haveNewBoss.SetActive(false);
            }
            if (Singleton<NewLogicManager>.Instance.IsGuildTaskAvailable) {
                haveNewTask.SetActive(true);
            }
            else {
                haveNewTask.SetActive(false);
            }
        }

        void OnBackButtonClick(GameObject btn)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("GuildMainWindow");
            Singleton<MMUIManager>.Instance.OpenWindow("CastleWindow");
        }

        void OnDonateButtonClick(GameObject btn)
        {
            // Stays on this window and only asks GuildDataManager to prepare donation data; the
            // gift and boss buttons follow the same pattern.
            Singleton<GuildDataManager>.Instance.InitGuildDonateData();
        }

        void OnTechButtonClick(GameObject btn)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("GuildMainWindow");
            Singleton<MMUIManager>.Instance.OpenWindow("GuildTechWindow");
        }

        void OnBossButtonClick(GameObject btn)
        {
            Singleton<GuildDataManager>.Instance.InitGuildBossData();
        }

        void OnGiftButtonClick(GameObject btn)
        {
            Singleton<GuildDataManager>.Instance.InitGuildGiftData();
        }

        void OnHallButtonClick(GameObject btn)
        {
            // The member list is requested before the hall window opens.
            Singleton<GuildDataManager>.Instance.GetGuildMemberList();
            Singleton<MMUIManager>.Instance.CloseWindow("GuildMainWindow");
            Singleton<MMUIManager>.Instance.OpenWindow("GuildHallWindow");
        }

        void OnShopButtonClick(GameObject btn)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("GuildMainWindow");
            // The hash names the store page to show and the window it was opened from.
            Singleton<MMUIManager>.Instance.OpenWindow("StoreWindow", MMUIHelper.Hash("Page", "Guild",
                                                                                        "Source", "GuildMainWindow"));
        }

        void OnTaskButtonClick(GameObject btn)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("GuildMainWindow");
            Singleton<MMUIManager>.Instance.OpenWindow("GuildTaskWindow");
        }

        void OnBattleButtonClick(GameObject btn) {
            // Two gates in order. A guild below level 3 gets the LOCAL_TEXT_CS_605 message and
            // stops, even if the hero's stage would pass. A hero whose highest stage is below the
            // required value gets LOCAL_TEXT_CS_606 with that value inserted. Only when both pass
            // is battle data requested; for example, guild level 3 with CurMaxStage 20 against a
            // requirement of 25 stops at the second check.
            if (Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.GuildLevel < 3) {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_605"));
                return;
            }
            if (User.Me.CurHero.CurMaxStage < MonoSingleton<UniData>.Instance.GuildBattleNeedMaxStage) {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_606",
                                                                                MonoSingleton<UniData>.Instance.GuildBattleNeedMaxStage.ToString()));
                return;
            }
            Singleton<GuildBattleManager>.Instance.GetGuildBattleBasicData();
        }


        public void InitWindow() {
            // With no guild the method returns at once, so no field is cleared and the window
            // keeps its earlier contents.
            if (Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.IsInGuild == false) {
                return;
            }
            GuildStatusInfo myGuild = Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus;
            //徽章
            guildBadgeIcon.spriteName = "5.8_tb_" + myGuild.BasicGuildData.GuildIconID.ToString();

            //成员
            guildMemberCountLabel.text = myGuild.BasicGuildData.CurMemberCount.ToString() + "/" + myGuild.BasicGuildData.CurMaxMember.ToString();

            //名称
            guildNameLabel.text = myGuild.BasicGuildData.GuildName;

            //经验
            guildEXPLabel.text = myGuild.CurrentGuildEXP.ToString() + "/" + myGuild.EXPNeeded.ToString();
            // Zero EXPNeeded is handled before dividing, so the bar shows empty instead of a
            // division result; otherwise 300 of 1200 gives a fill of 0.25.
            if (myGuild.EXPNeeded == 0) {
                guildEXPBar.fillAmount = 0;
            }
            else {
                guildEXPBar.fillAmount = (float)myGuild.CurrentGuildEXP / (float)myGuild.EXPNeeded;
            }
            // Checked after the ratio so that at max level it overrides both the label and the
            // fill.
            if (myGuild.IsMaxLevel == true) {
                guildEXPLabel.text = "MAX";
                guildEXPBar.fillAmount = 1;
            }

            //等级
            guildLevelLabel.text = myGuild.BasicGuildData.GuildLevel.ToString();

            //会长
            guildLeaderLabel.text = myGuild.GuildLeaderName;

            //排名
            guildRankLabel.text = myGuild.BasicGuildData.GuildRank.ToString();

            //战斗力
            guildPowerLabel.text = myGuild.BasicGuildData.GuildTotalPower.ToString();

            //辉煌加成
            curHPBonusLabel.text = "+" + (Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.TechInfo.HPbonusValue * 100.0f).ToString() + "%";
            // Bonus values are fractions scaled to percent, so 0.5 becomes "+50%"; the HP line
            // above uses the same scaling.
            curDMGBonusLabel.text = "+" + (Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.TechInfo.DMGbonusValue * 100.0f).ToString() + "%";
        }
    }
}
