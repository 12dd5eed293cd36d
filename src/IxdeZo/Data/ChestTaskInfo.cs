using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A liveness chest: its progress is the day's total liveness and its target the liveness it
    /// needs.
    /// </summary>
    public class ChestTaskInfo : BaseTaskInfo
    {
        /// <summary>
        /// Builds the chest from its first config row, with that row's reward.
        /// </summary>
        public ChestTaskInfo(ChestTaskData data)
        {
            ID = data.ID;
            TaskName = data.TaskName;
            TaskDescribe = data.TaskDescribe;
            TaskNameTag = data.LocalNameTag;
            TaskDesTag = data.LocalDesTag;
            TargetValue = data.TargetValue;
            RewardList.Add(RewardHelper.GetCommonReward((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.RewardType), data.ID, data.RewardNum));
        }

        /// <summary>
        /// Rebuilds a saved chest from the template of the same ID, which must exist.
        /// </summary>
        public ChestTaskInfo(ChestTaskSaveData data)
        {
            ChestTaskInfo template = Singleton<EDTaskManager>.Instance.AllChestTaskInfo.Find(t => t.ID == data.ID);
            CopyTaskData(template);
            isReceived = data.IsReceived;
        }

        public void RefreshData(int totalLiveness)
        {
            CurrentValue = totalLiveness;
        }

        public ChestTaskInfo GetCopy()
        {
            return (ChestTaskInfo)MemberwiseClone();
        }

        public ChestTaskSaveData GetChestSaveData()
        {
            return new ChestTaskSaveData
            {
                ID = ID,
                IsReceived = IsReceived
            };
        }
    }
}
