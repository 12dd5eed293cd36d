namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the jewel table.
    /// </summary>
    [System.Serializable]
    public class JewelData
    {
        public int Id;
        public string Name;
        public int Level;
        public string JewelType;
        public string JewelEffectType;
        /// <summary>
        /// What a common jewel adds to the attribute of its effect type.
        /// </summary>
        public float Value;
        /// <summary>
        /// The gold that making the next level (the row with the next ID) out of three costs.
        /// </summary>
        public int Price;
        public string Des;
    }
}
