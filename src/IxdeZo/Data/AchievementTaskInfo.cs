using System;
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// An achievement in stages: each config row of its ID is one stage with its own texts,
    /// target and reward. Claiming a stage moves on to the next; progress carries over. The
    /// achievement counts as received once its last stage is claimed.
    /// </summary>
    public class AchievementTaskInfo : BaseTaskInfo
    {
        private List<AchievementTaskData> stageList = new List<AchievementTaskData>();
        private int stageIndex;

        public AchievementTaskInfo(AchievementTaskData data)
        {
            stageList.Add(data);
            SetStage(0);
        }

        /// <summary>
        /// Adds the next stage, from a later row of the same ID.
        /// </summary>
        public void AddAchievementTaskInfo(AchievementTaskData data)
        {
            stageList.Add(data);
        }

        public override void FinishTask()
        {
            base.FinishTask();
            if (stageIndex < stageList.Count - 1)
            {
                SetStage(stageIndex + 1);
                isReceived = false;
            }
        }

        public AchievementTaskInfo GetCopy()
        {
            // A shallow copy: the copy shares the template's stage rows.
            return (AchievementTaskInfo)MemberwiseClone();
        }

        public AchievementTaskSaveData GetSaveData()
        {
            return new AchievementTaskSaveData
            {
                ID = ID,
                StageIndex = stageIndex,
                CurrentValue = CurrentValue,
                IsReceived = IsReceived
            };
        }

        public void LoadSaveData(AchievementTaskSaveData data)
        {
            SetStage(data.StageIndex);
            CurrentValue = data.CurrentValue;
            isReceived = data.IsReceived;
        }

        private void SetStage(int index)
        {
            AchievementTaskData data = stageList[index];
            stageIndex = index;
            ID = data.ID;
            TaskName = data.TaskName;
            TaskDescribe = data.TaskDescribe;
            TaskNameTag = data.LocalNameTag;
            TaskDesTag = data.LocalDesTag;
            TargetValue = data.TargetValue;
            Para2 = data.Para2;
            GetdataKeystring(data.DataString);
            TaskTypeKey = (TaskType)Enum.Parse(typeof(TaskType), data.TaskTypeKey);
            TheDataGetType = (DataGetType)Enum.Parse(typeof(DataGetType), data.DataGetType);
            RewardList = new List<CommonRewardData>();
            RewardList.Add(RewardHelper.GetCommonReward((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.RewardType), data.ID, data.RewardNum));
        }
    }
}
