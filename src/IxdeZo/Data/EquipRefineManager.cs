using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The refine tables: the gold that refining from each level costs, and what each rank costs.
    /// </summary>
    public class EquipRefineManager : Singleton<EquipRefineManager>
    {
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
    }
}
