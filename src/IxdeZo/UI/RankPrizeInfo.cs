/*
 * Typed form of a rank prize row. It is either built directly from values or converted from a
 * RankPrizeData, whose string fields are parsed into the RankType and RankPrizeType enums.
 */
namespace IxdeZo.UI {
    public class RankPrizeInfo {
        public int ID;
        public string Grade;
        public RankPrizeType PrizeType1;
        public RankPrizeType PrizeType2;
        public int PrizeValue1;
        public int PrizeValue2;
        public RankType RankType;

        public RankPrizeInfo() {
        }

        /// <summary>
        /// Argument order differs from field order: the rank type comes third, before each prize
        /// type and its value.
        /// </summary>
        public RankPrizeInfo(int id, string grade, RankType rt, RankPrizeType rpt1, int pv1, RankPrizeType rpt2, int pv2) {
            ID = id;
            Grade = grade;
            this.RankType = rt;
            PrizeType1 = rpt1;
            PrizeType2 = rpt2;
            PrizeValue1 = pv1;
            PrizeValue2 = pv2;
        }

        public RankPrizeInfo(RankPrizeData rpd) {
            ID = rpd.ID;
            Grade = rpd.Grade;
            // Enum.Parse is case-sensitive here and throws if a string is not a member name, so
            // the data's strings must match the enum names exactly.
            this.RankType = (RankType)System.Enum.Parse(typeof(RankType), rpd.RankType);
            PrizeType1 = (RankPrizeType)System.Enum.Parse(typeof(RankPrizeType), rpd.PrizeType1);
            PrizeType2 = (RankPrizeType)System.Enum.Parse(typeof(RankPrizeType), rpd.PrizeType2);
            PrizeValue1 = rpd.PrizeValue1;
            PrizeValue2 = rpd.PrizeValue2;
        }
    }
}
