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
    }
}
