using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A daily task. Claiming it adds its LivenessNum to the day's liveness, which opens the
    /// liveness chests.
    /// </summary>
    public class DailyTaskInfo : BaseTaskInfo
    {
        public float LivenessNum;

        /// <summary>
        /// Builds the task from its first config row, with that row's reward.
        /// </summary>
        public DailyTaskInfo(DailyTaskData data)
        {
            ID = data.ID;
            TaskName = data.TaskName;
            TaskDescribe = data.TaskDescribe;
            TaskNameTag = data.LocalNameTag;
            TaskDesTag = data.LocalDesTag;
            TargetValue = data.TargetValue;
            Para2 = data.Para2;
            LivenessNum = data.LivenessNum;
            GetdataKeystring(data.DataString);
            TaskTypeKey = (TaskType)Enum.Parse(typeof(TaskType), data.TaskTypeKey);
            TheDataGetType = (DataGetType)Enum.Parse(typeof(DataGetType), data.DataGetType);
            RewardList.Add(RewardHelper.GetCommonReward((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.RewardType), data.ID, data.RewardNum));
        }

        /// <summary>
        /// Rebuilds a saved task from the template of the same ID, which must exist.
        /// </summary>
        public DailyTaskInfo(DailyTaskSaveData data)
        {
            DailyTaskInfo template = Singleton<EDTaskManager>.Instance.AllDailyTaskInfo.Find(t => t.ID == data.ID);
            CopyTaskData(template);
            LivenessNum = template.LivenessNum;
            CurrentValue = data.CurrentValue;
            isReceived = data.IsReceived;
        }

        /// <summary>
        /// Every daily task gets every daily key, so keys that this task does not track are
        /// ignored.
        /// </summary>
        public override void GetData(object value, string key)
        {
            if (dataKeyArray.Contains(key))
            {
                base.GetData(value, key);
            }
        }

        public override void FinishTask()
        {
            base.FinishTask();
            Singleton<EDTaskManager>.Instance.TotalLiveness += (int)LivenessNum;
        }

        public DailyTaskInfo GetCopy()
        {
            // A shallow copy: the copy shares the template's reward list and keys.
            return (DailyTaskInfo)MemberwiseClone();
        }

        public DailyTaskSaveData GetDailyTaskSaveData()
        {
            return new DailyTaskSaveData
            {
                ID = ID,
                CurrentValue = CurrentValue,
                IsReceived = IsReceived
            };
        }
    }
}
