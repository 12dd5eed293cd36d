/*
 * Holds another player's hero for the friend lists, filled by one of two constructors: the longer
 * one chains to the shorter one for the identity, power, level and card fields, then adds today's
 * coin state and likability.
 */
using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// Another player's hero as the friend lists show it: a friend (with today's coin state and
    /// likability), a recommended player or a search hit (with IsApply once asked).
    /// </summary>
    public class FriendInfo
    {
        public string UUID;
        public string Name;
        public HeroType HType;
        public int Power;
        public int CurLevel;
        public DateTime OfflineTime;
        public bool IsSendToday;
        public ReceiveState ReceiveState;
        public int Likability;
        public int CardType;
        public int Privilege;
        public int UpgradeLevel;
        /// <summary>
        /// RebornLevel, FrameId and IsApply are set by neither constructor, so they keep their
        /// defaults (0, 0, false) until assigned afterwards.
        /// </summary>
        public int RebornLevel;
        public int FrameId;
        public bool IsApply;

        public FriendInfo()
        {
        }

        public FriendInfo(string uuid, string name, HeroType type, int power, int level, DateTime offlineTime,
            int cardType, int privilege, int upgradeLevel)
        {
            UUID = uuid;
            Name = name;
            HType = type;
            Power = power;
            CurLevel = level;
            OfflineTime = offlineTime;
            CardType = cardType;
            Privilege = privilege;
            UpgradeLevel = upgradeLevel;
        }

        public FriendInfo(string uuid, string name, HeroType type, int power, int level, DateTime offlineTime,
            bool isSendToday, int receiveState, int likability, int cardType, int privilege, int upgradeLevel)
            : this(uuid, name, type, power, level, offlineTime, cardType, privilege, upgradeLevel)
        {
            IsSendToday = isSendToday;
            // The int is cast straight to ReceiveState; C# does not check the cast, so a number
            // with no named value is kept as it is.
            ReceiveState = (ReceiveState)receiveState;
            Likability = likability;
        }
    }
}
