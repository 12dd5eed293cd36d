namespace IxdeZo
{
    /// <summary>
    /// A purchase order that the platform SDK has taken and the server has not confirmed yet.
    /// </summary>
    public class CachedOrder
    {
        public string SDKUserName;

        public string OrderId;

        public string HeroUUID;

        public CachedOrder(string sdkUserName, string orderId, string heroUUID)
        {
            SDKUserName = sdkUserName;
            OrderId = orderId;
            HeroUUID = heroUUID;
        }
    }
}
