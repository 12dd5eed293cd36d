namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the daily task table: one reward of a daily task (rows repeat the ID).
    /// </summary>
    [System.Serializable]
    public class DailyTaskData
    {
        public string TaskName;
        public string TaskDescribe;
        public string LocalNameTag;
        public string LocalDesTag;
        public int TargetValue;
        public string TaskTypeKey;
        public int Para2;
        public string DataString;
        public string DataGetType;
        public int LivenessNum;
        public int ID;
        public string RewardType; // a CommonRewardType name
        public int RewardNum;
    }
}
