using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// One duel of the hero's PvP record: the other hero, when they met, whether the hero won and
    /// how its rank moved.
    /// </summary>
    public class PvpRecordInfo
    {
        public string UUID;
        public int Power;
        public string Name;
        public HeroType HeroType;
        public int CurLevel;
        public DateTime PvpMeetTime;
        public bool IsWin;
        public int RankDelta;
        public int CardType;
        public int Privilege;
        public int RebornLevel;
        public int FrameId;

        public PvpRecordInfo(string uuid, int power, string name, HeroType heroType, int curLevel, DateTime pvpMeetTime, bool isWin, int rankDelta, int cardType, int privilege, int rebornLevel)
        {
            UUID = uuid;
            Power = power;
            Name = name;
            HeroType = heroType;
            CurLevel = curLevel;
            PvpMeetTime = pvpMeetTime;
            IsWin = isWin;
            RankDelta = rankDelta;
            CardType = cardType;
            Privilege = privilege;
            RebornLevel = rebornLevel;
        }
    }
}
