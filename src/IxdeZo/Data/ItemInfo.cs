namespace IxdeZo.Data
{
    /// <summary>
    /// One kind of item (material, box ...) from the item table. ItemManager holds one object per
    /// kind, and a hero's items are counted against those objects.
    /// </summary>
    public class ItemInfo
    {
        public int ID;
        public string Name;
        public int DiamondPrice;
        public int GoldPrice;
        public ItemType ThisItemType;

        public ItemInfo(ItemData data)
        {
            ID = data.ID;
            Name = data.Name;
            DiamondPrice = data.DiamondPrice;
            GoldPrice = data.GoldPrice;
            ThisItemType = string.IsNullOrEmpty(data.ItemType) ? ItemType.Common : (ItemType)System.Enum.Parse(typeof(ItemType), data.ItemType);
        }

        public bool IsJewelBox
        {
            get { return ThisItemType == ItemType.JewelBox; }
        }

        /// <summary>The name as the player reads it: Name is its key in the localization tables.</summary>
        public string LocalName
        {
            get { return LocalizationHelper.FormatString(Name); }
        }
    }
}
