namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the VIP reward table.
    /// </summary>
    [System.Serializable]
    public class VIPRewardData
    {
    }
}
