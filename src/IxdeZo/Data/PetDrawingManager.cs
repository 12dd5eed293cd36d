using System.Collections.Generic;
using System.Linq;

namespace IxdeZo.Data
{
    /// <summary>
    /// The pet draw wheel of the store's pet page. Each slot (the PetDrawingItem table) holds a
    /// reward from its pool (the PetDrawing table), chosen by weight when the wheel is reset; a
    /// draw lands on a slot by the slot's weight and gives its reward. The first single draw of a
    /// day is free; the prices are UniData's, the ten-draw's less the pet discount activity's
    /// Para1, and a reset costs the PetDrawing refresh price of the day's resets so far.
    /// </summary>
    public class PetDrawingManager : Singleton<PetDrawingManager>
    {
        public Dictionary<int, PetDrawingItemInfo> AllItemData = new Dictionary<int, PetDrawingItemInfo>();

        public int RefreshPrice
        {
            get { return Singleton<CommonData>.Instance.GetTimesDiamondPrice(PurchaseTimesType.PetDrawing, Singleton<DailyDataManager>.Instance.RefreshPetTime_num); }
        }

        public int PetOncePrice
        {
            get { return MonoSingleton<UniData>.Instance.PetDrawingOncePrice; }
        }

        public int PetTencePrice
        {
            get
            {
                int price = MonoSingleton<UniData>.Instance.PetDrawingTencePrice;
                if (Singleton<EDActivityManager>.Instance.CheckActivityModel(ActivityModel.宠物打折))
                {
                    price = (int)(price * (1f - float.Parse(Singleton<EDActivityManager>.Instance.GetActivity(ActivityModel.宠物打折).Para1, System.Globalization.CultureInfo.InvariantCulture)));
                }
                return price;
            }
        }

        public bool IsDrawingOnceFree
        {
            get { return Singleton<DailyDataManager>.Instance.PetDrawingOnceTimes < 1; }
        }

        [SingletonData("LoadData")]
        public void Load()
        {
            ResetAllItem();
        }

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            ResetAllItem();
        }

        /// <summary>
        /// Puts a reward from its pool into each slot of the wheel.
        /// </summary>
        public void ResetAllItem()
        {
            AllItemData.Clear();
            foreach (PetDrawingItemData slot in MonoSingleton<LocalData>.Instance.PetDrawingItemDataList)
            {
                List<PetDrawingRewardPoolData> pool = MonoSingleton<LocalData>.Instance.PetDrawingDataList.FindAll(t => t.ItemId == slot.Id);
                PetDrawingRewardPoolData row = Pick(pool, pool.ConvertAll(t => t.Weight));
                AllItemData[slot.Id] = new PetDrawingItemInfo { Id = slot.Id, Reward = RewardHelper.GetCommonReward(row.RewardType, row.RewardId, row.Value) };
            }
        }

        /// <summary>
        /// One draw: the day's free one when it is left (the caller pays otherwise).
        /// </summary>
        public PetDrawingItemInfo PurchaseOnce()
        {
            if (IsDrawingOnceFree)
            {
                Singleton<DailyDataManager>.Instance.PetDrawingOnceTimes++;
            }
            PetDrawingItemInfo item = Draw(RewardSourceType.PetOnce);
            Singleton<MessageManager>.Instance.CastEvent("Data", "PurchasePetOnce");
            return item;
        }

        public List<PetDrawingItemInfo> PurchaseTence()
        {
            List<PetDrawingItemInfo> items = new List<PetDrawingItemInfo>();
            for (int i = 0; i < 10; i++)
            {
                items.Add(Draw(RewardSourceType.PetTence));
            }
            Singleton<MessageManager>.Instance.CastEvent("Data", "PurchasePetOnce");
            return items;
        }

        /// <summary>
        /// Lands on a slot by weight and gives its reward (the pet activity draws on this wheel too).
        /// </summary>
        public PetDrawingItemInfo Draw(RewardSourceType source)
        {
            List<PetDrawingItemData> slots = MonoSingleton<LocalData>.Instance.PetDrawingItemDataList;
            PetDrawingItemInfo item = AllItemData[Pick(slots, slots.ConvertAll(t => t.Weight)).Id];
            RewardHelper.GetReward(item.Reward, source);
            return item;
        }

        private static T Pick<T>(List<T> rows, List<int> weights)
        {
            int draw = UnityEngine.Random.Range(0, weights.Sum());
            for (int i = 0; i < rows.Count; i++)
            {
                if (draw < weights[i])
                {
                    return rows[i];
                }
                draw -= weights[i];
            }
            return rows[rows.Count - 1];
        }
    }
}
