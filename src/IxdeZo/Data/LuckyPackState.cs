using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// A red pack that the hero opened: who sent it, its text and size, how many have taken from it
    /// and how many diamonds it gave out, what the hero took (0: none left, -1: too many takers) and
    /// the log of the takers.
    /// </summary>
    public class LuckyPackState
    {
        public string RedPackID;
        public string SenderName;
        public HeroType SenderHeroType;
        public string Content;
        public RedPackTypeEnum RedPackType;
        public int MyDiamondCount;
        public bool isDiamondGet;
        public int curAttenderCount;
        public int AttenderTotal;
        public int curDiamondOut;
        public int RedPackTotal;
        public List<LuckyPackLog> LogList = new List<LuckyPackLog>();
    }
}
