namespace IxdeZo.Data
{
    /// <summary>
    /// A jewel of the Super type: it gives its skill (LocalDes tells it) instead of an attribute.
    /// </summary>
    public class SuperJewelInfo : JewelBaseInfo
    {
        public SuperJewelInfo(JewelData data) : base(data)
        {
        }
    }
}
