namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the smithy table: the colour of the piece made, how far above the hero's level
    /// it is, its chance, and its costs.
    /// </summary>
    public class MakeEquipDataInfo
    {
        public int ID;
        public int MeltValueCost;
        public EquipColor MakeColor;
        public int ExtraLevel;
        public float Chance;
        public int DiamondPrice;

        public MakeEquipDataInfo(int id, int meltValueCost, EquipColor makeColor, int extraLevel, float chance, int diamondPrice)
        {
            ID = id;
            MeltValueCost = meltValueCost;
            MakeColor = makeColor;
            ExtraLevel = extraLevel;
            Chance = chance;
            DiamondPrice = diamondPrice;
        }

        /// <summary>
        /// The level of the piece made: the current hero's level plus ExtraLevel.
        /// </summary>
        public int FinalLevel
        {
            get { return User.Me.CurHero.CurLevel + ExtraLevel; }
        }
    }
}
