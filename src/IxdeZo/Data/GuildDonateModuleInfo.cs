using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The guild's donate module: today's donations of the members, the player's donate level
    /// today and the donations left to them.
    /// </summary>
    public class GuildDonateModuleInfo
    {
        public List<GuildDonateLogData> DonateLogDataList = new List<GuildDonateLogData>();
        public int MyDonateLevelToday;
        public int RemainChance;
    }
}
