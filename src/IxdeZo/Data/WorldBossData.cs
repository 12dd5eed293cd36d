namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the world boss table: a world boss level.
    /// </summary>
    [System.Serializable]
    public class WorldBossData
    {
        public int LevelID; // matches the server's bossID
    }
}
