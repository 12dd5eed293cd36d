namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the silver and diamond reward table.
    /// </summary>
    [System.Serializable]
    public class SilverDiamondRewardData
    {
    }
}
