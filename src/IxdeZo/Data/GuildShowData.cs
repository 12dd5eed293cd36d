/*
 * Holds one guild's summary for the guild lists: its name, badge, level, rank, total power, entry
 * terms and member counts. It is filled either field by field after the parameterless constructor
 * or all at once through the full constructor.
 */
namespace IxdeZo.Data
{
    /// <summary>
    /// A guild as the guild lists show it: name, badge, level, rank, power and entry terms.
    /// </summary>
    public class GuildShowData
    {
        public string GuildName;
        public int GuildIconID;
        public int GuildLevel;
        public int GuildRank;
        public int GuildTotalPower;
        public int EntryPowerNeeded;
        public int CurMemberCount;
        public int CurMaxMember;
        public TermsOfEntry EntryTerm;
        public int GuildID;

        /// <summary>
        /// Leaves every field at its default: a null name, zero numbers and the default
        /// TermsOfEntry.
        /// </summary>
        public GuildShowData()
        {
        }

        /// <summary>
        /// Takes the values in field order, with the guild ID last. entryPower sets
        /// EntryPowerNeeded and curMember sets CurMemberCount.
        /// </summary>
        public GuildShowData(string guildName, int guildIconID, int guildLevel, int guildRank, int guildTotalPower, int entryPower, int curMember, int curMaxMember, TermsOfEntry entryTerm, int guildID)
        {
            GuildName = guildName;
            GuildIconID = guildIconID;
            GuildLevel = guildLevel;
            GuildRank = guildRank;
            GuildTotalPower = guildTotalPower;
            EntryPowerNeeded = entryPower;
            CurMemberCount = curMember;
            CurMaxMember = curMaxMember;
            EntryTerm = entryTerm;
            GuildID = guildID;
        }
    }
}
