namespace IxdeZo.Data
{
    /// <summary>
    /// The saved progress of one achievement: its current stage, progress and claim.
    /// </summary>
    public class AchievementTaskSaveData
    {
        public int ID;

        public int StageIndex;

        public float CurrentValue;

        public bool IsReceived;
    }
}
