namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the totem table.
    /// </summary>
    [System.Serializable]
    public class TotemData
    {
        /// <summary>An AdvGridType name (Totem_HP ...): the adventure's grid of the totem.</summary>
        public string GridType;
        public string Name;
        /// <summary>The SLAttri name of the attribute it raises.</summary>
        public string BonusAttri;
        /// <summary>The attribute's rise for each level, and for each level once per rank.</summary>
        public float LevelValue;
        public float RankValue;
        public int LevelUpItemId;
        public int RankUpItemId;
    }
}
