using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The random drops: one reward of a drop table, picked by weight.
    /// </summary>
    public class EDDropManager : Singleton<EDDropManager>
    {
        public CommonRewardData GetRandomDrop(int randomId)
        {
            List<AllRandomData> rows = MonoSingleton<LocalData>.Instance.AllRandomDataList.FindAll(r => r.RandomId == randomId);
            AllRandomData row = RandomHelper.GetRandomList(rows, 1)[0];
            return RewardHelper.GetCommonReward(row.RewardType, row.RewardId, row.Value);
        }
    }
}
