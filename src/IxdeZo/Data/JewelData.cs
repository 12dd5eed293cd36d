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
    }
}
