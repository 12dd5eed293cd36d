/*
 * One VIP level's row, found by matching ID to PrivilegeManager.UserPrivilege, which is the
 * highest ID whose TargetDiamond the hero's VIP value reaches.
 */
namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the VIP privilege table.
    /// </summary>
    [System.Serializable]
    public class PrivilegeData
    {
        public int ID;
        /// <summary>
        /// Compared with &lt;=, so a VIP value equal to it already reaches this level.
        /// </summary>
        public int TargetDiamond;
        public float OffLineProfit;
        public int FastFightTime;
        public int PurchaseGoldTime;
        public int StageRushBuyTime;
        public int DungeonStageRushBuyTime;
        public int PvpBuyTime;
        public int BlackStoreRefreshTime;
        public int BuildTime;
        /// <summary>
        /// Added to 1 as a multiplier on bought gold: 0.5 makes one purchase pay 1.5 times the 60
        /// minutes of the current stage's clear gold.
        /// </summary>
        public float PurchaseGoldProfit;
        public int GuildStoreRefreshTime;
        public int DiamondPlateTime;
        public int ThrowTimes;
    }
}
