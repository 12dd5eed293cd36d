namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the refine number table.
    /// </summary>
    [System.Serializable]
    public class RefineNumData
    {
    }
}
