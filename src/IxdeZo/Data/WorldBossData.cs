namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the world boss table: a world boss level.
    /// </summary>
    [System.Serializable]
    public class WorldBossData
    {
        public int LevelID; // matches the server's bossID
        public string PrizeType1;
        public int PrizeID1;
        public int PrizeValue1;
        public string PrizeType2;
        public int PrizeID2;
        public int PrizeValue2;
    }
}
