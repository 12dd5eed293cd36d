using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// One gift pack of the privilege gift activity: bought with diamonds (Price) by a hero of its
    /// privilege (PriviType: a VIP level or a card), at most AvailableTimes times; Discount is the
    /// text of its saving.
    /// </summary>
    public class PriviGiftDetailInfo : ActivityDetailInfo
    {
        public ActivityPrivilegeType PriviType;
        public int Price;
        public string Discount;
        public int AvailableTimes;
        public int ReceiveTimes;

        /// <summary>
        /// Reads the pack's own fields of the activity's detail: "PriviType", "Price", "Discount",
        /// "AvailableTimes" and "ReceiveTimes".
        /// </summary>
        public PriviGiftDetailInfo(JsonData data)
        {
            PriviType = (ActivityPrivilegeType)System.Enum.Parse(typeof(ActivityPrivilegeType), data["PriviType"].ToString());
            Price = (int)data["Price"];
            Discount = data["Discount"].ToString();
            AvailableTimes = (int)data["AvailableTimes"];
            ReceiveTimes = (int)data["ReceiveTimes"];
        }
    }
}
