using System;
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The world boss store (a page of StoreWindow): its goods from the world store table, keyed by
    /// ID from 1, bought with courage essence (WorldBossManager.MyCourageEssenceNumber); each is
    /// sold out once bought its MaxPurchaseTimes until the store is restocked.
    /// </summary>
    public class WorldStoreManager : Singleton<WorldStoreManager>
    {
        public Dictionary<int, StoreItemInfo> AllWorldStoreInfo = new Dictionary<int, StoreItemInfo>();

        /// <summary>The restock's diamonds: the WorldStore refresh price of today's restocks.</summary>
        public int WorldRefreshPrice
        {
            get { return CommonData.Instance.GetTimesDiamondPrice(PurchaseTimesType.WorldStore, DailyDataManager.Instance.WorldStoreRefreshTime); }
        }

        [SingletonData("Init", new[] { "IxdeZo.Data.ItemManager.InitLocalData", "IxdeZo.Data.GeniusManager.InitLocalData", "IxdeZo.Data.PetManager.InitLocalData" })]
        public override void InitLocalData()
        {
            AllWorldStoreInfo.Clear();
            foreach (GuildStoreData data in LocalData.Instance.WorldStoreDataList)
            {
                CommonRewardType type = (CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.RewardType);
                CommonRewardData reward = new CommonRewardData(type, data.RewardID, data.Value);
                StoreItemInfo item = new StoreItemInfo();
                item.ID = data.ID;
                item.RewardType = type;
                item.Item = reward.Item;
                item.Genius = reward.Genius;
                item.Pet = reward.pet;
                item.Value = data.Value;
                item.Price = data.Price;
                item.ThisUsedItemType = UsedItemType.CourageEssence;
                item.TheItemReward = reward;
                AllWorldStoreInfo.Add(data.ID, item);
            }
        }

        /// <summary>
        /// Sells the goods for their price in courage essence; a message when the essence is short.
        /// </summary>
        public void PurchaseItem(StoreItemInfo item)
        {
            if (item.IsSoldOut)
            {
                return;
            }
            if (WorldBossManager.Instance.MyCourageEssenceNumber < item.Price)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_373"));
                return;
            }
            WorldBossManager.Instance.MyCourageEssenceNumber -= item.Price;
            item.IsSoldOut = true;
            RewardHelper.GetReward(item.TheItemReward, RewardSourceType.Store);
            RewardHelper.ShowCommonRewardPopup(item.TheItemReward);
            MessageManager.Instance.CastEvent("Data", "SoldWorldStoreItem");
        }

        /// <summary>
        /// Restocks the goods for WorldRefreshPrice diamonds; a message when they are short.
        /// </summary>
        public void RefreshStore()
        {
            if (!RewardHelper.IsCostAvailable(UsedItemType.Diamond, WorldRefreshPrice, LocalizationHelper.FormatString("LOCAL_TEXT_CS_600"), IxviVexDataLog.ConsumeChangeType.Other))
            {
                return;
            }
            DailyDataManager.Instance.WorldStoreRefreshTime += 1;
            foreach (StoreItemInfo item in AllWorldStoreInfo.Values)
            {
                item.IsSoldOut = false;
            }
            MessageManager.Instance.CastEvent("Data", "RefreshWorldStore");
        }
    }
}
