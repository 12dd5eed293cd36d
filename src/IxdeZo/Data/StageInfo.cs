using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// A stage of the big map as the game uses it, made from its row of the stage table.
    /// </summary>
    public class StageInfo
    {
        public int ID;
        public string LocalName;
        public int MonLevel;
        public int MonsterId;
        public int BossId;
        public string BossIconName;
        public bool IsBossStage;
        public float ClearExpBonus;
        public float ClearGoldBonus;
        public int BossDropMetalNum;
        public int BossDropGeniusId;
        public int EDropLevel;
        public int DropRewardID1;
        public int DropRewardID2;
        public int DropRewardID3;

        public StageInfo(StageData data)
        {
            ID = data.ID;
            LocalName = data.Name;
            MonLevel = data.MonLevel;
            MonsterId = data.MonsterId;
            BossId = data.BossId;
            BossIconName = data.BossIconName;
            IsBossStage = data.IsBossStage;
            ClearExpBonus = data.ClearExpBonus;
            ClearGoldBonus = data.ClearGoldBonus;
            BossDropMetalNum = data.BossDropMetalNum;
            BossDropGeniusId = data.BossDropGeniusId;
            EDropLevel = data.EDropLevel;
            DropRewardID1 = data.DropRewardID1;
            DropRewardID2 = data.DropRewardID2;
            DropRewardID3 = data.DropRewardID3;
        }

        /// <summary>
        /// The boss stage's genius fragment: always after a boss fight, one time in two on a sweep;
        /// null on other stages.
        /// </summary>
        public GeniusInfo TryGetBossDropGeniusFrag(bool isBossFight)
        {
            if (!IsBossStage || BossDropGeniusId <= 0 || (!isBossFight && Random.Range(0f, 1f) >= 0.5f))
            {
                return null;
            }
            return Singleton<GeniusManager>.Instance.GetGeniusInfoById(BossDropGeniusId);
        }
    }
}
