using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The diamond plate: each turn costs diamonds (CostList by the turns taken) and the privilege
    /// level sets how many turns there are (MaxTurnTimesList by privilege level).
    /// </summary>
    public class PriviDiamondTurnPlate
    {
        public int TurnedTimes;
        public List<int> MaxTurnTimesList = new List<int>();
        public List<int> CostList = new List<int>();
        public List<PlateRewardInfo> CurrentRewardInfoList = new List<PlateRewardInfo>();

        public int GetMaxTurnTimes()
        {
            return MaxTurnTimesList[System.Math.Min(PrivilegeManager.Instance.UserPrivilege, MaxTurnTimesList.Count - 1)];
        }

        public int LeftTurnTimes
        {
            get { return GetMaxTurnTimes() - TurnedTimes; }
        }

        /// <summary>
        /// The lowest privilege level that gives more turns than have been taken; past the last
        /// level when none does.
        /// </summary>
        public int NextAvailablePrivilege
        {
            get
            {
                int level = MaxTurnTimesList.FindIndex(t => t > TurnedTimes);
                return level < 0 ? MaxTurnTimesList.Count : level;
            }
        }

        public int CurrentCost
        {
            get { return CostList[System.Math.Min(TurnedTimes, CostList.Count - 1)]; }
        }

        /// <summary>
        /// Pays the turn's diamonds and gives the prize of a slot drawn by weight.
        /// </summary>
        public PlateRewardInfo GetPlateReward()
        {
            User.Me.CurHero.Diamond -= CurrentCost;
            TurnedTimes++;
            return TurnPlateManager.Instance.Turn("PriviDiamond", CurrentRewardInfoList);
        }
    }
}
