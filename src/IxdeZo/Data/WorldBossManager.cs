/*
 * Keeps the client state of the world boss mode: personal and guild damage and ranks, remaining
 * challenges, encouragement count, current boss HP, the two rank lists, a per-boss kill-prize
 * record and a courage essence counter. Requests go out through ServerManager.Send with a reply
 * event name, and OnServerMessage handles the replies by parsing the JSON into fields, raising
 * "Data" events or opening windows. A fight starts with StartWorldBossFight; its success reply
 * launches the stage, and EndWorldBossFight later uploads LastFightDamageCount, grants a local
 * reward by damage threshold and zeroes the counter. The prize record and courage essence are
 * saved locally under one key and sent to the server when the record is non-empty. They are loaded
 * from the local save or from server data events, and replies are only handled after
 * InitEventListener has subscribed the handlers.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using IxdeZo.Stage;
using IxdeZo.Utils;
using LitJson;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.Data
{
    /// <summary>
    /// XLua attributes: the class is exposed to Lua scripts and its methods can be replaced by Lua
    /// hotfix patches.
    /// </summary>
    [LuaCallCSharp]
    [Hotfix]
    public class WorldBossManager : Singleton<WorldBossManager>
    {
        /// <summary>
        /// Backing field of MyCourageEssenceNumber; the reset and load paths write it directly, so
        /// they raise no event and do not save.
        /// </summary>
        private ObscuredInt myCourageEssenceNumber;

        public List<WorldBossInfo> AllWorldBossInfoList;
        /// <summary>
        /// One flag per entry of LocalData.WorldBossDataList; when saved, index i becomes prize ID
        /// i + 1, so the order must match the boss data order.
        /// </summary>
        public List<bool> BossKillPrizeRecordList;

        /// <summary>
        /// Zeroed when the fight-start reply succeeds and again at the end of EndWorldBossFight;
        /// upload and reward both read it before that reset.
        /// </summary>
        public ObscuredDouble LastFightDamageCount;

        private WorldBossInfo mCurSelectWorldBoss;

        public bool IsWorldBossAvailable;

        public ObscuredDouble MyGuildTotalDamage;
        public int MyGuildCurRank;

        public ObscuredInt ChallengeChanceRemain;
        public ObscuredDouble MyTotalDamage;
        public int MyCurRank;

        /// <summary>
        /// Index into GuildBossEncourageCostDataList for the cost of the next encouragement, so 0
        /// selects the first cost entry.
        /// </summary>
        public ObscuredInt EncourageCount;

        /// <summary>
        /// Replaced with a new object on every module data reply, so holders of the old reference
        /// do not see updates.
        /// </summary>
        public WorldBossSimpleData CurWorldBossData;

        public List<WorldBossGuildRankShowData> GuildRankDataList;
        public List<WorldAttenderInfo> WorldRankDataList;


        public WorldBossManager()
        {
            AllWorldBossInfoList = new List<WorldBossInfo>();
            BossKillPrizeRecordList = new List<bool>();

            // Placeholder guild rank shown until the first module data reply overwrites it.
            MyGuildCurRank = 10;
            EncourageCount = 0;

            CurWorldBossData = new WorldBossSimpleData();

            GuildRankDataList = new List<WorldBossGuildRankShowData>();
            WorldRankDataList = new List<WorldAttenderInfo>();
        }

        public ObscuredInt MyCourageEssenceNumber
        {
            get { return myCourageEssenceNumber; }
            // Every assignment through this property raises a CourageEssence event with old and
            // new values and then saves, locally and to the server when the prize record is
            // non-empty.
            set
            {
                // Read before the field is overwritten so the event can carry the previous value.
                var oldValue = (int) myCourageEssenceNumber;
                myCourageEssenceNumber = value;
                Singleton<MessageManager>.Instance.CastEvent("Data", "CourageEssence", MMUIHelper.Hash("oldValue", oldValue, "newValue", value));
                SaveWorldBossModuleCommonData();
            }
        }


        public WorldBossInfo CurSelectWorldBoss
        {
            get { return mCurSelectWorldBoss; }
            set { mCurSelectWorldBoss = value; }
        }


        /// <summary>
        /// Parses the worldBossData object; each value goes through ToString then Parse, so a
        /// missing or malformed key throws, and fields assigned before that point keep their new
        /// values.
        /// </summary>
        private void DealWorldBossData(JsonData data)
        {
            var i = data;

            IsWorldBossAvailable = bool.Parse(i["isFightAvailable"].ToString());

            //工会总伤害和排名
            MyGuildTotalDamage = double.Parse(i["myGuildTotalDMG"].ToString());

            //挑战次数和个人总伤害和排名
            ChallengeChanceRemain = int.Parse(i["chanceRemain"].ToString());
            MyTotalDamage = double.Parse(i["myTotalDMG"].ToString());

            EncourageCount = int.Parse(i["encourageCount"].ToString());

            MyGuildCurRank = int.Parse(i["myGuildRank"].ToString());
            MyCurRank = int.Parse(i["myRank"].ToString());

            //当前世界BOSS信息
            var worldBoss = i["curWorldBossInfo"];

            // A fresh object, so no value from the previous boss survives a partial reply.
            CurWorldBossData = new WorldBossSimpleData();
            CurWorldBossData.BossType = int.Parse(worldBoss["bossType"].ToString());
            CurWorldBossData.BossID = int.Parse(worldBoss["bossID"].ToString());
            CurWorldBossData.HPRemain = double.Parse(worldBoss["hpRemain"].ToString());
            CurWorldBossData.totalHP = double.Parse(worldBoss["totalHP"].ToString());

            // Raised before PrepareLocalData and the selection loop, so listeners of
            // RefreshWorldBossData still see the previous CurSelectWorldBoss.
            Singleton<MessageManager>.Instance.CastEvent("Data", "RefreshWorldBossData");

            PrepareLocalData();
            // No break: if several entries share the LevelID the last one wins, and if none
            // matches the previous selection stays.
            foreach (var curWorldBoss in Singleton<WorldBossManager>.Instance.AllWorldBossInfoList)
            {
                if (curWorldBoss.LevelID == CurWorldBossData.BossID)
                {
                    Singleton<WorldBossManager>.Instance.CurSelectWorldBoss = curWorldBoss;
                }
            }
        }

        /// <summary>
        /// Rebuilds the guild ranking in the order the server sends it; rank numbers come from the
        /// server and are not recomputed.
        /// </summary>
        private void DealWorldBossGuildRankData(JsonData rankList)
        {
            GuildRankDataList.Clear();
            for (var i = 0; i < rankList.Count; i++)
            {
                var one = rankList[i];

                var ghost = new WorldBossGuildRankShowData();
                ghost.GuildIconID = int.Parse(one["iconID"].ToString());
                ghost.GuildRank = int.Parse(one["rank"].ToString());
                ghost.GuildName = one["name"].ToString();
                ghost.GuildLevel = int.Parse(one["level"].ToString());
                ghost.TotalPower = int.Parse(one["totalPower"].ToString());
                ghost.TotalDMG = double.Parse(one["totalDamage"].ToString());

                GuildRankDataList.Add(ghost);
            }
        }

        /// <summary>
        /// Sort comparer for descending damage with null entries placed last. Damage is truncated
        /// to int first, so 500.7 and 500.2 compare equal (0), while 600 against 500 returns -1 and
        /// puts 600 first.
        /// </summary>
        public static int CompareByDamage(WorldAttenderInfo x, WorldAttenderInfo y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    //如果x和y都是空，那我们认为它们相等
                    return 0;
                }
                //如果x为空，而y不为空，y大
                return 1;
            }

            //如果x不为空，而y为空，x大
            if (y == null)
                return -1;

            if ((int) x.WorldBossDamage == (int) y.WorldBossDamage)
            {
                return 0;
            }

            if ((int) x.WorldBossDamage > (int) y.WorldBossDamage)
            {
                return -1;
            }

            if ((int) y.WorldBossDamage > (int) x.WorldBossDamage)
            {
                return 1;
            }
            
            return 0;
        }

        /// <summary>
        /// Each entry's damageRank is its 1-based position in the server array, set before sorting.
        /// List.Sort is not stable, so entries whose truncated damage is equal may change order.
        /// </summary>
        private void DealWorldRankData(JsonData rankList)
        {
            WorldRankDataList.Clear();
            for (var i = 0; i < rankList.Count; i++)
            {
                var one = rankList[i];

                var worldAttenderInfo = new WorldAttenderInfo(one);
                worldAttenderInfo.damageRank = i+1;
                
                WorldRankDataList.Add(worldAttenderInfo);
            }

            WorldRankDataList.Sort(CompareByDamage);
        }

        /// <summary>
        /// The reply comes back as "getWorldBossRankData", which fills WorldRankDataList and opens
        /// the damage popup.
        /// </summary>
        public void AskForWorldBossRankData()
        {
            var writer = new JsonData();
            writer["myUUID"] = User.Me.CurHero.HeroUUID;

            MonoSingleton<ServerManager>.Instance.Send("getWorldBossRankData", writer, "getWorldBossRankData");
        }

        public void AskForWorldBossGuildRankData()
        {
            var writer = new JsonData();
            writer["myUUID"] = User.Me.CurHero.HeroUUID;

            MonoSingleton<ServerManager>.Instance.Send("getWorldBossGuildRankData", writer, "getWorldBossGuildRankData");
        }

        /// <summary>
        /// No reply event name is passed, and OnServerMessage has no branch for this request;
        /// damage and boss ID are sent as strings.
        /// </summary>
        public void UploadWorldBossFightDamage(double damage,int ID)
        {
            var writer = new JsonData();
            writer["myUUID"] = User.Me.CurHero.HeroUUID;
            writer["damage"] = damage.ToString();
            writer["bossID"] = ID.ToString();

            MonoSingleton<ServerManager>.Instance.Send("worldBossFightDamageData", writer);
        }

        /// <summary>
        /// The reply, "worldBossFightStart", decides whether the stage actually starts.
        /// </summary>
        public void StartWorldBossFight(int ID)
        {
            var writer = new JsonData();
            writer["myUUID"] = User.Me.CurHero.HeroUUID;
            writer["bossID"] = ID.ToString();

            MonoSingleton<ServerManager>.Instance.Send("worldBossFightStart", writer, "worldBossFightStart");
        }

        public void GetWorldBossModuleData()
        {
            var writer = new JsonData();
            writer["myUUID"] = User.Me.CurHero.HeroUUID;

            MonoSingleton<ServerManager>.Instance.Send("getWorldBossModuleData", writer, "getWorldBossModuleData");
        }

        public void EncourageWorldBossFight()
        {
            var writer = new JsonData();
            writer["myUUID"] = User.Me.CurHero.HeroUUID;

            MonoSingleton<ServerManager>.Instance.Send("encourageWorldBossFight", writer, "encourageWorldBossFight");
        }

        /// <summary>
        /// Handlers are added with +=, so each call adds another subscription to each of the four
        /// events.
        /// </summary>
        [SingletonDataAttribute("InitEventListener")]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
            MonoSingleton<ServerManager>.Instance.DailyCommonRefreshServer += RefreshWorldBossReward;
            Singleton<AccountManager>.Instance.ResetEvent += HandleLoginOrRefreshEvent;
            Singleton<AccountManager>.Instance.ServerDataEvent += LoadWorldBossModuleCommonDataFromServer;
        }

        /// <summary>
        /// Checks each known event name in turn; a failed request shows the server's "error" text
        /// and leaves the state unchanged.
        /// </summary>
        private void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName == "needRefreshWorldBossReward")
            {
                RefreshWorldBossReward();
            }

            if (eventName == "getWorldBossModuleData")
            {
                if ((bool) data["isSuccess"])
                {
                    DealWorldBossData(data["worldBossData"]);
                }
                else
                {
                    MessageHelper.ShowShortMessage(data["error"].ToString());
                }
            }

            if (eventName == "getWorldBossRankData")
            {
                if ((bool) data["isSuccess"])
                {
                    DealWorldRankData(data["worldBossRankData"]);
                    Singleton<MMUIManager>.Instance.OpenWindow("WorldBossDamagePopup");
                }
                else
                {
                    MessageHelper.ShowShortMessage(data["error"].ToString());
                }
            }

            if (eventName == "getWorldBossGuildRankData")
            {
                if ((bool) data["isSuccess"])
                {
                    DealWorldBossGuildRankData(data["worldBossGuildRankData"]);
                    Singleton<MMUIManager>.Instance.OpenWindow("WorldBossLootPopup");
                }
                else
                {
                    MessageHelper.ShowShortMessage(data["error"].ToString());
                }
            }

            if (eventName == "encourageWorldBossFight")
            {
                if ((bool) data["isSuccess"])
                {
                    // The cost is looked up with the count before it is incremented. With
                    // EncourageCount 2, entry 2 is charged and the count becomes 3. Diamonds are
                    // deducted locally only after server success.
                    var one = new EncourageCostDataObscured(MonoSingleton<LocalData>.Instance.GuildBossEncourageCostDataList[EncourageCount]);
                    var costDiamond = (int) one.CurCost;
                    User.Me.CurHero.Diamond -= costDiamond;
                    EncourageCount += 1;
                    Singleton<MessageManager>.Instance.CastEvent("Data", "RefreshWorldBossData");
                }
                else
                {
                    MessageHelper.ShowShortMessage(data["error"].ToString());
                }
            }

            if (eventName == "worldBossFightStart")
            {
                if ((bool) data["isSuccess"])
                {
                    // Module data is requested again on success and on failure, so remaining
                    // chances and boss HP are refreshed in both cases.
                    GetWorldBossModuleData();
                    LastFightDamageCount = 0;
                    StageShell.Instance.StartWorldBossFight();
                    Singleton<MMUIManager>.Instance.CloseWindow("WorldBossWindow");
                    Singleton<MMUIManager>.Instance.OpenWindow("FightWindow");
                }
                else
                {
                    MessageHelper.ShowShortMessage(data["error"].ToString());
                    GetWorldBossModuleData();
                }
            }
        }

        /// <summary>
        /// Handles AccountManager.ResetEvent; when the server flags it, all kill-prize flags are
        /// cleared and saved.
        /// </summary>
        private void HandleLoginOrRefreshEvent(JsonData data)
        {
            var needRefreshCommonData = (bool) data["needRefreshCommonData"];
            if (needRefreshCommonData)
            {
                RefreshWorldBossReward();
            }
        }


        /// <summary>
        /// The window opens right away, before the reply arrives; its data shows up later through
        /// the RefreshWorldBossData event.
        /// </summary>
        public void OpenBaseWindow()
        {
            Singleton<WorldBossManager>.Instance.GetWorldBossModuleData();
            Singleton<MMUIManager>.Instance.OpenWindow("WorldBossWindow");
        }
        
        public void PrepareLocalData()
        {
            // The list is only built when it holds zero or one entry; once it has two or more it
            // is kept as is.
            if (AllWorldBossInfoList.Count <= 1)
            {
                AllWorldBossInfoList.Clear();

                for (var i = 0; i < MonoSingleton<LocalData>.Instance.WorldBossDataList.Count; i++)
                {
                    var one = new WorldBossInfo(MonoSingleton<LocalData>.Instance.WorldBossDataList[i]);

                    AllWorldBossInfoList.Add(one);
                }
            }
        }


        //=========================================================================
        //战斗结束时的反馈
        public void EndWorldBossFight()
        {
            // Needs CurSelectWorldBoss, which DealWorldBossData sets; if it is still null this
            // line throws before any reward is given.
            UploadWorldBossFightDamage(LastFightDamageCount ,CurSelectWorldBoss.LevelID);
            GetAttendReward();

            LastFightDamageCount = 0;

            Singleton<MessageManager>.Instance.CastEvent("Stage", "WorldBossClear");
        }

        /// <summary>
        /// The last matching entry in list order wins. With thresholds 100, 500 and 1000 in that
        /// order and 700 damage, the 500 entry is chosen. If no threshold is met, nothing is
        /// granted and no popup opens.
        /// </summary>
        public void GetAttendReward()
        {
            WorldBossAttendRewardDataObscured myReward = null;

            foreach (var one in MonoSingleton<LocalData>.Instance.WorldBossAttendRewardDataList)
            {
                if (LastFightDamageCount >= one.NeedValue)
                {
                    myReward = new WorldBossAttendRewardDataObscured(one);
                }
            }

            var rewardList = new List<CommonRewardData>();

            if (myReward != null)
            {
                if (myReward.PrizeValue1 != 0)
                {
                    // The prize type string is parsed by enum name; a name that is not a
                    // CommonRewardType member throws ArgumentException.
                    var ghost = new CommonRewardData((CommonRewardType) Enum.Parse(typeof(CommonRewardType), myReward.PrizeType1), myReward.PrizeID1, myReward.PrizeValue1);
                    rewardList.Add(ghost);
                    RewardHelper.GetReward(ghost, RewardSourceType.WorldBoss);
                }
                if (myReward.PrizeValue2 != 0)
                {
                    var ghost = new CommonRewardData((CommonRewardType) Enum.Parse(typeof(CommonRewardType), myReward.PrizeType2), myReward.PrizeID2, myReward.PrizeValue2);
                    rewardList.Add(ghost);
                    RewardHelper.GetReward(ghost, RewardSourceType.WorldBoss);
                }
            
                if (rewardList.Count > 0)
                {
                    var curBossID = CurSelectWorldBoss.LevelID;
                    // Example with totalHP 10000, HPRemain 6000 and damage 1500: curProgress is
                    // 0.15 and the remaining fraction 0.6, so progressDelta is 0.45. If damage
                    // exceeds the remaining HP, the delta is clamped to 0.
                    var curProgress = (float)(LastFightDamageCount / CurWorldBossData.totalHP);
                    var progressDelta = (float)(CurWorldBossData.HPRemain / CurWorldBossData.totalHP) - curProgress;
                    if (progressDelta < 0)
                    {
                        progressDelta = 0;
                    }
                    
                    Singleton<MMUIManager>.Instance.OpenWindow("WorldBossAttendRewardPopup"
                        , MMUIHelper.Hash("RewardList", rewardList, "progress", progressDelta, "curProgress", curProgress, "totalDamage", LastFightDamageCount));
                }
            }
        }

        //=========================================================================
        //本地数据存储相关
        public void ResetWorldBossModuleData()
        {
            // Used for new heroes: it sets one false flag per boss and zeroes the essence through
            // the field, so nothing is saved or announced here.
            BossKillPrizeRecordList.Clear();
            for (var i = 0; i < MonoSingleton<LocalData>.Instance.WorldBossDataList.Count; i++)
            {
                BossKillPrizeRecordList.Add(false);
            }

            myCourageEssenceNumber = 0;
        }

        /// <summary>
        /// Clears every kill-prize flag, triggered by the daily refresh, the server's
        /// needRefreshWorldBossReward message or the login reset flag, and then persists the
        /// result.
        /// </summary>
        public void RefreshWorldBossReward()
        {
            BossKillPrizeRecordList.Clear();
            for (var i = 0; i < MonoSingleton<LocalData>.Instance.WorldBossDataList.Count; i++)
            {
                BossKillPrizeRecordList.Add(false);
            }

            SaveWorldBossModuleCommonData();
        }

        public void SaveWorldBossModuleCommonData()
        {
            // The essence is copied into the save's MyCourageMedalNumber field.
            var saveData = new WorldBossModuleSaveData();
            saveData.MyCourageMedalNumber = myCourageEssenceNumber;
            
            saveData.BossKillPrizeRecordList.Clear();
            for (var i = 0; i < BossKillPrizeRecordList.Count; i++)
            {
                var one = new RewardSaveData();
                one.IsGet = BossKillPrizeRecordList[i];
                one.PriceId = i + 1;

                saveData.BossKillPrizeRecordList.Add(one);
            }


            // The local save always happens; the server save below is skipped when the record list
            // is empty.
            LocalSaveDataManager.Instance.SaveHeroData("_WorldBossRewardSaveData", saveData);
            if(BossKillPrizeRecordList.Count==0)
                return;
            Singleton<ServerDataManager>.Instance.SaveWorldBossData(saveData);
        }

        /// <summary>
        /// Applies data pushed by AccountManager.ServerDataEvent. Both values go to fields
        /// directly, so no event fires and nothing is saved back. The record order follows the JSON
        /// array.
        /// </summary>
        public void LoadWorldBossModuleCommonDataFromServer(JsonData data)
        {
            var saveData = data["worldBossSaveData"];
            myCourageEssenceNumber = int.Parse(saveData["myCourageEssence"].ToString());
            
            var recordList = JsonHelper.JsonToClasses<RewardSaveData>(saveData["killRewardRecord"].ToString());

            BossKillPrizeRecordList.Clear();
            foreach (var one in recordList)
            {
                BossKillPrizeRecordList.Add(one.IsGet);
            }
        }

        [SingletonDataAttribute("LoadData")]
        public void LoadWorldBossModuleCommonData()
        {
            // Existing local data replaces both values; otherwise a fresh record is created and
            // saved at once, so the key exists on the next load.
            if (LocalSaveDataManager.Instance.ContainsKey("_WorldBossRewardSaveData"))
            {
                var saveData = LocalSaveDataManager.Instance.LoadHeroData<WorldBossModuleSaveData>("_WorldBossRewardSaveData");
                myCourageEssenceNumber = saveData.MyCourageMedalNumber;
                BossKillPrizeRecordList.Clear();
                foreach (var one in saveData.BossKillPrizeRecordList)
                {
                    BossKillPrizeRecordList.Add(one.IsGet);
                }
            }
            else
            {
                InitNewHeroData();
                SaveWorldBossModuleCommonData();
            }
        }

        [SingletonDataAttribute("NewHeroData")]
        public void InitNewHeroData()
        {
            ResetWorldBossModuleData();
        }
    }
}
