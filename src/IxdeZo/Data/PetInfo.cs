using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One pet of the pet table, with the state it has for the current hero: its level, stars,
    /// rank and colour.
    /// </summary>
    public class PetInfo
    {
        public int PetID;
        public string PetName;
        public PetState CurrentPetState;
        public PetQualityType ThisQuality;
        public PetMoveType PetMoveType;
        public PetColorType ColorType;
        public List<PetSourceType> PetComeFrom;
        public List<PetSkillInfo> PetSkillList = new List<PetSkillInfo>();
        public int CurrentLevel = 1;
        public int CurrentStar;
        public int PetRank;
        /// <summary>The six attribute slots (slot N at N-1): each one's quality and refine level.</summary>
        public AttriQualityType[] AttriQuality = new AttriQualityType[6];
        public int[] AttriLevel = new int[6];
        /// <summary>The qualities that the last wash drew, until "SelectAttri" keeps them; null when none.</summary>
        public AttriQualityType[] WashAttriQuality;

        public PetInfo(PetData data)
        {
            PetID = data.PetID;
            PetName = data.PetName;
            ThisQuality = data.Quality;
            PetMoveType = data.MoveType;
            PetComeFrom = data.ComeFrom;
            PetSkillList.Add(new PetSkillInfo { Name = data.SkillName, Des = data.SkillDes, Type = data.SkillType });
        }

        /// <summary>The name as the player reads it: Name is its key in the localization tables.</summary>
        public string LocalName
        {
            get { return LocalizationHelper.FormatString(PetName); }
        }

        /// <summary>What the pet does: its skill's description, the one the pet table gives.</summary>
        public string LocalDes
        {
            get { return PetSkillList[0].LocalDes; }
        }

        private bool IsOwned
        {
            get { return PetManager.Instance.CurrentPetList.Contains(this); }
        }

        private int FragNum
        {
            get { return PetManager.Instance.PetFragDic[this]; }
        }

        /// <summary>
        /// The fragments that the next star takes (the first one summons the pet); -1 at the
        /// highest star.
        /// </summary>
        public int NextStarUnlockNum
        {
            get
            {
                PetUpData row = LocalData.Instance.PetStarUpList.Find(t => t.CurLevel == CurrentStar);
                return row == null ? -1 : row.NeedNum;
            }
        }

        public bool IsPetStarAvailable
        {
            get { return IsOwned && NextStarUnlockNum != -1 && FragNum >= NextStarUnlockNum; }
        }

        /// <summary>The pet has a next level, and the hero holds the food it takes.</summary>
        public bool IsPetLevelAvailable
        {
            get
            {
                PetUpData row = LocalData.Instance.PetLevelUpList.Find(t => t.CurLevel == CurrentLevel);
                return IsOwned && row != null && ItemManager.Instance.GetItemNumById(PetManager.FeedItemId) >= row.NeedNum;
            }
        }

        /// <summary>The skill has a next level, and the hero holds the food it takes.</summary>
        public bool IsPetSkillAvailable
        {
            get
            {
                PetUpData row = LocalData.Instance.PetSkillUpList.Find(t => t.CurLevel == PetSkillList[0].CurLevel);
                return IsOwned && row != null && ItemManager.Instance.GetItemNumById(PetManager.FeedItemId) >= row.NeedNum;
            }
        }

        public bool HasRank
        {
            get { return PetRank > 0; }
        }

        /// <summary>The quality's highest rank (the skill power table's RankMaxLevel).</summary>
        public bool IsMaxRank
        {
            get
            {
                PetSkillPowerData row = LocalData.Instance.PetSkillPowerDataList.Find(t => t.Quality == ThisQuality.ToString());
                return row == null || PetRank >= row.RankMaxLevel;
            }
        }

        /// <summary>The fragments that the next rank takes.</summary>
        public int NextRankUpNum
        {
            get { return LocalData.Instance.PetRankUpList.Find(t => t.Id == PetID).NeedNum; }
        }

        public float RankLife
        {
            get { return PetManager.Instance.PetRankLife[PetID] * PetRank; }
        }

        public float RankAttack
        {
            get { return PetManager.Instance.PetRankAttack[PetID] * PetRank; }
        }

        /// <summary>The highest refine level of an attribute slot (the skill power table's RefineMaxLevel).</summary>
        public int RefineMaxLevel
        {
            get
            {
                PetSkillPowerData row = LocalData.Instance.PetSkillPowerDataList.Find(t => t.Quality == ThisQuality.ToString());
                return row == null ? 0 : row.RefineMaxLevel;
            }
        }

        /// <summary>
        /// The power: the skill power of the pet's quality, raised by level, star and rank, and
        /// each attribute slot's quality power (PetPowerAttriList) for each of its refine levels and one.
        /// </summary>
        public int FightPower
        {
            get
            {
                PetSkillPowerData row = LocalData.Instance.PetSkillPowerDataList.Find(t => t.Quality == ThisQuality.ToString());
                int skill = row == null ? 0 : row.Value * PetSkillList[0].CurLevel;
                int attri = 0;
                for (int i = 0; i < AttriQuality.Length; i++)
                {
                    PetAttriPowerData attriRow = LocalData.Instance.PetPowerAttriList.Find(t => t.AttriQualityType == AttriQuality[i].ToString());
                    attri += attriRow == null ? 0 : attriRow.Value * (AttriLevel[i] + 1);
                }
                return skill + CurrentLevel * 10 + CurrentStar * 50 + (int)(RankLife + RankAttack) + attri;
            }
        }

        /// <summary>
        /// Spends the fragments of the next star and raises it; casts "PetStarUp" with the old and
        /// new values.
        /// </summary>
        public void StarUp()
        {
            PetInfo old = GetCopy();
            PetManager.Instance.PetFragDic[this] -= NextStarUnlockNum;
            CurrentStar++;
            PetManager.Instance.SavePetData(out _);
            MessageManager.Instance.CastEvent("Data", old, GetCopy(), "PetStarUp");
        }

        public PetInfo GetCopy()
        {
            return (PetInfo)MemberwiseClone();
        }
    }
}
