namespace IxdeZo.Data
{
    /// <summary>
    /// One donation of today in the guild's donate log: the member and the donate level.
    /// </summary>
    public class GuildDonateLogData
    {
        public string Name;
        public int DonateLevel;
    }
}
