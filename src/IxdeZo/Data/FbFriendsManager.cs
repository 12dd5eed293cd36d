namespace IxdeZo.Data
{
    /// <summary>
    /// The hero's social-network friends: how many it has invited or shared the game with (saved
    /// per hero), and the friend list that the SDK reports.
    /// </summary>
    public class FbFriendsManager : Singleton<FbFriendsManager>
    {
        public int InvitedNum;

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            InvitedNum = 0;
        }

        [SingletonData("LoadData")]
        public void Load()
        {
            FbFriendsSaveData saveData = LocalSaveDataManager.Instance.LoadHeroData<FbFriendsSaveData>("_FbFriends");
            if (saveData != null)
            {
                InvitedNum = saveData.InvitedNum;
            }
        }

        /// <summary>
        /// The SDK's list of invitable friends (JSON text) goes out on "Data" as "FbFriendsList",
        /// with the text as newValue.
        /// </summary>
        public void GetFriendsListSuccess(string data)
        {
            MessageManager.Instance.CastEvent(MessageType.Data, null, data, "FbFriendsList");
        }

        /// <summary>
        /// An invitation was sent: it counts, and the hub's buttons are refreshed.
        /// </summary>
        public void InvideFriendCallBack(string data)
        {
            AddInvitedNum();
            MessageManager.Instance.CastEvent(MessageType.Data, "ModuleUnlock");
        }

        public void AddInvitedNum()
        {
            InvitedNum++;
            LocalSaveDataManager.Instance.SaveHeroData("_FbFriends", new FbFriendsSaveData { InvitedNum = InvitedNum });
        }
    }
}
