/*
 * Keeps three in-memory lists of friends, friend requests and recommended players, plus the last
 * search result, in sync with the game server. Public methods check local limits, then send a
 * named command to the server. OnServerMessage routes each reply with the same name to a matching
 * handler through the shared HandleServerCallBack field. Only successful replies reach that
 * handler, which updates the lists, shows a notice and casts a "Data" event so the UI can redraw.
 * Two pushed events, newFriendRequest and newFriend, are applied directly without a success check.
 * The login or refresh payload from AccountManager rebuilds all three lists at once.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using XLua;


namespace IxdeZo.Data
{
    /// <summary>
    /// The XLua attributes expose this class to Lua and allow hotfix patching. All state lives in
    /// the public lists and fields below and is changed only on the thread that raises the server
    /// and account events.
    /// </summary>
    [LuaCallCSharp]
    [Hotfix]
    public class FriendsManager : Singleton<FriendsManager>
    {
        /// <summary>
        /// Set from a searchFriend reply. Cleared to null once a friend request to that same UUID
        /// is confirmed, so a player who was just asked is not shown again as a search hit.
        /// </summary>
        public FriendInfo SearchedFriend;

        //玩家好友列表
        public List<FriendInfo> FriendsList;
        //收到的好友申请列表
        public List<FriendRequestInfo> FriendRequestList;
        //好友推荐列表
        public List<FriendInfo> RecommendFriendList;

        /// <summary>
        /// The lists start empty rather than null, so UI code that reads them before the first
        /// login payload sees zero entries. HandleLoginOrRefreshEvent clears and refills these same
        /// list objects rather than replacing them.
        /// </summary>
        public FriendsManager()
        {
            FriendsList = new List<FriendInfo>();
            FriendRequestList = new List<FriendRequestInfo>();
            RecommendFriendList = new List<FriendInfo>();
        }


        //服务器操作回调方法
        private delegate void HandleServerCallBackDelegate(JsonData data);

        /// <summary>
        /// One pending reply handler shared by OnServerMessage, which picks it by event name, and
        /// HandleServerCallBackMethod, which invokes it on a successful reply and sets it back to
        /// null after every reply.
        /// </summary>
        private HandleServerCallBackDelegate HandleServerCallBack;

        /// <summary>
        /// Must run before the server sends any friend messages; otherwise replies and the login
        /// payload are never applied. Each call adds another subscription with +=, so calling it
        /// twice makes every handler run twice.
        /// </summary>
        [SingletonData("InitEventListener", new string[] { })]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
            Singleton<AccountManager>.Instance.ServerDataEvent += HandleLoginOrRefreshEvent;
        }

        /// <summary>
        /// For example, an "addFriend" reply sets HandleServerCallBack to HandleAddFriend, and
        /// HandleServerCallBackMethod then checks isSuccess before running it. The names compared
        /// here match the command names the Send calls below use, so each request's reply finds its
        /// handler.
        /// </summary>
        private void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName == "deleteFriend")
            {
                HandleServerCallBack = HandleDeleteFriend;
            }
            if (eventName == "addFriend")
            {
                HandleServerCallBack = HandleAddFriend;
            }
            if (eventName == "sendFriendRequest")
            {
                HandleServerCallBack = HandleSendFriendRequest;
            }
            if (eventName == "searchFriend")
            {
                HandleServerCallBack = HandleSearchFriend;
            }
            if (eventName == "sendFriendCoin")
            {
                HandleServerCallBack = HandleSendFriendCoin;
            }
            if (eventName == "receiveFriendCoin")
            {
                HandleServerCallBack = HandleReceiveFriendCoin;
            }
            if (eventName == "refreshRecomFriend")
            {
                HandleServerCallBack = HandleRefreshRecommendFriendList;
            }
            if (eventName == "getSimpleInfo")
            {
                HandleServerCallBack = HandleShowFriend;
            }
            if (eventName == "ignoreFriend")
            {
                HandleServerCallBack = HandleIgnoreFriend;
            }

            //有返回信息的处理
            if (HandleServerCallBack != null)
            {
                HandleServerCallBackMethod(data);
            }

            //接收新的好友请求
            if (eventName == "newFriendRequest")
            {
                HandleNewFriendRequest(data);
            }
            //接收方处理加好友
            if (eventName == "newFriend")
            {
                HandleNewFriend(data);
            }
        }

        #region 向服务器发送操作命令

        /// <summary>
        /// Both daily and per-friend limits are checked here, but LeftFriCoinSendTime and
        /// IsSendToday change only when HandleSendFriendCoin applies the server's confirmation.
        /// </summary>
        public void SendFriendCoin(FriendInfo friend)
        {
            if (DailyDataManager.Instance.LeftFriCoinSendTime <= 0)
            {
                MessageHelper.ShowShortMessage(
                    LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_115"));
                return;
            }
            if (friend.IsSendToday)
            {
                MessageHelper.ShowShortMessage(
                    LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_117"));
                return;
            }
            JsonData sendData = new JsonData();
            // The server replies with this HeroUUID, which HandleSendFriendCoin uses to find the
            // friend again.
            sendData["HeroUUID"] = friend.UUID;
            sendData["myUUID"] = User.Me.CurHero.HeroUUID;
            ServerManager.Instance.Send("sendFriendCoin", sendData, "sendFriendCoin");
        }

        /// <summary>
        /// Only the daily receive counter is checked locally. The friend's ReceiveState is updated
        /// only once the server confirms.
        /// </summary>
        public void ReceiveFriendCoin(FriendInfo friend)
        {
            if (DailyDataManager.Instance.LeftFriCoinReceiveTime <= 0)
            {
                MessageHelper.ShowShortMessage(
                     LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_116"));
                return;
            }
            JsonData sendData = new JsonData();
            sendData["HeroUUID"] = friend.UUID;
            sendData["myUUID"] = User.Me.CurHero.HeroUUID;
            ServerManager.Instance.Send("receiveFriendCoin", sendData, "receiveFriendCoin");
        }

        /// <summary>
        /// Sends the UUID as given, with no local check. The result comes back as a searchFriend
        /// reply and is stored in SearchedFriend.
        /// </summary>
        public void SearchFriend(string uuid)
        {
            JsonData sendData = new JsonData();
            sendData["HeroUUID"] = uuid;
            ServerManager.Instance.Send("searchFriend", sendData, "searchFriend");
        }

        /// <summary>
        /// Batch form, also used by the single-friend overload. The limit check uses only the
        /// current friend count, so a batch is sent whenever the count is below FriendLimit,
        /// whatever the batch size.
        /// </summary>
        public void SendFriendRequest(List<FriendInfo> recFriendList)
        {
            if (FriendsList.Count >= MonoSingleton<UniData>.Instance.FriendLimit)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_273"));
                return;
            }

            JsonData friendList = new JsonData();
            friendList.SetJsonType(JsonType.Array);
            foreach (FriendInfo friend in recFriendList)
            {
                // Players already marked IsApply are skipped. For example, three recommended
                // players of whom two are already asked produce an array with one entry.
                if (friend.IsApply) continue;

                JsonData friendData = new JsonData();
                friendData["HeroUUID"] = friend.UUID;
                friendList.Add(friendData);
            }

            // If every entry was skipped, or the input list was empty, nothing is sent and no
            // notice is shown.
            if (friendList.Count == 0)
            {
                return;
            }

            JsonData sendData = new JsonData();
            sendData["myUUID"] = User.Me.CurHero.HeroUUID;
            sendData["heroUUIDList"] = friendList;

            ServerManager.Instance.Send("sendFriendRequest", sendData, "sendFriendRequest");
        }

        /// <summary>
        /// Adds two checks the batch form lacks: the target is not the current hero, and the target
        /// is not already in FriendsList. It then wraps the friend in a one-item list and passes it
        /// to the batch form, which checks the limit and IsApply again.
        /// </summary>
        public void SendFriendRequest(FriendInfo friend)
        {
            if (FriendsList.Count >= MonoSingleton<UniData>.Instance.FriendLimit)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_273"));
                return;
            }

            if (friend.UUID == User.Me.CurHero.HeroUUID)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_274"));
                return;
            }
            FriendInfo theFriend = FriendsList.Find(t => t.UUID == friend.UUID);
            if(theFriend != null)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_87"));
                return;
            }
            else
            {
                List<FriendInfo> recFriendList = new List<FriendInfo>();
                recFriendList.Add(friend);
                Singleton<FriendsManager>.Instance.SendFriendRequest(recFriendList);
            }
        }

        /// <summary>
        /// Accepting a request needs a free friend slot. If the requester is already a friend, the
        /// request is dropped locally without asking the server.
        /// </summary>
        public void PassFriendRequest(FriendRequestInfo requestInfo)
        {
            if (FriendsList.Count >= MonoSingleton<UniData>.Instance.FriendLimit)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_273"));
                return;
            }

            FriendInfo theFriend = FriendsList.Find(t => t.UUID == requestInfo.UUID);
            if (theFriend != null)
            {
                //设置请求已处理
                FriendRequestInfo theRequest = FriendRequestList.Find(t => t.FriendRequestId == requestInfo.FriendRequestId);
                FriendRequestList.Remove(theRequest);

                //刷新界面
                Singleton<MessageManager>.Instance.CastEvent("Data", "ignoreFriend");
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_182"));
                return;
            }

            JsonData sendData = new JsonData();
            sendData["myUUID"] = User.Me.CurHero.HeroUUID;
            sendData["targetUUID"] = requestInfo.UUID;
            // The server echoes friendRequestId back in its reply, and HandleAddFriend uses it to
            // remove the request it has just accepted.
            sendData["friendRequestId"] = requestInfo.FriendRequestId;

            ServerManager.Instance.Send("addFriend", sendData, "addFriend");
        }

        /// <summary>
        /// No local check is made. The request stays in FriendRequestList until HandleIgnoreFriend
        /// receives the server's reply.
        /// </summary>
        public void IgnoreFriendRequest(FriendRequestInfo requestInfo)
        {
            JsonData sendData = new JsonData();
            sendData["myUUID"] = User.Me.CurHero.HeroUUID;
            sendData["friendRequestId"] = requestInfo.FriendRequestId;
            ServerManager.Instance.Send("ignoreFriend", sendData, "ignoreFriend");
        }

        /// <summary>
        /// An empty input still sends a deleteFriend command, with an empty array. Friends are
        /// removed only when HandleDeleteFriend runs.
        /// </summary>
        public void DeleteFriend(List<FriendInfo> friendList)
        {
            JsonData heroList = new JsonData();
            heroList.SetJsonType(JsonType.Array);
            foreach (FriendInfo friend in friendList)
            {
                JsonData friendHero = new JsonData();
                friendHero["HeroUUID"] = friend.UUID;

                heroList.Add(friendHero);
            }

            JsonData sendData = new JsonData();
            sendData["myUUID"] = User.Me.CurHero.HeroUUID;
            sendData["heroUUIDList"] = heroList;

            ServerManager.Instance.Send("deleteFriend", sendData, "deleteFriend");
        }

        /// <summary>
        /// The reply is handled by HandleRefreshRecommendFriendList, which reads RecomFriendList
        /// from the reply just as it does from the login payload.
        /// </summary>
        public void SendRefreshRecFriend()
        {
            JsonData sendData = new JsonData();
            sendData["myUUID"] = User.Me.CurHero.HeroUUID;
            ServerManager.Instance.Send("refreshRecomFriend", sendData, "refreshRecomFriend");
        }

        /// <summary>
        /// All ShowSimpleInfo overloads send the same command and differ only in the IsRankData
        /// flag: 1 here, chosen by the caller in the next overload, and 0 for a bare UUID or a
        /// friend request. HandleShowFriend reads the flag back from the reply and passes it to the
        /// popup as InfoType.
        /// </summary>
        public void ShowSimpleInfo(FriendInfo theFriend)
        {
            JsonData sendData = new JsonData();
            sendData["HeroUUID"] = theFriend.UUID;
            sendData["IsRankData"] = 1;
            ServerManager.Instance.Send("getSimpleInfo", sendData, "getSimpleInfo");
        }
        public void ShowSimpleInfo(FriendInfo theFriend,int infoType)
        {
            JsonData sendData = new JsonData();
            sendData["HeroUUID"] = theFriend.UUID;
            sendData["IsRankData"] = infoType;
            ServerManager.Instance.Send("getSimpleInfo", sendData, "getSimpleInfo");
        }

        public void ShowSimpleInfo(string HeroUUID)
        {
            JsonData sendData = new JsonData();
            sendData["HeroUUID"] = HeroUUID;
            sendData["IsRankData"] = 0;
            ServerManager.Instance.Send("getSimpleInfo", sendData, "getSimpleInfo");
        }

        public void ShowSimpleInfo(FriendRequestInfo theFriend)
        {
            JsonData sendData = new JsonData();
            sendData["HeroUUID"] = theFriend.UUID;
            sendData["IsRankData"] = 0;
            ServerManager.Instance.Send("getSimpleInfo", sendData, "getSimpleInfo");
        }

        #endregion

        #region 处理服务器返回的请求的回调

        //服务器返回信息的处理
        private void HandleServerCallBackMethod(JsonData data)
        {
            // The handler is run only when isSuccess is true, and is cleared either way. On
            // failure, the server's error text is shown as it is, and no list is changed.
            bool isSuccess = (bool)data["isSuccess"];
            if (isSuccess)
            {
                HandleServerCallBack(data);
                HandleServerCallBack = null;
            }
            else
            {
                HandleServerCallBack = null;
                string error = data["error"].ToString();
                MessageHelper.ShowShortMessage(error);
            }
        }

        //赠送好友金币后的处理
        private void HandleSendFriendCoin(JsonData data)
        {
            {
                // Likability is parsed before the friend lookup, so a reply without it fails even
                // for a friend who is not in the list. The daily send counter goes down only when
                // the friend is found, but the notice and event are sent either way.
                string uuid = data["HeroUUID"].ToString();
                FriendInfo theFriend = FriendsList.Find(f => f.UUID == uuid);
                int newLikability = int.Parse(data["Likability"].ToString());
                if(theFriend != null)
                {
                    theFriend.IsSendToday = true;
                    --DailyDataManager.Instance.LeftFriCoinSendTime;
                    theFriend.Likability = newLikability;
                }

            }
            MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_113"));
            // The event carries newValue = 1 in a hash for its listeners.
            Singleton<MessageManager>.Instance.CastEvent("Data", "sendFriendCoin", FensaVel.UI.MMUIHelper.Hash("newValue", 1));
        }
        //领取好友金币后的处理
        private void HandleReceiveFriendCoin(JsonData data)
        {
            {
                // The friend's coin is credited only when the friend is still in the list. For
                // example, with FriendCoin at 100 and SendFriendCoinNumOnce at 5, the hero ends
                // with 105, and the daily receive counter drops by one.
                string uuid = data["HeroUUID"].ToString();
                FriendInfo theFriend = FriendsList.Find(f => f.UUID == uuid);

                if(theFriend!=null)
                {
                    theFriend.ReceiveState = ReceiveState.Received;

                    HeroInfo heroInfo = User.Me.CurHero;
                    heroInfo.FriendCoin += Singleton<CommonData>.Instance.SendFriendCoinNumOnce;
                    --DailyDataManager.Instance.LeftFriCoinReceiveTime;
                }
            }
            MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_114"));
            Singleton<MessageManager>.Instance.CastEvent("Data", "receiveFriendCoin");
        }

        //处理搜索好友请求
        private void HandleSearchFriend(JsonData data)
        {
            // Uses the recommended-friend parser, so an isApply flag in the reply marks whether a
            // request to this player is already pending.
            SearchedFriend = CreateRecomFriendInfo(data);
            Singleton<MessageManager>.Instance.CastEvent("Data", "searchFriend");
        }

        //发送好友申请后处理
        private void HandleSendFriendRequest(JsonData data)
        {
            // Marking IsApply on recommended players makes later batch sends skip them. A UUID
            // that is not in the list is ignored.
            JsonData heroList = data["HeroUUIDList"];
            for (int i = 0; i < heroList.Count; i++)
            {
                string uuid = heroList[i]["HeroUUID"].ToString();

                FriendInfo recFriend = RecommendFriendList.Find(f => f.UUID == uuid);
                if (recFriend != null)
                {
                    // This second Find returns the same object as recFriend and sets its flag.
                    RecommendFriendList.Find(t => t.UUID == recFriend.UUID).IsApply = true;
                }

                if (SearchedFriend != null && SearchedFriend.UUID == uuid)
                {
                    SearchedFriend = null;
                }
            }

            MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_106"));
            Singleton<MessageManager>.Instance.CastEvent("Data", "sendFriendRequest");
        }

        //处理删除好友回调
        private void HandleDeleteFriend(JsonData data)
        {
            // Each UUID the server reports as deleted is removed. If it is not in FriendsList,
            // Find returns null and List.Remove(null) returns false, so the entry is skipped.
            JsonData hero = data["HeroUUIDList"];
            for (int i = 0; i < hero.Count; i++)
            {
                string uuid = hero[i]["HeroUUID"].ToString();
                FriendInfo theFriend = FriendsList.Find(f => f.UUID == uuid);

                FriendsList.Remove(theFriend);
            }

            MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_102"));
            Singleton<MessageManager>.Instance.CastEvent("Data", "deleteFriend");
        }

        //处理添加好友回馈
        private void HandleAddFriend(JsonData data)
        {
            {
                // The new friend is added without a duplicate check; only HandleNewFriend checks
                // for an existing UUID. The accepted request is then matched by the echoed
                // friendRequestId and removed.
                FriendInfo newFriend = CreateFriendInfo(data);
                FriendsList.Add(newFriend);

                string requestId = data["friendRequestId"].ToString();
                FriendRequestInfo theRequest = FriendRequestList.Find(fr => fr.FriendRequestId == requestId);

                FriendRequestList.Remove(theRequest);
            }

            MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_104"));
            Singleton<MessageManager>.Instance.CastEvent("Data", "addFriend");
        }

        //处理拒绝好友回调
        private void HandleIgnoreFriend(JsonData data)
        {
            {
                // The request is removed only after the server confirms. No notice is shown here,
                // only the event.
                string friendRequestId = data["friendRequestId"].ToString();
                FriendRequestInfo theRequest = FriendRequestList.Find(t => t.FriendRequestId == friendRequestId);
                FriendRequestList.Remove(theRequest);
            }
            Singleton<MessageManager>.Instance.CastEvent("Data", "ignoreFriend");
        }

        #endregion

        #region 接收服务器推流处理

        //收到新的好友申请
        private void HandleNewFriendRequest(JsonData data)
        {
            // Each pushed request is added as received. Its RequestId becomes the FriendRequestId
            // that PassFriendRequest and IgnoreFriendRequest later send.
            FriendRequestInfo requestInfo = CreateFriendRequestInfo(data);
            FriendRequestList.Add(requestInfo);

            Singleton<MessageManager>.Instance.CastEvent("Data", "newFriendRequest");
        }

        //特定的客户端刷新新的好友
        private void HandleNewFriend(JsonData data)
        {
            {
                // Runs when another player's accept reaches this client. The friend is added only
                // if the UUID is not already listed. This path shows a notice with the friend's
                // name but casts no event.
                FriendInfo newFriend = CreateFriendInfo(data);
                FriendInfo theFriend = FriendsList.Find(friend => friend.UUID == newFriend.UUID);
                if (theFriend == null)
                {
                    FriendsList.Add(newFriend);
                    MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_275", newFriend.Name));
                }
            }
        }
        #endregion

        //刷新各种列表方法
        //显示好友详情
        private void HandleShowFriend(JsonData data)
        {

            // The profile reply is nested under simpleInfo. The four Refresh calls each read their
            // own part of that same object before the popup opens with the hero, its genius slots
            // and the echoed IsRankData value.
            var tdata = data["simpleInfo"];
            PvpSimpleInfo msg = new PvpSimpleInfo(tdata);
            msg.RefreshGeniusSlot(tdata);
            msg.RefreshFashionData(tdata);
            msg.RefreshPetData(tdata);
            msg.RefreshGuildData(tdata);
            int theInfoType = int.Parse(tdata["IsRankData"].ToString());

            FensaVel.UI.MMUIManager.Instance.OpenWindow("CommonHeroInfoPopup",
                FensaVel.UI.MMUIHelper.Hash("Hero", msg,
                "GeniusList", msg.GeniusSlotInfo,
                "InfoType", theInfoType));
        }
        //初始化各种列表，使用服务器推送消息
        private void HandleLoginOrRefreshEvent(JsonData data)
        {
            // Runs on login and refresh. Each list is rebuilt on its own from its key in the same
            // payload, so a malformed array in one leaves the other two updated.
            HandleRefreshFriendsList(data);
            HandleRefreshFriendRequestList(data);
            HandleRefreshRecommendFriendList(data);
        }
       
        //处理刷新好友列表请求
        private void HandleRefreshFriendsList(JsonData data)
        {
            JsonData DataList = data["FriendList"];
            if (DataList.GetJsonType() == JsonType.Array)
            {
                // The list is cleared only after the value has been confirmed to be an array. Any
                // other type leaves the old entries in place and just logs an error.
                FriendsList.Clear();
                for (int i = 0; i < DataList.Count; i++)
                {
                    FriendInfo theFriend = CreateFriendInfo(DataList[i]);
                    FriendsList.Add(theFriend);
                }
            }
            else
            {
                Debug.LogError("Invalid jsonArray data when refresh frineds");
            }
        }

        //处理刷新好友申请列表请求
        private void HandleRefreshFriendRequestList(JsonData data)
        {
            JsonData DataList = data["FriendRequestList"];
            if (DataList.GetJsonType() == JsonType.Array)
            {
                // The same clear-then-rebuild rule applies as for the friend list: a non-array
                // value keeps the previous requests.
                FriendRequestList.Clear();
                for (int i = 0; i < DataList.Count; i++)
                {
                    FriendRequestInfo theInfo = CreateFriendRequestInfo(DataList[i]);
                    FriendRequestList.Add(theInfo);
                }
            }
            else
            {
                Debug.LogError("Invalid jsonArray data when refresh friend request");
            }
        }

        //刷新推荐好友列表
        private void HandleRefreshRecommendFriendList(JsonData data)
        {
            JsonData DataList = data["RecomFriendList"];
            if (DataList.GetJsonType() == JsonType.Array)
            {
                RecommendFriendList.Clear();
                for (int i = 0; i < DataList.Count; i++)
                {
                    FriendInfo theInfo = CreateRecomFriendInfo(DataList[i]);
                    RecommendFriendList.Add(theInfo);
                }
                // This is the only refresh that casts an event. It fires both on login and after a
                // refreshRecomFriend reply, so the recommendation panel redraws in both cases.
                Singleton<MessageManager>.Instance.CastEvent("Data", "refreshRecFriendList");
            }
            else
            {
                Debug.LogError("Invalid jsonArray data when refresh recommend friend request");
            }
        }


        //根据服务器返回的信息构造FriendInfo
        private FriendInfo CreateFriendInfo(JsonData data)
        {
            // HeroUUID, Name, HeroType, Power, CurLevel, OfflineTime, IsSendToday and ReceiveState
            // must be present and parseable, or the parse throws. Likability, UpgradeLevel,
            // CardType and Privilege are optional and default to 0 when absent.
            string uuid = data["HeroUUID"].ToString();
            string name = data["Name"].ToString();
            HeroType type = (HeroType)System.Enum.Parse(
                typeof(HeroType), data["HeroType"].ToString());
            int power = int.Parse(data["Power"].ToString());
            int level = int.Parse(data["CurLevel"].ToString());

            int likability = 0;
            // JsonData is cast to IDictionary because its Contains method tests whether a key is
            // present. Reading a missing key directly would not simply give a default value.
            if (((System.Collections.IDictionary)data).Contains("Likability"))
                likability = int.Parse(data["Likability"].ToString());
            int upgradeLevel = 0;
            if (((System.Collections.IDictionary)data).Contains("UpgradeLevel"))//判断是否含有upgrade
                upgradeLevel = int.Parse(data["UpgradeLevel"].ToString());
            int cardType = 0;
            if (((System.Collections.IDictionary)data).Contains("CardType"))//判断是否含有cardtype
                cardType = int.Parse(data["CardType"].ToString());
            int vipPrivilege = 0;
            if (((System.Collections.IDictionary)data).Contains("Privilege"))
                vipPrivilege =int.Parse(data["Privilege"].ToString());
            DateTime offlineTime = TimeHelper.TimeStampToDateTime(data["OfflineTime"].ToString());

            // IsSendToday must be a JSON boolean for this explicit cast. ReceiveState arrives as a
            // number and is passed on as an int.
            bool isSendToday = (bool)data["IsSendToday"];
            int receiveState = int.Parse(data["ReceiveState"].ToString());

            var friend=  new FriendInfo(uuid, name, type, power, level, offlineTime, isSendToday, receiveState, likability, cardType,vipPrivilege,upgradeLevel
                );
            return friend;
        }

        //创建FriendRequestInfo
        private FriendRequestInfo CreateFriendRequestInfo(JsonData data)
        {
            // The request id comes from the key RequestId here, while commands and replies use
            // friendRequestId. Requests carry no likability or coin state.
            string requestUuid = data["RequestId"].ToString();
            string uuid = data["HeroUUID"].ToString();
            string name = data["Name"].ToString();
            HeroType type = (HeroType)System.Enum.Parse(
                typeof(HeroType), data["HeroType"].ToString());
            int power = int.Parse(data["Power"].ToString());
            int level = int.Parse(data["CurLevel"].ToString());
            int upgradeLevel = 0;
            if (((System.Collections.IDictionary)data).Contains("UpgradeLevel"))//判断是否含有upgrade
                upgradeLevel = int.Parse(data["UpgradeLevel"].ToString());
            int cardType = 0;
            if (((System.Collections.IDictionary)data).Contains("CardType"))//判断是否含有cardtype
                cardType = int.Parse(data["CardType"].ToString());
            int vipPrivilege = 0;
            if (((System.Collections.IDictionary)data).Contains("Privilege"))
                vipPrivilege = int.Parse(data["Privilege"].ToString());
            DateTime offlineTime = TimeHelper.TimeStampToDateTime(data["OfflineTime"].ToString());

            FriendRequestInfo info = new FriendRequestInfo(requestUuid, uuid, name,
                type, power, level, offlineTime, cardType, vipPrivilege, upgradeLevel);
            return info;
        }

        //创建推荐好友
        private FriendInfo CreateRecomFriendInfo(JsonData data)
        {
            // Uses the shorter FriendInfo constructor, with no coin or likability fields. Serves
            // both recommended players and search results.
            string uuid = data["HeroUUID"].ToString();
            string name = data["Name"].ToString();
            HeroType type = (HeroType)System.Enum.Parse(
                typeof(HeroType), data["HeroType"].ToString());
            int power = int.Parse(data["Power"].ToString());
            int level = int.Parse(data["CurLevel"].ToString());

            int upgradeLevel = 0;
            if (((System.Collections.IDictionary)data).Contains("UpgradeLevel"))//判断是否含有upgrade
                upgradeLevel = int.Parse(data["UpgradeLevel"].ToString());
            int cardType = 0;
            if (((System.Collections.IDictionary)data).Contains("CardType"))//判断是否含有cardtype
                cardType = int.Parse(data["CardType"].ToString());
            int vipPrivilege = 0;
            if (((System.Collections.IDictionary)data).Contains("Privilege"))
                vipPrivilege = int.Parse(data["Privilege"].ToString());
            DateTime offlineTime = TimeHelper.TimeStampToDateTime(data["OfflineTime"].ToString());

            FriendInfo info = new FriendInfo(uuid, name, type, power, level,
                offlineTime, cardType, vipPrivilege,upgradeLevel);

            // isApply is parsed from its string form, so it must read as a boolean. When it is
            // absent, the value set by the constructor is kept.
            if (((System.Collections.IDictionary)data).Contains("isApply"))
                info.IsApply = bool.Parse(data["isApply"].ToString());
            return info;
        }
    }
}
