using System;
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// Which guild-boss prizes the hero has taken: the guild rank prize, and one record per
    /// total-damage prize and per kill prize.
    /// </summary>
    [Serializable]
    public class GuildBossRewardSaveData
    {
        public bool GuildRankPrizeRecord;

        public List<RewardSaveData> BossTotalDamagePrizeRecordList = new List<RewardSaveData>();

        public List<RewardSaveData> BossKillPrizeRecordList = new List<RewardSaveData>();
    }
}
