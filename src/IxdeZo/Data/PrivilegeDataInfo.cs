/*
 * Holds one privilege tier's limits and bonuses, copied field by field from a PrivilegeData row
 * when constructed. Apart from ID, each value is stored in an anti-cheat obscured int or float,
 * which keeps the number encoded in memory and converts implicitly to and from the plain type.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    public class PrivilegeDataInfo
    {
        public int ID;
        /// <summary>
        /// No units or ranges are enforced here; each field holds whatever the source row carries.
        /// </summary>
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TargetDiamond;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat OffLineProfit;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt FastFightTime;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt PurchaseGoldTime;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt StageRushBuyTime;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DungeonStageRushBuyTime;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt PvpBuyTime;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt BlackStoreRefreshTime;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt BuildTime;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat PurchaseGoldProfit;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GuildStoreRefreshTime;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DiamondPlateTime;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ThrowTimes;
        /// <summary>
        /// Copies every value once into value-type fields, so later changes to the source row are
        /// not seen here; a null row throws on the first read.
        /// </summary>
        public PrivilegeDataInfo(PrivilegeData data)
        {
            this.ID = data.ID;
            this.TargetDiamond = data.TargetDiamond;
            this.OffLineProfit = data.OffLineProfit;
            this.FastFightTime = data.FastFightTime;
            this.PurchaseGoldTime = data.PurchaseGoldTime;
            this.StageRushBuyTime = data.StageRushBuyTime;
            this.DungeonStageRushBuyTime = data.DungeonStageRushBuyTime;
            this.PvpBuyTime = data.PvpBuyTime;
            this.BlackStoreRefreshTime = data.BlackStoreRefreshTime;
            this.BuildTime = data.BuildTime;
            this.PurchaseGoldProfit = data.PurchaseGoldProfit;
            this.GuildStoreRefreshTime = data.GuildStoreRefreshTime;
            this.DiamondPlateTime = data.DiamondPlateTime;
            this.ThrowTimes = data.ThrowTimes;
        }
    }
}
