using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One step of an activity (a target to reach, a rank, a chest): how far the hero is, its
    /// rewards and whether they are due or taken.
    /// </summary>
    public class ActivityDetailInfo
    {
        public ActivityModel Model;
        public int DetailId;
        public string DetailDes;
        public int TargetValue;
        public int CurrentValue;
        public ActivityDetailStatus Status;
        public List<CommonRewardData> RewardList = new List<CommonRewardData>();
    }
}
