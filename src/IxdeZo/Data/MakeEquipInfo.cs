namespace IxdeZo.Data
{
    /// <summary>
    /// An equipment offered by the smithy: the piece and what making it costs.
    /// </summary>
    public class MakeEquipInfo
    {
        public EquipInfo EquipToMake;
        public int MeltValueCost;
        public int DiamondPrice;

        public MakeEquipInfo(EquipInfo equip, int meltValueCost, int diamondPrice)
        {
            EquipToMake = equip;
            MeltValueCost = meltValueCost;
            DiamondPrice = diamondPrice;
        }
    }
}
