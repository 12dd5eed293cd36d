using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The state of the "new" badges: each flag says whether something waits for the player, and
    /// NewLogicEvent names the badge group whose state may have changed.
    /// </summary>
    public class NewLogicManager : Singleton<NewLogicManager>
    {
        public event Action<string> NewLogicEvent;

        // Set by the modules that own these rewards; false while no such module runs.
        public bool HasNewVipReward;
        public bool HaveNewGenius;
        public bool HasNewGuild;
        public bool HasNewStoreReward;
        public bool HasNewPetDrawing;
        public bool hasNewSign;

        /// <summary>
        /// A friend request waits for an answer.
        /// </summary>
        public bool HasNewApply
        {
            get { return FriendsManager.Instance.FriendRequestList.Count > 0; }
        }

        /// <summary>
        /// A friend's coin is there to take, and the hero may still take coins today.
        /// </summary>
        public bool HasFriendsReward
        {
            get
            {
                return DailyDataManager.Instance.LeftFriCoinReceiveTime > 0
                    && FriendsManager.Instance.FriendsList.Exists(t => t.ReceiveState == ReceiveState.Available);
            }
        }

        /// <summary>
        /// A guild boss damage or kill reward waits to be taken.
        /// </summary>
        public bool IsNewGuildBossLoot
        {
            get { return IsNewGuildBossTotalDamageReward || IsNewGuildBossKillReward; }
        }

        /// <summary>
        /// The hero's total damage to the guild bosses reached a damage reward not yet taken.
        /// </summary>
        public bool IsNewGuildBossTotalDamageReward
        {
            get
            {
                GuildDataManager guild = GuildDataManager.Instance;
                List<GuildBossTotalDamageRewardData> rows = LocalData.Instance.GuildBossTotalDamageRewardDataList;
                for (int i = 0; i < rows.Count && i < guild.BossTotalDamagePrizeRecordList.Count; i++)
                {
                    if (rows[i].DamageValue <= guild.MyCurrentGuildStatus.BossInfo.TotalDamage && !guild.BossTotalDamagePrizeRecordList[i])
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// A defeated guild boss's kill reward is not yet taken.
        /// </summary>
        public bool IsNewGuildBossKillReward
        {
            get
            {
                GuildDataManager guild = GuildDataManager.Instance;
                return guild.MyCurrentGuildStatus.BossInfo.GuildBossDataList.Exists(t => t.IsDefeated
                    && guild.BossKillPrizeRecordList.Count >= t.BossID && !guild.BossKillPrizeRecordList[t.BossID - 1]);
            }
        }

        /// <summary>
        /// A guild task is completed and waits for its reward, while the day's tasks last.
        /// </summary>
        public bool IsGuildTaskAvailable
        {
            get { return Singleton<GuildTaskManager>.Instance.HasTaskToReceive; }
        }

        /// <summary>
        /// A welcome task of a day already open is complete and not received, while the event runs.
        /// </summary>
        public bool HasNewHappySeven
        {
            get
            {
                HappySevenDayManager manager = HappySevenDayManager.Instance;
                if (manager.IsActivityClose || manager.IsSevenDayClose)
                {
                    return false;
                }
                return manager.AllHappySevenActivityInfo.Exists(t => t.IsCompleted && !t.IsReceived && t.OpenDay <= (int)manager.OpenDay);
            }
        }

        /// <summary>
        /// A mail of the mailbox is not received yet.
        /// </summary>
        public bool hasNewMail
        {
            get { return MailBoxManager.Instance.CurrentMailDataList.Exists(t => !t.IsReceived); }
        }

        /// <summary>
        /// The hero has a pet that is summoned and waits for a slot.
        /// </summary>
        public bool HasAvailablePet
        {
            get { return PetManager.Instance.CurrentPetList.Exists(t => t.CurrentPetState == PetState.Available); }
        }

        /// <summary>
        /// The skills in the hero's slots that its honour and level let it raise now.
        /// </summary>
        public List<SkillInfo> SkillToLevelUp
        {
            get
            {
                HeroInfo hero = User.Me.CurHero;
                List<SkillInfo> list = new List<SkillInfo>();
                foreach (SkillInfo skill in hero.SkillSlotInfo.Values)
                {
                    if (skill != null && !skill.IsOverHeroLevel && hero.CurrentHonour >= Singleton<CommonData>.Instance.SkillLevelUpDic[skill.CurrentLevel])
                    {
                        list.Add(skill);
                    }
                }
                return list;
            }
        }

        public bool HaveNewSkill
        {
            get { return SkillToLevelUp.Count > 0; }
        }

        /// <summary>
        /// The hero holds enough fragments of one of its geniuses to unlock its next level.
        /// </summary>
        public bool HaveAvailableGenius
        {
            get
            {
                HeroInfo hero = User.Me.CurHero;
                return hero.GeniusList.Exists(g => hero.GeniusFragList.ContainsKey(g.Id) && hero.GeniusFragList[g.Id] >= g.unlockNextLevelHonour);
            }
        }

        /// <summary>
        /// A weekly welfare task is complete and not received while that activity is open.
        /// </summary>
        public bool HasNewFinishedActivity
        {
            get
            {
                return EDActivityManager.Instance.CheckActivityModel(ActivityModel.每周福利)
                    && WeeklyActivityManager.Instance.AllWeeklyTaskInfo.Exists(t => t.IsCompleted && !t.IsReceived);
            }
        }

        /// <summary>
        /// The hero holds a jewel box to open.
        /// </summary>
        public bool HasAvailableJewelBag
        {
            get { return User.Me.CurHero.ItemInfoList.Any(t => t.Key.IsJewelBox && t.Value > 0); }
        }

        /// <summary>
        /// A card the player holds has today's reward unclaimed.
        /// </summary>
        public bool HasNewCard
        {
            get
            {
                MonthCardManager manager = MonthCardManager.Instance;
                return (manager.IsMonthCardUser && !manager.HasTodayMonthCardGet) || (manager.IsUltraCardUser && !manager.HasTodayUltraCardGet);
            }
        }

        /// <summary>
        /// The next stage chest (one per ten stages, claimed in order) is open: the hero's highest
        /// stage is past ten times its id.
        /// </summary>
        public bool HasNewChestInBigMap
        {
            get
            {
                HeroInfo hero = User.Me.CurHero;
                return hero.CurMaxStage > (hero.StageChestGetList.Count + 1) * 10;
            }
        }

        /// <summary>
        /// Listens after the card, welcome-event and friends' managers, so their login data is applied
        /// before the badges are told to refresh.
        /// </summary>
        [SingletonData("InitEventListener", new string[] { "IxdeZo.Data.MonthCardManager.InitEventListener", "IxdeZo.Data.HappySevenDayManager.InitEventListener", "IxdeZo.Data.FriendsManager.InitEventListener" })]
        public override void InitEventListener()
        {
            MessageManager.Instance.AddListener(DataEventHandler, MessageType.Data);
            MessageManager.Instance.AddListener(StageEventHandler, "Stage");
            AccountManager.Instance.ServerDataEvent += HandleServerData;
        }

        private void DataEventHandler(string key, Hashtable hash)
        {
            if (key == "SetTaskValue" || key == "ReceiveTask" || key == "ReceiveSevenDay")
            {
                RaiseNewLogicEvent("NewTaskGet");
                RaiseNewLogicEvent("UpdateActivityNew");
            }
            if (key == "getMonthCard" || key == "getUltraCard" || key == "purchaseMonthCard" || key == "purchaseUltraCard")
            {
                RaiseNewLogicEvent("NewCard");
            }
            if (key == "GeneratePet" || key == "BackPet" || key == "PetStarUp")
            {
                RaiseNewLogicEvent("NewPet");
            }
            if (key == "GetChestReward")
            {
                RaiseNewLogicEvent("NewBigMapChest");
            }
            if (key == "RecieveAMail" || key == "ZeroMail")
            {
                RaiseNewLogicEvent("NewMail");
            }
            if (key == "RefreshGuildBossLootUI")
            {
                RaiseNewLogicEvent("NewGuild");
            }
        }

        private void StageEventHandler(string key, Hashtable hash)
        {
            if (key == "StageClear")
            {
                RaiseNewLogicEvent("NewBigMapChest");
            }
        }

        private void HandleServerData(JsonData data)
        {
            RaiseNewLogicEvent("NewCard");
            RaiseNewLogicEvent("NewTaskGet");
        }

        public void RaiseNewLogicEvent(string key)
        {
            if (NewLogicEvent != null)
            {
                NewLogicEvent(key);
            }
        }
    }
}
