namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the pet activity rank reward table.
    /// </summary>
    [System.Serializable]
    public class PetRankRewardData
    {
    }
}
