namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the jewel table. A common jewel adds Value to the attribute of its effect type; the
    /// next level of a jewel is the row with the next ID.
    /// </summary>
    [System.Serializable]
    public class JewelData
    {
        public int ID;
        public int Level;
        public string JewelType;
        public string EffectType;
        public float Value;
        public int Price;
        public string NameTag;
        public string DesTag;
    }
}
