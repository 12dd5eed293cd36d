namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the item table.
    /// </summary>
    [System.Serializable]
    public class ItemData
    {
        public int ID;
        public string Name;
        public int DiamondPrice;
        public int GoldPrice;
        public string ItemType;
        /// <summary>
        /// Where the item is found: its dungeon's ID, or 0 for the store.
        /// </summary>
        public int FromDungeonId;
        /// <summary>
        /// The description's key in the localization tables.
        /// </summary>
        public string Des = string.Empty;
    }
}
