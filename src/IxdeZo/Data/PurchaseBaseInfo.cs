namespace IxdeZo.Data
{
    /// <summary>
    /// A product the player can buy with real money through the platform SDK: what it is, its
    /// price, the diamonds it gives and how often the hero has bought it.
    /// </summary>
    public class PurchaseBaseInfo
    {
        public string ProductID;
        public float Price;
        public int RewardDiamond;
        public string PurchaseType;
        public string ProductName;
        public string ProductDescribe;
        public int PurchaseTimes;
        public PurchaseManager.PurchaseCallBackHandler PurchaseSuccessCallBack;

        /// <summary>
        /// The product was bought: one more purchase is counted, then PurchaseSuccessCallBack runs.
        /// </summary>
        public void PurchaseSuccess()
        {
            PurchaseTimes++;
            if (PurchaseSuccessCallBack != null)
            {
                PurchaseSuccessCallBack();
            }
        }
    }
}
