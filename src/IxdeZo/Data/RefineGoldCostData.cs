namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the refine cost table: the gold that refining from the level costs.
    /// </summary>
    [System.Serializable]
    public class RefineGoldCostData
    {
        public int Level;
        public int GoldCost;
    }
}
