namespace IxdeZo.Data
{
    /// <summary>
    /// The saved state of one liveness chest. Its progress is the day's liveness, rebuilt on load.
    /// </summary>
    public class ChestTaskSaveData
    {
        public int ID;

        public bool IsReceived;
    }
}
