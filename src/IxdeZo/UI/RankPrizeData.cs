/*
 * Serializable row for one rank prize. The enum-valued fields are still stored as names, and
 * RankPrizeInfo parses them.
 */
namespace IxdeZo.UI {
    [System.Serializable]
    public class RankPrizeData {
        public int ID;
        public string Grade;
        public string PrizeType1;
        public string PrizeType2;
        public int PrizeValue1;
        public int PrizeValue2;
        public string RankType;
    }
}
