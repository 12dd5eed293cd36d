namespace IxdeZo.Data
{
    /// <summary>
    /// A guild boss level from the guild boss table.
    /// </summary>
    public class GuildBossInfo
    {
        public int LevelID;
        public int BOSSID;

        public GuildBossInfo(GuildBossData data)
        {
            LevelID = data.LevelID;
            BOSSID = data.BOSSID;
        }
    }
}
