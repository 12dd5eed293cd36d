namespace IxdeZo.Data
{
    /// <summary>
    /// One row of an activity rank reward table (power, PVP damage, purchase and cost ranks).
    /// </summary>
    [System.Serializable]
    public class RankRewardData
    {
    }
}
