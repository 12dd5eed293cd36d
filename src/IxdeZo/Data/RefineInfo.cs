using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The refining of one equipment position: its level and its rank.
    /// </summary>
    public class RefineInfo
    {
        public EquipPos EquipPosition;
        public int CurLevel;
        /// <summary>
        /// Ranks count from 0; the position's rows of the class's refine table are its ranks in
        /// table order.
        /// </summary>
        public int CurRank;

        /// <summary>
        /// The attributes that the refining gives at the current level and rank: the values of the
        /// rank's row times the level.
        /// </summary>
        public SLAttribute GetCurFinalRefineAttri(HeroType type)
        {
            return GetFinalRefineAttri(CurLevel, CurRank, EquipPosition, type);
        }

        /// <summary>
        /// The attributes that refining the position to the level and rank gives.
        /// </summary>
        public SLAttribute GetFinalRefineAttri(int level, int rank, EquipPos pos, HeroType type)
        {
            return new SLAttribute(GetRows(pos, type)[rank], level);
        }

        /// <summary>
        /// The level that the current rank allows (its row's LimitLevel).
        /// </summary>
        public int MaxLevel
        {
            get { return GetRows(EquipPosition, User.Me.CurHero.HeroType)[CurRank].LimitLevel; }
        }

        public bool ReachMaxLevel
        {
            get { return CurLevel >= MaxLevel; }
        }

        /// <summary>
        /// At the current rank's limit, and no rank follows.
        /// </summary>
        public bool ReachFullMaxLevel
        {
            get { return ReachMaxLevel && CurRank + 1 >= GetRows(EquipPosition, User.Me.CurHero.HeroType).Count; }
        }

        /// <summary>
        /// The refine level has reached the hero's level, which it may not pass.
        /// </summary>
        public bool IsOverHeroLevel
        {
            get { return CurLevel >= User.Me.CurHero.CurLevel; }
        }

        /// <summary>
        /// The hero has the gold and the items that the next rank costs.
        /// </summary>
        public bool CanLevelUp
        {
            get
            {
                RefineRankUpInfo cost = Singleton<EquipRefineManager>.Instance.RefineRankUpDic[CurRank + 1];
                HeroInfo hero = User.Me.CurHero;
                foreach (KeyValuePair<ItemInfo, int> item in cost.ExtraCostList)
                {
                    if (!hero.ItemInfoList.ContainsKey(item.Key) || hero.ItemInfoList[item.Key] < item.Value)
                    {
                        return false;
                    }
                }
                return hero.Gold >= cost.GoldCost;
            }
        }

        private static List<RefineAttriData> GetRows(EquipPos pos, HeroType type)
        {
            return GetRefineTable(type).FindAll(t => t.Position == pos.ToString());
        }

        private static List<RefineAttriData> GetRefineTable(HeroType type)
        {
            switch (type)
            {
                case HeroType.Warrior:
                    return LocalData.Instance.WarriorRefineData;
                case HeroType.Knight:
                    return LocalData.Instance.KnightRefineData;
                case HeroType.Archer:
                    return LocalData.Instance.ArcherRefineData;
                default:
                    return LocalData.Instance.MageRefineData;
            }
        }
    }
}
