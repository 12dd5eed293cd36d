namespace IxdeZo.Data
{
    /// <summary>
    /// A world boss level from the world boss table.
    /// </summary>
    public class WorldBossInfo
    {
        public int LevelID;

        public WorldBossInfo(WorldBossData data)
        {
            LevelID = data.LevelID;
        }
    }
}
