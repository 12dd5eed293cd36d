namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the fashion table.
    /// </summary>
    [System.Serializable]
    public class FashionData
    {
        public int FasionId;
        public string FaName;
        public string FaPosition;
        public int Price;
        public string MatchedType;
        public int PosId;
        public int RewardId;
        public string FaDes;
        /// <summary>The attribute (an SLAttri name) that wearing it raises, and by what ratio.</summary>
        public string BonusAttri;
        public float BonusValue;
    }
}
