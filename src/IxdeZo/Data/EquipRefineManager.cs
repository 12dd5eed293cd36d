using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The refine tables: the gold that refining from each level costs, and what each rank costs;
    /// the refining of the current hero's equipment positions, as the artifacts read it.
    /// </summary>
    public class EquipRefineManager : Singleton<EquipRefineManager>
    {
        /// <summary>The number of equipment positions that are refined.</summary>
        public const int PosCount = 8;

        public Dictionary<int, int> RefineGoldCostDic = new Dictionary<int, int>();
        public Dictionary<int, RefineRankUpInfo> RefineRankUpDic = new Dictionary<int, RefineRankUpInfo>();

        [SingletonData("Init", new string[] { "IxdeZo.Data.ItemManager.InitLocalData" })]
        public override void InitLocalData()
        {
            foreach (RefineGoldCostData data in LocalData.Instance.RefineGoldCostDataList)
            {
                RefineGoldCostDic.Add(data.Level, data.GoldCost);
            }
            foreach (RefineRankUpCostData data in LocalData.Instance.RefineRankUpCostDataList)
            {
                if (!RefineRankUpDic.ContainsKey(data.Rank))
                {
                    RefineRankUpInfo info = new RefineRankUpInfo();
                    info.GoldCost = data.GoldCost;
                    RefineRankUpDic.Add(data.Rank, info);
                }
                RefineRankUpDic[data.Rank].ExtraCostList.Add(Singleton<ItemManager>.Instance.AllItemDic[data.ItemId], data.ItemNum);
            }
        }

        /// <summary>How many of the hero's positions are refined to the level or above.</summary>
        public int GetReachedRefineNum(int needLevel)
        {
            int reachedCount = 0;
            foreach (RefineInfo info in User.Me.CurHero.PosRefineData.Values)
            {
                if (info.CurLevel >= needLevel)
                {
                    reachedCount++;
                }
            }
            return reachedCount;
        }
    }
}
