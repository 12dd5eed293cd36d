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
            List<RefineAttriData> rows = GetRefineTable(type).FindAll(t => t.Position == EquipPosition.ToString());
            return new SLAttribute(rows[CurRank], CurLevel);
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
