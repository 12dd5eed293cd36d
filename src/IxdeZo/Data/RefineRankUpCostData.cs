namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the refine rank-up cost table.
    /// </summary>
    [System.Serializable]
    public class RefineRankUpCostData
    {
    }
}
