namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the refine gold cost table.
    /// </summary>
    [System.Serializable]
    public class RefineGoldCostData
    {
    }
}
