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

        public string LocalName
        {
            get { return Name; }
        }
        public int DiamondPrice;
        public int GoldPrice;

        public ItemInfo(ItemData data)
        {
            ID = data.ID;
            Name = data.Name;
            DiamondPrice = data.DiamondPrice;
            GoldPrice = data.GoldPrice;
        }
    }
}
