using System.Collections.Generic;
using FensaVel.UI;
using IxdeZo.UI;
using LitJson;
using UnityEngine;

namespace IxdeZo.Data
{
    /// <summary>
    /// The chat: the lines of the room that the hero is in (sent with "sendChatMessage", pushed by
    /// the server as "chatMessage"), the emotions that a line may hold, the hero's black list and
    /// the last two lines that it sent. Each new line is cast on "Data" as "NewChatLine".
    /// </summary>
    public class ChatRoomDataManager : Singleton<ChatRoomDataManager>
    {
        public List<ChatLineData> ChatLineList = new List<ChatLineData>();
        public List<string> BlackList = new List<string>();
        public bool isInGuildRoom;
        public ChatterAuthor MyAuthor = ChatterAuthor.normal;
        public string p1chatline;
        public string p2chatline;

        /// <summary>
        /// The world heights between which an emotion of a chat line shows (the chat list's view).
        /// </summary>
        public float EmotionTopThreshold = float.MaxValue;
        public float EmotionBottomThreshold = float.MinValue;

        [SingletonData("InitEventListener", new string[] { })]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
        }

        private void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName != "chatMessage")
            {
                return;
            }
            string senderUUID = data["SenderUUID"].ToString();
            if (BlackList.Contains(senderUUID))
            {
                return;
            }
            HeroType type = (HeroType)System.Enum.Parse(typeof(HeroType), data["HeroType"].ToString());
            ChatLineData line = new ChatLineData(data["SenderName"].ToString(), int.Parse(data["Privilege"].ToString()),
                data["Content"].ToString(), senderUUID, TimeHelper.TimeStampToDateTime(data["Time"].ToString()), isInGuildRoom, type,
                (bool)data["IsVoice"], data["FileId"].ToString(), int.Parse(data["Length"].ToString()));
            ChatLineList.Add(line);
            MessageManager.Instance.CastEvent("Data", "NewChatLine");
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

        /// <summary>
        /// The sender's lines go, and its later lines are not taken.
        /// </summary>
        public void AddToBlackList(string uuid, string name, HeroType type)
        {
            if (!BlackList.Contains(uuid))
            {
                BlackList.Add(uuid);
            }
            ChatLineList.RemoveAll(line => line.SenderUUID == uuid);
            MessageManager.Instance.CastEvent("Data", "NewChatLine");
        }

        public void BanAPlayer(string uuid)
        {
            JsonData sendData = new JsonData();
            sendData["HeroUUID"] = uuid;
            MonoSingleton<ServerManager>.Instance.Send("banChatPlayer", sendData);
        }
    }
}
