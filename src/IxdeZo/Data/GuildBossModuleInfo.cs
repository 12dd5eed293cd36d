using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    /// <summary>
    /// The guild's boss module: the guild's and the player's damage, the player's fights and
    /// encouragements, the state of each guild boss and the guilds' damage ranking.
    /// </summary>
    public class GuildBossModuleInfo
    {
        public ObscuredDouble MyGuildTotalDamage;
        public ObscuredInt ChallengeChanceRemain;
        public ObscuredDouble TotalDamage;
        public ObscuredInt EncourageCount;
        public bool IsGuildBossFightAvailable;
        public List<GuildBossSimpleData> GuildBossDataList = new List<GuildBossSimpleData>();
        public List<GuildBossGuildRankShowData> GuildRankDataList = new List<GuildBossGuildRankShowData>();
    }
}
