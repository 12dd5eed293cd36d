using IxdeZo.Data;

namespace IxdeZo.UI
{
    /// <summary>
    /// Sprite names of an item: its icon is its ID, and every item has the same frame.
    /// </summary>
    public static class ItemUIUtil
    {
        public static string GetItemSpriteName(ItemInfo item)
        {
            return item.ID.ToString();
        }

        public static string GetItemFrameSpriteName(ItemInfo item)
        {
            return "kuang_1";
        }
    }
}
