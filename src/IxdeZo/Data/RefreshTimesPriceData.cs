namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the refresh price table.
    /// </summary>
    [System.Serializable]
    public class RefreshTimesPriceData
    {
        public PurchaseTimesType Type;
        public int Price;
    }
}
