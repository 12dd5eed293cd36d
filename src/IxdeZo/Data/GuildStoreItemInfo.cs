/*
 * Builds a guild store item from a table row, resolving its reward object by reward type and
 * pricing it in guild gold. Purchases since the last refresh are counted, and that count alone
 * decides sold-out; GetSaveData and RefreshData carry it across sessions.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    /// <summary>
    /// An item of the guild store, paid in guild gold: it is sold out once it has been bought
    /// MaxPurchaseTimes times since the store's last refresh.
    /// </summary>
    public class GuildStoreItemInfo : StoreItemInfo
    {
        public ObscuredInt PurchaseTimes;

        public int MaxPurchaseTimes;

        public GuildStoreItemInfo(GuildStoreData data)
        {
            ID = data.ID;
            // Enum.Parse throws when the row's RewardType is not a CommonRewardType name.
            RewardType = (CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.RewardType);
            Value = data.Value;
            Price = data.Price;
            MaxPurchaseTimes = data.MaxPurchaseTimes;
            ThisUsedItemType = UsedItemType.GuildGold;
            switch (RewardType)
            {
                case CommonRewardType.GeniusFrag:
                case CommonRewardType.Genius:
                    // Geniuses are read by list position, so RewardID 1 is the list's first
                    // genius.
                    Genius = Singleton<GeniusManager>.Instance.AllGeniusList[data.RewardID - 1];
                    break;
                case CommonRewardType.Item:
                    Item = Singleton<ItemManager>.Instance.AllItemDic[data.RewardID];
                    break;
                case CommonRewardType.PetFrag:
                case CommonRewardType.Pet:
                    // Pets are read by list position RewardID as given (no minus one), and a copy
                    // is stored.
                    Pet = Singleton<PetManager>.Instance.AllPetList[data.RewardID].GetCopy();
                    break;
            }
        }

        public override ObscuredBool IsSoldOut
        {
            // With MaxPurchaseTimes 3 the item is sold out after the third purchase; with 0 it is
            // sold out from the start.
            get { return PurchaseTimes >= MaxPurchaseTimes; }
            // Assignments are ignored, as sold-out is derived from the count.
            set { }
        }

        public override List<CommonRewardData> SoldThisItem()
        {
            // The count rises before the base class hands out the rewards.
            PurchaseTimes += 1;
            return base.SoldThisItem();
        }

        public GuildStoreSaveData GetSaveData()
        {
            return new GuildStoreSaveData { ID = ID, CurrentPurchaseTimes = PurchaseTimes };
        }

        public void RefreshData(GuildStoreSaveData saveData)
        {
            PurchaseTimes = saveData.CurrentPurchaseTimes;
        }
    }
}
