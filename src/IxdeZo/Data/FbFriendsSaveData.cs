namespace IxdeZo.Data
{
    /// <summary>
    /// The saved state of FbFriendsManager: how many friends the hero has invited.
    /// </summary>
    public class FbFriendsSaveData
    {
        public int InvitedNum;
    }
}
