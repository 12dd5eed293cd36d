namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the daily task table: one reward of a daily task (rows repeat the ID).
    /// </summary>
    [System.Serializable]
    public class DailyTaskData
    {
        public int ID;
        public string RewardType; // a CommonRewardType name
        public int RewardNum;
    }
}
