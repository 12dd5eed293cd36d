namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the activity chest table: one reward of a chest (rows repeat the ID).
    /// </summary>
    [System.Serializable]
    public class ChestTaskData
    {
        public string TaskName;
        public string TaskDescribe;
        public string LocalNameTag;
        public string LocalDesTag;
        public int TargetValue;
        public int ID;
        public string RewardType; // a CommonRewardType name
        public int RewardNum;
    }
}
