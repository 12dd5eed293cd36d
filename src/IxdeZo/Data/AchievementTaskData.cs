namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the achievement table: an achievement task (rows may repeat an ID).
    /// </summary>
    [System.Serializable]
    public class AchievementTaskData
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
        public string RewardType;
        public int RewardNum;
        public int ID; // achievements run from 1 without gaps
    }
}
