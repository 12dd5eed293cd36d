/*
 * Tracks the current hero's daily, chest and achievement tasks. InitLocalData builds template
 * lists from local table data, and per-hero copies of those templates become the Current lists.
 * Message events then flow through DataEventHandler, which passes each event's new value to every
 * task watching that key. The same handler also forwards keys to the seven-day, upgrade and weekly
 * activity managers. Claiming rewards goes through ReceiveTaskForServer, which holds the claim
 * until the server answers when a VIP value reward is involved. Save writes the Current lists
 * locally and to the server, and Load or LoadServerSaveData restores them and rebuilds the
 * liveness total; both look achievements up in CurrentAchivementTaskInfo, so InitLocalData must
 * have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using FensaVel;
using IxdeZo.Utils;
using FensaVel.UI;
using FensaVel.Guider;
using XLua;
using Org.BouncyCastle.Utilities.Collections;
namespace IxdeZo.Data
{

    [LuaCallCSharp(GenFlag.No)]
    [Hotfix(HotfixFlag.Stateless)]
	public class EDTaskManager : Singleton<EDTaskManager>
	{
        /// <summary>
        /// Checked and cleared at the end of DataEventHandler; when it is true there, a
        /// SetTaskValue event is cast and all task state is saved.
        /// </summary>
        public bool NewFinishTask = false;
        /// <summary>
        /// Union of the data keys of every daily task template, filled in InitLocalData;
        /// DataEventHandler only passes a key to daily tasks when it is in this set.
        /// </summary>
        public HashSet DailyTaskKeys = new HashSet();
        /// <summary>
        /// Union of the data keys of every achievement template, filled in InitLocalData to gate
        /// achievement updates the same way.
        /// </summary>
        public HashSet AchievementKeys = new HashSet();
        /// <summary>
        /// Backing field for TotalLiveness; the loaders write it directly to reset it to zero
        /// without refreshing the chest tasks.
        /// </summary>
        private int totalLiveness;
        /// <summary>
        /// Templates built once from local data; the Current lists below hold per-hero copies of
        /// these, so progress never alters a template.
        /// </summary>
        public List<DailyTaskInfo> AllDailyTaskInfo = new List<DailyTaskInfo>();
        public List<AchievementTaskInfo> AllAchieveMentTaskInfo = new List<AchievementTaskInfo>();
        public List<ChestTaskInfo> AllChestTaskInfo = new List<ChestTaskInfo>();
        public List<DailyTaskInfo> CurrentDailyTaskList = new List<DailyTaskInfo>();
        public List<AchievementTaskInfo> CurrentAchivementTaskInfo = new List<AchievementTaskInfo>();
        public List<ChestTaskInfo> CurrentChestTaskList = new List<ChestTaskInfo>();

        /// <summary>
        /// A pending claim stored by ReceiveTaskForServer while it waits for the server's vipValue
        /// reply; OnServerMessage runs it when that reply arrives.
        /// </summary>
        private Action ReceiveTaskCallBack;

        /// <summary>
        /// Listens on the Stage, Data and Adventure channels; the key names the changed value and
        /// hash carries it under "newValue".
        /// </summary>
        public void DataEventHandler(string key, Hashtable hash)
        {
            // The handler casts SetTaskValue on the Data channel itself, and it also listens on
            // that channel; returning here keeps its own broadcast from running the dispatch
            // again.
            if (key == "SetTaskValue")
                return;
            if (this.DailyTaskKeys.Contains(key))
            {
                for (int i = 0; i < CurrentDailyTaskList.Count; i++)
                {
                    // Every current daily task receives the value and key, with no per-task key
                    // filter; achievements below are filtered by their dataKeyArray.
                    CurrentDailyTaskList[i].GetData(hash["newValue"], key);
                }
            }

            if (this.AchievementKeys.Contains(key))
            {
                for (int i = 0; i < CurrentAchivementTaskInfo.Count; i++)
                {
                    if (CurrentAchivementTaskInfo[i].dataKeyArray.Contains(key))
                    {
                        // Achievements accept a null hash and get a null value in that case.
                        object value = hash == null ? null : hash["newValue"];
                        CurrentAchivementTaskInfo[i].GetData(value, key);
                    }
                }
            }

            #region 七天乐
            // Seven-day activities are updated on the manager's full AllHappySevenActivityInfo
            // list, not on a per-hero copy.
            if (Singleton<HappySevenDayManager>.Instance.HappySevenKeys.Contains(key))
            {
                List<HappySevenActivityInfo> datas = Singleton<HappySevenDayManager>.Instance.AllHappySevenActivityInfo;
                for (int i = 0; i < datas.Count; i++)
                {
                    if (datas[i].dataKeyArray.Contains(key))
                    {
                        datas[i].GetData(hash["newValue"], key);
                    }
                }
            }
            #endregion

            #region 赏金任务
            if (Singleton<UpgradeManager>.Instance.UpgradeTaskKeys.Contains(key))
            {
                List<UpgradeTaskInfo> datas = Singleton<UpgradeManager>.Instance.CurrentUpgradeTaskList;
                for (int i = 0; i < datas.Count; i++)
                {
                    // Upgrade tasks may have no dataKeyArray, so null is checked before Contains.
                    bool 检测到此任务存在关联的key值 = datas[i].dataKeyArray != null && datas[i].dataKeyArray.Contains(key);
                    if (检测到此任务存在关联的key值)
                    {
                        datas[i].GetData(hash["newValue"], key);
                    }
                }
            }
            #endregion

            #region 每周福利
            // Weekly activity keys are forwarded only while CheckActivityModel reports that
            // activity model as active.
            if (Singleton<EDActivityManager>.Instance.CheckActivityModel(ActivityModel.每周福利))
            {
                if (Singleton<WeeklyActivityManager>.Instance.WeeklyActivityKeys.Contains(key))
                {
                    /*获取当前玩家的所有的每周福利的任务数据*/
                    List<WeeklyActivityInfo> resultSet_DataSource = Singleton<WeeklyActivityManager>.Instance.AllWeeklyTaskInfo;
                    for (int i = 0; i < resultSet_DataSource.Count; i++)
                    {
                        /*获取每周福利活动一条一条小的活动的数据*/
                        bool 检测到此任务存在关联的key = resultSet_DataSource[i].dataKeyArray != null && resultSet_DataSource[i].dataKeyArray.Contains(key);
                        if (检测到此任务存在关联的key)
                        {
                            resultSet_DataSource[i].GetData(hash["newValue"], key);
                        }
                    }
                }
            }
            #endregion

            // Runs after all dispatching. The flag is cleared before the cast so the save and
            // broadcast happen once per raise.
            if (NewFinishTask == true)
            {
                NewFinishTask = false;

                Singleton<MessageManager>.Instance.CastEvent("Data", "SetTaskValue");
                Save();
            }
        }
        /// <summary>
        /// Counts the daily and chest tasks that are completed but not yet received; for example 2
        /// such daily tasks and 1 chest task give 3.
        /// </summary>
        public int DailyAvailableNum
        {
            get
            {
                int availableNum = 0;
                availableNum += this.CurrentDailyTaskList.FindAll(t => t.IsCompleted && !t.IsReceived).Count;
                availableNum += this.CurrentChestTaskList.FindAll(t => t.IsCompleted && !t.IsReceived).Count;
                return availableNum;
            }
        }
        public int AchievementAvailableNum
        {
            get
            {
                int availableNum = 0;
                // Same count for achievements alone; chest tasks are included only in
                // DailyAvailableNum.
                availableNum += this.CurrentAchivementTaskInfo.FindAll(t => t.IsCompleted && !t.IsReceived).Count;
                return availableNum;
            }
        }

        public int TotalLiveness
        {
            get
            {
                return totalLiveness;
            }
            // Assigning through the setter pushes the new total into each current chest task via
            // RefreshData. For example, setting 40 lets each chest re-check its own state against
            // 40.
            set
            {
                totalLiveness = value;
                foreach (ChestTaskInfo current in this.CurrentChestTaskList)
                {
                    current.RefreshData(totalLiveness);
                }
            }
        }
        public List<DailyTaskInfo> CurrentSortedDailyTaskList
        {
            // Sorts CurrentDailyTaskList in place and returns that same list, so every holder of
            // the list sees the new order.
            get
            {
                this.CurrentDailyTaskList.Sort(new TaskStateComparator<DailyTaskInfo>());
                return this.CurrentDailyTaskList;
            }
        }
        public List<AchievementTaskInfo> CurrentSortedAchievementTaskList
        {
            get
            {
                this.CurrentAchivementTaskInfo.Sort(new TaskStateComparator<AchievementTaskInfo>());
                return this.CurrentAchivementTaskInfo;
            }
        }
		/// <summary>
		/// Calls GetData with a null value and an empty key on each current achievement, so each
		/// one re-evaluates itself without any new data.
		/// </summary>
		public void RefreshData()
		{
			 this.CurrentAchivementTaskInfo.ForEach(delegate(AchievementTaskInfo info)
             {
                 info.GetData(null, string.Empty);
			});
		}
		/// <summary>
		/// Finishes the task, re-evaluates achievements, then announces ReceiveTask and saves, so
		/// listeners and saved data see the claimed state.
		/// </summary>
		public void ReceiveTask(BaseTaskInfo task)
		{
			task.FinishTask();
			this.RefreshData();
            Singleton<MessageManager>.Instance.CastEvent("Data", "ReceiveTask");
            Save();
        }
		/// <summary>
		/// Sums every VipValue reward of the task; for example, rewards of 5 and 10 give 15. A
		/// positive total is sent to the server, and the task is finished only when the vipValue
		/// reply arrives; otherwise the task is finished at once.
		/// </summary>
		public void ReceiveTaskForServer(BaseTaskInfo task)
		{
			int vipValue = 0;
			foreach (CommonRewardData current in task.RewardList)
			{
				if (current.RewardType == CommonRewardType.VipValue)
				{
					vipValue += (int)current.Value;
				}
			}
			if (vipValue > 0)
			{
				this.ReceiveTaskCallBack = delegate
				{
					ReceiveTask(task);
				};
				JsonData jsonData = new JsonData();
                jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
				jsonData["vipValue"] = vipValue;
				MonoSingleton<ServerManager>.Instance.Send("vipValue", jsonData, "vipValue");
			}
			else
			{
				this.ReceiveTask(task);
				// A direct claim leaves no claim pending, so a later vipValue reply will not
				// finish anything.
				this.ReceiveTaskCallBack = null;
			}
		}
		/// <summary>
		/// Resets the hero's task state: the three Current lists are rebuilt from fresh template
		/// copies and then saved.
		/// </summary>
		[SingletonData("NewHeroData")]
		public override void InitNewHeroData()
		{
			this.CurrentAchivementTaskInfo.Clear();
			this.CurrentChestTaskList.Clear();
			this.CurrentDailyTaskList.Clear();
			foreach (AchievementTaskInfo current in this.AllAchieveMentTaskInfo)
			{
				this.CurrentAchivementTaskInfo.Add(current.GetCopy());
			}
			foreach (ChestTaskInfo current in this.AllChestTaskInfo)
			{
				this.CurrentChestTaskList.Add(current.GetCopy());
			}
			foreach (DailyTaskInfo current in this.AllDailyTaskInfo)
			{
				this.CurrentDailyTaskList.Add(current.GetCopy());
			}
			Save();
		}
		/// <summary>
		/// Sorts the given list in place with the same completion-state order used by the sorted
		/// properties.
		/// </summary>
		public void SortTaskList(List<BaseTaskInfo> theList)
		{
			theList.Sort(new TaskStateComparator<BaseTaskInfo>());
		}
		[SingletonData("Init", new string[] {
            "IxdeZo.Data.ItemManager.InitLocalData",
            "IxdeZo.Data.EquipManager.InitLocalData",
            "IxdeZo.Data.GeniusManager.InitLocalData",
            "IxdeZo.Data.JewelManager.InitLocalData",
            "IxdeZo.Data.PetManager.InitLocalData",
            "IxdeZo.Data.FashionManager.InitLocalData" })]
		public override void InitLocalData()
		{
            #region 日常活跃-LitJson解析
            // Rows sharing an ID merge into one task. The first row creates the task and each
            // later row adds one more reward; for example, two rows with ID 3 give one task with
            // two rewards. Enum.Parse throws if a RewardType string names no CommonRewardType
            // member.
            foreach (DailyTaskData item in MonoSingleton<LocalData>.Instance.DailyTaskDataList)
            {
                DailyTaskInfo dailyTaskInfo = this.AllDailyTaskInfo.Find(t => t.ID == item.ID);
                if (dailyTaskInfo == null)
                {
                    this.AllDailyTaskInfo.Add(new DailyTaskInfo(item));
                }
                else
                {
                    dailyTaskInfo.RewardList.Add(RewardHelper.GetCommonReward(
                        (CommonRewardType)Enum.Parse(typeof(CommonRewardType), item.RewardType), 
                        item.ID,
                        item.RewardNum));
                }
            }

            foreach (ChestTaskData item in MonoSingleton<LocalData>.Instance.ChestTaskDataList)
            {
                ChestTaskInfo chestTaskInfo = this.AllChestTaskInfo.Find(t => t.ID == item.ID);
                if (chestTaskInfo == null)
                {
                    this.AllChestTaskInfo.Add(new ChestTaskInfo(item));
                }
                else
                {
                    chestTaskInfo.RewardList.Add(RewardHelper.GetCommonReward(
                        (CommonRewardType)Enum.Parse(typeof(CommonRewardType), item.RewardType),
                        item.ID,
                        item.RewardNum));
                }
            }

            #region 成就任务-LitJson解析
            foreach (AchievementTaskData current in MonoSingleton<LocalData>.Instance.AchievementTaskDataList)
			{
				// Achievement rows must come in ID order starting at 1 with no gaps, because ID N
				// maps to index N-1. For example, IDs 1, 1, 2 work like this: the first 1 is added
				// (Count 0 < 1), the second merges into index 0 (Count 1), and 2 is added (Count 1
				// < 2).
				if (this.AllAchieveMentTaskInfo.Count < current.ID)
				{
					this.AllAchieveMentTaskInfo.Add(new AchievementTaskInfo(current));
				}
				else
				{
					this.AllAchieveMentTaskInfo[current.ID - 1].AddAchievementTaskInfo(current);
				}
			}
			// Only the achievement Current list is rebuilt here; the daily and chest Current lists
			// come from Load, LoadServerSaveData, InitNewHeroData or the daily refresh.
			this.CurrentAchivementTaskInfo.Clear();
			foreach (AchievementTaskInfo current in this.AllAchieveMentTaskInfo)
			{
				this.CurrentAchivementTaskInfo.Add(current.GetCopy());
			}
            #endregion
            #endregion


            // Collects every data key of the templates into the sets DataEventHandler checks
            // before passing a key on.
            foreach (DailyTaskInfo task in AllDailyTaskInfo)
            {
                for (int i = 0; i < task.dataKeyArray.Count; i++)
                {
                    DailyTaskKeys.Add(task.dataKeyArray[i]);
                }
            }

            foreach (AchievementTaskInfo task in AllAchieveMentTaskInfo)
            {
                for (int i = 0; i < task.dataKeyArray.Count; i++)
                {
                    AchievementKeys.Add(task.dataKeyArray[i]);
                }
            }
        }
		[SingletonData("InitEventListener")]
		public override void InitEventListener()
		{
			// The same handler is registered on three channels, so it must sort events by key
			// alone.
			Singleton<MessageManager>.Instance.AddListener(new MessageDelegate(this.DataEventHandler), "Stage");
			Singleton<MessageManager>.Instance.AddListener(new MessageDelegate(this.DataEventHandler), "Data");
			Singleton<MessageManager>.Instance.AddListener(new MessageDelegate(this.DataEventHandler), "Adventure");
            // An account reset flagged with needRefreshCommonData, and the server's daily refresh
            // signal, both lead to GoRefreshTaskDaily.
            Singleton<AccountManager>.Instance.ResetEvent += new AccountManager.ResetEventHandler(RefreshDailyTask);
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += new ServerManager.OnServerMessageDelegate(OnServerMessage);
            MonoSingleton<ServerManager>.Instance.DailyCommonRefreshServer += new Action(GoRefreshTaskDaily);
		}
		private void OnServerMessage(string eventName, JsonData data)
		{
            // Applies the VIP data, runs any pending claim, then re-broadcasts vipValue on the
            // Data channel for other listeners.
            if (eventName == "vipValue")
            {
                Singleton<PrivilegeManager>.Instance.HandlerVipData(data);

                if (ReceiveTaskCallBack != null)
                {
                    ReceiveTaskCallBack();
                }

                Singleton<MessageManager>.Instance.CastEvent("Data", "vipValue");
            }
		}
        public void RefreshDailyTask(JsonData json)
        {
            // Checks that the key exists before casting it to bool, so a reply without the flag
            // does nothing.
            if (((IDictionary)json).Contains("needRefreshCommonData"))
            {
                if ((bool)json["needRefreshCommonData"])
                {
                    GoRefreshTaskDaily();
                }
            }
        }
        /// <summary>
        /// Replaces the daily and chest progress with fresh template copies and leaves achievements
        /// untouched. Liveness is then reset through the setter, so the new chest copies see zero,
        /// and the result is saved.
        /// </summary>
        private void GoRefreshTaskDaily()
        {
            CurrentChestTaskList.Clear();
            CurrentDailyTaskList.Clear();
            AllChestTaskInfo.ForEach(delegate(ChestTaskInfo task)
            {
                CurrentChestTaskList.Add(task.GetCopy());
            });

            AllDailyTaskInfo.ForEach(delegate(DailyTaskInfo task)
            {
                CurrentDailyTaskList.Add(task.GetCopy());
            });

            TotalLiveness = 0;

            Save();
        }
        
		
		/// <summary>
		/// Turns each Current list into save records and writes the three lists under local hero
		/// keys, then passes the same lists to ServerDataManager.
		/// </summary>
		public void Save()
		{
            List<AchievementTaskSaveData> achieveSaveList = new List<AchievementTaskSaveData>();
            CurrentAchivementTaskInfo.ForEach(delegate(AchievementTaskInfo task)
            {
                achieveSaveList.Add(task.GetSaveData());
            });

            List<DailyTaskSaveData> dailySaveList = new List<DailyTaskSaveData>();
            foreach (DailyTaskInfo item in CurrentDailyTaskList)
            {
                dailySaveList.Add(item.GetDailyTaskSaveData());
            }

            List<ChestTaskSaveData> chestSaveList = new List<ChestTaskSaveData>();
            foreach (ChestTaskInfo item in CurrentChestTaskList)
            {
                chestSaveList.Add(item.GetChestSaveData());
            }

			LocalSaveDataManager.Instance.SaveHeroData("Task_Achievement", achieveSaveList);
			LocalSaveDataManager.Instance.SaveHeroData("Task_Daily", dailySaveList);
			LocalSaveDataManager.Instance.SaveHeroData("Task_Chest", chestSaveList);
            Singleton<ServerDataManager>.Instance.SaveTaskData(achieveSaveList, dailySaveList, chestSaveList);
		}
		public void LoadServerSaveData(JsonData data)
		{
			// Expects taskData to hold Chest, Achievement and Daily entries. Chest and daily lists
			// are rebuilt from the save records, while achievements are merged into the existing
			// copies by ID, so each saved ID must already exist in CurrentAchivementTaskInfo.
			JsonData taskData = data["taskData"];
			List<ChestTaskSaveData> tempChestList = JsonHelper.JsonToClasses<ChestTaskSaveData>(taskData["Chest"].ToString());
			this.CurrentChestTaskList.Clear();
			tempChestList.ForEach(delegate(ChestTaskSaveData ctData)
			{
				this.CurrentChestTaskList.Add(new ChestTaskInfo(ctData));
			});
			List<AchievementTaskSaveData> tempAchievementList = JsonHelper.JsonToClasses<AchievementTaskSaveData>(taskData["Achievement"].ToString());
			tempAchievementList.ForEach(delegate(AchievementTaskSaveData atData)
			{
                this.CurrentAchivementTaskInfo.Find(t => t.ID == atData.ID).LoadSaveData(atData);
			});
			List<DailyTaskSaveData> tempDailyList = JsonHelper.JsonToClasses<DailyTaskSaveData>(taskData["Daily"].ToString());
			this.CurrentDailyTaskList.Clear();
			tempDailyList.ForEach(delegate(DailyTaskSaveData dtData)
			{
				this.CurrentDailyTaskList.Add(new DailyTaskInfo(dtData));
			});
            // The field is zeroed directly, then each received daily task's LivenessNum is added
            // through the setter, so chests refresh after every step; received tasks worth 10 and
            // 20 give 10, then 30.
            this.totalLiveness = 0;
			foreach (DailyTaskInfo current in this.CurrentDailyTaskList)
			{
				if (current.IsReceived)
				{
					this.TotalLiveness += (int)current.LivenessNum;
				}
			}
		}
		/// <summary>
		/// Same restore as LoadServerSaveData, using the three local hero keys written by Save.
		/// </summary>
		[SingletonData("LoadData")]
		public void Load()
		{
			List<AchievementTaskSaveData> achievementSaveList = LocalSaveDataManager.Instance.LoadHeroDataList<AchievementTaskSaveData>("Task_Achievement");
			List<DailyTaskSaveData> dailySaveList = LocalSaveDataManager.Instance.LoadHeroDataList<DailyTaskSaveData>("Task_Daily");
			List<ChestTaskSaveData> chestSaveList = LocalSaveDataManager.Instance.LoadHeroDataList<ChestTaskSaveData>("Task_Chest");
			achievementSaveList.ForEach(delegate(AchievementTaskSaveData atData)
			{
                this.CurrentAchivementTaskInfo.Find(t => t.ID == atData.ID).LoadSaveData(atData);
			});
			this.CurrentDailyTaskList.Clear();
			foreach (DailyTaskSaveData dailySaveData in dailySaveList)
			{
				this.CurrentDailyTaskList.Add(new DailyTaskInfo(dailySaveData));
			}
			this.CurrentChestTaskList.Clear();
			foreach (ChestTaskSaveData chestSaveData in chestSaveList)
			{
				this.CurrentChestTaskList.Add(new ChestTaskInfo(chestSaveData));
			}
            this.totalLiveness = 0;
			foreach (DailyTaskInfo dailyTask in this.CurrentDailyTaskList)
			{
				if (dailyTask.IsReceived)
				{
					this.TotalLiveness += (int)dailyTask.LivenessNum;
				}
			}
		}
	}
}
