using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// The guild's daily tasks: three slots (keys 1 to 3) drawn by weight from the GuildTaskData
    /// table. The "Data" and "Stage" events named in a task's data keys add to the day's count of
    /// its task type, which is its progress. A received task is counted as one of the day's
    /// GuildDailyTimes and its slot gets a new task; a paid refresh draws all three again. Counts,
    /// slots and received tasks go back at the daily refresh and are saved on every change.
    /// </summary>
    public class GuildTaskManager : Singleton<GuildTaskManager>
    {
        public Dictionary<int, GuildTaskInfo> CurrentGuildTaskDic = new Dictionary<int, GuildTaskInfo>();

        /// <summary>The tasks received today.</summary>
        public List<GuildTaskInfo> FinishedGuildTaskList = new List<GuildTaskInfo>();

        private readonly List<GuildTaskInfo> _allTasks = new List<GuildTaskInfo>();

        private GuildTaskCommonSaveData _counts = new GuildTaskCommonSaveData();

        public int GuildDailyTimes
        {
            get { return MonoSingleton<LocalData>.Instance.DailyCommonData[0].GuildTaskTimes; }
        }

        public bool HasTaskToReceive
        {
            get { return FinishedGuildTaskList.Count < GuildDailyTimes && CurrentGuildTaskDic.Values.Any(t => t != null && t.IsCompleted); }
        }

        /// <summary>The diamonds that the next refresh of all three tasks costs today.</summary>
        public int GuildRefreshPrice
        {
            get { return Singleton<CommonData>.Instance.GetTimesDiamondPrice(PurchaseTimesType.GuildTask, Singleton<DailyDataManager>.Instance.GuildTaskRefreshTimes); }
        }

        [SingletonData("Init", new[] { "IxdeZo.Data.ItemManager.InitLocalData" })]
        public override void InitLocalData()
        {
            _allTasks.Clear();
            MonoSingleton<LocalData>.Instance.GuildTaskDataList.ForEach(t => _allTasks.Add(new GuildTaskInfo(t)));
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            Singleton<MessageManager>.Instance.AddListener(DataEventHandler, "Data");
            Singleton<MessageManager>.Instance.AddListener(DataEventHandler, "Stage");
            Singleton<AccountManager>.Instance.ResetEvent += HandleResetEvent;
        }

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            ResetDay();
        }

        [SingletonData("LoadData")]
        public void Load()
        {
            List<GuildTaskSaveData> slots = LocalSaveDataManager.Instance.LoadHeroDataList<GuildTaskSaveData>("GuildTaskSlots");
            List<GuildTaskSaveData> finished = LocalSaveDataManager.Instance.LoadHeroDataList<GuildTaskSaveData>("GuildTaskFinished");
            _counts = LocalSaveDataManager.Instance.LoadHeroData<GuildTaskCommonSaveData>("GuildTaskCommonData") ?? new GuildTaskCommonSaveData();
            if (slots == null || slots.Count != 3)
            {
                ResetDay();
                return;
            }
            for (int i = 0; i < 3; i++)
            {
                CurrentGuildTaskDic[i + 1] = NewTask(_allTasks.Find(t => t.ID == slots[i].ID));
            }
            FinishedGuildTaskList.Clear();
            (finished ?? new List<GuildTaskSaveData>()).ForEach(s => FinishedGuildTaskList.Add(_allTasks.Find(t => t.ID == s.ID)));
        }

        private void HandleResetEvent(JsonData data)
        {
            if ((bool)data["needRefreshCommonData"])
            {
                ResetDay();
            }
        }

        private void ResetDay()
        {
            _counts = new GuildTaskCommonSaveData();
            FinishedGuildTaskList.Clear();
            for (int slot = 1; slot <= 3; slot++)
            {
                CurrentGuildTaskDic[slot] = null;
            }
            for (int slot = 1; slot <= 3; slot++)
            {
                CurrentGuildTaskDic[slot] = DrawTask(slot);
            }
            Save();
        }

        /// <summary>
        /// A copy of a task picked by weight, with today's progress, among those that are neither
        /// in another slot nor received today (among all when none is left).
        /// </summary>
        private GuildTaskInfo DrawTask(int slot)
        {
            List<GuildTaskInfo> free = _allTasks.FindAll(t => !FinishedGuildTaskList.Exists(f => f.ID == t.ID)
                && !CurrentGuildTaskDic.Any(s => s.Key != slot && s.Value != null && s.Value.ID == t.ID));
            if (free.Count == 0)
            {
                free = _allTasks;
            }
            int total = 0;
            free.ForEach(t => total += t.Weight);
            int point = Random.Range(0, total);
            foreach (GuildTaskInfo task in free)
            {
                if (point < task.Weight)
                {
                    return NewTask(task);
                }
                point -= task.Weight;
            }
            return NewTask(free[free.Count - 1]);
        }

        private GuildTaskInfo NewTask(GuildTaskInfo template)
        {
            GuildTaskInfo task = template.GetCopy();
            GetTaskData(task);
            return task;
        }

        private void DataEventHandler(string key, Hashtable hash)
        {
            var counted = new List<GuildTaskType>();
            foreach (GuildTaskInfo task in CurrentGuildTaskDic.Values)
            {
                if (task.dataKeyArray.Contains(key) && !counted.Contains(task.TheTaskType))
                {
                    counted.Add(task.TheTaskType);
                    int value = hash != null && hash["newValue"] is int ? (int)hash["newValue"] : 1;
                    AddCount(task, value);
                }
            }
            foreach (GuildTaskInfo task in CurrentGuildTaskDic.Values)
            {
                if (counted.Contains(task.TheTaskType))
                {
                    task.GetData(null, key);
                }
            }
            if (counted.Count > 0)
            {
                Save();
            }
        }

        private void AddCount(GuildTaskInfo task, int value)
        {
            switch (task.TheTaskType)
            {
                case GuildTaskType.KillMonster: _counts.monsterKillNum += value; break;
                case GuildTaskType.ChallengeGuildBoss: _counts.guildBossChallengeTimes += value; break;
                case GuildTaskType.FastFight: _counts.fastFightTimes += value; break;
                case GuildTaskType.Melten: _counts.meltenTimes += value; break;
                case GuildTaskType.GeniusSend:
                    // Para2 is the quality of the sent genius: 1 blue, 2 purple, 3 gold.
                    if (task.Para2 == 1) _counts.blueGeniusTimes += value;
                    else if (task.Para2 == 2) _counts.purpleGeniusTimes += value;
                    else _counts.goldGeniusTimes += value;
                    break;
            }
        }

        /// <summary>
        /// Sets the task's progress: today's count of its type; a donation task counts the day's
        /// donations (at most one a day).
        /// </summary>
        public void GetTaskData(GuildTaskInfo task)
        {
            switch (task.TheTaskType)
            {
                case GuildTaskType.KillMonster: task.CurrentValue = _counts.monsterKillNum; break;
                case GuildTaskType.ChallengeGuildBoss: task.CurrentValue = _counts.guildBossChallengeTimes; break;
                case GuildTaskType.FastFight: task.CurrentValue = _counts.fastFightTimes; break;
                case GuildTaskType.Melten: task.CurrentValue = _counts.meltenTimes; break;
                case GuildTaskType.GeniusSend:
                    task.CurrentValue = task.Para2 == 1 ? _counts.blueGeniusTimes : task.Para2 == 2 ? _counts.purpleGeniusTimes : _counts.goldGeniusTimes;
                    break;
                case GuildTaskType.Donate:
                    task.CurrentValue = Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.DonateInfo.MyDonateLevelToday > 0 ? 1 : 0;
                    break;
            }
        }

        /// <summary>Reads every slot's progress again.</summary>
        public void AutoRefreshTask()
        {
            foreach (GuildTaskInfo task in CurrentGuildTaskDic.Values)
            {
                GetTaskData(task);
            }
        }

        /// <summary>Draws all three slots again, for today's refresh price in diamonds.</summary>
        public void RefreshAllTask()
        {
            if (!Singleton<DailyDataManager>.Instance.IsRefreshTimeAvailable(PurchaseTimesType.GuildTask))
            {
                return;
            }
            for (int slot = 1; slot <= 3; slot++)
            {
                CurrentGuildTaskDic[slot] = null;
            }
            for (int slot = 1; slot <= 3; slot++)
            {
                CurrentGuildTaskDic[slot] = DrawTask(slot);
            }
            Save();
        }

        /// <summary>
        /// Grants a completed task's rewards, while the day's tasks are not used up, and puts a
        /// new task in its slot.
        /// </summary>
        public void FinishTask(GuildTaskInfo task)
        {
            if (!task.IsCompleted || FinishedGuildTaskList.Count >= GuildDailyTimes)
            {
                return;
            }
            task.FinishTask();
            FinishedGuildTaskList.Add(task);
            foreach (KeyValuePair<int, GuildTaskInfo> slot in new List<KeyValuePair<int, GuildTaskInfo>>(CurrentGuildTaskDic))
            {
                if (slot.Value == task)
                {
                    CurrentGuildTaskDic[slot.Key] = DrawTask(slot.Key);
                }
            }
            Save();
            Singleton<MessageManager>.Instance.CastEvent("Data", "ReceiveGuildTask");
        }

        private void Save()
        {
            var slots = new List<GuildTaskSaveData>();
            for (int slot = 1; slot <= 3; slot++)
            {
                slots.Add(CurrentGuildTaskDic[slot].GetSaveData());
            }
            LocalSaveDataManager.Instance.SaveHeroData("GuildTaskSlots", slots);
            LocalSaveDataManager.Instance.SaveHeroData("GuildTaskFinished", FinishedGuildTaskList.ConvertAll(t => t.GetSaveData()));
            LocalSaveDataManager.Instance.SaveHeroData("GuildTaskCommonData", _counts);
        }
    }
}
