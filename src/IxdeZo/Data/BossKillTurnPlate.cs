using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The lucky plate: turns are earned by killing bosses (BossKilledNum of the next ten); each
    /// turn gives one slot's prize.
    /// </summary>
    public class BossKillTurnPlate
    {
        public int BossKilledNum;
        public int CurAvailableTimes;
        public List<PlateRewardInfo> AllRewardInfo = new List<PlateRewardInfo>();

        /// <summary>
        /// Spends a turn and gives the prize of a slot drawn by weight.
        /// </summary>
        public PlateRewardInfo GetPlateReward()
        {
            CurAvailableTimes--;
            return TurnPlateManager.Instance.Turn("BossKill", AllRewardInfo);
        }
    }
}
