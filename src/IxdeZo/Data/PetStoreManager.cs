using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The pet store: its goods keyed by ID from 1, bought with pet coins (item 22).
    /// </summary>
    public class PetStoreManager : Singleton<PetStoreManager>
    {
        public const int PetCoinId = 22;
        public Dictionary<int, StoreItemInfo> PetStoreItemList = new Dictionary<int, StoreItemInfo>();

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            foreach (PetStoreData data in LocalData.Instance.PetStoreDataList)
            {
                CommonRewardData reward = new CommonRewardData(data.RewardType, data.RewardId, data.Value);
                StoreItemInfo item = new StoreItemInfo();
                item.ID = data.Id;
                item.RewardType = data.RewardType;
                item.Item = reward.Item;
                item.Genius = reward.Genius;
                item.Pet = reward.pet;
                item.Value = data.Value;
                item.Price = data.Price;
                item.TheItemReward = reward;
                PetStoreItemList.Add(data.Id, item);
            }
        }

        /// <summary>
        /// Sells the goods for their price in pet coins; a message when the coins are too few.
        /// </summary>
        public void SellItem(StoreItemInfo item)
        {
            if (ItemManager.Instance.GetItemNumById(PetCoinId) < item.Price)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_307"));
                return;
            }
            ItemManager.Instance.UseItem(PetCoinId, item.Price);
            RewardHelper.GetReward(item.TheItemReward, RewardSourceType.Store);
            RewardHelper.ShowCommonRewardPopup(item.TheItemReward);
        }
    }
}
