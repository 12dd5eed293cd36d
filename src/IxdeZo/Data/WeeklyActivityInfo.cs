/*
 * Builds one weekly activity task from its table row, copying the shared task fields into
 * BaseTaskInfo and turning the text columns into enums and rewards.
 */
using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// One task of the weekly welfare activity, with three rewards like a welcome task.
    /// </summary>
    public class WeeklyActivityInfo : BaseTaskInfo
    {
        public WeeklyActivityInfo(WeeklyActivityData data)
        {
            ID = data.Id;
            TaskName = data.TaskName;
            TaskDescribe = data.TaskDescribe;
            TaskNameTag = data.LocalNameTag;
            TaskDesTag = data.LocalDesTag;
            TargetValue = data.TargetValue;
            Para2 = data.Para2;
            // WeeklyActivityManager.InitLocalData reads task.dataKeyArray right after this
            // constructor to gather the keys that feed these tasks.
            GetdataKeystring(data.DataString);
            TaskTypeKey = (TaskType)Enum.Parse(typeof(TaskType), data.TaskTypeKey);
            TheDataGetType = (DataGetType)Enum.Parse(typeof(DataGetType), data.DataGetType);
            // All three reward slots are always added in order, so RewardList grows by three for
            // each task; a type string that fails to parse throws out of this constructor.
            RewardList.Add(RewardHelper.GetCommonReward((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.RewardType1), data.RewardId1, data.RewardNum1));
            RewardList.Add(RewardHelper.GetCommonReward((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.RewardType2), data.RewardId2, data.RewardNum2));
            RewardList.Add(RewardHelper.GetCommonReward((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.RewardType3), data.RewardId3, data.RewardNum3));
        }
    }
}
