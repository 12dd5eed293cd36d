using IxdeZo.Data;

namespace IxdeZo.UI
{
    /// <summary>
    /// Texts and sprite names of the adventure's totems.
    /// </summary>
    public static class AdventureUtil
    {
        /// <summary>What a totem's bonus raises: its attribute's name.</summary>
        public static string GetAttriBonusDes(TotemInfo totem)
        {
            return AttributeUIUtil.GetSLAttriString(totem.BonusAttriType);
        }

        /// <summary>A totem material's sprite: the item's own.</summary>
        public static string GetTotemMatSpriteName(ItemInfo item)
        {
            return ItemUIUtil.GetItemSpriteName(item);
        }
    }
}
