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

        /// <summary>
        /// Buys the offer: its price in diamonds is taken (a short purse is refused with a message),
        /// then its rewards are given and saved; the window redraws ("PurchaseSevenDaily").
        /// </summary>
        public override void FinishTask()
        {
            if (!RewardHelper.IsCostAvailable(UsedItemType.Diamond, Price, LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_62"), IxviVexDataLog.ConsumeChangeType.Other))
            {
                return;
            }
            base.FinishTask();
            Singleton<HappySevenDayManager>.Instance.SaveSevenDayData();
            Singleton<MessageManager>.Instance.CastEvent("Data", "PurchaseSevenDaily");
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
