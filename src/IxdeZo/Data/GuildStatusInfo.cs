using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The player's guild status: whether they are in a guild, the guild's shown data, exp, leader,
    /// the player's rank in it, and the member, log, tech, boss, donate and gift modules.
    /// </summary>
    public class GuildStatusInfo
    {
        public bool IsInGuild;
        public GuildShowData BasicGuildData;
        public int CurrentGuildEXP;
        public int EXPNeeded;
        public string GuildLeaderName;
        public GuildAuthor MyAuthor;
        public string GuildDes;
        public List<GuildMemberInfo> GuildMemberList;
        public List<GuildCommonLogData> GuildLogList;
        public GuildTechInfo TechInfo;
        public GuildBossModuleInfo BossInfo;
        public GuildDonateModuleInfo DonateInfo;
        public GuildGiftModuleInfo GiftInfo;

        /// <summary>
        /// The guild's highest level, at which GuildDataManager adds half a donation's guild gold.
        /// </summary>
        public const int MaxLevel = 10;

        public bool IsMaxLevel
        {
            get { return BasicGuildData.GuildLevel >= MaxLevel; }
        }

        /// <summary>
        /// Not in a guild, with empty guild data and modules.
        /// </summary>
        public GuildStatusInfo()
        {
            BasicGuildData = new GuildShowData();
            GuildMemberList = new List<GuildMemberInfo>();
            GuildLogList = new List<GuildCommonLogData>();
            TechInfo = new GuildTechInfo();
            BossInfo = new GuildBossModuleInfo();
            DonateInfo = new GuildDonateModuleInfo();
            GiftInfo = new GuildGiftModuleInfo();
        }

        /// <summary>
        /// In the guild that showData describes, keeping the given tech module; the other modules
        /// start empty.
        /// </summary>
        public GuildStatusInfo(GuildShowData showData, int curExp, int needExp, string leaderName, GuildAuthor author, string guildDes, GuildTechInfo techInfo) : this()
        {
            IsInGuild = true;
            BasicGuildData = showData;
            CurrentGuildEXP = curExp;
            EXPNeeded = needExp;
            GuildLeaderName = leaderName;
            MyAuthor = author;
            GuildDes = guildDes;
            TechInfo = techInfo;
        }
    }
}
