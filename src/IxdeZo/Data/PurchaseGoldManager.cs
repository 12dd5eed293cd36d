namespace IxdeZo.Data
{
    /// <summary>
    /// Buys gold with diamonds, once or five times at a time (Lua calls it through its wrap). One
    /// purchase pays BaseMin minutes of the current stage's clear gold, raised by the hero's
    /// privilege row's PurchaseGoldProfit; the game's data has no table of its prices, so they are
    /// fixed here.
    /// </summary>
    public class PurchaseGoldManager : Singleton<PurchaseGoldManager>
    {
        /// <summary>The diamonds that one purchase costs.</summary>
        public int BuyOncePrice
        {
            get { return 20; }
        }

        /// <summary>The diamonds that five purchases at once cost.</summary>
        public int Buy5Price
        {
            get { return 90; }
        }

        /// <summary>The minutes of the current stage's clear gold that one purchase pays before the privilege's profit.</summary>
        public float BaseMin
        {
            get { return 60f; }
        }

        /// <summary>The gold that one purchase pays.</summary>
        public float RewardGoldOnce
        {
            get
            {
                PrivilegeData privilege = Singleton<PrivilegeManager>.Instance.Privilege;
                float profit = privilege == null ? 0f : privilege.PurchaseGoldProfit;
                return Singleton<StageManager>.Instance.CurrentStage.ClearGoldBonus * BaseMin * (1 + profit);
            }
        }

        public void BuyOnce()
        {
            Buy(1, BuyOncePrice);
        }

        public void BuyFive()
        {
            Buy(5, Buy5Price);
        }

        /// <summary>Takes the price in diamonds (short diamonds are refused with a message), pays the gold and shows it.</summary>
        private void Buy(int times, int price)
        {
            if (!RewardHelper.IsCostAvailable(UsedItemType.Diamond, price, LocalizationHelper.FormatString("LOCAL_TEXT_CS_600"), IxviVexDataLog.ConsumeChangeType.Other))
            {
                return;
            }
            CommonRewardData reward = new CommonRewardData(CommonRewardType.Gold, (int)(RewardGoldOnce * times));
            RewardHelper.GetReward(reward, RewardSourceType.DiamondBuy);
            RewardHelper.ShowCommonRewardPopup(reward);
        }
    }
}
