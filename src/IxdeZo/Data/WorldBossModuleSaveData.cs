using System;
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The hero's saved world-boss data: its courage medals and one record per kill prize.
    /// </summary>
    [Serializable]
    public class WorldBossModuleSaveData
    {
        public int MyCourageMedalNumber;

        public List<RewardSaveData> BossKillPrizeRecordList = new List<RewardSaveData>();
    }
}
