using System.Collections.Generic;
using IxdeZo.UI;
using LitJson;
using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// The chat rooms: the lines of the room that is shown (sent with "sendChatMessage", pushed by
    /// the server as "chatMessage"; each new line is cast on "Data" as "NewChatLine"), the emotions
    /// that a line may hold, the last two lines that the hero sent, the red packs sent into the
    /// rooms and the hero's black list (kept in the hero's local saves).
    /// </summary>
    public class ChatRoomDataManager : Singleton<ChatRoomDataManager>
    {
        private const string BlackListKey = "BlackList";

        /// <summary>
        /// Whether the guild's room is shown rather than the world's.
        /// </summary>
        public bool isInGuildRoom;

        private List<BlackListInfo> _blackList;

        public List<ChatLineData> ChatLineList = new List<ChatLineData>();
        public ChatterAuthor MyAuthor = ChatterAuthor.normal;
        public string p1chatline;
        public string p2chatline;

        /// <summary>
        /// The world heights between which an emotion of a chat line shows (the chat list's view).
        /// </summary>
        public float EmotionTopThreshold = float.MaxValue;
        public float EmotionBottomThreshold = float.MinValue;

        /// <summary>
        /// The room shown, its red-pack lines and the red pack that the hero opened (the red-pack
        /// popups read them).
        /// </summary>
        public ChatRoomData CurrentRoomData = new ChatRoomData();
        public List<ChatLineData> RedPackResultList = new List<ChatLineData>();
        public LuckyPackState waitingPack;

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
        }

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            _blackList = null;
        }

        public List<BlackListInfo> BlackList
        {
            get
            {
                if (_blackList == null)
                {
                    _blackList = LocalSaveDataManager.Instance.LoadHeroDataList<BlackListInfo>(BlackListKey) ?? new List<BlackListInfo>();
                }
                return _blackList;
            }
        }

        /// <summary>
        /// The sender's lines (its red packs too) leave the chat, and its later lines are not taken.
        /// </summary>
        public void AddToBlackList(string uuid, string name, HeroType heroType)
        {
            ChatLineList.RemoveAll(line => line.SenderUUID == uuid);
            RedPackResultList.RemoveAll(line => line.SenderUUID == uuid);
            Singleton<MessageManager>.Instance.CastEvent("Data", "NewChatLine");
            if (BlackList.Exists(t => t.UUID == uuid))
            {
                return;
            }
            BlackList.Add(new BlackListInfo { UUID = uuid, Name = name, HeroType = heroType });
            LocalSaveDataManager.Instance.SaveHeroData(BlackListKey, BlackList);
        }

        public void RemoveFromBlackList(string uuid)
        {
            BlackList.RemoveAll(t => t.UUID == uuid);
            LocalSaveDataManager.Instance.SaveHeroData(BlackListKey, BlackList);
        }

        public void SendAChatMessage(ChatLineData line)
        {
            JsonData sendData = new JsonData();
            sendData["SenderUUID"] = line.SenderUUID;
            sendData["SenderName"] = line.SenderName;
            sendData["Privilege"] = line.SendUserLevel;
            sendData["HeroType"] = line.SenderHeroType.ToString();
            sendData["Content"] = line.Content;
            sendData["IsVoice"] = line.IsVoiceMessage;
            sendData["FileId"] = line.VoiceMsgFileId;
            sendData["Length"] = line.VoiceMsgLength;
            sendData["IsGuildRoom"] = isInGuildRoom;
            MonoSingleton<ServerManager>.Instance.Send("sendChatMessage", sendData);
        }

        /// <summary>
        /// How many emotions (the texts of LocalData's emotion list) the line holds.
        /// </summary>
        public int CountEmotion(string line)
        {
            int count = 0;
            foreach (EmotionBaseInfo emotion in MonoSingleton<LocalData>.Instance.EmotionInfoList)
            {
                for (int i = line.IndexOf(emotion.EmoText); i != -1; i = line.IndexOf(emotion.EmoText, i + emotion.EmoText.Length))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The view of an emotion, or of a piece of text ("labelPrefeb"), by its prefab name.
        /// </summary>
        public GameObject GetEmotion(string prefebName)
        {
            return (GameObject)Resources.Load("NewResource/Prefab/UI/Emotion/" + prefebName);
        }

        public void BanAPlayer(string uuid)
        {
            JsonData sendData = new JsonData();
            sendData["HeroUUID"] = uuid;
            MonoSingleton<ServerManager>.Instance.Send("banChatPlayer", sendData);
        }

        /// <summary>
        /// Sends a red pack into the world's room: "sendRedPack" with its text, the number of
        /// shares, the diamonds it hands out and its size.
        /// </summary>
        public void SendRedPack(string content, int totalNum, int totalDiamond, RedPackTypeEnum type)
        {
            MonoSingleton<ServerManager>.Instance.Send("sendRedPack", GetRedPackJson(content, totalNum, totalDiamond, type), "sendRedPack");
        }

        /// <summary>
        /// The same, into the guild's room ("sendGuildRedPack").
        /// </summary>
        public void SendGuildRedPack(string content, int totalNum, int totalDiamond, RedPackTypeEnum type)
        {
            MonoSingleton<ServerManager>.Instance.Send("sendGuildRedPack", GetRedPackJson(content, totalNum, totalDiamond, type), "sendGuildRedPack");
        }

        private JsonData GetRedPackJson(string content, int totalNum, int totalDiamond, RedPackTypeEnum type)
        {
            JsonData jd = new JsonData();
            jd["HeroUUID"] = User.Me.CurHero.HeroUUID;
            jd["Content"] = content;
            jd["TotalNum"] = totalNum;
            jd["TotalDiamond"] = totalDiamond;
            jd["RedPackType"] = type.ToString();
            return jd;
        }

        /// <summary>
        /// Asks to open the red pack of a chat line ("openRedPack").
        /// </summary>
        public void OpenRedPack(string redPackID)
        {
            JsonData jd = new JsonData();
            jd["HeroUUID"] = User.Me.CurHero.HeroUUID;
            jd["RedPackID"] = redPackID;
            MonoSingleton<ServerManager>.Instance.Send("openRedPack", jd, "openRedPack");
        }

        /// <summary>
        /// Asks for the diamonds that the opened red pack gave the hero ("getRedPackDiamond"), once.
        /// </summary>
        public void GetRedPackDiamond(string redPackID, int diamondCount)
        {
            waitingPack.isDiamondGet = true;
            JsonData jd = new JsonData();
            jd["HeroUUID"] = User.Me.CurHero.HeroUUID;
            jd["RedPackID"] = redPackID;
            jd["DiamondCount"] = diamondCount;
            MonoSingleton<ServerManager>.Instance.Send("getRedPackDiamond", jd, "getRedPackDiamond");
        }

        private void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName == "chatMessage")
            {
                HandleChatMessage(data);
                return;
            }
            if (eventName == "openRedPack")
            {
                HandleOpenRedPack(data);
                return;
            }
            if (eventName == "getRedPackDiamond")
            {
                User.Me.CurHero.Diamond += int.Parse(data["DiamondCount"].ToString());
                return;
            }
            if (eventName != "sendRedPack" && eventName != "sendGuildRedPack")
            {
                return;
            }
            // A sent red pack's reply carries "isSuccess" and the "TotalDiamond" it hands out,
            // which the hero pays; the send popup closes and "SendRedPack" is cast on "Data". A
            // refused one carries "error".
            if (!bool.Parse(data["isSuccess"].ToString()))
            {
                MessageHelper.ShowShortMessage(data["error"].ToString());
                return;
            }
            User.Me.CurHero.Diamond -= int.Parse(data["TotalDiamond"].ToString());
            FensaVel.UI.MMUIManager.Instance.CloseWindow("RedPackSendPopup");
            Singleton<MessageManager>.Instance.CastEvent("Data", "SendRedPack");
        }

        /// <summary>
        /// A line that the server pushes into the room, unless its sender is on the black list.
        /// </summary>
        private void HandleChatMessage(JsonData data)
        {
            string senderUUID = data["SenderUUID"].ToString();
            if (BlackList.Exists(t => t.UUID == senderUUID))
            {
                return;
            }
            HeroType type = (HeroType)System.Enum.Parse(typeof(HeroType), data["HeroType"].ToString());
            ChatLineData line = new ChatLineData(data["SenderName"].ToString(), int.Parse(data["Privilege"].ToString()),
                data["Content"].ToString(), senderUUID, TimeHelper.TimeStampToDateTime(data["Time"].ToString()), isInGuildRoom, type,
                (bool)data["IsVoice"], data["FileId"].ToString(), int.Parse(data["Length"].ToString()));
            if (data.ContainsKey("RedPackID"))
            {
                line.chatLineType = ChatLineTypeEnum.redpack;
                line.RedPackID = data["RedPackID"].ToString();
                line.RedPackTotal = int.Parse(data["RedPackTotal"].ToString());
                line.RedPackType = (RedPackTypeEnum)System.Enum.Parse(typeof(RedPackTypeEnum), data["RedPackType"].ToString());
                RedPackResultList.Add(line);
            }
            ChatLineList.Add(line);
            Singleton<MessageManager>.Instance.CastEvent("Data", "NewChatLine");
        }

        /// <summary>
        /// The state of the red pack that the hero opened: it becomes the waiting pack, which
        /// RedPackOpenPopup shows (and claims the hero's share from).
        /// </summary>
        private void HandleOpenRedPack(JsonData data)
        {
            LuckyPackState pack = new LuckyPackState();
            pack.RedPackID = data["RedPackID"].ToString();
            pack.SenderName = data["SenderName"].ToString();
            pack.SenderHeroType = (HeroType)System.Enum.Parse(typeof(HeroType), data["HeroType"].ToString());
            pack.Content = data["Content"].ToString();
            pack.RedPackType = (RedPackTypeEnum)System.Enum.Parse(typeof(RedPackTypeEnum), data["RedPackType"].ToString());
            pack.MyDiamondCount = int.Parse(data["MyDiamondCount"].ToString());
            pack.curAttenderCount = int.Parse(data["AttenderCount"].ToString());
            pack.AttenderTotal = int.Parse(data["AttenderTotal"].ToString());
            pack.curDiamondOut = int.Parse(data["DiamondOut"].ToString());
            pack.RedPackTotal = int.Parse(data["RedPackTotal"].ToString());
            foreach (JsonData log in data["LogList"])
            {
                pack.LogList.Add(new LuckyPackLog { Name = log["Name"].ToString(), DiamondNum = int.Parse(log["DiamondNum"].ToString()) });
            }
            waitingPack = pack;
            FensaVel.UI.MMUIManager.Instance.OpenWindow("RedPackOpenPopup");
        }
    }
}
