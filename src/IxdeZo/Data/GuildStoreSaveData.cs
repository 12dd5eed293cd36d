namespace IxdeZo.Data
{
    /// <summary>
    /// What a store item keeps between sessions: how often it was bought since the last refresh.
    /// </summary>
    public class GuildStoreSaveData
    {
        public int ID;
        public int CurrentPurchaseTimes;
    }
}
