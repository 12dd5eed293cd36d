using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// One line of the chat: who sent it, when, to which room, and its text, or the recorded voice
    /// message's file id and length. A red-pack line also carries the pack that it announces.
    /// </summary>
    public class ChatLineData
    {
        public string SenderName;
        public int SendUserLevel;
        public string Content;
        public string SenderUUID;
        public DateTime SendTime;
        public bool IsGuildLine;
        public HeroType SenderHeroType;
        public bool IsVoiceMessage;
        public string VoiceMsgFileId;
        public int VoiceMsgLength;
        public ChatLineTypeEnum chatLineType;
        public string RedPackID;
        public int RedPackTotal;
        public RedPackTypeEnum RedPackType;

        public ChatLineData()
        {
        }

        public ChatLineData(string senderName, int sendUserLevel, string content, string senderUUID, DateTime sendTime,
            bool isGuildLine, HeroType senderHeroType, bool isVoiceMessage, string voiceMsgFileId, int voiceMsgLength)
        {
            SenderName = senderName;
            SendUserLevel = sendUserLevel;
            Content = content;
            SenderUUID = senderUUID;
            SendTime = sendTime;
            IsGuildLine = isGuildLine;
            SenderHeroType = senderHeroType;
            IsVoiceMessage = isVoiceMessage;
            VoiceMsgFileId = voiceMsgFileId;
            VoiceMsgLength = voiceMsgLength;
        }
    }
}
