using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// Holds every kind of item, keyed by ID, built from the item table.
    /// </summary>
    public class ItemManager : Singleton<ItemManager>
    {
        public Dictionary<int, ItemInfo> AllItemDic = new Dictionary<int, ItemInfo>();

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            foreach (ItemData data in LocalData.Instance.ItemDataList)
            {
                AllItemDic.Add(data.ID, new ItemInfo(data));
            }
        }

        public ItemInfo GetItemInfoByID(int id)
        {
            return AllItemDic[id];
        }

        /// <summary>
        /// A new hero counts every kind of item, none of each.
        /// </summary>
        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            foreach (ItemInfo item in AllItemDic.Values)
            {
                User.Me.CurHero.ItemInfoList[item] = 0;
            }
        }

        /// <summary>
        /// How many items of that ID the current hero has.
        /// </summary>
        public int GetItemNumById(int id)
        {
            ItemInfo item = AllItemDic[id];
            return User.Me.CurHero.ItemInfoList.ContainsKey(item) ? User.Me.CurHero.ItemInfoList[item] : 0;
        }

        /// <summary>
        /// The current hero spends that many items of the ID; the items are saved and
        /// "ItemChange" is cast on "Data".
        /// </summary>
        public void UseItem(int id, int num)
        {
            User.Me.CurHero.AddNewItem(AllItemDic[id], -num, RewardSourceType.Other);
        }
    }
}
