namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the equipment making table: a making outcome, its chance and its costs.
    /// </summary>
    [System.Serializable]
    public class MakeEquipData
    {
        public int ID;
        public int MeltValue; // the melt value the making costs
        public string Color; // an EquipColor name
        public int ExtraLevel;
        public float Chance; // 0 to 1; the chances of all rows add up to 1
        public int DiamondPrice;
    }
}
