namespace IxdeZo.Data
{
    /// <summary>
    /// One row of an equipment table: a base equipment of one hero class.
    /// </summary>
    [System.Serializable]
    public class EquipData
    {
        public int ID;
        public string Name;
        public int QualityLevel;
        public string EquipPosition;
        public string MatchedHeroType;
        /// <summary>
        /// The number of jewel sockets.
        /// </summary>
        public int JewelNum;
        public float HP;
        public float PhyAttack;
        public float MagAttack;
        public float Critical;
        public float Armour;
        public float MagicRes;
        public float Dodge;
        public float Hit;
        public float Tenacity;
        public float Arp;
        public float Mgp;
        /// <summary>
        /// The description's key in the localization tables.
        /// </summary>
        public string Des = string.Empty;
    }
}
