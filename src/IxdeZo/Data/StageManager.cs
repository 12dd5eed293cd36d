/*
 * Keeps track of the hero's current stage, counts kills toward a boss fight and pays out rewards
 * when a stage is cleared or rushed. The stage and chest lists are filled once from LocalData.
 * Refresh and GotoNextStage then set CurrentStage to the entry whose ID equals the hero's
 * CurMaxStage. DataEventHandler reacts to events on the Stage and Data channels by updating the
 * kill counter and the auto-challenge flag. OnStageClear picks repeat rewards or a first-clear
 * chest, moves CurMaxStage on, casts StageClear and loads the next stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IxdeZo.DataInterface;
using LitJson;
using FensaVel.UI;
using XLua;

namespace IxdeZo.Data{
    [LuaCallCSharp]
    [Hotfix]
    public class StageManager : Singleton<StageManager> {
        /// <summary>
        /// Stages are looked up by ID with Find, so list order does not matter.
        /// </summary>
        public List<StageInfo> StageInfoList;

        /// <summary>
        /// Replaced with a new list by UpdateStageData each time the current stage changes.
        /// </summary>
        public List<EquipInfo> CurDropList;
        public List<StageChestInfo> StageChestRewardList;
        /// <summary>
        /// Normal-monster kills in the current stage; reaching 10 with auto-challenge on starts the
        /// boss fight.
        /// </summary>
        public int mKilledInStage;
        /// <summary>
        /// Cleared by StageFail and set again by StageClear or new hero data, so after a failed
        /// boss fight the boss is not restarted automatically.
        /// </summary>
        public bool isAutoChallenge;
        private Dictionary<string, string> reYunDic;

        public StageManager()
        {
            StageInfoList = new List<StageInfo>();
            CurDropList = new List<EquipInfo>();
            StageChestRewardList = new List<StageChestInfo>();
            isAutoChallenge = true;
            reYunDic = new Dictionary<string, string>();
        }

        /// <summary>
        /// Stays null if no StageInfo has the requested ID; the reward and event methods below read
        /// it without a check.
        /// </summary>
        public StageInfo CurrentStage
        {
            get;
            private set;
        }

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            // Appends rather than replaces, so loading twice would duplicate every stage and chest
            // entry.
            MonoSingleton<LocalData>.Instance.StageDataList.ForEach((sData) =>
            {
                StageInfoList.Add(new StageInfo(sData));
            });
            MonoSingleton<LocalData>.Instance.StageChestDataList.ForEach((scData) =>
            {
                StageChestRewardList.Add(new StageChestInfo(scData));
            });
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            // Both channels go to one handler, which tells events apart only by key.
            Singleton<MessageManager>.Instance.AddListener(DataEventHandler, "Stage");
            Singleton<MessageManager>.Instance.AddListener(DataEventHandler, "Data");
        }

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            this.mKilledInStage = 0;
            this.isAutoChallenge = true;
            Refresh();
        }

        [SingletonData("LoadData", new string[] { "IxdeZo.User.LoadCurHero" })]
        public void Load()
        {
            // Reads User.Me.CurHero, so the current hero must already be loaded, as the
            // attribute's dependency requests.
            Refresh();
        }

        public void DataEventHandler(string key, Hashtable hash)
        {
            int failedStageId;
            int clearedStageId;
            // Counts only while the stage state is Normal. The check is >=, so with auto on, the
            // 10th kill and every later one call StartBossFight.
            if (key == "NormalMonsterKill" && Singleton<StageStateManager>.Instance.CurStageState == EStageState.Normal)
            {
                this.mKilledInStage++;
                if (this.mKilledInStage >= 10 && this.isAutoChallenge)
                {
                    Utils.Singleton<Stage.StageShell>.Instance.StartBossFight();
                }
            }
            if (key == "Reborn_hero" || key == "StageClear")
            {
                // This reset runs before the StageClear branch below, so a clear both zeroes the
                // counter and re-enables auto-challenge.
                this.mKilledInStage = 0;
            }
            if (key == "StageFail")
            {
                this.isAutoChallenge = false;
                // Putting the counter at 10 keeps the threshold met; the boss fight waits only
                // because auto-challenge is now off.
                this.mKilledInStage = 10;
                failedStageId = this.CurrentStage.ID;
                // The second argument reports the outcome: 0 after a fail, 1 after a clear.
                IxviVexBrige.OnMissionCallBack(failedStageId.ToString(), 0);
            }
            if (key == "StageClear")
            {
                this.isAutoChallenge = true;
                clearedStageId = this.CurrentStage.ID;
                IxviVexBrige.OnMissionCallBack(clearedStageId.ToString(), 1);
            }
        }

        public void Refresh()
        {
            // CurMaxStage doubles as a stage ID, so stage IDs must line up with the progress
            // counter.
            SetStageData((int)User.Me.CurHero.CurMaxStage);
        }

        public void SetStageData(int stageId)
        {
            this.CurrentStage = StageInfoList.Find(stage => {
                return stage.ID == stageId;
            }
            );
            UpdateStageData();
        }

        public void UpdateStageData()
        {
            CurDropList = Singleton<EquipManager>.Instance.EquipList.FindAll(equip =>
            {
                // Keeps equipment whose quality equals the stage's drop level.
                return equip.QualityLevel == CurrentStage.EDropLevel;
            });
        }

        public bool OnStageClear()
        {
            // Bonus values are refreshed first so the multipliers below are current.
            BonusManager.UpdateBonusDic();
            // Exp is scaled by one plus the bonus; for example 100 exp with a bonus of 0.5 gives
            // 150.
            User.Me.CurHero.AddExp(CurrentStage.ClearExpBonus * (1+ BonusManager.BonusDic[BonusEnum.AllExtraExp]));
            // True when the hero has passed this stage before, so it is a repeat clear with direct
            // rewards; otherwise the first-clear chest is given.
            if (User.Me.CurHero.CurMaxStage < Singleton<GameStatisticsData>.Instance.MaxStage)
            {
                List<CommonRewardData> _rewardList = new List<CommonRewardData>();
                // The scaled gold is truncated, for example 75 × 1.1 = 82.5 becomes 82.
                _rewardList.Add(new CommonRewardData(CommonRewardType.Gold, (int)(CurrentStage.ClearGoldBonus * (1 + BonusManager.BonusDic[BonusEnum.AllExtraGold]))));
                int metalNum = CurrentStage.BossDropMetalNum;
                IGeniusData data = User.Me.CurHero.MyGeniusList.Find(
                    g => g.GeniusType == GeniusType.MasterCollect);
                if(data != null){
                    // The MasterCollect genius value is truncated and added to the stage's base
                    // metal amount.
                    metalNum += (int)data.GeniusValue;
                }
                _rewardList.Add(new CommonRewardData(CommonRewardType.Item, Singleton<ItemManager>.Instance.AllItemDic[2], metalNum));
                // Passing true and getting null means no fragment is added.
                GeniusInfo info = CurrentStage.TryGetBossDropGeniusFrag(true);
                if (info != null)
                {
                    _rewardList.Add(new CommonRewardData(CommonRewardType.GeniusFrag, info, 1));
                }
                // Rewards are granted, then logged, then shown in a popup with the given timing
                // values.
                RewardHelper.GetReward(_rewardList, RewardSourceType.NormalStage);
                RewardHelper.RewardFigureOut(_rewardList, IxviVexDataLog.ChangeType.StageReward);
                RewardHelper.ShowCommonRewardPopup(_rewardList, 1f, 5f);
                JsonData rewards = new JsonData();
                foreach(CommonRewardData reward in _rewardList)
                {
                    rewards.Add(reward.GetJson());
                }
            }
            else
            {
                GetStageChest(this.CurrentStage);
                // The stage after it is reached: a clear below it (the top stage's again) is no first clear.
                Singleton<GameStatisticsData>.Instance.MaxStage = User.Me.CurHero.CurMaxStage + 1;
                Singleton<GameStatisticsData>.Instance.Save();
                // Reports CurMaxStage before the increment below, so this is the number of the
                // stage just cleared.
                IdPlaySDKBrige.OnPassStage((int)User.Me.CurHero.CurMaxStage);
                IxviVexDataLog.LogStage(IxviVexDataLog.SceneType.Normal, "[]", this.CurrentStage.ID, TimeDebugHelper.GetTime("BossFight", "Begin", "End"));
                IxviVexDataLog.LogR2Scene(CurrentStage.ID);
            }
            // Read now because GotoNextStage swaps CurrentStage out.
            bool isBossStage = CurrentStage.IsBossStage;
            DataAnalysisManager.SharedInstance.OnLevelCompleted((int)User.Me.CurHero.CurMaxStage);
            DataAnalysisManager.SharedInstance.SetCurrentMaxLevel((int)User.Me.CurHero.CurMaxStage);
            // Stops at the number of stages. With 100 stages, the hero stays at 100, MaxStage
            // becomes 101, and later clears take the repeat path.
            if (User.Me.CurHero.CurMaxStage < this.StageInfoList.Count)
            {
                User.Me.CurHero.CurMaxStage++;
            }
            Singleton<MessageManager>.Instance.CastEvent("Stage", "StageClear", MMUIHelper.Hash(new object[] { "newValue", CurrentStage }));
            GotoNextStage();
            return isBossStage;
        }

        public bool OnRush(StageInfo stage)
        {
            bool isBossStage = false;
            // Each rush uses up one of the daily rush attempts.
            Singleton<DailyDataManager>.Instance.LeftStageRushTime--;
            List<CommonRewardData> _rewardList = new List<CommonRewardData>();

            GeniusInfo info = stage.TryGetBossDropGeniusFrag(false);
            if (info != null)
            {
                _rewardList.Add(new CommonRewardData(CommonRewardType.GeniusFrag, info, 1));
                // Here the boss result depends only on whether a fragment dropped, not on
                // IsBossStage.
                isBossStage = true;
            }

            int metalNum = stage.BossDropMetalNum;
            IGeniusData data = User.Me.CurHero.MyGeniusList.Find(
                g => g.GeniusType == GeniusType.MasterCollect);
            if (data != null)
            {
                metalNum += (int)data.GeniusValue;
            }
            ItemInfo item = Singleton<ItemManager>.Instance.AllItemDic[2];
            _rewardList.Add(new CommonRewardData(CommonRewardType.Item, item, metalNum));
            // The metal is added straight to the hero, not through RewardHelper.GetReward, and
            // then logged using the hero's new item count.
            User.Me.CurHero.AddNewItem(item, metalNum, RewardSourceType.Other);
            IxviVexDataLog.LogItemProduce(item.ID, item.LocalName, metalNum, (int)User.Me.CurHero.ItemInfoList[item], RewardSourceType.NormalStage, 5);

            _rewardList.Add(new CommonRewardData(CommonRewardType.Gold, (int)stage.ClearGoldBonus));
            // Unlike OnStageClear, rush exp and gold get no bonus multipliers.
            User.Me.CurHero.AddExp(stage.ClearExpBonus);
            User.Me.CurHero.Gold += stage.ClearGoldBonus;
            // The popup here only displays the rewards, since they were already added above.
            RewardHelper.ShowCommonRewardPopup(_rewardList,0f,0f);
            Singleton<MessageManager>.Instance.CastEvent("Stage", "RushStage");
            return isBossStage;
        }

        public void GotoNextStage()
        {
            SetStageData((int)User.Me.CurHero.CurMaxStage);
            User.Me.CurHero.SaveCommonData();
        }

        public void GetStageChest(StageInfo stage)
        {
            List<CommonRewardData> _rewardList = new List<CommonRewardData>();
            CommonRewardData r1 = GetStageRandomReward(stage.DropRewardID1);
            // The random draw is always made, but stages 1 to 3 replace it with fixed equipment.
            if (stage.ID == 1)
            {
                r1 = new CommonRewardData(CommonRewardType.Equip, Singleton<EquipManager>.Instance.CreateEquip(stage.EDropLevel, EquipColor.Purple, false, EquipPos.Armour));
            }
            else if (stage.ID == 2)
            {
                r1 = new CommonRewardData(CommonRewardType.Equip, Singleton<EquipManager>.Instance.CreateEquip(stage.EDropLevel, EquipColor.Purple, false, EquipPos.OHWeapon));
            }
            else if (stage.ID == 3)
            {
                r1 = new CommonRewardData(CommonRewardType.Equip, Singleton<EquipManager>.Instance.CreateEquip(5, EquipColor.Gold, false, EquipPos.Weapon));
            }
            if (r1 != null)
            {
                _rewardList.Add(r1);
            }
            // Boss stages add draws from the second and third drop tables around the metal reward.
            if (stage.IsBossStage)
            {
                CommonRewardData r2 = GetStageRandomReward(stage.DropRewardID2);
                if (r2 != null)
                {
                    _rewardList.Add(r2);
                }
            }

            // Reads CurrentStage rather than the stage argument; OnStageClear passes CurrentStage,
            // so here both are the same.
            int metalNum = CurrentStage.BossDropMetalNum;
            IGeniusData data = User.Me.CurHero.MyGeniusList.Find(
                g => g.GeniusType == GeniusType.MasterCollect);
            if (data != null)
            {
                metalNum += (int)data.GeniusValue;
            }
            _rewardList.Add(new CommonRewardData(CommonRewardType.Item, Singleton<ItemManager>.Instance.AllItemDic[2], metalNum));

            if (stage.IsBossStage)
            {
                CommonRewardData r3 = GetStageRandomReward(stage.DropRewardID3);
                if (r3 != null)
                {
                    _rewardList.Add(r3);
                }
            }
            // Gold is listed without the AllExtraGold multiplier used on repeat clears.
            _rewardList.Add(new CommonRewardData(CommonRewardType.Gold, (int)stage.ClearGoldBonus));
            JsonData rewards = new JsonData();
            foreach(CommonRewardData reward in _rewardList)
            {
                rewards.Add(reward.GetJson());
            }
            IxviVexDataLog.LogStage(IxviVexDataLog.SceneType.Normal, rewards.ToJson(), stage.ID, TimeDebugHelper.GetTime("BossFight", "Begin", "End"));
            // The chest manager gets the full list; this method only builds and logs it.
            Singleton<EDStageChestManager>.Instance.GetStageChest(_rewardList);
        }

        private CommonRewardData GetStageRandomReward(int randomId)
        {
            // Zero or a negative ID means the stage has no such table, so null is returned and
            // callers skip it.
            if (randomId > 0)
            {
                return Singleton<EDDropManager>.Instance.GetRandomDrop(randomId);
            }
            return null;
        }


    }


 
}
