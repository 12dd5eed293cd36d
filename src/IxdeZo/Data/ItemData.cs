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
    }
}
