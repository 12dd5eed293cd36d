namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the reborn exchange rate table.
    /// </summary>
    [System.Serializable]
    public class RebornExchangeRate
    {
    }
}
