using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// One offer of the seven-day purchase activity, built from its first SevenDayActivity row;
    /// later rows of the same ID add rewards. TargetValue is the row's NeededNum.
    /// </summary>
    public class SevenDayDiamondActivityInfo : BaseTaskInfo
    {
        /// <summary>
        /// The diamonds that the purchase costs.
        /// </summary>
        public int Price;

        public SevenDayDiamondActivityInfo(SevenDayActivity data)
        {
            ID = data.ID;
            TaskName = data.ActivityName;
            TaskDesTag = data.LocalDesTag;
            TargetValue = data.NeededNum;
            Price = data.Price;
            TaskTypeKey = TaskType.BuyDiamond;
            RewardList.Add(new CommonRewardData((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.RewardType), data.RewardID, data.RewardNum));
        }

        public SevenDayActivitySaveData GetSaveData()
        {
            return new SevenDayActivitySaveData
            {
                ID = ID,
                IsReceived = IsReceived
            };
        }

        public void RefreshSaveData(SevenDayActivitySaveData data)
        {
            isReceived = data.IsReceived;
        }
    }
}
