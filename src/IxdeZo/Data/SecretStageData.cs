namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the secret realm stage table.
    /// </summary>
    [System.Serializable]
    public class SecretStageData
    {
        public int ID;
        public string Title;
        public int OpenLevel;
        public int TotalLayer;
        public int MonsterId;
        public int BossId;
        public int MonLevel;
        public int RewardGold;
    }
}
