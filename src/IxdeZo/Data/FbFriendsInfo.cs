namespace IxdeZo.Data
{
    /// <summary>
    /// A social-network friend whom the hero can invite: as the SDK lists it, and whether the hero
    /// has invited it.
    /// </summary>
    public class FbFriendsInfo
    {
        public string Id;
        public string Name;
        public string IconAddress;
        public bool HasInvited;
    }
}
