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
        /// <summary>
        /// The dungeon that drops the item (FromType FromDungeon).
        /// </summary>
        public int FromDungeonId;
        public string Des;

        /// <summary>
        /// Where the item is found.
        /// </summary>
        public enum ItemFromType
        {
            FromStore,
            FromDungeon,
        }

        public ItemInfo(ItemData data)
        {
            ID = data.ID;
            Name = data.Name;
            DiamondPrice = data.DiamondPrice;
            GoldPrice = data.GoldPrice;
            FromDungeonId = data.FromDungeonId;
            Des = data.Des;
            ThisItemType = string.IsNullOrEmpty(data.ItemType) ? ItemType.Common : (ItemType)System.Enum.Parse(typeof(ItemType), data.ItemType);
        }

        public ItemFromType FromType
        {
            get { return FromDungeonId == 0 ? ItemFromType.FromStore : ItemFromType.FromDungeon; }
        }

        /// <summary>
        /// The diamonds that buying one costs.
        /// </summary>
        public int CommonDiamondPrice
        {
            get { return DiamondPrice; }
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

        public string LocalDescription
        {
            get { return LocalizationHelper.FormatString(Des); }
        }
    }
}
