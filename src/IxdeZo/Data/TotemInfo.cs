using System;
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One totem of the current hero: its level, its rank and the pets placed in its slots (slot
    /// ids 1 to 3, as the totem popup numbers them; an empty slot holds null). It raises one
    /// attribute by LevelValue a level, and by RankValue a level for each rank; every
    /// RankLevelStep levels it must rank up before it levels again.
    /// </summary>
    public class TotemInfo
    {
        public const int RankLevelStep = 10;

        public int CurLevel;
        public int CurRank;
        public AdvGridType GridType;
        public string TotemName;
        public SLAttri BonusAttriType;
        public float LevelValue;
        public float RankValue;
        public ItemInfo LevelUpItem;
        public ItemInfo RankUpItem;
        public List<PetInfo> InsidePetList = new List<PetInfo>();

        public TotemInfo(TotemData data)
        {
            GridType = (AdvGridType)Enum.Parse(typeof(AdvGridType), data.GridType);
            TotemName = data.Name;
            BonusAttriType = (SLAttri)Enum.Parse(typeof(SLAttri), data.BonusAttri);
            LevelValue = data.LevelValue;
            RankValue = data.RankValue;
            LevelUpItem = ItemManager.Instance.AllItemDic[data.LevelUpItemId];
            RankUpItem = ItemManager.Instance.AllItemDic[data.RankUpItemId];
        }

        public string LocalTotemName
        {
            get { return LocalizationHelper.FormatString(TotemName); }
        }

        /// <summary>The level has reached its rank's cap, so the next step is a rank-up.</summary>
        public bool IsRankLevel
        {
            get { return CurLevel >= (CurRank + 1) * RankLevelStep; }
        }

        public SLAttribute GetBonusAttri(int level, int rank)
        {
            SLAttribute attri = new SLAttribute();
            typeof(SLAttribute).GetField(BonusAttriType.ToString()).SetValue(attri, level * (LevelValue + rank * RankValue));
            return attri;
        }

        public SLAttribute GetCurBonusAttri()
        {
            return GetBonusAttri(CurLevel, CurRank);
        }

        /// <summary>The bonus that the pets in its slots give together.</summary>
        public int GetPetBonusRate()
        {
            int rate = 0;
            for (int slotId = 0; slotId < InsidePetList.Count; slotId++)
            {
                if (InsidePetList[slotId] != null)
                {
                    rate += TotemManager.Instance.GetPetTotemBonus(InsidePetList[slotId], slotId);
                }
            }
            return rate;
        }

        /// <summary>
        /// Raises the level, then spends the cost of the level it left in its level-up material
        /// (whose "ItemChange" the totem lists redraw on).
        /// </summary>
        public void LevelUp()
        {
            CurLevel++;
            User.Me.CurHero.AddNewItem(LevelUpItem, -TotemManager.Instance.TotemLevelUpCostInfo[CurLevel - 1], RewardSourceType.Other);
            TotemManager.Instance.SaveTotemLevels();
        }

        /// <summary>Raises the rank, then spends the cost of the rank it left in its rank-up material.</summary>
        public void RankUp()
        {
            CurRank++;
            User.Me.CurHero.AddNewItem(RankUpItem, -TotemManager.Instance.TotemRankUpCostInfo[CurRank - 1], RewardSourceType.Other);
            TotemManager.Instance.SaveTotemLevels();
        }

        /// <summary>
        /// Puts the pet into the slot, or empties it with null, and saves the placement.
        /// </summary>
        public void ChangePet(int slotId, PetInfo pet)
        {
            InsidePetList[slotId] = pet;
            TotemManager.Instance.SaveTotemPets();
        }
    }
}
