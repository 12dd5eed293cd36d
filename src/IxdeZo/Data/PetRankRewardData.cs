namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the pet activity rank reward table: the places as text and the saved reward,
    /// as the other rank reward tables.
    /// </summary>
    [System.Serializable]
    public class PetRankRewardData : RankRewardData
    {
    }
}
