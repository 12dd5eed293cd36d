namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the draw table.
    /// </summary>
    [System.Serializable]
    public class AllRandomData
    {
    }
}
