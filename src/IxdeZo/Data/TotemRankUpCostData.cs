namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the totem rank-up cost table.
    /// </summary>
    [System.Serializable]
    public class TotemRankUpCostData
    {
        public int Rank;
        public int Cost;
    }
}
