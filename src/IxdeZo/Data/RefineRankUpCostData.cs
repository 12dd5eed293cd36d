namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the refine rank-up table: what reaching the rank costs, gold and one kind of item.
    /// </summary>
    [System.Serializable]
    public class RefineRankUpCostData
    {
        public int Rank;
        public int GoldCost;
        public int ItemId;
        public int ItemNum;
    }
}
