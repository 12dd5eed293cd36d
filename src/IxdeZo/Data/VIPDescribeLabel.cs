namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the VIP text table.
    /// </summary>
    [System.Serializable]
    public class VIPDescribeLabel
    {
    }
}
