namespace IxdeZo.Data
{
    /// <summary>
    /// A guild member's request for genius fragments: who asks, for which genius, how many are in
    /// and needed, and how many more the player may give to it.
    /// </summary>
    public class GeniusGiftRequestData
    {
        public int RequestID;
        public int GeniusID;
        public int CurNumber;
        public int TotalNeedNumber;
        public string MemberName;
        public string MemberUUID;
        public int MyGiftTimeRemain;
    }
}
