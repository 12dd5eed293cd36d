using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.Stage;

namespace IxdeZo.Data
{
    /// <summary>
    /// The dungeons of the dungeon table: each dungeon's levels by the dungeon's ID, the level chosen
    /// for a boss fight or a sweep (CurSelect), and what a won fight and a sweep give. The hero's
    /// progress is User.Me.CurHero.DungeonPassList: the level it is on in each dungeon, one past the
    /// last once all are passed, saved locally.
    /// </summary>
    public class DungeonManager : Singleton<DungeonManager>
    {
        public Dictionary<int, List<DungeonInfo>> AllDungeonList = new Dictionary<int, List<DungeonInfo>>();

        private DungeonInfo curSelect;

        /// <summary>
        /// Choosing a level readies its boss and the boss's level for StageShell's dungeon boss fight.
        /// </summary>
        public DungeonInfo CurSelect
        {
            get { return curSelect; }
            set
            {
                curSelect = value;
                StageShell.Instance.DungeonBoss = value.GetDungeonBoss();
                StageShell.Instance.DungeonBossLevel = value.BossLevel;
            }
        }

        [SingletonData("Init", new[] { "IxdeZo.Data.ItemManager.InitLocalData" })]
        public override void InitLocalData()
        {
            foreach (DungeonData data in LocalData.Instance.DungeonDataList)
            {
                if (!AllDungeonList.ContainsKey(data.ID))
                {
                    AllDungeonList[data.ID] = new List<DungeonInfo>();
                }
                AllDungeonList[data.ID].Add(new DungeonInfo(data));
            }
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MessageManager.Instance.AddListener(StageEventHandler, "Stage");
        }

        /// <summary>
        /// A hero starts each dungeon on its first level.
        /// </summary>
        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            foreach (int id in AllDungeonList.Keys)
            {
                User.Me.CurHero.DungeonPassList[id] = 1;
            }
        }

        /// <summary>
        /// The saved levels (by the dungeon's ID as text); a dungeon without one starts on its first.
        /// </summary>
        [SingletonData("LoadData")]
        public void Load()
        {
            InitNewHeroData();
            Dictionary<string, int> saved = LocalSaveDataManager.Instance.LoadHeroData<Dictionary<string, int>>("_DungeonPass");
            if (saved != null)
            {
                foreach (KeyValuePair<string, int> pass in saved)
                {
                    User.Me.CurHero.DungeonPassList[int.Parse(pass.Key)] = pass.Value;
                }
            }
        }

        private void Save()
        {
            Dictionary<string, int> saved = new Dictionary<string, int>();
            foreach (KeyValuePair<int, int> pass in User.Me.CurHero.DungeonPassList)
            {
                saved[pass.Key.ToString()] = pass.Value;
            }
            LocalSaveDataManager.Instance.SaveHeroData("_DungeonPass", saved);
        }

        /// <summary>
        /// A dungeon opens once the hero's highest stage passes its row's UnlockStage, as its item
        /// in the dungeon list shows it (DungeonBossItemUI).
        /// </summary>
        public bool IsDungeonUnlocked(int id)
        {
            DungeonData data = LocalData.Instance.DungeonDataList.Find(t => t.ID == id);
            return data != null && User.Me.CurHero.CurMaxStage > data.UnlockStage;
        }

        /// <summary>
        /// The name of the farthest dungeon that the hero has passed a level of (the one of the
        /// highest ID), or empty when it has passed none.
        /// </summary>
        public string GetFarthestDungeonName()
        {
            string name = string.Empty;
            foreach (KeyValuePair<int, List<DungeonInfo>> dungeon in AllDungeonList)
            {
                int level;
                DungeonInfo passed = User.Me.CurHero.DungeonPassList.TryGetValue(dungeon.Key, out level) ? dungeon.Value.Find(t => t.LevelId == level - 1) : null;
                if (passed != null)
                {
                    name = passed.LocalName;
                }
            }
            return name;
        }

        /// <summary>
        /// A won dungeon boss fight passes the chosen level, when it is the hero's current one, and
        /// gives its drops.
        /// </summary>
        private void StageEventHandler(string key, Hashtable hash)
        {
            if (key == "DungeonBossClear" && (bool)hash["newValue"])
            {
                if (User.Me.CurHero.DungeonPassList[curSelect.DungeonId] == curSelect.LevelId)
                {
                    User.Me.CurHero.DungeonPassList[curSelect.DungeonId] = curSelect.LevelId + 1;
                    Save();
                }
                GiveDrops();
            }
        }

        /// <summary>
        /// Sweeps a passed level: one of today's sweeps for its drops, without a fight.
        /// </summary>
        public void OnDungeonRush()
        {
            DailyDataManager.Instance.LeftDungeonStageRushTime--;
            GiveDrops();
            MessageManager.Instance.CastEvent("Stage", "DungeonStageRush");
        }

        /// <summary>
        /// Each item of the chosen level drops once at its chance.
        /// </summary>
        private void GiveDrops()
        {
            List<CommonRewardData> rewards = new List<CommonRewardData>();
            foreach (KeyValuePair<ItemInfo, float> drop in curSelect.ItemDropChanceDic)
            {
                if (UnityEngine.Random.Range(0f, 1f) < drop.Value)
                {
                    rewards.Add(new CommonRewardData(CommonRewardType.Item, drop.Key, 1));
                }
            }
            RewardHelper.GetReward(rewards, RewardSourceType.DungeonStage);
            RewardHelper.ShowCommonRewardPopup(rewards);
        }
    }
}
