using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The game's draws: an item or a talent picked by weight from the random table rows of a
    /// draw type (the store, gold or silver draws).
    /// </summary>
    public static class EDRandomHelper
    {
        public static ItemInfo GetrandomItem(RandomType type)
        {
            List<ItemRandomClass> rows = MonoSingleton<LocalData>.Instance.ItemRandomList.FindAll(t => t.Type == type);
            int id = RandomHelper.GetRandomList(rows, 1)[0].Id;
            return Singleton<ItemManager>.Instance.AllItemDic[id];
        }

        public static GeniusInfo GetRandomGeniusFrag(RandomType type)
        {
            List<GeniusRandomClass> rows = MonoSingleton<LocalData>.Instance.GeniusRandomList.FindAll(t => t.Type == type);
            int id = RandomHelper.GetRandomList(rows, 1)[0].Id;
            return Singleton<GeniusManager>.Instance.AllGeniusList.Find(t => t.Id == id);
        }
    }
}
