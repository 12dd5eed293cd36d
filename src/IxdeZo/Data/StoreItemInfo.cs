/*
 * Describes one black market entry: what it grants (equipment, item, genius fragment, fashion or
 * pet), the currency, the price, the discount and the sold-out flag. An entry comes either from
 * one of the typed constructors or from a NormalStoreItemSaveData record. GetStoreItemData writes
 * that same record back, so the restoring constructor and GetStoreItemData must agree for each
 * reward type. GetDiscountID and then GetItemPrice set the final price. SoldThisItem grants the
 * reward, marks the entry sold out and shows feedback.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// A flat save record for one store entry. Enums are stored as their names, and the reward is
    /// referenced by storeItemId or, for equipment, by the full eSaveData.
    /// </summary>
    [Serializable]
    public class NormalStoreItemSaveData
    {
        public int Num;
        public string ThisUsedItemType;
        public int ID;
        public int Price;
        public string TheItemRewardType;
        public bool IsSoldOut;
        /// <summary>
        /// The discount multiplier. Zero means no discount.
        /// </summary>
        public float DiscountNum;
        public string DiscountLabel;
        /// <summary>
        /// The table ID of the reward: the genius Id, item ID, fashion ID or pet ID, or -1 for
        /// equipment.
        /// </summary>
        public int storeItemId;
        /// <summary>
        /// Filled with real data only for equipment. The other types save an empty record here.
        /// </summary>
        public EquipSaveData eSaveData;
    }

    [Serializable]
    public class StoreItemData
    {
        public int ID;
        public string RewardType;
        public int Value;
        public string ThisUsedItemType;
        public int Weight;
    }

    public class StoreItemInfo
    {
        public int ID;
        public CommonRewardType RewardType { get; set; }
        public virtual ObscuredBool IsSoldOut { get; set; }
        public bool IsDiscount
        {
            // Any positive Discount counts as a discount.
            get { return Discount > 0; }
        }
        /// <summary>
        /// A multiplier applied to the price, for example 0.8 turns 100 into 80. Zero leaves the
        /// price untouched.
        /// </summary>
        public ObscuredFloat Discount { get; set; }

        public string DiscountLable { get; set; }

        // 要打折的物品ID
        public void GetDiscountID()
        {
            var DiscountList = MonoSingleton<LocalData>.Instance.StoreDiscountDataList;
            // Picks one row from the store discount table at random through RandomHelper and
            // copies its multiplier and label onto this entry.
            DisCountRandomClass disCountClass = RandomHelper.GetRandomList(DiscountList, 1)[0];
            Discount = disCountClass.DiscountNum;
            DiscountLable = disCountClass.DiscountLabel;
        }

        // 购买时使用的货币类型
        public UsedItemType ThisUsedItemType { get; set; }
        // 装备
        public EquipInfo Equip;
        // 物品
        public ItemInfo Item;
        // 天赋
        public GeniusInfo Genius;
        // 时装
        public FashionInfo Dress;
        // 宠物
        public PetInfo Pet;
        // 获得数量的区别
        public ObscuredInt Value;
        // 出售价格
        public ObscuredInt Price { get; set; }
        // 给予奖励的结构
        public CommonRewardData TheItemReward;

        /// <summary>
        /// Used for reward types the generator does not build. Every field keeps its default.
        /// </summary>
        public StoreItemInfo() { }
        // 0、武器
        public StoreItemInfo(CommonRewardType type, EquipInfo equip, UsedItemType usedType, int price)
        {
            RewardType = type;
            Equip = equip;
            Value = 1;
            ThisUsedItemType = usedType;
            // Equipment takes its price from the caller. GetItemPrice leaves it as it is and only
            // applies a discount.
            Price = price;
        }
        // 1、物品
        public StoreItemInfo(CommonRewardType type, ItemInfo item, int value, UsedItemType usedType)
        {
            RewardType = type;
            Item = item;
            Value = value;
            // No price is set here. GetItemPrice computes it later from the item and Value.
            ThisUsedItemType = usedType;
        }
        // 2、天赋
        public StoreItemInfo(CommonRewardType type, GeniusInfo genius, int value, UsedItemType usedType)
        {
            // Like the item constructor, this one leaves the price for GetItemPrice.
            RewardType = type;
            Genius = genius;
            Value = value;
            ThisUsedItemType = usedType;
        }
        // 3、时装
        public StoreItemInfo(CommonRewardType type, FashionInfo fashion)
        {
            RewardType = type;
            Dress = fashion;
            Value = 1;
            // Fashion is always one unit and is always paid in the Fashion currency.
            ThisUsedItemType = UsedItemType.Fashion;
        }
		// 由保存数据还原
        public StoreItemInfo(NormalStoreItemSaveData sData)
        {
            ID = sData.ID;
            Value = sData.Num;
            Price = sData.Price;
            // Enum.Parse throws if a saved name no longer exists in the enum.
            ThisUsedItemType = (UsedItemType)Enum.Parse(typeof(UsedItemType), sData.ThisUsedItemType);
            RewardType = (CommonRewardType)Enum.Parse(typeof(CommonRewardType), sData.TheItemRewardType);
            IsSoldOut = sData.IsSoldOut;
            Discount = sData.DiscountNum;
            DiscountLable = sData.DiscountLabel;
            // The reward reference is rebuilt from storeItemId, or from eSaveData for equipment,
            // to match what GetStoreItemData wrote.
            switch (RewardType)
            {
                // 0、武器
                case CommonRewardType.Equip:
                    // Equipment is rebuilt from its own save record for the current hero.
                    Equip = new EquipInfo(sData.eSaveData, User.Me.CurHero);
                    break;
                // 1、天赋
                case CommonRewardType.GeniusFrag:
                    // Genius ids are one-based: a saved id of 1 reads AllGeniusList[0].
                    Genius = Singleton<GeniusManager>.Instance.AllGeniusList[sData.storeItemId - 1];
                    break;
                // 2、物品
                case CommonRewardType.Item:
                    // Item IDs are dictionary keys, so no offset is applied.
                    Item = Singleton<ItemManager>.Instance.AllItemDic[sData.storeItemId];
                    break;
                case CommonRewardType.Fashion:
                    Dress = Singleton<FashionManager>.Instance.GetFashionById(sData.storeItemId).GetCopy();
                    break;
                // 4、宠物
                case CommonRewardType.PetFrag:
                case CommonRewardType.Pet:
                    // Pets and pet fragments both read AllPetList directly at storeItemId, with no
                    // offset, unlike genius.
                    Pet = Singleton<PetManager>.Instance.AllPetList[sData.storeItemId].GetCopy();
                    break;
            }
        }

        // 领取奖励
        public void GetTheItem()
        {
            // Grants TheItemReward, which SoldThisItem fills in, under the Store source.
            RewardHelper.GetReward(TheItemReward, RewardSourceType.Store);
        }

        // 购买需要花费
        public void GetItemPrice()
        {
            // The base price for items and genius fragments is the unit price in the chosen
            // currency times Value, for example a GoldPrice of 50 with Value 3 gives 150. Fashion
            // uses its own price. Equipment and pets keep whatever price they already have.
            switch (RewardType)
            {
                case CommonRewardType.Equip:
                    break;
                case CommonRewardType.GeniusFrag:
                    if (ThisUsedItemType == UsedItemType.Diamond)
                    {
                        Price = Genius.DiamondPrice * Value;
                    }
                    else if (ThisUsedItemType == UsedItemType.Gold)
                    {
                        Price = Genius.GoldPrice * Value;
                    }
                    break;
                case CommonRewardType.Item:
                    if (ThisUsedItemType == UsedItemType.Diamond)
                    {
                        Price = Item.DiamondPrice * Value;
                    }
                    else if (ThisUsedItemType == UsedItemType.Gold)
                    {
                        Price = Item.GoldPrice * Value;
                    }
                    break;
                case CommonRewardType.Fashion:
                    Price = Dress.Price;
                    break;
            }

            // The discount is applied after the base price and the result is cut to an int: 99 at
            // 0.85 gives 84.15, stored as 84.
            if (Discount > 0)
            {
                Price = (int) ((int) Price*(float) Discount);
            }
        }

        // 买了以后的获得物品
        public virtual List<CommonRewardData> SoldThisItem()
        {
            List<CommonRewardData> rewardList = new List<CommonRewardData>();
            // The reward is built from the reference field that matches RewardType. A pet always
            // gives one, while a pet fragment gives Value.
            switch (RewardType)
            {
                case CommonRewardType.Equip:
                    TheItemReward = new CommonRewardData(CommonRewardType.Equip, Equip);
                    break;
                case CommonRewardType.GeniusFrag:
                    TheItemReward = new CommonRewardData(CommonRewardType.GeniusFrag, Genius, Value);
                    break;
                case CommonRewardType.Item:
                    TheItemReward = new CommonRewardData(CommonRewardType.Item, Item, Value);
                    break;
                case CommonRewardType.Fashion:
                    TheItemReward = new CommonRewardData(CommonRewardType.Fashion, Dress);
                    break;
                case CommonRewardType.Pet:
                    TheItemReward = new CommonRewardData(CommonRewardType.Pet, Pet, 1);
                    break;
                case CommonRewardType.PetFrag:
                    TheItemReward = new CommonRewardData(CommonRewardType.PetFrag, Pet, Value);
                    break;
            }
            // The reward is granted under RewardSourceType.Other before the entry is marked sold
            // out.
            RewardHelper.GetReward(TheItemReward, RewardSourceType.Other);
            IsSoldOut = true;

            rewardList.Add(TheItemReward);
           
            // New equipment or new fashion gets a short message. Every other case shows the reward
            // popup instead.
            if (RewardType == CommonRewardType.Equip&&Equip.IsNew)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_269"));
            }
            else if (RewardType == CommonRewardType.Fashion && Dress.IsNew)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_269"));
            }
            else
            {
                RewardHelper.ShowCommonRewardPopup(rewardList);
            }
            // The list always holds exactly one reward, which callers read as element 0.
            return rewardList;
        }

        /// <summary>
        /// The name used in store reports: a fixed text for equipment, the reward's own name for
        /// other types, and an empty string for any type not listed.
        /// </summary>
        public string ToString()
        {
            switch (RewardType)
            {
                case CommonRewardType.Equip:
                    return "武器";
                case CommonRewardType.GeniusFrag:
                    return Genius.GeniusName;
                case CommonRewardType.Item:
                    return Item.Name;
                case CommonRewardType.Fashion:
                    return Dress.FaName;
                case CommonRewardType.PetFrag:
                case CommonRewardType.Pet:
                    return Pet.PetName;
            }
            return string.Empty;

        }
        // 保存结构
        public NormalStoreItemSaveData GetStoreItemData()
        {
            // Enums are written as names so the restoring constructor can parse them back.
            NormalStoreItemSaveData Lifeinfo = new NormalStoreItemSaveData();
            Lifeinfo.ID = ID;
            Lifeinfo.Num = Value;
            Lifeinfo.Price = Price;
            Lifeinfo.ThisUsedItemType = ThisUsedItemType.ToString();
            Lifeinfo.TheItemRewardType = RewardType.ToString();
            Lifeinfo.IsSoldOut = IsSoldOut;
            Lifeinfo.DiscountNum = Discount;
            Lifeinfo.DiscountLabel = DiscountLable;

            switch (RewardType)
            {
                // 0、武器
                case CommonRewardType.Equip:
                    Lifeinfo.storeItemId = -1; //不需要ID
                    Lifeinfo.eSaveData = Equip.GetSaveData(); // 保存武器其他信息
                    break;
                // 1、天赋
                case CommonRewardType.GeniusFrag:
                    Lifeinfo.storeItemId = Genius.Id;
                    // Non-equipment types store an empty EquipSaveData, so eSaveData is never null
                    // in the record.
                    Lifeinfo.eSaveData = new EquipSaveData();
                    break;
                // 2、物品
                case CommonRewardType.Item:
                    Lifeinfo.storeItemId = Item.ID;
                    Lifeinfo.eSaveData = new EquipSaveData();
                    break;
                // 3、时装
                case CommonRewardType.Fashion:
                    Lifeinfo.storeItemId = Dress.FasionId;
                    Lifeinfo.eSaveData = new EquipSaveData();
                    break;
                // 4、普通宠物碎片
                case CommonRewardType.PetFrag:
                case CommonRewardType.Pet:

                    // PetID is saved as it is and is read back as an index into AllPetList.
                    Lifeinfo.storeItemId = Pet.PetID;
                    Lifeinfo.eSaveData = new EquipSaveData();
                    break;
            }
            return Lifeinfo;
        }
    }
}
