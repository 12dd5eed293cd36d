using LitJson;
using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A reward: its type, the amount, and what it gives (the equipment, item, genius, fashion or
    /// pet, jewel or, for a fashion voucher, the fashion). RewardHelper.GetReward grants it to the current hero.
    /// </summary>
    public class CommonRewardData
    {
        public CommonRewardType RewardType;
        public int Value;
        /// <summary>
        /// The table ID of what the reward gives; 0 for currencies.
        /// </summary>
        public int RewardId;
        public EquipInfo Equip;
        public ItemInfo Item;
        public GeniusInfo Genius;
        public FashionInfo fashion;
        public PetInfo pet;
        public JewelBaseInfo jewel;
        /// <summary>
        /// For a fashion voucher, the fashion that it gives.
        /// </summary>
        public FashionInfo FashionReward;

        /// <summary>
        /// A currency reward.
        /// </summary>
        public CommonRewardData(CommonRewardType type, int value)
        {
            RewardType = type;
            Value = value;
        }

        /// <summary>
        /// A reward given by table ID: the item, genius, fashion, voucher's fashion, pet or jewel
        /// is looked up in its manager. Currencies ignore the ID. Equipment cannot be given
        /// by ID and is left empty, like the currencies.
        /// </summary>
        public CommonRewardData(CommonRewardType type, int id, int value)
            : this(type, value)
        {
            switch (type)
            {
                case CommonRewardType.Item:
                    Item = Singleton<ItemManager>.Instance.AllItemDic[id];
                    break;
                case CommonRewardType.GeniusFrag:
                case CommonRewardType.Genius:
                    Genius = Singleton<GeniusManager>.Instance.GetGeniusInfoById(id);
                    break;
                case CommonRewardType.Fashion:
                    fashion = Singleton<FashionManager>.Instance.GetFashionById(id).GetCopy();
                    break;
                case CommonRewardType.PetFrag:
                case CommonRewardType.Pet:
                    pet = Singleton<PetManager>.Instance.AllPetList[id];
                    break;
                case CommonRewardType.Jewel:
                    jewel = Singleton<JewelManager>.Instance.AllJewelList[id];
                    break;
                case CommonRewardType.FashionReward:
                    FashionReward = Singleton<FashionManager>.Instance.GetFashionByRewardId(id);
                    break;
                default:
                    return;
            }
            RewardId = id;
        }

        public CommonRewardData(CommonRewardType type, EquipInfo equip)
            : this(type, 1)
        {
            Equip = equip;
            RewardId = equip.ID;
        }

        public CommonRewardData(CommonRewardType type, FashionInfo fashion)
            : this(type, 1)
        {
            this.fashion = fashion;
            RewardId = fashion.FasionId;
        }

        public CommonRewardData(CommonRewardType type, ItemInfo item, int value)
            : this(type, value)
        {
            Item = item;
            RewardId = item.ID;
        }

        public CommonRewardData(CommonRewardType type, JewelBaseInfo jewel, int value)
            : this(type, value)
        {
            this.jewel = jewel;
            RewardId = jewel.Id;
        }

        public CommonRewardData(CommonRewardType type, GeniusInfo genius, int value)
            : this(type, value)
        {
            Genius = genius;
            RewardId = genius.Id;
        }

        public CommonRewardData(CommonRewardType type, PetInfo pet, int value)
            : this(type, value)
        {
            this.pet = pet;
            RewardId = pet.PetID;
        }

        public CommonRewardData(CommonRewardSaveData data)
            : this((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.RewardType), data.RewardId, data.Value)
        {
        }

        public CommonRewardSaveData GetSaveData()
        {
            CommonRewardSaveData data = new CommonRewardSaveData();
            data.RewardType = RewardType.ToString();
            data.RewardId = RewardId;
            data.Value = Value;
            return data;
        }

        /// <summary>
        /// The reward as the server reads it: its type, id and value.
        /// </summary>
        public JsonData GetJson()
        {
            JsonData data = new JsonData();
            data["RewardType"] = RewardType.ToString();
            data["RewardId"] = RewardId;
            data["Value"] = Value;
            return data;
        }

        /// <summary>
        /// The name of what the reward gives; the reward type for the other rewards.
        /// </summary>
        public override string ToString()
        {
            switch (RewardType)
            {
                case CommonRewardType.Item:
                    return Item.Name;
                case CommonRewardType.GeniusFrag:
                case CommonRewardType.Genius:
                    return Genius.Name;
                case CommonRewardType.Fashion:
                    return fashion.FaName;
                case CommonRewardType.PetFrag:
                case CommonRewardType.Pet:
                    return pet.PetName;
                default:
                    return RewardType.ToString();
            }
        }
    }
}
