using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The base of every task: its texts, target and progress, the data keys that feed it, its
    /// rewards and whether they were received.
    /// </summary>
    public abstract class BaseTaskInfo
    {
        public int ID;
        public string TaskName;
        public string TaskDescribe;
        public string TaskNameTag;
        public string TaskDesTag;
        public float TargetValue;
        public float CurrentValue;
        /// <summary>
        /// The level that a counted item must reach, for the task types that count items.
        /// </summary>
        public int Para2;
        public TaskType TaskTypeKey;
        /// <summary>
        /// The key of the screen that the task's go button opens (JumpHelper.JumpTo).
        /// </summary>
        public string TaskJumpKey;
        public DataGetType TheDataGetType;
        public List<CommonRewardData> RewardList = new List<CommonRewardData>();
        /// <summary>
        /// The data keys whose events feed this task, read from the data string by
        /// GetdataKeystring.
        /// </summary>
        public List<string> dataKeyArray = new List<string>();
        protected bool isReceived;

        public bool IsReceived
        {
            get
            {
                return isReceived;
            }
        }

        public virtual bool IsCompleted
        {
            get
            {
                return CurrentValue >= TargetValue;
            }
        }

        /// <summary>
        /// The TaskCompleteType as a byte: Received once claimed, else Complete or Uncomplete.
        /// </summary>
        public byte ThisTaskCompleteType
        {
            get
            {
                if (IsReceived)
                {
                    return (byte)TaskCompleteType.Received;
                }
                if (IsCompleted)
                {
                    return (byte)TaskCompleteType.Complete;
                }
                return (byte)TaskCompleteType.Uncomplete;
            }
        }

        /// <summary>The name and the description as the player reads them.</summary>
        public string LocalName
        {
            get { return LocalizationHelper.FormatString(TaskNameTag); }
        }

        /// <summary>
        /// The description as the player reads it, with the target filled in.
        /// </summary>
        public string LocalDescription
        {
            get
            {
                return LocalizationHelper.FormatString(TaskDesTag, TargetValue);
            }
        }

        public virtual string TaskSource
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads the data keys from a comma-separated string, for example "StageClear,RushStage".
        /// A null or empty string gives no keys.
        /// </summary>
        public void GetdataKeystring(string dataString)
        {
            dataKeyArray = new List<string>();
            if (string.IsNullOrEmpty(dataString))
            {
                return;
            }
            foreach (string item in dataString.Split(','))
            {
                string key = item.Trim();
                if (key.Length > 0)
                {
                    dataKeyArray.Add(key);
                }
            }
        }

        /// <summary>
        /// An AddValue task adds the event's value to its progress; any other task reads its
        /// progress again from the data that its TaskTypeKey names. A task that becomes completed
        /// here tells EDTaskManager, which then notifies and saves.
        /// </summary>
        public virtual void GetData(object value, string key)
        {
            bool wasCompleted = IsCompleted;
            if (TheDataGetType == DataGetType.AddValue)
            {
                TaskDataHelper.SetAddTaskValue(this, value);
            }
            else
            {
                TaskDataHelper.SetRefreshTaskValue(this);
            }
            if (!wasCompleted && IsCompleted)
            {
                Singleton<EDTaskManager>.Instance.NewFinishTask = true;
            }
        }

        /// <summary>
        /// Marks the task received and grants its rewards.
        /// </summary>
        public virtual void FinishTask()
        {
            isReceived = true;
            RewardHelper.GetReward(RewardList, RewardSourceType.Task);
            RewardHelper.ShowCommonRewardPopup(RewardList);
        }

        /// <summary>
        /// Takes the configured values of a template task, for a task rebuilt from save data.
        /// </summary>
        protected void CopyTaskData(BaseTaskInfo template)
        {
            ID = template.ID;
            TaskName = template.TaskName;
            TaskDescribe = template.TaskDescribe;
            TaskNameTag = template.TaskNameTag;
            TaskDesTag = template.TaskDesTag;
            TargetValue = template.TargetValue;
            Para2 = template.Para2;
            TaskTypeKey = template.TaskTypeKey;
            TheDataGetType = template.TheDataGetType;
            RewardList = template.RewardList;
            dataKeyArray = template.dataKeyArray;
        }
    }
}
