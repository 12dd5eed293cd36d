using IxdeZo.Data;

namespace IxdeZo.UI
{
    /// <summary>
    /// The sprite names of an item's icon (its ID) and frame. Art is not shipped; the names only
    /// have to be stable.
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
