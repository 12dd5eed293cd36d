using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A task that the hero must finish before the upgrade or rebirth of its Level.
    /// </summary>
    public class UpgradeTaskInfo : BaseTaskInfo
    {
        public int Level;

        public UpgradeTaskInfo(UpgradeTaskData data)
        {
            ID = data.ID;
            Level = data.Level;
            TaskName = data.TaskName;
            TaskDescribe = data.TaskDescribe;
            TaskNameTag = data.LocalNameTag;
            TaskDesTag = data.LocalDesTag;
            TargetValue = data.TargetValue;
            Para2 = data.Para2;
            GetdataKeystring(data.DataString);
            TaskTypeKey = (TaskType)Enum.Parse(typeof(TaskType), data.TaskTypeKey);
            TheDataGetType = (DataGetType)Enum.Parse(typeof(DataGetType), data.DataGetType);
        }
    }
}
