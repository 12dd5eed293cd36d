using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// What reaching one refine rank costs: gold and items.
    /// </summary>
    public class RefineRankUpInfo
    {
        public int GoldCost;
        public Dictionary<ItemInfo, int> ExtraCostList = new Dictionary<ItemInfo, int>();
    }
}
