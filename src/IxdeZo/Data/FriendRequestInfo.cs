using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A friend request that this hero received: its id (which accept and ignore send back) and the
    /// asking player's hero.
    /// </summary>
    public class FriendRequestInfo
    {
        public string FriendRequestId;
        public string UUID;
        public string Name;
        public HeroType HType;
        public int Power;
        public int CurLevel;
        public DateTime OfflineTime;
        public int CardType;
        public int Privilege;
        public int UpgradeLevel;
        public int RebornLevel;
        public int FrameId;

        public FriendRequestInfo(string friendRequestId, string uuid, string name, HeroType type, int power, int level,
            DateTime offlineTime, int cardType, int privilege, int upgradeLevel)
        {
            FriendRequestId = friendRequestId;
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
    }
}
