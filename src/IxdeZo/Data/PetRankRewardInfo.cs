namespace IxdeZo.Data
{
    /// <summary>
    /// The reward of a range of places in the pet activity's ranking.
    /// </summary>
    public class PetRankRewardInfo : RankRewardInfo
    {
        public PetRankRewardInfo(PetRankRewardData data) : base(data)
        {
        }
    }
}
