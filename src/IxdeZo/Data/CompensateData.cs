namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the compensation table.
    /// </summary>
    [System.Serializable]
    public class CompensateData
    {
    }
}
