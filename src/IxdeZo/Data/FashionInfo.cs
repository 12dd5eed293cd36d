using System;
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One fashion (costume piece) of the fashion table. FashionManager holds the templates; the
    /// hero's fashions are copies.
    /// </summary>
    public class FashionInfo
    {
        public int FasionId;
        public string FaName;
        public FashionPos FaPosition;
        public int Price;
        public MatchedHeroType MatchedType;
        public int PosId;
        /// <summary>
        /// The ID of the fashion voucher (a FashionReward reward) that gives this fashion.
        /// </summary>
        public int RewardId;
        /// <summary>
        /// Set when a hero gains a fashion it did not have, so that it is shown as new.
        /// </summary>
        public bool IsNew;
        public string FaDes;
        /// <summary>The ratio by which wearing it raises each attribute.</summary>
        public Dictionary<SLAttri, float> BonusDic = new Dictionary<SLAttri, float>();

        public FashionInfo(FashionData data)
        {
            FasionId = data.FasionId;
            FaName = data.FaName;
            FaPosition = (FashionPos)Enum.Parse(typeof(FashionPos), data.FaPosition);
            Price = data.Price;
            MatchedType = (MatchedHeroType)Enum.Parse(typeof(MatchedHeroType), data.MatchedType);
            PosId = data.PosId;
            RewardId = data.RewardId;
            FaDes = data.FaDes;
            if (!string.IsNullOrEmpty(data.BonusAttri))
            {
                BonusDic.Add((SLAttri)Enum.Parse(typeof(SLAttri), data.BonusAttri), data.BonusValue);
            }
        }

        /// <summary>The name as the player reads it: Name is its key in the localization tables.</summary>
        public string LocalName
        {
            get { return LocalizationHelper.FormatString(FaName); }
        }

        public string LocalDes
        {
            get { return LocalizationHelper.FormatString(FaDes); }
        }

        /// <summary>The current hero wears it.</summary>
        public bool IsEquiped
        {
            get
            {
                FashionInfo worn;
                return User.Me.CurHero.BodyFashionList.TryGetValue(FaPosition, out worn) && worn != null && worn.FasionId == FasionId;
            }
        }

        public FashionInfo GetCopy()
        {
            return (FashionInfo)MemberwiseClone();
        }
    }
}
