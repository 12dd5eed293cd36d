/*
 * Drives the castle hub window: it looks up its buttons and their badge, discount, double-reward
 * and lock overlays once, then keeps them in step with several manager singletons. LoadContent
 * fills every field, so it must run before OnInitialize, OnWindowOpen or any refresh. OnInitialize
 * wires each click to a handler and subscribes to NewLogicManager's event and to the "Data"
 * message channel; OnDestroy removes both. OnWindowOpen redraws badges, locks and the hero art.
 * Update recomputes the offline reward countdown and the server clock every frame. Clicks are
 * routed by the GameObject's name to the window or manager call behind that button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;
using IxdeZo.Utils;
using IxdeZo.Stage;
using FensaVel.Guider;

namespace IxdeZo.UI
{   
    /// <summary>
    /// A window built on MMUIBaseWindow, carrying XLua attributes; its state is only the cached
    /// scene objects declared further down.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    public class CastleWindowUI : MMUIBaseWindow {

        /// <summary>
        /// Keys name methods of this class; every value is 0 except the one for RefreshNewLogic.
        /// </summary>
        static Dictionary<string,int> cbt = new Dictionary<string, int>{{"HandleNewLogicChange",0},{"RefreshNewLogic",201595363},{"Register",0},{"Obsolete",0},{"EventHandler",0},{"Update",0},{"LoadContent",0},{"OnInitialize",0},{"OnDestroy",0},{"OnWindowOpen",0},{"RefreshBtnUnlockState",0},{"RefreshSpineUI",0},{"RefreshOfflineReward",0},{"RefreshServerTime",0},{"ContentBtnClick",0},{"OpenBigMap",0},{"OpenAdventureWindow",0}};

        public CastleWindowUI () {
		}

        #region Ctrl
        /// <summary>
        /// Called through NewLogicManager.NewLogicEvent, subscribed in OnInitialize; any key
        /// outside the ten listed is ignored.
        /// </summary>
        public void HandleNewLogicChange(string key)
        {
            // The two key sets do not overlap, so one call triggers at most one redraw of the
            // badges.
            if (key == "NewMakeEquipDataChange" ||
                key == "NewStoreReward" || 
                key == "NewSignGet" ||
                key == "NewBigMapChest")
            {
                RefreshNewLogic();
            }

            if (key == "UpdateActivityNew" || key == "NewCard" || key == "NewTaskGet" || key == "NewPrivilege" || key == "NewPet" || key == "NewGuild")
            {
                RefreshNewLogic();
            }

        }

        #endregion

        #region New
        /// <summary>
        /// Redraws every badge, discount tag, double-reward tag and the month card label from
        /// manager state; HandleNewLogicChange and OnWindowOpen both call it.
        /// </summary>
        private void RefreshNewLogic()
        {
            // All togglable badges are reset first so a flag that has cleared since the last call
            // turns its badge off; weapon, dungeon and pvp badges are never switched back on here,
            // so they stay hidden.
            weapon_new.SetActive(false);
            store_new.SetActive(false);
            dungeon_new.SetActive(false);
            sign_new.SetActive(false);
            pvp_new.SetActive(false);
            friend_new.SetActive(false);
            activity_new.SetActive(false);
            monthcard_new.SetActive(false);
            bigMap_new.SetActive(false);

            // These four badges take their flag directly, so no reset is needed for them.
            sevenDay_new.SetActive(NewLogicManager.Instance.HasNewHappySeven);
            purchase_new.SetActive(NewLogicManager.Instance.HasNewVipReward);
            // The talent badge lights when either a new talent or an available one exists.
            genius_new.SetActive(NewLogicManager.Instance.HaveNewGenius || NewLogicManager.Instance.HaveAvailableGenius);
            guild_new.SetActive(NewLogicManager.Instance.HasNewGuild);

            // The store badge covers two sources: a store reward or a new pet drawing.
            if (NewLogicManager.Instance.HasNewStoreReward || NewLogicManager.Instance.HasNewPetDrawing)
            {
                //商店
                store_new.SetActive(true);
            }

			// sign_new is already a GameObject, so .gameObject returns the same object.
			if (NewLogicManager.Instance.hasNewSign)
            {
                //每周签到
                sign_new.gameObject.SetActive(true);
            }

            if (NewLogicManager.Instance.HasNewApply || NewLogicManager.Instance.HasFriendsReward)
            {
                friend_new.SetActive(true);
            }

            if (NewLogicManager.Instance.HasNewFinishedActivity)
            {
                activity_new.SetActive(true);
            }

            if (NewLogicManager.Instance.HasNewCard)
            {
                monthcard_new.SetActive(true);
            }
            
            if (NewLogicManager.Instance.HasNewChestInBigMap)
            {
                bigMap_new.SetActive(true);
            }

			// The three discount checks are read once and reused for the tag visibility and the
			// label text below.
			bool smithyDiscount = EDActivityManager.Instance.CheckActivityModel(ActivityModel.铁匠铺打折);
            bool tenDrawDiscount = EDActivityManager.Instance.CheckActivityModel(ActivityModel.十连抽打折);
            bool petDiscount = EDActivityManager.Instance.CheckActivityModel(ActivityModel.宠物打折);
            weapon_discount.SetActive(smithyDiscount);
            if (smithyDiscount == true)// 铁匠铺打折
            {
                // The label receives 1 minus the activity's Para1 as a float; for example Para1
                // "0.8" passes 0.2 to the format.
                MMUIHelper.FindDeepChild<UILabel>(weapon_discount,"Label").text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_76",(1 - EDActivityManager.Instance.GetActivity(ActivityModel.铁匠铺打折).Para1.ToFloat()));
            }
            // The store has one tag for two discounts: the ten-draw discount wins when both are
            // active, then the pet discount, otherwise the tag is hidden.
            if (tenDrawDiscount == true)
            {
                store_discount.SetActive(true);
                MMUIHelper.FindDeepChild<UILabel>(store_discount,"Label").text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_76",(1 - EDActivityManager.Instance.GetActivity(ActivityModel.十连抽打折).Para1.ToFloat()));
            }
            else if (petDiscount == true)
            {
                store_discount.SetActive(true);
                MMUIHelper.FindDeepChild<UILabel>(store_discount,"Label").text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_76",(1 - EDActivityManager.Instance.GetActivity(ActivityModel.宠物打折).Para1.ToFloat()));
            }
            else
            {
                store_discount.SetActive(false);
            }

            // A double-reward tag shows only when its module is unlocked and the matching activity
            // model is active; a locked module hides the tag even during the activity.
            if (!GuiderManager.Instance.UnlockedModuleList.Contains(ModuleEnum.Artifact))
            {
                dungeon_double.SetActive(false);
            }
            else
            {
                dungeon_double.SetActive(EDActivityManager.Instance.CheckActivityModel(ActivityModel.地牢翻倍));
            }

            if (!GuiderManager.Instance.UnlockedModuleList.Contains(ModuleEnum.PVP))
            {
                pvp_double.SetActive(false);
            }
            else
            {
                pvp_double.SetActive(EDActivityManager.Instance.CheckActivityModel(ActivityModel.竞技场翻倍));
            }
            
            if (!GuiderManager.Instance.UnlockedModuleList.Contains(ModuleEnum.Team))
            {
                team_double.SetActive(false);
            }
            else
            {
                team_double.SetActive(EDActivityManager.Instance.CheckActivityModel(ActivityModel.秘境翻倍));
            }
            
            // The month card button's label text switches between two localized strings depending
            // on whether the card is open.
            if (MonthCardManager.Instance.IsCardOpen)
            {
                MMUIHelper.FindDeepChild<UILabel>(btn_monthcard, "label").text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_79");
            }
            else
            {
                MMUIHelper.FindDeepChild<UILabel>(btn_monthcard, "label").text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_80");
            }
        }
        #endregion
        #region 消息
        

        /// <summary>
        /// Subscribes EventHandler to the given message type; OnDestroy removes only the "Data"
        /// subscription, so that is the only type the window can register without leaving a
        /// listener behind.
        /// </summary>
        public void Register(string type)
        {
            MessageManager.Instance.AddListener(EventHandler, type);
        }

        public void Obsolete()
        {
        }

        /// <summary>
        /// Reacts to "Data" messages only while the window's object is active; an inactive window
        /// ignores them, and OnWindowOpen redraws the same state on the next open.
        /// </summary>
        public void EventHandler(string key, Hashtable hash)
        {
            if (gameObject.activeSelf)
            {
                // A newly unlocked module changes lock overlays and their labels, so the whole
                // lock state is rebuilt.
                if (key == "ModuleUnlock")
                {
                    RefreshBtnUnlockState();

                }
				if (key == "ReceiveSevenDay") {
					// The seven-day button hides once HappySevenDayManager reports the event
					// closed.
					btn_sevenDay.SetActive (!HappySevenDayManager.Instance.IsSevenDayClose);
				}
            }
        }

        /// <summary>
        /// Unity calls this each frame while the component is enabled, so the countdown and clock
        /// labels tick without a timer.
        /// </summary>
        void Update()
        {
            RefreshOfflineReward(); 
            RefreshServerTime();
        }
        #endregion
        #region 初始化

        /// <summary>
        /// Caches every object the window touches; a missing child name would leave a field unset
        /// and fail later in the refresh methods that use it.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            // Only the weapon, store and dungeon buttons are looked up under ContentBg; the rest
            // are searched from the window's root.
            GameObject contensBg = MMUIHelper.FindDeepChild(gameObject, "ContentBg").gameObject;

            btn_weapon = MMUIHelper.FindDeepChild(contensBg, "btn_weapon").gameObject;
            btn_store = MMUIHelper.FindDeepChild(contensBg, "btn_store").gameObject;
            btn_dungeon = MMUIHelper.FindDeepChild(contensBg, "btn_dungeon").gameObject;
            btn_signIn = MMUIHelper.FindDeepChild(gameObject, "btn_signIn").gameObject;
            btn_share = MMUIHelper.FindDeepChild(gameObject, "btn_share").gameObject;
            btn_bigMap = MMUIHelper.FindDeepChild(gameObject, "btn_map").gameObject;
            btn_pvp = MMUIHelper.FindDeepChild(gameObject, "btn_pvp").gameObject;
            btn_friend = MMUIHelper.FindDeepChild(gameObject, "btn_friend").gameObject;
            btn_genius = MMUIHelper.FindDeepChild(gameObject, "btn_genius").gameObject;
            btn_activity = MMUIHelper.FindDeepChild(gameObject, "btn_activity").gameObject;
            btn_purchase = MMUIHelper.FindDeepChild(gameObject, "btn_purchase").gameObject;
            btn_monthcard = MMUIHelper.FindDeepChild(gameObject, "btn_monthcard").gameObject;
            btn_team = MMUIHelper.FindDeepChild(gameObject, "btn_team").gameObject;
            btn_rank = MMUIHelper.FindDeepChild(gameObject, "btn_rank").gameObject;
            btn_offLineReward = MMUIHelper.FindDeepChild(gameObject, "btn_offLineReward").gameObject;
            btn_sevenDay = MMUIHelper.FindDeepChild(gameObject, "btn_sevenDay").gameObject;
            btn_adventure = MMUIHelper.FindDeepChild(gameObject, "btn_adventure").gameObject;
            btn_worldBoss = MMUIHelper.FindDeepChild(gameObject, "btn_worldBoss").gameObject;
			// The countdown label is looked up under the offline reward button.
			label_time = MMUIHelper.FindDeepChild<UILabel>(btn_offLineReward, "label_time");
            label_servertime = MMUIHelper.FindDeepChild<UILabel>(gameObject,"serverTimeLabel");
            // The guild button's object is named btn_consorita, which is why ContentBtnClick
            // switches on that name.
            btn_guild = MMUIHelper.FindDeepChild(gameObject,"btn_consorita").gameObject;
            guild_new = MMUIHelper.FindDeepChild(btn_guild,"haveNew").gameObject;

            // Each badge, discount or double tag is looked up under its own button, so the same
            // child name "haveNew" resolves to a different object per button.
            weapon_new = MMUIHelper.FindDeepChild(btn_weapon, "haveNew").gameObject;
            weapon_discount = MMUIHelper.FindDeepChild(btn_weapon, "discount_spr").gameObject;
            store_new = MMUIHelper.FindDeepChild(btn_store, "haveNew").gameObject;
            store_discount = MMUIHelper.FindDeepChild(btn_store, "discount_spr").gameObject;
            dungeon_new = MMUIHelper.FindDeepChild(btn_dungeon, "haveNew").gameObject;
            dungeon_double = MMUIHelper.FindDeepChild(btn_dungeon, "double_spr").gameObject;
            sign_new = MMUIHelper.FindDeepChild(btn_signIn, "haveNew").gameObject;
            pvp_new = MMUIHelper.FindDeepChild(btn_pvp, "haveNew").gameObject;
            pvp_double = MMUIHelper.FindDeepChild(btn_pvp, "double_spr").gameObject;
            team_double = MMUIHelper.FindDeepChild(btn_team, "double_spr").gameObject;
            friend_new = MMUIHelper.FindDeepChild(btn_friend, "haveNew").gameObject;
            activity_new = MMUIHelper.FindDeepChild(btn_activity, "haveNew").gameObject;
            monthcard_new = MMUIHelper.FindDeepChild(btn_monthcard, "haveNew").gameObject;
            sevenDay_new = MMUIHelper.FindDeepChild(btn_sevenDay, "haveNew").gameObject;
            purchase_new = MMUIHelper.FindDeepChild(btn_purchase, "haveNew").gameObject;
            // transform.FindChild only looks at direct children, so each "lock" must sit directly
            // under its button.
            dungeon_lockObj = btn_dungeon.transform.FindChild("lock").gameObject;
            pvp_lockObj = btn_pvp.transform.FindChild("lock").gameObject;
            team_lockObj = btn_team.transform.FindChild("lock").gameObject;
            genius_lockObj = btn_genius.transform.FindChild("lock").gameObject;
            guild_lockObj = btn_guild.transform.FindChild("lock").gameObject;
            adv_lockObj = btn_adventure.transform.FindChild("lock").gameObject;
            worldBoss_lockObj = btn_worldBoss.transform.FindChild("lock").gameObject;

            genius_new = MMUIHelper.FindDeepChild(btn_genius, "haveNew").gameObject;
            bigMap_new = MMUIHelper.FindDeepChild(btn_bigMap, "haveNew").gameObject;

            // Four hero illustrations; RefreshSpineUI shows at most one of them.
            lihuiSpine_1 = MMUIHelper.FindDeepChild(base.gameObject, "lihuiSpine_1").gameObject;
            lihuiSpine_2 = MMUIHelper.FindDeepChild(base.gameObject, "lihuiSpine_2").gameObject;
            lihuiSpine_3 = MMUIHelper.FindDeepChild(base.gameObject, "lihuiSpine_3").gameObject;
            lihuiSpine_4 = MMUIHelper.FindDeepChild(base.gameObject, "lihuiSpine_4").gameObject;
        }

        /// <summary>
        /// Runs after LoadContent, since it hands the cached buttons to UIEventListener.
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();

            // The "Data" channel is the one EventHandler listens on and the one OnDestroy
            // unsubscribes from.
            Register("Data");
            // Every button here shares ContentBtnClick, which tells them apart by GameObject name;
            // renaming an object in the scene silently breaks its click.
            UIEventListener.Get(btn_weapon).onClick = ContentBtnClick;
            UIEventListener.Get(btn_store).onClick = ContentBtnClick;
            UIEventListener.Get(btn_dungeon).onClick = ContentBtnClick;
            UIEventListener.Get(btn_signIn).onClick = ContentBtnClick;
            UIEventListener.Get(btn_share).onClick = ContentBtnClick;
            UIEventListener.Get(btn_pvp).onClick = ContentBtnClick;
            UIEventListener.Get(btn_friend).onClick = ContentBtnClick;
            UIEventListener.Get(btn_activity).onClick = ContentBtnClick;
            UIEventListener.Get(btn_purchase).onClick = ContentBtnClick;
            UIEventListener.Get(btn_monthcard).onClick = ContentBtnClick;
            UIEventListener.Get(btn_rank).onClick = ContentBtnClick;
            UIEventListener.Get(btn_offLineReward).onClick = ContentBtnClick;
            UIEventListener.Get(btn_team).onClick = ContentBtnClick;
            UIEventListener.Get(btn_sevenDay).onClick = ContentBtnClick;
            UIEventListener.Get(btn_genius).onClick = ContentBtnClick;
            UIEventListener.Get(btn_guild).onClick = ContentBtnClick;
            UIEventListener.Get(btn_adventure).onClick = ContentBtnClick;
            UIEventListener.Get(btn_worldBoss).onClick = ContentBtnClick;

            // Paired with the removal in OnDestroy; without it the manager would keep calling a
            // destroyed window.
            NewLogicManager.Instance.NewLogicEvent += HandleNewLogicChange;

            // The big map button bypasses ContentBtnClick and has its own handler.
            UIEventListener.Get(btn_bigMap).onClick = OpenBigMap;

            // No window of the game opens the settings or the red pack's sending; the hub does.
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_settings").gameObject).onClick = btn => MMUIManager.Instance.OpenWindow("SettingPopup");
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_redPack").gameObject).onClick = btn => MMUIManager.Instance.OpenWindow("RedPackSendPopup");
            // The pet window's start: no line of the game opens it by name.
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_pet").gameObject).onClick = delegate { MMUIManager.Instance.OpenWindow("PetWindow"); };
            // The bag's start (no hub button of the game opens it).
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_bag").gameObject).onClick = go => MMUIManager.Instance.OpenWindow("BagWindow");
            // The hero's detail's start: the game opens it only from a declined melt, StrengthenPopup and task jumps.
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_heroDetail").gameObject).onClick = delegate { MMUIManager.Instance.OpenWindow("HeroDetailWindow"); };
        }


        /// <summary>
        /// Undoes both subscriptions made in OnInitialize; the five lambda click handlers live on
        /// the buttons' listeners and need no removal here.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            NewLogicManager.Instance.NewLogicEvent -= HandleNewLogicChange;
            MessageManager.Instance.RemoveListener(EventHandler, "Data");
        }

        /// <summary>
        /// Every open redraws badges, lock overlays and hero art, so changes made while the window
        /// was closed show up.
        /// </summary>
        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash,windowInfoData);

            RefreshNewLogic();
            RefreshBtnUnlockState();
            RefreshSpineUI();

            btn_sevenDay.SetActive(!HappySevenDayManager.Instance.IsSevenDayClose);
            // The rank and activity buttons share the month card's open flag for their visibility.
            btn_rank.SetActive(MonthCardManager.Instance.IsCardOpen);
            btn_activity.SetActive(MonthCardManager.Instance.IsCardOpen);

            // Done last, after every button's visibility above has been set.
            MMUIHelper.FindDeepChild(base.gameObject, "buttonArray").GetComponent<UIGrid>().enabled = true;
        }

        /// <summary>
        /// Writes each lock's unlock stage text, shows all seven locks, then hides the ones whose
        /// module appears in UnlockedModuleList.
        /// </summary>
        private void RefreshBtnUnlockState()
        {
            // Each label takes the module's UnlockStage from AllModuleUnlockData as a string, so
            // the text is set even for modules already unlocked.
            dungeon_lockObj.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_454", GuiderManager.Instance.AllModuleUnlockData[ModuleEnum.Artifact].UnlockStage.ToString());
            pvp_lockObj.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_454", GuiderManager.Instance.AllModuleUnlockData[ModuleEnum.PVP].UnlockStage.ToString());
            team_lockObj.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_454", GuiderManager.Instance.AllModuleUnlockData[ModuleEnum.Team].UnlockStage.ToString());
            genius_lockObj.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_454", GuiderManager.Instance.AllModuleUnlockData[ModuleEnum.Genius].UnlockStage.ToString());
            guild_lockObj.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_454", GuiderManager.Instance.AllModuleUnlockData[ModuleEnum.Guild].UnlockStage.ToString());
            adv_lockObj.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_454", GuiderManager.Instance.AllModuleUnlockData[ModuleEnum.Adventure].UnlockStage.ToString());
            worldBoss_lockObj.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_454", GuiderManager.Instance.AllModuleUnlockData[ModuleEnum.WorldBoss].UnlockStage.ToString());

            // Showing every lock first means a module missing from the unlocked list keeps its
            // lock without a separate else branch.
            dungeon_lockObj.SetActive(true);
            pvp_lockObj.SetActive(true);
            team_lockObj.SetActive(true);
            genius_lockObj.SetActive(true);
            guild_lockObj.SetActive(true);
            adv_lockObj.SetActive(true);
            worldBoss_lockObj.SetActive(true);

            if (GuiderManager.Instance.UnlockedModuleList.Contains(ModuleEnum.Artifact))
            {
                dungeon_lockObj.SetActive(false);
            }
            if (GuiderManager.Instance.UnlockedModuleList.Contains(ModuleEnum.PVP))
            {
                pvp_lockObj.SetActive(false);
            }

            if (GuiderManager.Instance.UnlockedModuleList.Contains(ModuleEnum.Team))
            {
                team_lockObj.SetActive(false);
            }

            if (GuiderManager.Instance.UnlockedModuleList.Contains(ModuleEnum.Genius))
            {
                genius_lockObj.SetActive(false);
            }

            if (GuiderManager.Instance.UnlockedModuleList.Contains(ModuleEnum.Guild))
            {
                guild_lockObj.SetActive(false);
            }

            if (GuiderManager.Instance.UnlockedModuleList.Contains(ModuleEnum.Adventure))
            {
                adv_lockObj.SetActive(false);
            }

            if (GuiderManager.Instance.UnlockedModuleList.Contains(ModuleEnum.WorldBoss))
            {
                worldBoss_lockObj.SetActive(false);
            }

            // Purchase and month card buttons both follow the payment manager's purchase flag.
            btn_purchase.SetActive(SDKPayMentManager.Instance.IsPurchaseOpen);
            btn_monthcard.SetActive(SDKPayMentManager.Instance.IsPurchaseOpen);
            // Share shows only while InvitedNum is exactly 0 and sharing is switched on in the SDK
            // bridge.
            btn_share.SetActive(FbFriendsManager.Instance.InvitedNum == 0 && MonoSingleton<MMSDKBrige>.Instance.IsShareOn);
        }

        /// <summary>
        /// Hides all four illustrations, then shows the one for the current hero's type; any other
        /// hero type leaves all four hidden.
        /// </summary>
        private void RefreshSpineUI()
        {
            lihuiSpine_1.SetActive(false);
            lihuiSpine_2.SetActive(false);
            lihuiSpine_3.SetActive(false);
            lihuiSpine_4.SetActive(false);

            switch (User.Me.CurHero.HeroType)
            {
                case HeroType.Knight:
                    lihuiSpine_1.SetActive(true);
                    break;
                case HeroType.Warrior:
                    lihuiSpine_2.SetActive(true);
                    break;
                case HeroType.Archer:
                    lihuiSpine_3.SetActive(true);
                    break;
                case HeroType.Mage:
                    lihuiSpine_4.SetActive(true);
                    break;
            }
        }

        #endregion

        #region 玩法

        /// <summary>
        /// Called every frame from Update; it hides the button when offline rewards are closed,
        /// otherwise shows a countdown until NextRefreshTime.
        /// </summary>
        public void RefreshOfflineReward()
        {
            if (!OffLineRewardManager.Instance.IsOfflineOpen)
            {
                btn_offLineReward.SetActive(false);
                return;
            }
            btn_offLineReward.SetActive(true);
            // The remaining time is the refresh time minus the current server time, so a value of
            // zero or below means the reward is ready.
            TimeSpan residue = OffLineRewardManager.Instance.NextRefreshTime - MonoSingleton<ServerManager>.Instance.CurrentServerTime;
            if (residue.TotalSeconds > 0)
            {
                // Shows minutes and two-digit seconds; 3 minutes 5 seconds left gives "3:05".
                label_time.text = residue.Minutes.ToString() + ":" + residue.Seconds.ToString("00");
                // While counting down, the UI_Castle child and the badge are hidden.
                MMUIHelper.FindDeepChild(btn_offLineReward, "UI_Castle").gameObject.SetActive(false);
                MMUIHelper.FindDeepChild(btn_offLineReward, "haveNew").gameObject.SetActive(false);
            }
            else
            {
                // The ready-state visuals are set only while the window's object is active, but
                // the event below is cast either way.
                if (gameObject.activeSelf)
                {
                    label_time.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_81");
                    MMUIHelper.FindDeepChild(btn_offLineReward, "UI_Castle").gameObject.SetActive(true);
                    MMUIHelper.FindDeepChild(btn_offLineReward, "haveNew").gameObject.SetActive(true);
                }
                // Once the time has passed, each call casts GetOfflineReward on the Data channel,
                // so it repeats every frame until NextRefreshTime moves forward.
                MessageManager.Instance.CastEvent("Data", "GetOfflineReward");
            }
        }



        /// <summary>
        /// Writes the server time only while the window's object is active.
        /// </summary>
        public void RefreshServerTime()
        {
            string time;
            if (gameObject.activeSelf)
            {
                // The "R" pattern renders RFC 1123 text, which ends in the literal GMT.
                time = "Server Time:"+ MonoSingleton<ServerManager>.Instance.CurrentServerTime.ToString("R");
                // That literal GMT is swapped for the time zone text held by UniData.
                label_servertime.text = (time.Replace("GMT", MonoSingleton<UniData>.Instance.TimeZoneStr));

            }
        }

        /// <summary>
        /// Buttons cached by LoadContent; each is routed to ContentBtnClick except btn_bigMap,
        /// which OpenBigMap handles.
        /// </summary>
        private GameObject btn_weapon;
        private GameObject btn_store;
        private GameObject btn_dungeon;
        private GameObject btn_signIn;
        private GameObject btn_bigMap;
        private GameObject btn_pvp;
        private GameObject btn_friend;
        private GameObject btn_activity;
        private GameObject btn_purchase;
        private GameObject btn_monthcard;
        private GameObject btn_team;
        private GameObject btn_rank;
        private GameObject btn_offLineReward;
        private GameObject btn_sevenDay;
        private GameObject btn_adventure;
        private GameObject btn_worldBoss;

        /// <summary>
        /// Labels for the offline reward countdown and the server clock, both rewritten every frame
        /// from Update.
        /// </summary>
        private UILabel label_time;
        private UILabel label_servertime;

        private GameObject btn_genius;
        private GameObject btn_guild;
        private GameObject btn_share;

        /// <summary>
        /// Badge, discount and double-reward overlays, one per button; RefreshNewLogic sets their
        /// visibility.
        /// </summary>
        private GameObject weapon_new;
        private GameObject weapon_discount;
        private GameObject store_new;
        private GameObject store_discount;
        private GameObject dungeon_new;
        private GameObject dungeon_double;
        private GameObject sign_new;
        private GameObject pvp_new;
        private GameObject pvp_double;
        private GameObject team_double;
        private GameObject friend_new;
        private GameObject activity_new;
        private GameObject monthcard_new;
        private GameObject sevenDay_new;
        private GameObject purchase_new;
        private GameObject genius_new;
        private GameObject guild_new;
        private GameObject bigMap_new;

        /// <summary>
        /// Lock overlays whose child "label" shows the unlock stage; RefreshBtnUnlockState sets
        /// text and visibility.
        /// </summary>
        private GameObject dungeon_lockObj;
        private GameObject pvp_lockObj;
        private GameObject team_lockObj;
        private GameObject genius_lockObj;
        private GameObject guild_lockObj;
        private GameObject adv_lockObj;
        private GameObject worldBoss_lockObj;

        /// <summary>
        /// Hero illustrations, one per hero type handled in RefreshSpineUI.
        /// </summary>
        private GameObject lihuiSpine_1;
        private GameObject lihuiSpine_2;
        private GameObject lihuiSpine_3;
        private GameObject lihuiSpine_4;

        /// <summary>
        /// The shared click handler; a button name with no case here does nothing.
        /// </summary>
        private void ContentBtnClick(GameObject button)
        {
            switch (button.name)
            {
                //武器锻造
                case "btn_weapon":
                    // The melt window is opened with a hash that selects the "Make" page and
                    // records "Castle" as where it came from.
                    MMUIManager.Instance.OpenWindow("MeltWindow", MMUIHelper.Hash("SelectPage", "Make", "From", "Castle"));
                    break;
                //商店
                case "btn_store":
                    MMUIManager.Instance.OpenWindow("StoreWindow");
                    break;
                //每日挑战
                case "btn_dungeon":
                    // The dungeon, pvp and team buttons act only when StageShell reports a
                    // challenge available; otherwise the click is dropped silently.
                    if (StageShell.Instance.GetChallengeAvailable())
                    {
                        // During a dungeon boss fight the window is not opened and a short message
                        // is shown instead.
                        if (StageShell.Instance.m_FightingDungeonBoss)
                        {
                            MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_431"));
                        }
                        else
                        {
                            MMUIManager.Instance.OpenWindow("DungeonWindow");
                        }
                    }
                    break;
                //签到
                case "btn_signIn":
                    MMUIManager.Instance.OpenWindow("SignUpWindow");
                    break;
                case "btn_share":
					MMUIManager.Instance.OpenWindow("SharePopup");
                    break;
                //武道会
                case "btn_pvp":
                    if (StageShell.Instance.GetChallengeAvailable())
                    {
                        PvpManager.Instance.EnterPvp();
                    }
                    break;
                //好友信息
                case "btn_friend":
                    MMUIManager.Instance.OpenWindow("FriendsWindow");

                    break;
                //活动
                case "btn_activity":
                    MMUIManager.Instance.OpenWindow("EDActivityPopup");
                    break;
                //充值
                case "btn_purchase":
                    MMUIManager.Instance.OpenWindow("EDPurchasePopup");
                    break;
                //月卡
                case "btn_monthcard":
                    MMUIManager.Instance.OpenWindow("MonthCardPopup");
                    break;
                case "btn_team":
                    if (StageShell.Instance.GetChallengeAvailable())
                    {
                        MMUIManager.Instance.OpenWindow("TeamWindow");
                    }
                    break;
                //排行榜
                case "btn_rank":
                    MMUIManager.Instance.OpenWindow("EDTotalRankPopup");
                    break;
                //离线奖励
                case "btn_offLineReward":
                    OffLineRewardManager.Instance.GetOfflineReward();
                    break;

                //开服活动
                case "btn_sevenDay":
                    MMUIManager.Instance.OpenWindow("EDSevenDayPopup");
                    break;
                //天赋
                case "btn_genius":
                    MMUIManager.Instance.OpenWindow("GeniusWindow");
                    break;

                // Inside a guild, the manager's main data is initialised; otherwise the
                // create-or-join window opens.
                case "btn_consorita":
                    if (GuildDataManager.Instance.MyCurrentGuildStatus.IsInGuild)
                    {
                        GuildDataManager.Instance.InitGuildMainData();
                    }
                    else
                    {
                        MMUIManager.Instance.OpenWindow("GuildCreateJoinWindow");
                    }
                    break;
                case "btn_adventure":
                    OpenAdventureWindow();
                    break;
                case "btn_worldBoss":
                    WorldBossManager.Instance.OpenBaseWindow();
                    break;
            }
        }

        /// <summary>
        /// Handler for the big map button only; the clicked object is not used.
        /// </summary>
        private void OpenBigMap(GameObject button)
        {
            MMUIManager.Instance.OpenWindow("BigMapWindow");
        }

        /// <summary>
        /// Reached only through the btn_adventure case of ContentBtnClick.
        /// </summary>
        private void OpenAdventureWindow()
        {
            MMUIManager.Instance.OpenWindow("AdventureWindow");
        }
        
        #endregion
    }
}
