/*
 * Holds one weekly activity task row as plain text and numbers; WeeklyActivityInfo turns its type
 * strings into enums and its three reward triples into rewards.
 */
namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the weekly activity table.
    /// </summary>
    [System.Serializable]
    public class WeeklyActivityData
    {
        public int Id;
        public string TaskName;
        public string TaskDescribe;
        public string LocalNameTag;
        public string LocalDesTag;
        public int TargetValue;
        public string TaskTypeKey;
        public int Para2;
        public string DataString;
        public string DataGetType;
        /// <summary>
        /// Each RewardTypeN must name a CommonRewardType, because all three are parsed and an empty
        /// string makes Enum.Parse throw.
        /// </summary>
        public string RewardType1;
        public int RewardId1;
        public int RewardNum1;
        public string RewardType2;
        public int RewardId2;
        public int RewardNum2;
        public string RewardType3;
        public int RewardId3;
        public int RewardNum3;
    }
}
