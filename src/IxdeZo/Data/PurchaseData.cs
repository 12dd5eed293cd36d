namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the purchase table: a diamond product and its price.
    /// </summary>
    [System.Serializable]
    public class PurchaseData
    {
        public string ProductID; // unique
        public float Price;
        public int RewardDiamond;
        public string PurchaseType;
        public string ProductName;
        public string ProductDescribe;
    }
}
