using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    /// <summary>
    /// Game-wide values read from the configuration tables: the weight of each attribute in the
    /// power score, the honour cost of each skill level, and the diamond price of the Nth purchase of a daily refresh.
    /// </summary>
    public class CommonData : Singleton<CommonData>
    {
        public Dictionary<SLAttri, ObscuredFloat> AttriPointDic = new Dictionary<SLAttri, ObscuredFloat>();

        /// <summary>
        /// The honour that raising a skill from each level costs.
        /// </summary>
        public Dictionary<int, ObscuredInt> SkillLevelUpDic = new Dictionary<int, ObscuredInt>();
        /// <summary>
        /// The diamonds that enlarging a bag of each capacity costs; a capacity without a row is the
        /// largest.
        /// </summary>
        public Dictionary<int, int> EnlargeBagCost = new Dictionary<int, int>();

        /// <summary>
        /// The diamonds that a change of the hero's name costs.
        /// </summary>
        public ObscuredInt ChangeNamePrice = 100;

        /// <summary>
        /// The friend coins that one friend's gift brings (UniData's setting).
        /// </summary>
        public int SendFriendCoinNumOnce;

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            SendFriendCoinNumOnce = MonoSingleton<UniData>.Instance.SendFriendCoinNumOnce;
            AttriPointDic.Clear();
            foreach (AttriPointData data in MonoSingleton<LocalData>.Instance.AttriPointDataList)
            {
                AttriPointDic.Add(data.Attri, data.Point);
            }
            SkillLevelUpDic.Clear();
            foreach (LevelUpHonourData data in MonoSingleton<LocalData>.Instance.SkillLevelUpList)
            {
                SkillLevelUpDic.Add(data.Level, data.Honour);
            }
            EnlargeBagCost.Clear();
            foreach (EnlargeBagData data in MonoSingleton<LocalData>.Instance.EnlargeBagDataList)
            {
                EnlargeBagCost.Add(data.Capacity, data.DiamondCost);
            }
        }

        /// <summary>
        /// The price of the next purchase of that type after times purchases today: the type's
        /// RefreshTimesPrice rows, in table order, price the first, second ... purchase, and the
        /// last row prices every purchase after it.
        /// </summary>
        public int GetTimesDiamondPrice(PurchaseTimesType type, int times)
        {
            List<RefreshTimesPriceData> prices = MonoSingleton<LocalData>.Instance.RefreshTimesPriceList.FindAll(t => t.Type == type);
            return prices[Math.Min(times, prices.Count - 1)].Price;
        }
    }
}
