using System;
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// A hero's saved common data: level, experience, currencies, bag size, progress.
    /// </summary>
    [Serializable]
    public class HeroCommonSaveData
    {
        public int BagCapacity;
        public int CurMaxStage;
        public int LeftAttribute;
        public int CurLevel;
        public float CurExp;
        public float Gold;
        public int MeltValue;
        public int CurrentHonour;
        public int TotalHonour;
        public int FriendCoin;
        public int Diamond;
        public List<int> StageChestGetData = new List<int>();
    }
}
