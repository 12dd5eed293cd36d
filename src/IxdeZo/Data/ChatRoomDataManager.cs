using System.Collections.Generic;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The chat rooms: which one is shown, the red packs sent into them and the hero's black list
    /// (kept in the hero's local saves).
    /// </summary>
    public class ChatRoomDataManager : Singleton<ChatRoomDataManager>
    {
        private const string BlackListKey = "BlackList";

        /// <summary>
        /// Whether the guild's room is shown rather than the world's.
        /// </summary>
        public bool isInGuildRoom;

        private List<BlackListInfo> _blackList;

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

        public void AddToBlackList(string uuid, string name, HeroType heroType)
        {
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
        /// A sent red pack's reply carries "isSuccess" and the "TotalDiamond" it hands out, which
        /// the hero pays; the send popup closes and "SendRedPack" is cast on "Data". A refused one
        /// carries "error".
        /// </summary>
        private void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName != "sendRedPack" && eventName != "sendGuildRedPack")
            {
                return;
            }
            if (!bool.Parse(data["isSuccess"].ToString()))
            {
                MessageHelper.ShowShortMessage(data["error"].ToString());
                return;
            }
            User.Me.CurHero.Diamond -= int.Parse(data["TotalDiamond"].ToString());
            FensaVel.UI.MMUIManager.Instance.CloseWindow("RedPackSendPopup");
            Singleton<MessageManager>.Instance.CastEvent("Data", "SendRedPack");
        }
    }
}
