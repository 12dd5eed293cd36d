using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// A diamond product of the purchase table, with the hero's purchase count from the server and
    /// the price the store shows for it.
    /// </summary>
    public class PurchaseInfo : PurchaseBaseInfo
    {
        /// <summary>
        /// The currency and price text of the store, as the SDK reports them.
        /// </summary>
        public string StoreCurrency;
        public string StorePrice;

        public PurchaseInfo(PurchaseData data)
        {
            ProductID = data.ProductID;
            Price = data.Price;
            RewardDiamond = data.RewardDiamond;
            PurchaseType = data.PurchaseType;
            ProductName = data.ProductName;
            ProductDescribe = data.ProductDescribe;
        }

        /// <summary>
        /// Reads the server's entry for this product: "PurchaseTimes".
        /// </summary>
        public void RefreshPurchaseData(JsonData data)
        {
            PurchaseTimes = int.Parse(data["PurchaseTimes"].ToString());
        }

        public void SetStoreInfo(string currency, string price)
        {
            StoreCurrency = currency;
            StorePrice = price;
        }
    }
}
