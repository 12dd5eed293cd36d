namespace IxdeZo.Data
{
    /// <summary>
    /// The saved progress of one daily task.
    /// </summary>
    public class DailyTaskSaveData
    {
        public int ID;

        public float CurrentValue;

        public bool IsReceived;
    }
}
