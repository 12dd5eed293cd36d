using System;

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
        /// <summary>
        /// The number of the costume among those of its class and position (its sprite's last part).
        /// </summary>
        public int PosId;
        /// <summary>
        /// Set when a hero gains a fashion it did not have, so that it is shown as new.
        /// </summary>
        public bool IsNew;

        public FashionInfo(FashionData data)
        {
            FasionId = data.FasionId;
            FaName = data.FaName;
            FaPosition = (FashionPos)Enum.Parse(typeof(FashionPos), data.FaPosition);
            Price = data.Price;
            MatchedType = data.MatchedType;
            PosId = data.PosId;
        }

        public FashionInfo GetCopy()
        {
            return (FashionInfo)MemberwiseClone();
        }
    }
}
