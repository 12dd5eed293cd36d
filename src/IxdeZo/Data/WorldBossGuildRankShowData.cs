namespace IxdeZo.Data
{
    /// <summary>
    /// One guild in the world boss damage ranking.
    /// </summary>
    public class WorldBossGuildRankShowData
    {
        public int GuildIconID;
        public int GuildRank;
        public string GuildName;
        public int GuildLevel;
        public int TotalPower;
        public double TotalDMG;
    }
}
