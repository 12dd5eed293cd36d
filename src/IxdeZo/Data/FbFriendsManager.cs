using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// The hero's social-network friends: how many it has invited or shared the game with (saved
    /// per hero), and the friend list that the SDK reports.
    /// </summary>
    public class FbFriendsManager : Singleton<FbFriendsManager>
    {
        public int InvitedNum;

        /// <summary>
        /// The friends that the SDK listed as invitable, and their pictures by address.
        /// </summary>
        public List<FbFriendsInfo> FbFriendsList = new List<FbFriendsInfo>();
        public Dictionary<string, Texture> iconDic = new Dictionary<string, Texture>();

        /// <summary>
        /// Asks the SDK for the invitable friends; its answer comes to GetFriendsListSuccess.
        /// </summary>
        public void AskForFbFriends()
        {
            SYMERIABrige.GetInvitableFriends();
        }

        /// <summary>
        /// Invites the friend through the SDK; its answer comes to InvideFriendCallBack.
        /// </summary>
        public void SendFriendRequest(FbFriendsInfo friend)
        {
            friend.HasInvited = true;
            SYMERIABrige.InviteFriend(friend.Id);
        }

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
        /// The SDK's list of invitable friends (a JSON array of "id", "name" and "picture") becomes
        /// FbFriendsList and goes out on "Data" as "FbFriendsList", with the text as newValue.
        /// </summary>
        public void GetFriendsListSuccess(string data)
        {
            FbFriendsList.Clear();
            JsonData list = JsonMapper.ToObject(data);
            for (int i = 0; i < list.Count; i++)
            {
                FbFriendsList.Add(new FbFriendsInfo { Id = list[i]["id"].ToString(), Name = list[i]["name"].ToString(), IconAddress = list[i]["picture"].ToString() });
            }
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
